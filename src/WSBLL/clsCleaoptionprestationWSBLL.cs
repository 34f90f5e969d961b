/*
 * Maintains cleaoptionprestation rows, each holding a code, a label and an active flag. Inserts
 * return the code through RETURNING. Updates and deletes run through pvgExecuter and return the
 * code the caller sent. The loaders read one option, or all options, sorted by code for the full
 * load and by label for the combo.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsCleaoptionprestationWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsCleaoptionprestation clsCleaoptionprestation, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsCleaoptionprestation.TYPEOPERATION)
            {
                case "0":
                    // Values are passed as separate arguments and bind in order to @p0, @p1 and
                    // @p2. An empty OP_CODEOPTION gets nextval('cle') as text.
                    return clsDonnee.pvgValeur("INSERT INTO cleaoptionprestation (OP_CODEOPTION, OP_LIBELLEOPTION, OP_ACTIF) VALUES " +
                        "(COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2) RETURNING OP_CODEOPTION",
                        clsCleaoptionprestation.OP_CODEOPTION,
                        clsCleaoptionprestation.OP_LIBELLEOPTION,
                        clsCleaoptionprestation.OP_ACTIF);
                case "1":
                    // Because pvgExecuter is used and there is no RETURNING clause, the code
                    // returned below is the caller's own, whether or not any row matched.
                    clsDonnee.pvgExecuter("UPDATE cleaoptionprestation SET OP_LIBELLEOPTION = @p1, OP_ACTIF = @p2 WHERE OP_CODEOPTION = @p0",
                        clsCleaoptionprestation.OP_CODEOPTION,
                        clsCleaoptionprestation.OP_LIBELLEOPTION,
                        clsCleaoptionprestation.OP_ACTIF);
                    return clsCleaoptionprestation.OP_CODEOPTION;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM cleaoptionprestation WHERE OP_CODEOPTION = @p0",
                        clsCleaoptionprestation.OP_CODEOPTION);
                    return clsCleaoptionprestation.OP_CODEOPTION;
            }
            // Any other TYPEOPERATION runs nothing and yields "".
            return "";
        }

        // OE_PARAM[0]: the option's code, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT OP_CODEOPTION, OP_LIBELLEOPTION, OP_ACTIF FROM cleaoptionprestation WHERE (@p0 = '' OR " +
                "OP_CODEOPTION = @p0) ORDER BY OP_CODEOPTION",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the option's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Rows sort by label. OP_CODEOPTION decides the order of rows that share a label.
            return clsDonnee.pvgDataSet("SELECT OP_CODEOPTION, OP_LIBELLEOPTION FROM cleaoptionprestation WHERE (@p0 = '' OR OP_CODEOPTION = " +
                "@p0) ORDER BY OP_LIBELLEOPTION, OP_CODEOPTION",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
