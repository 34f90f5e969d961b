/*
 * Feeds the accounting reports: a journal of user movements, a per-service result, and two views
 * of the chart of accounts. The result report reuses the booking fragment from
 * clsEditionEtatCaisseWSBLL, so its four values must come in that fragment's order. The chart
 * queries take no parameter.
 */
using System.Data;
using DrariRex.BOJ;
using DrariRex.DTO;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsEditionEtatComptabiliteWSBLL
    {
        // The movements of the branch's users whom the agent manages
        public DataSet pvgInsertIntoDatasetEtatJournal(clsDonnee clsDonnee, clsEditionEtatComptabilite clsEditionEtatComptabilite, clsObjetEnvoi clsObjetEnvoi)
        {
            // Filters by branch and agent only, with no period. The LEFT JOIN keeps movements
            // without a type, and the inner join drops those whose user is missing.
            return clsDonnee.pvgDataSet("SELECT m.id_mouvement, t.libelle_type_mouvement, m.libelle_mouvement, u.CU_NOMUTILISATEUR, m.montant_debit_mouvement, m.montant_credit_mouvement " +
                "FROM mouvement m JOIN compteutilisateur u ON u.CU_CODECOMPTEUTULISATEUR = m.id_utilisateur LEFT JOIN type_mouvement t ON t.id_type_mouvement = m.id_type_mouvement " +
                "WHERE u.AN_CODEANTENNE = @p0 AND u.CU_CODECOMPTEUTULISATEURAGENT = (SELECT CU_CODECOMPTEUTULISATEUR FROM agent WHERE AG_CODEAGENT = @p1) ORDER BY m.id_mouvement",
                clsEditionEtatComptabilite.AN_CODEANTENNE, clsEditionEtatComptabilite.AG_CODEAGENT);
        }

        // Per service, the sales (products) and purchases (charges) of the agent's bookings in the branch over the period
        public DataSet pvgInsertIntoDatasetEtatResultat(clsDonnee clsDonnee, clsEditionEtatComptabilite clsEditionEtatComptabilite, clsObjetEnvoi clsObjetEnvoi)
        {
            // Values must be branch, agent, start date and end date, matching @p0..@p3 in the
            // shared fragment. PRODUITS is quantity out times sale price and CHARGES quantity in
            // times purchase price, e.g. 2 out at 1500 give 3000 of products.
            return clsDonnee.pvgDataSet("SELECT p.PR_LIBELLEPRESTATION, SUM(d.FS_QUANTITESORTIE * d.FS_PRIXUNITAIREAVENTE) AS PRODUITS, SUM(d.FS_QUANTITEENTREE * d.FS_PRIXUNITAIREACHAT) AS CHARGES " +
                clsEditionEtatCaisseWSBLL.FacturationsDeLaPeriode + " GROUP BY p.PR_LIBELLEPRESTATION ORDER BY p.PR_LIBELLEPRESTATION",
                clsEditionEtatComptabilite.AN_CODEANTENNE, clsEditionEtatComptabilite.AG_CODEAGENT, clsEditionEtatComptabilite.clsObjetEnvoi.DATEDEBUT, clsEditionEtatComptabilite.clsObjetEnvoi.DATEFIN);
        }

        // Every account with its collective account
        public DataSet pvgInsertIntoDatasetEtatPlancomptable(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The LEFT JOIN keeps accounts with no collective account, their collective columns
            // left NULL.
            return clsDonnee.pvgDataSet("SELECT l.CL_NUMEROCOMPTECOLLECTIF, l.CL_LIBELLECOMPTECOLLECTIF, c.CO_NUMEROCOMPTE, c.CO_LIBELLECOMPTE " +
                "FROM compte c LEFT JOIN comptecollectif l ON l.CL_CODECOMPTECOLLECTIF = c.CL_CODECOMPTECOLLECTIF ORDER BY l.CL_NUMEROCOMPTECOLLECTIF, c.CO_NUMEROCOMPTE");
        }

        // Every collective account with the number of its accounts
        public DataSet pvgInsertIntoDatasetEtatPlancomptableCompteCollectif(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // COUNT on the account key counts only matched accounts, so a collective account with
            // none shows 0. Grouping also by the key keeps two collective accounts with the same
            // number and label apart.
            return clsDonnee.pvgDataSet("SELECT l.CL_NUMEROCOMPTECOLLECTIF, l.CL_LIBELLECOMPTECOLLECTIF, COUNT(c.CO_CODECOMPTE) AS NOMBRECOMPTES " +
                "FROM comptecollectif l LEFT JOIN compte c ON c.CL_CODECOMPTECOLLECTIF = l.CL_CODECOMPTECOLLECTIF " +
                "GROUP BY l.CL_CODECOMPTECOLLECTIF, l.CL_NUMEROCOMPTECOLLECTIF, l.CL_LIBELLECOMPTECOLLECTIF ORDER BY l.CL_NUMEROCOMPTECOLLECTIF");
        }
    }
}
