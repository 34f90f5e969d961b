/*
 * Seeds one linked set of rows (establishment, branch, agent, client user, actor, accounts,
 * service, booking with a stock line, movement, payment and two result rows) under one key prefix,
 * then asks the edition service to render each report and checks the PDF it produces. Each test
 * builds a request object and passes it to Etat, which fills the shared report fields and sends it
 * as a one-item batch. Pdf then checks the reply code, reads the file named by URL_ETAT and checks
 * its header, and Contient looks for the title formula and the expected row text. Through
 * IClassFixture the rows are built once for the whole class, so all tests share the prefix M, and
 * Dispose deletes them by that prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using DrariRex.DTO;
using DrariRex.WSTOOLS;
using Xunit;
using Envoi = DrariRex.DTO.Common.clsObjetEnvoi;

namespace DrariRex.WCF.Tests
{
    /// <summary>One branch, agent, actor, booking, movement, payment, service and results for the reports to print.</summary>
    public class DonneesEdition : IDisposable
    {
        public readonly string M = Outils.Unique("E");

        /// <summary>
        /// Runs every insert inside one transaction opened and ended on the same clsDonnee
        /// instance. Every seeded date falls between 10 and 21 March 2024, inside the window that
        /// Periode sends.
        /// </summary>
        public DonneesEdition()
        {
            clsDonnee vloDonnee = new clsDonnee();
            vloDonnee.pvgDemarrerTransaction();
            // The comptecollectif, compte and bulletin inserts give no column list, so they depend
            // on each table's column order. The stock line drives several reports: 5 in and 2 out
            // at buy price 100 and sell price 2500 give sales 2 × 2500 = 5000, charges 5 × 100 =
            // 500 and stock 5 − 2 = 3. The two bulletin rows differ on purpose: B1 has exam M+'EX'
            // and test M+'TS', while B2 has exam 'X' and test M+'TT', and each names its own
            // layout file in the last column.
            string[] vlsRequetes =
            {
                "INSERT INTO etablissement (ET_CODEETABLISSEMENT, ET_LIBELLEETABLISSEMENT) VALUES (@p0 || 'ET', @p0 || ' establishment')",
                "INSERT INTO antenne (AN_CODEANTENNE, ET_CODEETABLISSEMENT, AN_LIBELLEANTENNE) VALUES (@p0 || 'AN', @p0 || 'ET', @p0 || ' branch')",
                "INSERT INTO compteutilisateur (CU_CODECOMPTEUTULISATEUR, AN_CODEANTENNE, CU_NOMUTILISATEUR) VALUES (@p0 || 'UAG', @p0 || 'AN', @p0 || ' agent')",
                "INSERT INTO agent (AG_CODEAGENT, AN_CODEANTENNE, CU_CODECOMPTEUTULISATEUR) VALUES (@p0 || 'AG', @p0 || 'AN', @p0 || 'UAG')",
                "INSERT INTO compteutilisateur (CU_CODECOMPTEUTULISATEUR, AN_CODEANTENNE, CO_CODECOMPTE, CU_CODECOMPTEUTULISATEURAGENT, CU_NOMUTILISATEUR) VALUES (@p0 || 'UAC', @p0 || 'AN', @p0 || 'CO', @p0 || 'UAG', @p0 || ' client')",
                "INSERT INTO acteur (AC_CODEACTEUR, CU_CODECOMPTEUTULISATEUR, AN_CODEANTENNE) VALUES (@p0 || 'AC', @p0 || 'UAC', @p0 || 'AN')",
                "INSERT INTO comptecollectif VALUES (@p0 || 'CL', @p0 || 'ET', @p0 || ' clients', @p0 || '411')",
                "INSERT INTO compte VALUES (@p0 || 'CO', @p0 || 'CL', @p0 || ' client account', @p0 || '411001')",
                "INSERT INTO cleaprestations (PR_CODEPRESTATION, PR_LIBELLEPRESTATION, CU_CODECOMPTEUTULISATEURAGENT, PR_DATESAISIE) VALUES (@p0 || 'PR', @p0 || ' cleaning', @p0 || 'UAG', '2024-03-10')",
                "INSERT INTO facturation (FA_CODEFACTURATION, AN_CODEANTENNE, CU_CODECOMPTEUTULISATEURAGENT, CU_CODECOMPTEUTULISATEURACTEUR, FA_REFERENCEFACTURE, FA_DATEFACTURATION) VALUES (@p0 || 'FA', @p0 || 'AN', @p0 || 'UAG', @p0 || 'UAC', @p0 || 'REF', '2024-03-15')",
                "INSERT INTO facturationdetailstock (FS_CODEFACTURATIONDETAILSTOCK, FA_CODEFACTURATION, PR_CODEPRESTATION, FS_QUANTITEENTREE, FS_QUANTITESORTIE, FS_PRIXUNITAIREACHAT, FS_PRIXUNITAIREAVENTE) VALUES (@p0 || 'FS', @p0 || 'FA', @p0 || 'PR', 5, 2, 100, 2500)",
                "INSERT INTO mouvement (id_mouvement, id_type_mouvement, libelle_mouvement, id_utilisateur, montant_credit_mouvement, montant_debit_mouvement) VALUES (@p0 || 'MV', '01', @p0 || ' top-up', @p0 || 'UAC', 7000, 0)",
                "INSERT INTO cinetpay_success (id_cinsuc, id_utilisateur, id_transaction, montant, moyen_paiement, date_paiement) VALUES (@p0 || 'CS', @p0 || 'UAC', @p0 || 'TR', 7000, 'OM', '2024-03-16')",
                "INSERT INTO bulletin VALUES (@p0 || 'B1', @p0 || 'EX', 'S1', @p0 || 'TS', @p0 || 'UAC', 15.5, '2024-03-20', 'BulletinA.rpt')",
                "INSERT INTO bulletin VALUES (@p0 || 'B2', 'X', 'S1', @p0 || 'TT', @p0 || 'UAC', 12, '2024-03-21', 'ResultatTest.rpt')"
            };
            // Every statement takes the prefix as its one parameter @p0.
            foreach (string vlsRequete in vlsRequetes)
                vloDonnee.pvgExecuter(vlsRequete, M);
            vloDonnee.pvgTerminerTransaction(false);
        }

        public void Dispose()
        {
            clsDonnee vloDonnee = new clsDonnee();
            vloDonnee.pvgDemarrerTransaction();
            string[] vlsCles =
            {
                "etablissement.ET_CODEETABLISSEMENT", "antenne.AN_CODEANTENNE", "compteutilisateur.CU_CODECOMPTEUTULISATEUR", "agent.AG_CODEAGENT",
                "acteur.AC_CODEACTEUR", "comptecollectif.CL_CODECOMPTECOLLECTIF", "compte.CO_CODECOMPTE", "cleaprestations.PR_CODEPRESTATION",
                "facturation.FA_CODEFACTURATION", "facturationdetailstock.FS_CODEFACTURATIONDETAILSTOCK", "mouvement.id_mouvement", "cinetpay_success.id_cinsuc", "bulletin.id_bulletin"
            };
            foreach (string vlsCle in vlsCles)
                vloDonnee.pvgExecuter("DELETE FROM " + vlsCle.Replace(".", " WHERE ") + " LIKE @p0 || '%'", M);
            vloDonnee.pvgTerminerTransaction(false);
        }
    }

    /// <summary>
    /// Gets the fixture's prefix through its constructor. xUnit builds a new instance of this class
    /// for each test, so each test gets its own _Service.
    /// </summary>
    public class EditionTests : IClassFixture<DonneesEdition>
    {
        private readonly string M;
        private readonly NorneLiaCleanEditionServices _Service = new NorneLiaCleanEditionServices();

        public EditionTests(DonneesEdition vppDonnees)
        {
            M = vppDonnees.M;
        }

        /// <summary>
        /// March 2024 window in day/month/year form, with operation type "0" unless the caller
        /// passes another, as the establishment test does with "ANT".
        /// </summary>
        private static Envoi Periode(string vppType = "0")
        {
            return new Envoi { TYPEOPERATION = vppType, DATEDEBUT = "01/03/2024", DATEFIN = "31/03/2024" };
        }

        /// <summary>
        /// Uses dynamic because the request types share these property names but no common type is
        /// shown, so a missing member fails only at run time. It keeps a period the caller already
        /// set, installs one formula pair ("Titre" = "Printed " + M) so Contient can find it in the
        /// PDF, and sends a one-item list. Single() fails the test unless exactly one result comes
        /// back, whether or not that result is a success.
        /// </summary>
        private T Etat<T>(T vppEtat, string vppDossier, string vppNom, Func<List<T>, List<T>> vppOperation) where T : class
        {
            dynamic vloEtat = vppEtat;
            vloEtat.ET_DOSSIER = vppDossier;
            vloEtat.ET_NOMETAT = vppNom;
            if (vloEtat.clsObjetEnvoi == null)
                vloEtat.clsObjetEnvoi = Periode();
            vloEtat.vappNomFormule = new[] { "Titre" };
            vloEtat.vappValeurFormule = new[] { "Printed " + M };
            return vppOperation(new List<T> { vppEtat }).Single();
        }

        /// <summary>The text of the PDF that the URL names, which the report must hold.</summary>
        private static string Pdf(dynamic vppResultat)
        {
            // On failure the assertion shows the service's SL_MESSAGE, so a refused report reports
            // its own reason.
            Assert.True((string)vppResultat.clsResultat.SL_CODEMESSAGE == "00", (string)vppResultat.clsResultat.SL_MESSAGE);
            string vlsUrl = vppResultat.URL_ETAT;
            Assert.EndsWith(".pdf", vlsUrl);
            // URL_ETAT is a path relative to the test's base directory. Reading it as ISO-8859-1
            // maps each byte to one character, so the binary PDF can be searched as text without
            // decoding errors.
            string vlsTexte = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, vlsUrl), Encoding.GetEncoding("ISO-8859-1"));
            Assert.StartsWith("%PDF-", vlsTexte);
            return vlsTexte;
        }

        /// <summary>
        /// The first check proves the formula name and value sent by Etat reached the rendered
        /// document. The fragments are matched literally, so their separators and spacing must
        /// match the PDF text exactly.
        /// </summary>
        private void Contient(string vppPdf, params string[] vppTextes)
        {
            Assert.Contains("Titre = 'Printed " + M + "'", vppPdf);
            foreach (string vlsTexte in vppTextes)
                Assert.Contains(vlsTexte, vppPdf);
        }

        /// <summary>
        /// Expects exactly these two layouts for the group "PLAN COMPTABLE", in this order, and
        /// expects each one to exist as a file under
        /// src/Etats/&lt;ET_DOSSIER&gt;/&lt;ET_NOMETAT&gt; below Outils.Racine.
        /// </summary>
        [Fact]
        public void ReportList_ListsTheReportsOfAGroup()
        {
            List<clsEtat> vlsEtats = _Service.pvgChargerDansDataSetListeEtat(Outils.Liste("PLAN COMPTABLE"));
            Assert.Equal(new[] { "Plancomptable.rpt", "CompteCollectif.rpt" }, vlsEtats.Select(e => e.ET_NOMETAT));
            Assert.All(vlsEtats, e => Assert.True(File.Exists(Path.Combine(Outils.Racine, "src", "Etats", e.ET_DOSSIER, e.ET_NOMETAT))));
        }

        /// <summary>
        /// Branch and agent codes of the seeded rows, used by the accounting reports.
        /// </summary>
        private clsEditionEtatComptabilite Compta()
        {
            return new clsEditionEtatComptabilite { AN_CODEANTENNE = M + "AN", AG_CODEAGENT = M + "AG" };
        }

        /// <summary>
        /// Points at the seeded actor, account and booking, so the cash reports find the stock line
        /// and the payment.
        /// </summary>
        private clsEditionEtatCaisse Caisse()
        {
            return new clsEditionEtatCaisse { AN_CODEANTENNE = M + "AN", AG_CODEAGENT = M + "AG", AC_CODEACTEUR = M + "AC", CO_CODECOMPTE = M + "CO", FA_CODEFACTURATION = M + "FA" };
        }

        /// <summary>
        /// The exam code matches only B1 and the test code matches only B2, so the bulletin,
        /// test-result and statement reports each select by a different key.
        /// </summary>
        private clsEditionEtatBulletin Bulletin()
        {
            return new clsEditionEtatBulletin { id_examen = M + "EX", se_codessission = "S1", id_utilisateur = M + "UAC", ts_codeTest = M + "TT" };
        }

        [Fact]
        public void Journal_PrintsTheMovementsOfTheBranchUsers()
        {
            // One movement row: label, client name, then debit 0 and credit 7000, as seeded.
            Contient(Pdf(Etat(Compta(), "COMPTABILITE", "Journal.rpt", _Service.pvgInsertIntoDatasetEtatJournal)), M + " top-up | " + M + " client | 0 | 7000");
        }

        [Fact]
        public void Journal_ABatchOfTwoRequestsReturnsTwoReports()
        {
            // Built by hand and sent twice in one list, so the same request is rendered twice in a
            // single call.
            clsEditionEtatComptabilite vloEtat = new clsEditionEtatComptabilite { AN_CODEANTENNE = M + "AN", AG_CODEAGENT = M + "AG", ET_DOSSIER = "COMPTABILITE", ET_NOMETAT = "Journal.rpt", clsObjetEnvoi = Periode(), vappNomFormule = new[] { "Titre" }, vappValeurFormule = new[] { "Printed " + M } };
            List<clsEditionEtatComptabilite> vlsEtats = _Service.pvgInsertIntoDatasetEtatJournal(new List<clsEditionEtatComptabilite> { vloEtat, vloEtat });
            Assert.Equal(2, vlsEtats.Count);
            // Distinct URLs show that the second rendering did not overwrite the first file.
            Assert.NotEqual(vlsEtats[0].URL_ETAT, vlsEtats[1].URL_ETAT);
            Assert.All(vlsEtats, e => Contient(Pdf(e), M + " top-up"));
        }

        [Fact]
        public void Resultat_PrintsProductsAndChargesPerService()
        {
            // 5000 is products (2 sold × 2500) and 500 is charges (5 received × 100) for the
            // seeded service.
            Contient(Pdf(Etat(Compta(), "COMPTABILITE", "CompteDeResultat.rpt", _Service.pvgInsertIntoDatasetEtatResultat)), M + " cleaning | 5000 | 500");
        }

        [Fact]
        public void Plancomptable_PrintsTheAccounts()
        {
            // Collective number M411, its label and the number M411001 of the one account under
            // it.
            Contient(Pdf(Etat(Compta(), "EDITIONPLANCOMPTABLE", "Plancomptable.rpt", _Service.pvgInsertIntoDatasetEtatPlancomptable)), M + "411 | " + M + " clients | " + M + "411001");
        }

        [Fact]
        public void PlancomptableCompteCollectif_PrintsTheCollectiveAccounts()
        {
            // The trailing 1 is the count of accounts seeded under this collective account.
            Contient(Pdf(Etat(Compta(), "EDITIONPLANCOMPTABLE", "CompteCollectif.rpt", _Service.pvgInsertIntoDatasetEtatPlancomptableCompteCollectif)), M + "411 | " + M + " clients | 1");
        }

        [Fact]
        public void FichedeSuivi_PrintsTheActorsBookingLines()
        {
            // The booking code, then the client, the service, quantity out 2, unit price 2500 and
            // amount 2 × 2500 = 5000.
            Contient(Pdf(Etat(Caisse(), "COMPTABILITE", "FicheDeSuivi.rpt", _Service.pvgInsertIntoDatasetEtatFichedeSuivi)), M + "FA", M + " client | " + M + " cleaning | 2 | 2500 | 5000");
        }

        [Fact]
        public void Facture_PrintsTheInvoice()
        {
            // Same line as the follow-up sheet, plus the booking reference M+"REF".
            Contient(Pdf(Etat(Caisse(), "CAISSE", "Facture.rpt", _Service.pvgInsertIntoDatasetEtatFacture)), M + " cleaning | 2 | 2500 | 5000", M + "REF");
        }

        [Fact]
        public void Autres_PrintsThePaymentsReceived()
        {
            // The payment's transaction code, then the client, payment means 'OM' and amount 7000
            // from cinetpay_success.
            Contient(Pdf(Etat(Caisse(), "CAISSE", "Autres.rpt", _Service.pvgInsertIntoDatasetEtatAutres)), M + "TR", M + " client | OM | 7000");
        }

        [Fact]
        public void GuideRepartition_PrintsTheLinesPerService()
        {
            // One line for the service, worth 5000.
            Contient(Pdf(Etat(Caisse(), "CAISSE", "GuideRepartition.rpt", _Service.pvgInsertIntoDatasetEtatGuideRepartition)), M + " cleaning | 1 | 5000");
        }

        [Fact]
        public void AvancementDesTraveaux_PrintsTheBookings()
        {
            Contient(Pdf(Etat(Caisse(), "CAISSE", "AvancementDesTraveaux.rpt", _Service.pvgInsertIntoDatasetEtatAvancementDesTraveaux)), M + "FA", M + " client");
        }

        [Fact]
        public void FacturatipnListe_PrintsTheBookingsWithTheirAmount()
        {
            // Reference, client name and the booking's amount of 5000.
            Contient(Pdf(Etat(Caisse(), "CAISSE", "FacturationListe.rpt", _Service.pvgChargerDansDataSetFacturatipnListe)), M + "REF | " + M + " client | 5000");
        }

        [Fact]
        public void SituationStock_PrintsTheQuantitiesPerService()
        {
            // Quantity in 5, out 2, and remaining 5 − 2 = 3.
            Contient(Pdf(Etat(Caisse(), "CAISSE", "SituationStock.rpt", _Service.pvgChargerDansDataSetSituationStock)), M + " cleaning | 5 | 2 | 3");
        }

        [Fact]
        public void Bulletin_PrintsTheResultsWithTheLayoutTheDataNames()
        {
            // The request names Other.rpt but the PDF must say BulletinA.rpt, so the layout comes
            // from the matched bulletin row. The fragment stops at 15, so it matches the 15.5
            // score however the decimals are printed.
            Contient(Pdf(Etat(Bulletin(), "EXAMENS", "Other.rpt", _Service.pvgInsertIntoDatasetEtatBulletin)), "Report BulletinA.rpt", M + "TS | " + M + "UAC | 15");
        }

        [Fact]
        public void ResultatTest_PrintsTheResultWithTheLayoutTheDataNames()
        {
            // Here the test code selects B2, whose row names ResultatTest.rpt and scores 12.
            Contient(Pdf(Etat(Bulletin(), "EXAMENS", "Other.rpt", _Service.pvgInsertIntoDatasetEtatResultatTest)), "Report ResultatTest.rpt", M + "TT | " + M + "UAC | 12");
        }

        [Fact]
        public void Releve_PrintsTheUsersResultsOfThePeriod()
        {
            // Parentheses are escaped with backslashes inside PDF literal strings, hence the
            // escapes in this fragment. Both bulletin rows belong to the user in March, so the
            // statement lists 2 rows.
            Contient(Pdf(Etat(Bulletin(), "EXAMENS", "Releve.rpt", _Service.pvgInsertIntoDatasetEtatReleve)), "\\(2 rows\\)", M + "TS", M + "TT");
        }

        [Fact]
        public void Etablissement_PrintsTheBranchesOfTheEstablishmentGiven()
        {
            // Selects by establishment and sets operation type "ANT" itself, so Etat leaves this
            // period in place.
            clsEditionEtatEtablissement vloEtablissement = new clsEditionEtatEtablissement { ET_CODEETABLISSEMENT = M + "ET", AG_CODEAGENT = M + "AG", clsObjetEnvoi = Periode("ANT") };
            // One branch row, with an empty column between the label and the trailing 1.
            Contient(Pdf(Etat(vloEtablissement, "ETABLISSEMENT", "Etablissement.rpt", _Service.pvgInsertIntoDatasetEtatEtablissement)), "\\(1 rows\\)", M + "AN | " + M + " branch |  | 1");
        }

        [Fact]
        public void ArticlePrestation_PrintsTheAgentsServices()
        {
            clsEditionEtatArticlePrestation vloArticle = new clsEditionEtatArticlePrestation { AG_CODEAGENT = M + "AG" };
            // Only the agent code is set; the expected row is the service seeded with that agent.
            Contient(Pdf(Etat(vloArticle, "PRESTATIONS", "ArticlePrestation.rpt", _Service.pvgInsertIntoDatasetEtatArticlePrestation)), M + "PR | " + M + " cleaning");
        }

        [Fact]
        public void Requests_AreRefusedOutsideEtatsOrWithUnpairedFormulasAndAnswer99WithoutData()
        {
            // Uses dummy codes because the request is expected to be refused on its folder before
            // any data matters.
            clsEditionEtatComptabilite vloHors = new clsEditionEtatComptabilite { AN_CODEANTENNE = "x", AG_CODEAGENT = "x" };
            // The folder "../.." reaches above the report tree and is answered with this message.
            Assert.Equal("Invalid input !!! ET_DOSSIER / ET_NOMETAT", Etat(vloHors, "../..", "Journal.rpt", _Service.pvgInsertIntoDatasetEtatJournal).clsResultat.SL_MESSAGE);

            clsEditionEtatComptabilite vloFormules = new clsEditionEtatComptabilite { AN_CODEANTENNE = "x", AG_CODEAGENT = "x", ET_DOSSIER = "COMPTABILITE", ET_NOMETAT = "Journal.rpt", clsObjetEnvoi = Periode(), vappNomFormule = new[] { "a", "b" }, vappValeurFormule = new[] { "1" } };
            // Called directly rather than through Etat, which would replace these formula arrays
            // with one matched pair. Two names with one value are refused with GNE0001.
            clsEditionEtatComptabilite vloRefus = _Service.pvgInsertIntoDatasetEtatJournal(new List<clsEditionEtatComptabilite> { vloFormules }).Single();
            Assert.Equal("GNE0001", vloRefus.clsResultat.SL_CODEMESSAGE);
            Assert.Equal("Mandatory input !!! vappNomFormule", vloRefus.clsResultat.SL_MESSAGE);

            // A fresh branch code matches no rows, and the test expects reply code "99" rather
            // than an empty report.
            clsEditionEtatComptabilite vloVide = new clsEditionEtatComptabilite { AN_CODEANTENNE = Outils.Unique("none"), AG_CODEAGENT = "x" };
            Assert.Equal("99", Etat(vloVide, "COMPTABILITE", "Journal.rpt", _Service.pvgInsertIntoDatasetEtatJournal).clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void Server_RendersAReportWhosePdfCanBeFetched()
        {
            // Raw JSON request: the list is wrapped under "Objets", the period holds only
            // TYPEOPERATION, and both formula arrays are empty.
            string vlsCorps = "{\"Objets\":[{\"clsObjetEnvoi\":{\"TYPEOPERATION\":\"0\"},\"ET_DOSSIER\":\"EDITIONPLANCOMPTABLE\",\"ET_NOMETAT\":\"Plancomptable.rpt\",\"vappNomFormule\":[],\"vappValeurFormule\":[]}]}";
            using (HttpClient vloClient = new HttpClient())
            {
                // Blocks on .Result to stay synchronous, and posts to the JSON endpoint of the
                // service at ServerTests.Adresse.
                string vlsReponse = vloClient.PostAsync(ServerTests.Adresse + "NorneLiaCleanEditionServices.svc/pvgInsertIntoDatasetEtatPlancomptable", new StringContent(vlsCorps, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
                // The reply wraps the returned list under the method name followed by "Result".
                string vlsUrl = Newtonsoft.Json.Linq.JObject.Parse(vlsReponse)["pvgInsertIntoDatasetEtatPlancomptableResult"][0]["URL_ETAT"].ToString();
                Assert.StartsWith(ServerTests.Adresse + "Rapports/", vlsUrl);
                // The file is fetched back over HTTP under Rapports/, and it must hold the
                // fixture's account number, so a request without dates still reads the seeded
                // rows.
                Assert.Contains(M + "411001", vloClient.GetStringAsync(vlsUrl).Result);
            }
        }
    }
}
