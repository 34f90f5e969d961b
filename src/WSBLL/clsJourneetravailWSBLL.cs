/*
 * Records the working days of each branch in journeetravail, a day being keyed by branch code and
 * date. Inserts take the key from the clsJourneetravail object. Updates and deletes take it from
 * OE_PARAM[0] and OE_PARAM[1], parsing the date text into a DateTime, and can change only the
 * status and the agent.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsJourneetravailWSBLL
    {
        // OE_PARAM[0]: the branch's code, OE_PARAM[1]: the working day as the caller wrote it (the key of the day to update or delete)
        public string pvgMiseajour(clsDonnee clsDonnee, clsJourneetravail clsJourneetravail, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsJourneetravail.TYPEOPERATION)
            {
                case "0":
                    // Insert returns the branch code of the new row, not its date.
                    return clsDonnee.pvgValeur(
                        "INSERT INTO journeetravail (AN_CODEANTENNE, JT_DATEJOURNEETRAVAIL, JT_STATUT, AG_CODEAGENT) VALUES (@p0, @p1, @p2, @p3) RETURNING AN_CODEANTENNE",
                        clsJourneetravail.AN_CODEANTENNE, clsJourneetravail.JT_DATEJOURNEETRAVAIL, clsJourneetravail.JT_STATUT, clsJourneetravail.AG_CODEAGENT);
                case "1":
                    // DateTime.Parse reads OE_PARAM[1] with the current culture and throws
                    // FormatException before any SQL runs when the text is not a date. The
                    // returned value is OE_PARAM[0], whether or not a row matched.
                    clsDonnee.pvgExecuter(
                        "UPDATE journeetravail SET JT_STATUT = @p2, AG_CODEAGENT = @p3 WHERE AN_CODEANTENNE = @p0 AND JT_DATEJOURNEETRAVAIL = @p1",
                        clsObjetEnvoi.pvgParametre(0), DateTime.Parse(clsObjetEnvoi.pvgParametre(1)), clsJourneetravail.JT_STATUT, clsJourneetravail.AG_CODEAGENT);
                    return clsObjetEnvoi.pvgParametre(0);
                case "2":
                    // Uses the same key parsing as the update, so an unreadable date text stops
                    // the delete with an exception.
                    clsDonnee.pvgExecuter("DELETE FROM journeetravail WHERE AN_CODEANTENNE = @p0 AND JT_DATEJOURNEETRAVAIL = @p1",
                        clsObjetEnvoi.pvgParametre(0), DateTime.Parse(clsObjetEnvoi.pvgParametre(1)));
                    return clsObjetEnvoi.pvgParametre(0);
                default:
                    return "";
            }
        }

        // OE_PARAM[0]: the branch's code, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Rows run by branch, then by date.
            return clsDonnee.pvgDataSet(
                "SELECT AN_CODEANTENNE, JT_DATEJOURNEETRAVAIL, JT_STATUT FROM journeetravail WHERE (@p0 = '' OR AN_CODEANTENNE = @p0) " +
                "ORDER BY AN_CODEANTENNE, JT_DATEJOURNEETRAVAIL",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the branch's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorted by date first, so one date can repeat once per branch when no branch filter
            // is given.
            return clsDonnee.pvgDataSet(
                "SELECT JT_DATEJOURNEETRAVAIL, JT_STATUT FROM journeetravail WHERE (@p0 = '' OR AN_CODEANTENNE = @p0) " +
                "ORDER BY JT_DATEJOURNEETRAVAIL, AN_CODEANTENNE",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
