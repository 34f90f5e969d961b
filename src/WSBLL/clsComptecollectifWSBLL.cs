/*
 * Maintains the comptecollectif table, whose rows carry an ET_CODEETABLISSEMENT, a label and a
 * number and are the parents of compte rows. pvgMiseajour inserts, updates or deletes by
 * TYPEOPERATION and returns the key. The two loaders filter on an optional key and differ in
 * columns and sort.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsComptecollectifWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsComptecollectif clsComptecollectif, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsComptecollectif.TYPEOPERATION)
            {
                // An empty key is taken from the cle sequence; RETURNING gives the caller the
                // stored key.
                case "0":
                    return clsDonnee.pvgValeur(
                        "INSERT INTO comptecollectif (CL_CODECOMPTECOLLECTIF, ET_CODEETABLISSEMENT, CL_LIBELLECOMPTECOLLECTIF, CL_NUMEROCOMPTECOLLECTIF) " +
                        "VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3) RETURNING CL_CODECOMPTECOLLECTIF",
                        clsComptecollectif.CL_CODECOMPTECOLLECTIF, clsComptecollectif.ET_CODEETABLISSEMENT, clsComptecollectif.CL_LIBELLECOMPTECOLLECTIF, clsComptecollectif.CL_NUMEROCOMPTECOLLECTIF);
                // All non-key columns are rewritten from the entity; the key in @p0 only picks the
                // row.
                case "1":
                    clsDonnee.pvgExecuter(
                        "UPDATE comptecollectif SET ET_CODEETABLISSEMENT = @p1, CL_LIBELLECOMPTECOLLECTIF = @p2, CL_NUMEROCOMPTECOLLECTIF = @p3 WHERE CL_CODECOMPTECOLLECTIF = @p0",
                        clsComptecollectif.CL_CODECOMPTECOLLECTIF, clsComptecollectif.ET_CODEETABLISSEMENT, clsComptecollectif.CL_LIBELLECOMPTECOLLECTIF, clsComptecollectif.CL_NUMEROCOMPTECOLLECTIF);
                    return clsComptecollectif.CL_CODECOMPTECOLLECTIF;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM comptecollectif WHERE CL_CODECOMPTECOLLECTIF = @p0", clsComptecollectif.CL_CODECOMPTECOLLECTIF);
                    return clsComptecollectif.CL_CODECOMPTECOLLECTIF;
                // Any other operation code is ignored and an empty string comes back.
                default:
                    return "";
            }
        }

        // OE_PARAM[0]: the collective account's code, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // With an empty parameter every collective account is listed, ordered by key.
            return clsDonnee.pvgDataSet(
                "SELECT CL_CODECOMPTECOLLECTIF, ET_CODEETABLISSEMENT, CL_LIBELLECOMPTECOLLECTIF, CL_NUMEROCOMPTECOLLECTIF FROM comptecollectif " +
                "WHERE (@p0 = '' OR CL_CODECOMPTECOLLECTIF = @p0) ORDER BY CL_CODECOMPTECOLLECTIF",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the collective account's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorted by collective account number, then key.
            return clsDonnee.pvgDataSet(
                "SELECT CL_CODECOMPTECOLLECTIF, CL_LIBELLECOMPTECOLLECTIF, CL_NUMEROCOMPTECOLLECTIF FROM comptecollectif " +
                "WHERE (@p0 = '' OR CL_CODECOMPTECOLLECTIF = @p0) ORDER BY CL_NUMEROCOMPTECOLLECTIF, CL_CODECOMPTECOLLECTIF",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
