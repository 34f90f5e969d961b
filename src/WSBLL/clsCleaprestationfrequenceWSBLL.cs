/*
 * Maintains cleaprestationfrequence rows, each a code, a label and an active flag. pvgMiseajour
 * inserts with RETURNING to get the stored code. For updates and deletes it runs pvgExecuter and
 * hands back the code it received. The loaders read a single frequency or all of them, sorted by
 * code for the full load and by label for the combo.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsCleaprestationfrequenceWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsCleaprestationfrequence clsCleaprestationfrequence, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsCleaprestationfrequence.TYPEOPERATION)
            {
                case "0":
                    // If PF_CODENATUREPRESTATIONFREQUENCE is '', COALESCE falls back to the next
                    // 'cle' sequence value as text; the code actually stored is returned.
                    return clsDonnee.pvgValeur("INSERT INTO cleaprestationfrequence (PF_CODENATUREPRESTATIONFREQUENCE, " +
                        "PF_LIBELLEPRESTATIONFREQUENCE, PF_ACTIF) VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), " +
                        "@p1, @p2) RETURNING PF_CODENATUREPRESTATIONFREQUENCE",
                        clsCleaprestationfrequence.PF_CODENATUREPRESTATIONFREQUENCE,
                        clsCleaprestationfrequence.PF_LIBELLEPRESTATIONFREQUENCE,
                        clsCleaprestationfrequence.PF_ACTIF);
                case "1":
                    // The code in @p0 locates the row; only the label (@p1) and the flag (@p2)
                    // change.
                    clsDonnee.pvgExecuter("UPDATE cleaprestationfrequence SET PF_LIBELLEPRESTATIONFREQUENCE = @p1, PF_ACTIF = @p2 WHERE " +
                        "PF_CODENATUREPRESTATIONFREQUENCE = @p0",
                        clsCleaprestationfrequence.PF_CODENATUREPRESTATIONFREQUENCE,
                        clsCleaprestationfrequence.PF_LIBELLEPRESTATIONFREQUENCE,
                        clsCleaprestationfrequence.PF_ACTIF);
                    // The returned code is the caller's own, not one confirmed by the database.
                    return clsCleaprestationfrequence.PF_CODENATUREPRESTATIONFREQUENCE;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM cleaprestationfrequence WHERE PF_CODENATUREPRESTATIONFREQUENCE = @p0",
                        clsCleaprestationfrequence.PF_CODENATUREPRESTATIONFREQUENCE);
                    // The same holds for deletes: the supplied code comes back even when nothing
                    // matched.
                    return clsCleaprestationfrequence.PF_CODENATUREPRESTATIONFREQUENCE;
            }
            // Unknown TYPEOPERATION values skip every statement and return "".
            return "";
        }

        // OE_PARAM[0]: the frequency's code, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT PF_CODENATUREPRESTATIONFREQUENCE, PF_LIBELLEPRESTATIONFREQUENCE, PF_ACTIF FROM " +
                "cleaprestationfrequence WHERE (@p0 = '' OR PF_CODENATUREPRESTATIONFREQUENCE = @p0) ORDER BY " +
                "PF_CODENATUREPRESTATIONFREQUENCE",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the frequency's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorting by label, with the code as the second key, fixes the order of frequencies
            // that share a label.
            return clsDonnee.pvgDataSet("SELECT PF_CODENATUREPRESTATIONFREQUENCE, PF_LIBELLEPRESTATIONFREQUENCE FROM cleaprestationfrequence " +
                "WHERE (@p0 = '' OR PF_CODENATUREPRESTATIONFREQUENCE = @p0) ORDER BY PF_LIBELLEPRESTATIONFREQUENCE, " +
                "PF_CODENATUREPRESTATIONFREQUENCE",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
