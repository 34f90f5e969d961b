/*
 * Maintains the compte table, where each account points to a collective account through
 * CL_CODECOMPTECOLLECTIF. pvgMiseajour dispatches on TYPEOPERATION to insert, update or delete and
 * returns the key. Three loaders read the table: by the account's own code, by the same code for a
 * list control, and by collective account.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsCompteWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsCompte clsCompte, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsCompte.TYPEOPERATION)
            {
                // A blank CO_CODECOMPTE gets the next cle sequence value as text; RETURNING
                // reports the code stored.
                case "0":
                    return clsDonnee.pvgValeur(
                        "INSERT INTO compte (CO_CODECOMPTE, CL_CODECOMPTECOLLECTIF, CO_LIBELLECOMPTE, CO_NUMEROCOMPTE) " +
                        "VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3) RETURNING CO_CODECOMPTE",
                        clsCompte.CO_CODECOMPTE, clsCompte.CL_CODECOMPTECOLLECTIF, clsCompte.CO_LIBELLECOMPTE, clsCompte.CO_NUMEROCOMPTE);
                // Every column but the key is overwritten, so fields the caller leaves unset are
                // written as they stand.
                case "1":
                    clsDonnee.pvgExecuter(
                        "UPDATE compte SET CL_CODECOMPTECOLLECTIF = @p1, CO_LIBELLECOMPTE = @p2, CO_NUMEROCOMPTE = @p3 WHERE CO_CODECOMPTE = @p0",
                        clsCompte.CO_CODECOMPTE, clsCompte.CL_CODECOMPTECOLLECTIF, clsCompte.CO_LIBELLECOMPTE, clsCompte.CO_NUMEROCOMPTE);
                    return clsCompte.CO_CODECOMPTE;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM compte WHERE CO_CODECOMPTE = @p0", clsCompte.CO_CODECOMPTE);
                    return clsCompte.CO_CODECOMPTE;
                // Any other TYPEOPERATION returns an empty string with no SQL run.
                default:
                    return "";
            }
        }

        // OE_PARAM[0]: the account's code, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The empty test and the equality share @p0, so one empty value lists every account.
            return clsDonnee.pvgDataSet(
                "SELECT CO_CODECOMPTE, CL_CODECOMPTECOLLECTIF, CO_LIBELLECOMPTE, CO_NUMEROCOMPTE FROM compte " +
                "WHERE (@p0 = '' OR CO_CODECOMPTE = @p0) ORDER BY CO_CODECOMPTE",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the account's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Ordered by account number, then code.
            return clsDonnee.pvgDataSet(
                "SELECT CO_CODECOMPTE, CO_LIBELLECOMPTE, CO_NUMEROCOMPTE FROM compte " +
                "WHERE (@p0 = '' OR CO_CODECOMPTE = @p0) ORDER BY CO_NUMEROCOMPTE, CO_CODECOMPTE",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the collective account that stands for the third-party nature, or empty for all
        public DataSet pvgChargerDansDataSetPourComboSelonNatureTiers(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Filters on the parent collective account instead of the account's own code, so one
            // value yields every account under it.
            return clsDonnee.pvgDataSet(
                "SELECT CO_CODECOMPTE, CO_LIBELLECOMPTE, CO_NUMEROCOMPTE FROM compte " +
                "WHERE (@p0 = '' OR CL_CODECOMPTECOLLECTIF = @p0) ORDER BY CO_NUMEROCOMPTE, CO_CODECOMPTE",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
