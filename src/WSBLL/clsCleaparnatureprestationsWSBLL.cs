/*
 * Maintains cleaparnatureprestations rows, each holding a code, a label and an active flag.
 * TYPEOPERATION "0" inserts and returns the stored code; "1" updates and "2" deletes, and both
 * echo back the code that was passed in. The full loader returns one nature, or all natures,
 * ordered by code. The combo loader orders them by label.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsCleaparnatureprestationsWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsCleaparnatureprestations clsCleaparnatureprestations, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsCleaparnatureprestations.TYPEOPERATION)
            {
                case "0":
                    // When NP_CODENATUREPRESTATION is '', NULLIF makes it NULL and COALESCE uses
                    // the next 'cle' value cast to text. RETURNING gives back whichever code was
                    // stored.
                    return clsDonnee.pvgValeur("INSERT INTO cleaparnatureprestations (NP_CODENATUREPRESTATION, NP_LIBELLENATUREPRESTATION, NP_ACTIF) " +
                        "VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2) RETURNING NP_CODENATUREPRESTATION",
                        clsCleaparnatureprestations.NP_CODENATUREPRESTATION,
                        clsCleaparnatureprestations.NP_LIBELLENATUREPRESTATION,
                        clsCleaparnatureprestations.NP_ACTIF);
                case "1":
                    // Only the label and the active flag change; the row is located by the code in
                    // @p0.
                    clsDonnee.pvgExecuter("UPDATE cleaparnatureprestations SET NP_LIBELLENATUREPRESTATION = @p1, NP_ACTIF = @p2 WHERE " +
                        "NP_CODENATUREPRESTATION = @p0",
                        clsCleaparnatureprestations.NP_CODENATUREPRESTATION,
                        clsCleaparnatureprestations.NP_LIBELLENATUREPRESTATION,
                        clsCleaparnatureprestations.NP_ACTIF);
                    // The result comes from the object, not the database, so it is returned even
                    // when the UPDATE touched zero rows.
                    return clsCleaparnatureprestations.NP_CODENATUREPRESTATION;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM cleaparnatureprestations WHERE NP_CODENATUREPRESTATION = @p0",
                        clsCleaparnatureprestations.NP_CODENATUREPRESTATION);
                    // As with the update, a delete that matches nothing still returns the passed
                    // code.
                    return clsCleaparnatureprestations.NP_CODENATUREPRESTATION;
            }
            return "";
        }

        // OE_PARAM[0]: the service nature's code, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT NP_CODENATUREPRESTATION, NP_LIBELLENATUREPRESTATION, NP_ACTIF FROM cleaparnatureprestations " +
                "WHERE (@p0 = '' OR NP_CODENATUREPRESTATION = @p0) ORDER BY NP_CODENATUREPRESTATION",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the service nature's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The combo form sorts by label and breaks ties by code, so lists with repeated labels
            // keep a stable order.
            return clsDonnee.pvgDataSet("SELECT NP_CODENATUREPRESTATION, NP_LIBELLENATUREPRESTATION FROM cleaparnatureprestations WHERE (@p0 " +
                "= '' OR NP_CODENATUREPRESTATION = @p0) ORDER BY NP_LIBELLENATUREPRESTATION, NP_CODENATUREPRESTATION",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
