/*
 * Builds the DataSets behind the booking, invoice, result, payment and stock reports. Most booking
 * reports share one FROM/WHERE fragment that pins branch, agent and period to @p0..@p3.
 * pvpFacturations glues a select list, that fragment and a tail, then places the four fixed values
 * before any extra ones, so an added filter must number its parameters from @p4. The accounting
 * reports reuse the fragment through its internal visibility. The invoice, result and payment
 * queries write their own SQL.
 */
using System.Data;
using DrariRex.BOJ;
using DrariRex.DTO;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsEditionEtatCaisseWSBLL
    {
        /// <summary>The booking lines of the branch (@p0) handled by the agent (@p1) and dated in the period (@p2, @p3 as dd/MM/yyyy).</summary>
        internal const string FacturationsDeLaPeriode = "FROM facturation f JOIN facturationdetailstock d ON d.FA_CODEFACTURATION = f.FA_CODEFACTURATION " +
            "LEFT JOIN cleaprestations p ON p.PR_CODEPRESTATION = d.PR_CODEPRESTATION " +
            "LEFT JOIN compteutilisateur c ON c.CU_CODECOMPTEUTULISATEUR = f.CU_CODECOMPTEUTULISATEURACTEUR " +
            "WHERE f.AN_CODEANTENNE = @p0 AND f.CU_CODECOMPTEUTULISATEURAGENT = (SELECT CU_CODECOMPTEUTULISATEUR FROM agent WHERE AG_CODEAGENT = @p1) " +
            "AND f.FA_DATEFACTURATION >= to_date(@p2, 'DD/MM/YYYY') AND f.FA_DATEFACTURATION < to_date(@p3, 'DD/MM/YYYY') + 1";

        /// <summary>
        /// MONTANT is quantity out times unit sale price per line, e.g. 3 × 2500 = 7500. The
        /// trailing space lets a FROM clause or a comma-led column list follow directly.
        /// </summary>
        private const string Lignes = "SELECT f.FA_CODEFACTURATION, f.FA_DATEFACTURATION, c.CU_NOMUTILISATEUR, p.PR_LIBELLEPRESTATION, d.FS_QUANTITESORTIE, d.FS_PRIXUNITAIREAVENTE, d.FS_QUANTITESORTIE * d.FS_PRIXUNITAIREAVENTE AS MONTANT ";

        /// <summary>
        /// Result SQL is vppSelection + FacturationsDeLaPeriode + vppFin, so vppFin may hold extra
        /// AND conditions, GROUP BY and ORDER BY, in that order.
        /// </summary>
        private static DataSet pvpFacturations(clsDonnee clsDonnee, string vppSelection, string vppFin, clsEditionEtatCaisse clsEditionEtatCaisse, params object[] vppAutres)
        {
            // Slots 0-3 hold branch, agent, start date and end date for @p0..@p3; the extra values
            // are copied from index 4 and so fill @p4 onward.
            object[] vlpValeurs = new object[4 + vppAutres.Length];
            new object[] { clsEditionEtatCaisse.AN_CODEANTENNE, clsEditionEtatCaisse.AG_CODEAGENT, clsEditionEtatCaisse.clsObjetEnvoi.DATEDEBUT, clsEditionEtatCaisse.clsObjetEnvoi.DATEFIN }.CopyTo(vlpValeurs, 0);
            vppAutres.CopyTo(vlpValeurs, 4);
            return clsDonnee.pvgDataSet(vppSelection + FacturationsDeLaPeriode + vppFin, vlpValeurs);
        }

        // The actor's booking lines, for the actor whose user holds the account
        public DataSet pvgInsertIntoDatasetEtatFichedeSuivi(clsDonnee clsDonnee, clsEditionEtatCaisse clsEditionEtatCaisse, clsObjetEnvoi clsObjetEnvoi)
        {
            // Adds the actor, by code as @p4 and mapped to its user, and the user's account as
            // @p5. Lines whose actor has no user row fail the account test and drop out despite
            // the LEFT JOIN.
            return pvpFacturations(clsDonnee, Lignes, " AND f.CU_CODECOMPTEUTULISATEURACTEUR = (SELECT CU_CODECOMPTEUTULISATEUR FROM acteur WHERE AC_CODEACTEUR = @p4) AND c.CO_CODECOMPTE = @p5 ORDER BY f.FA_DATEFACTURATION, f.FA_CODEFACTURATION",
                clsEditionEtatCaisse, clsEditionEtatCaisse.AC_CODEACTEUR, clsEditionEtatCaisse.CO_CODECOMPTE);
        }

        // The invoice's lines with its client and services
        public DataSet pvgInsertIntoDatasetEtatFacture(clsDonnee clsDonnee, clsEditionEtatCaisse clsEditionEtatCaisse, clsObjetEnvoi clsObjetEnvoi)
        {
            // Uses neither the shared fragment nor the period: only the invoice code @p0 selects
            // rows, and the appended columns extend Lignes' select list after MONTANT.
            return clsDonnee.pvgDataSet(Lignes + ", f.FA_LIBELLEFACTURATION, f.FA_REFERENCEFACTURE, c.CU_ADRESSEGEOGRAPHIQUEUTILISATEUR, c.CU_CONTACT, c.CU_EMAIL " +
                "FROM facturation f JOIN facturationdetailstock d ON d.FA_CODEFACTURATION = f.FA_CODEFACTURATION LEFT JOIN cleaprestations p ON p.PR_CODEPRESTATION = d.PR_CODEPRESTATION " +
                "LEFT JOIN compteutilisateur c ON c.CU_CODECOMPTEUTULISATEUR = f.CU_CODECOMPTEUTULISATEURACTEUR WHERE f.FA_CODEFACTURATION = @p0 ORDER BY d.FS_CODEFACTURATIONDETAILSTOCK",
                clsEditionEtatCaisse.FA_CODEFACTURATION);
        }

        // The user's results in the exam's session; FB_NOM names the layout
        public DataSet pvgInsertIntoDatasetEtatBulletin(clsDonnee clsDonnee, clsEditionEtatBulletin clsEditionEtatBulletin, clsObjetEnvoi clsObjetEnvoi)
        {
            // SELECT * lets the DataSet's columns follow the bulletin table as it stands; rows are
            // ordered by test code.
            return clsDonnee.pvgDataSet("SELECT * FROM bulletin WHERE id_examen = @p0 AND se_codessission = @p1 AND id_utilisateur = @p2 ORDER BY ts_codeTest",
                clsEditionEtatBulletin.id_examen, clsEditionEtatBulletin.se_codessission, clsEditionEtatBulletin.id_utilisateur);
        }

        // The user's result in the test; FB_NOM names the layout
        public DataSet pvgInsertIntoDatasetEtatResultatTest(clsDonnee clsDonnee, clsEditionEtatBulletin clsEditionEtatBulletin, clsObjetEnvoi clsObjetEnvoi)
        {
            // All results of one user in one test, oldest first.
            return clsDonnee.pvgDataSet("SELECT * FROM bulletin WHERE ts_codeTest = @p0 AND id_utilisateur = @p1 ORDER BY date_resultat",
                clsEditionEtatBulletin.ts_codeTest, clsEditionEtatBulletin.id_utilisateur);
        }

        // The results of the period, of the user when one is given
        public DataSet pvgInsertIntoDatasetEtatReleve(clsDonnee clsDonnee, clsEditionEtatBulletin clsEditionEtatBulletin, clsObjetEnvoi clsObjetEnvoi)
        {
            // COALESCE makes a NULL user code behave like an empty one, so either returns the
            // results of all users over the period.
            return clsDonnee.pvgDataSet("SELECT * FROM bulletin WHERE (COALESCE(@p0, '') = '' OR id_utilisateur = @p0) " +
                "AND date_resultat >= to_date(@p1, 'DD/MM/YYYY') AND date_resultat < to_date(@p2, 'DD/MM/YYYY') + 1 ORDER BY id_utilisateur, date_resultat",
                clsEditionEtatBulletin.id_utilisateur, clsEditionEtatBulletin.clsObjetEnvoi.DATEDEBUT, clsEditionEtatBulletin.clsObjetEnvoi.DATEFIN);
        }

        // The payments received over the period from the branch's users whom the agent manages
        public DataSet pvgInsertIntoDatasetEtatAutres(clsDonnee clsDonnee, clsEditionEtatCaisse clsEditionEtatCaisse, clsObjetEnvoi clsObjetEnvoi)
        {
            // The inner join drops payments whose id_utilisateur has no user row. Branch and agent
            // are bound to @p0 and @p1 as in the shared fragment, and the period bounds work the
            // same way.
            return clsDonnee.pvgDataSet("SELECT s.id_transaction, s.date_paiement, u.CU_NOMUTILISATEUR, s.moyen_paiement, s.montant " +
                "FROM cinetpay_success s JOIN compteutilisateur u ON u.CU_CODECOMPTEUTULISATEUR = s.id_utilisateur " +
                "WHERE u.AN_CODEANTENNE = @p0 AND u.CU_CODECOMPTEUTULISATEURAGENT = (SELECT CU_CODECOMPTEUTULISATEUR FROM agent WHERE AG_CODEAGENT = @p1) " +
                "AND s.date_paiement >= to_date(@p2, 'DD/MM/YYYY') AND s.date_paiement < to_date(@p3, 'DD/MM/YYYY') + 1 ORDER BY s.date_paiement",
                clsEditionEtatCaisse.AN_CODEANTENNE, clsEditionEtatCaisse.AG_CODEAGENT, clsEditionEtatCaisse.clsObjetEnvoi.DATEDEBUT, clsEditionEtatCaisse.clsObjetEnvoi.DATEFIN);
        }

        // Per service, the number of booking lines and their amount
        public DataSet pvgInsertIntoDatasetEtatGuideRepartition(clsDonnee clsDonnee, clsEditionEtatCaisse clsEditionEtatCaisse, clsObjetEnvoi clsObjetEnvoi)
        {
            // COUNT(*) counts detail lines, not bookings, so a booking with two lines of one
            // service adds 2 to that service.
            return pvpFacturations(clsDonnee, "SELECT p.PR_LIBELLEPRESTATION, COUNT(*) AS NOMBRE, SUM(d.FS_QUANTITESORTIE * d.FS_PRIXUNITAIREAVENTE) AS MONTANT ",
                " GROUP BY p.PR_LIBELLEPRESTATION ORDER BY p.PR_LIBELLEPRESTATION", clsEditionEtatCaisse);
        }

        // Per booking, where its work stands
        public DataSet pvgInsertIntoDatasetEtatAvancementDesTraveaux(clsDonnee clsDonnee, clsEditionEtatCaisse clsEditionEtatCaisse, clsObjetEnvoi clsObjetEnvoi)
        {
            // The join gives one row per detail line, and every selected column belongs to the
            // booking or its client, so DISTINCT folds them back to one row per booking.
            return pvpFacturations(clsDonnee, "SELECT DISTINCT f.FA_CODEFACTURATION, f.FA_DATEFACTURATION, c.CU_NOMUTILISATEUR, f.FA_DATEVALIDATION, f.FA_DATEFINTRAITEMENT, f.FA_DATEANNULATIONFACTURATION, f.FA_STATUT ",
                " ORDER BY f.FA_DATEFACTURATION, f.FA_CODEFACTURATION", clsEditionEtatCaisse);
        }

        // Per booking, its client and amount
        public DataSet pvgChargerDansDataSetFacturatipnListe(clsDonnee clsDonnee, clsEditionEtatCaisse clsEditionEtatCaisse, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sums a booking's lines, e.g. 2 × 1000 plus 1 × 500 gives a MONTANT of 2500.
            return pvpFacturations(clsDonnee, "SELECT f.FA_CODEFACTURATION, f.FA_DATEFACTURATION, f.FA_REFERENCEFACTURE, c.CU_NOMUTILISATEUR, SUM(d.FS_QUANTITESORTIE * d.FS_PRIXUNITAIREAVENTE) AS MONTANT ",
                " GROUP BY f.FA_CODEFACTURATION, f.FA_DATEFACTURATION, f.FA_REFERENCEFACTURE, c.CU_NOMUTILISATEUR ORDER BY f.FA_DATEFACTURATION, f.FA_CODEFACTURATION", clsEditionEtatCaisse);
        }

        // Per service, the quantities in and out and what remains
        public DataSet pvgChargerDansDataSetSituationStock(clsDonnee clsDonnee, clsEditionEtatCaisse clsEditionEtatCaisse, clsObjetEnvoi clsObjetEnvoi)
        {
            // STOCK is total in minus total out over the period's lines, e.g. 10 in and 4 out
            // leave 6.
            return pvpFacturations(clsDonnee, "SELECT p.PR_LIBELLEPRESTATION, SUM(d.FS_QUANTITEENTREE) AS ENTREES, SUM(d.FS_QUANTITESORTIE) AS SORTIES, SUM(d.FS_QUANTITEENTREE) - SUM(d.FS_QUANTITESORTIE) AS STOCK ",
                " GROUP BY p.PR_LIBELLEPRESTATION ORDER BY p.PR_LIBELLEPRESTATION", clsEditionEtatCaisse);
        }
    }
}
