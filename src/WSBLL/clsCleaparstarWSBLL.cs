/*
 * Maintains cleaparstar rows, each an id with a label and a ST_VALEUR. Inserts return the stored
 * id through RETURNING; updates and deletes run through pvgExecuter and return the caller's id.
 * The loaders read one rating, or all ratings, sorted by id for the full load and by label for the
 * combo.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsCleaparstarWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsCleaparstar clsCleaparstar, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsCleaparstar.TYPEOPERATION)
            {
                case "0":
                    // An empty ST_IDSTATR is replaced by nextval('cle')::text. The three arguments
                    // bind in order to @p0 to @p2.
                    return clsDonnee.pvgValeur("INSERT INTO cleaparstar (ST_IDSTATR, ST_LIBELLESTATR, ST_VALEUR) VALUES (COALESCE(NULLIF(@p0, ''), " +
                        "nextval('cle')::text), @p1, @p2) RETURNING ST_IDSTATR",
                        clsCleaparstar.ST_IDSTATR,
                        clsCleaparstar.ST_LIBELLESTATR,
                        clsCleaparstar.ST_VALEUR);
                case "1":
                    // The label and ST_VALEUR are overwritten; the id in @p0 only selects the row.
                    clsDonnee.pvgExecuter("UPDATE cleaparstar SET ST_LIBELLESTATR = @p1, ST_VALEUR = @p2 WHERE ST_IDSTATR = @p0",
                        clsCleaparstar.ST_IDSTATR,
                        clsCleaparstar.ST_LIBELLESTATR,
                        clsCleaparstar.ST_VALEUR);
                    return clsCleaparstar.ST_IDSTATR;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM cleaparstar WHERE ST_IDSTATR = @p0",
                        clsCleaparstar.ST_IDSTATR);
                    // The id returned is the one supplied, regardless of whether a row was
                    // deleted.
                    return clsCleaparstar.ST_IDSTATR;
            }
            return "";
        }

        // OE_PARAM[0]: the rating's id, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT ST_IDSTATR, ST_LIBELLESTATR, ST_VALEUR FROM cleaparstar WHERE (@p0 = '' OR ST_IDSTATR = @p0) " +
                "ORDER BY ST_IDSTATR",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the rating's id, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Ordering by label, then by ST_IDSTATR, keeps rows with equal labels in a fixed
            // order.
            return clsDonnee.pvgDataSet("SELECT ST_IDSTATR, ST_LIBELLESTATR FROM cleaparstar WHERE (@p0 = '' OR ST_IDSTATR = @p0) ORDER BY " +
                "ST_LIBELLESTATR, ST_IDSTATR",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
