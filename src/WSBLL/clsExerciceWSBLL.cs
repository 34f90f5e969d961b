/*
 * Keeps the financial years of each branch in the exercice table, a year being identified by
 * branch code plus EX_EXERCICE. Inserts take both key parts from the clsExercice object. Updates
 * and deletes take them from OE_PARAM[0] and OE_PARAM[1], so the object's own key fields are
 * ignored on those paths. The loaders filter on the same two OE_PARAM slots, and each empty slot
 * disables its own filter.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsExerciceWSBLL
    {
        // OE_PARAM[0]: the branch's code, OE_PARAM[1]: the financial year (the key of the year to update or delete)
        public string pvgMiseajour(clsDonnee clsDonnee, clsExercice clsExercice, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsExercice.TYPEOPERATION)
            {
                // Insert: no sequence fills the key here, so the year value sent is stored and
                // returned as given.
                case "0":
                    return clsDonnee.pvgValeur(
                        "INSERT INTO exercice (AN_CODEANTENNE, EX_EXERCICE, AG_CODEAGENT, JT_DATEJOURNEETRAVAIL, EX_DATEDEBUT, EX_DATEFIN, EX_DESCEXERCICE, EX_DATEDEBUTBILAN, " +
                        "EX_DATEFINBILAN, EX_ETATEXERCICE, EX_DOUBLEEXERCICE, EX_DATESAISIE) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11) RETURNING EX_EXERCICE",
                        clsExercice.AN_CODEANTENNE, clsExercice.EX_EXERCICE, clsExercice.AG_CODEAGENT, clsExercice.JT_DATEJOURNEETRAVAIL, clsExercice.EX_DATEDEBUT,
                        clsExercice.EX_DATEFIN, clsExercice.EX_DESCEXERCICE, clsExercice.EX_DATEDEBUTBILAN, clsExercice.EX_DATEFINBILAN, clsExercice.EX_ETATEXERCICE,
                        clsExercice.EX_DOUBLEEXERCICE, clsExercice.EX_DATESAISIE);
                // Update: the key is only matched, never changed, so moving a year to another
                // branch or number needs a delete and an insert. The value returned is the
                // OE_PARAM[1] year, not a count of rows.
                case "1":
                    clsDonnee.pvgExecuter(
                        "UPDATE exercice SET AG_CODEAGENT = @p2, JT_DATEJOURNEETRAVAIL = @p3, EX_DATEDEBUT = @p4, EX_DATEFIN = @p5, EX_DESCEXERCICE = @p6, EX_DATEDEBUTBILAN = @p7, " +
                        "EX_DATEFINBILAN = @p8, EX_ETATEXERCICE = @p9, EX_DOUBLEEXERCICE = @p10, EX_DATESAISIE = @p11 WHERE AN_CODEANTENNE = @p0 AND EX_EXERCICE = @p1",
                        clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsExercice.AG_CODEAGENT, clsExercice.JT_DATEJOURNEETRAVAIL, clsExercice.EX_DATEDEBUT,
                        clsExercice.EX_DATEFIN, clsExercice.EX_DESCEXERCICE, clsExercice.EX_DATEDEBUTBILAN, clsExercice.EX_DATEFINBILAN, clsExercice.EX_ETATEXERCICE,
                        clsExercice.EX_DOUBLEEXERCICE, clsExercice.EX_DATESAISIE);
                    return clsObjetEnvoi.pvgParametre(1);
                // Delete: an empty slot is not a wildcard here, because an empty branch code
                // matches only rows whose code is literally ''.
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM exercice WHERE AN_CODEANTENNE = @p0 AND EX_EXERCICE = @p1",
                        clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
                    return clsObjetEnvoi.pvgParametre(1);
                default:
                    return "";
            }
        }

        // OE_PARAM[0]: the branch's code, or empty for all; OE_PARAM[1]: the financial year, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // With OE_PARAM set to a branch code and '', every year of that branch is listed,
            // ordered by branch then year. AG_CODEAGENT is not among the columns read.
            return clsDonnee.pvgDataSet(
                "SELECT AN_CODEANTENNE, EX_EXERCICE, JT_DATEJOURNEETRAVAIL, EX_DATEDEBUT, EX_DATEFIN, EX_DESCEXERCICE, EX_DATEDEBUTBILAN, EX_DATEFINBILAN, EX_ETATEXERCICE, " +
                "EX_DOUBLEEXERCICE, EX_DATESAISIE FROM exercice WHERE (@p0 = '' OR AN_CODEANTENNE = @p0) AND (@p1 = '' OR EX_EXERCICE = @p1) ORDER BY AN_CODEANTENNE, EX_EXERCICE",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        // OE_PARAM[0]: the branch's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Only the year and its start date are read. Without a branch filter, the same year
            // can appear once per branch.
            return clsDonnee.pvgDataSet(
                "SELECT EX_EXERCICE, EX_DATEDEBUT FROM exercice WHERE (@p0 = '' OR AN_CODEANTENNE = @p0) ORDER BY EX_EXERCICE, AN_CODEANTENNE",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
