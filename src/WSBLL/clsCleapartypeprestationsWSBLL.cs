/*
 * Maintains cleapartypeprestations rows. Each row is a service type with a code, a label and an
 * active flag, and is tied to a cleaparnatureprestations code. Inserts return the stored type
 * code. Updates and deletes return the code the caller sent. The loaders list the types belonging
 * to one nature, or all types.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsCleapartypeprestationsWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsCleapartypeprestations clsCleapartypeprestations, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsCleapartypeprestations.TYPEOPERATION)
            {
                case "0":
                    // NP_CODENATUREPRESTATION (@p1) links the type to its nature. An empty
                    // TP_CODETYPEPRESTATION is filled with nextval('cle')::text.
                    return clsDonnee.pvgValeur("INSERT INTO cleapartypeprestations (TP_CODETYPEPRESTATION, NP_CODENATUREPRESTATION, " +
                        "TP_LIBELLETYPEPRESTATION, TP_ACTIF) VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, " +
                        "@p2, @p3) RETURNING TP_CODETYPEPRESTATION",
                        clsCleapartypeprestations.TP_CODETYPEPRESTATION,
                        clsCleapartypeprestations.NP_CODENATUREPRESTATION,
                        clsCleapartypeprestations.TP_LIBELLETYPEPRESTATION,
                        clsCleapartypeprestations.TP_ACTIF);
                case "1":
                    // An update can move a type to another nature by changing @p1, along with its
                    // label and flag.
                    clsDonnee.pvgExecuter("UPDATE cleapartypeprestations SET NP_CODENATUREPRESTATION = @p1, TP_LIBELLETYPEPRESTATION = @p2, " +
                        "TP_ACTIF = @p3 WHERE TP_CODETYPEPRESTATION = @p0",
                        clsCleapartypeprestations.TP_CODETYPEPRESTATION,
                        clsCleapartypeprestations.NP_CODENATUREPRESTATION,
                        clsCleapartypeprestations.TP_LIBELLETYPEPRESTATION,
                        clsCleapartypeprestations.TP_ACTIF);
                    // The returned code comes from the object, so it is returned even if no row
                    // had that code.
                    return clsCleapartypeprestations.TP_CODETYPEPRESTATION;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM cleapartypeprestations WHERE TP_CODETYPEPRESTATION = @p0",
                        clsCleapartypeprestations.TP_CODETYPEPRESTATION);
                    return clsCleapartypeprestations.TP_CODETYPEPRESTATION;
            }
            return "";
        }

        // OE_PARAM[0]: the service nature's code, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Unlike the sibling loaders, the filter here is on the parent nature code, not on the
            // type's own code. For example, parameter 'N1' returns every type whose
            // NP_CODENATUREPRESTATION is 'N1'.
            return clsDonnee.pvgDataSet("SELECT TP_CODETYPEPRESTATION, NP_CODENATUREPRESTATION, TP_LIBELLETYPEPRESTATION, TP_ACTIF FROM " +
                "cleapartypeprestations WHERE (@p0 = '' OR NP_CODENATUREPRESTATION = @p0) ORDER BY " +
                "TP_CODETYPEPRESTATION",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the service nature's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Types are listed by label, with the type code breaking ties.
            return clsDonnee.pvgDataSet("SELECT TP_CODETYPEPRESTATION, TP_LIBELLETYPEPRESTATION FROM cleapartypeprestations WHERE (@p0 = '' " +
                "OR NP_CODENATUREPRESTATION = @p0) ORDER BY TP_LIBELLETYPEPRESTATION, TP_CODETYPEPRESTATION",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
