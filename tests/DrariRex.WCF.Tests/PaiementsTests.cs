/*
 * Exercises the payment-side operations of NorneLiaCleanServices end to end. Each test builds a
 * fresh service object and keys made unique by Outils.Unique, so reads filtered by those keys see
 * only that test's rows. Most tests follow one path: add a record with operation "0", read it back
 * through the list call, change it with "1", read the combo list, delete it with "2", and check
 * that the list then answers GNE0280. Several tests also send a two-item batch that the service
 * rejects and check that neither item was kept. The movement test instead posts credits and debits
 * and checks the balance the service computes for each user.
 */
using System.Collections.Generic;
using System.Linq;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using Xunit;
using static DrariRex.WCF.Tests.Outils;

namespace DrariRex.WCF.Tests
{
    /// <summary>Payments, wallets, amounts, movement types, baskets and movements, as the service keeps them.</summary>
    public class PaiementsTests
    {
        /// <summary>
        /// Runs a CinetPay setting through add, read, change, combo read and delete, then shows
        /// that a batch holding the same setting twice is refused as a whole. Here the list call is
        /// filtered by id_cinetpay, so Outils.Liste(vlsId) reaches only this setting.
        /// </summary>
        [Fact]
        public void CinetPaySettings_AreAddedListedChangedAndDeleted()
        {
            // Service() first sets the static template folder the service reads, then builds a new
            // object; tests in this assembly run one at a time, so that static is not changed
            // under a running test.
            NorneLiaCleanServices vloService = Outils.Service();
            // Unique appends the first 10 hex digits of a new GUID to the prefix, e.g. "CP" plus
            // ten characters, so each run gets a key no other run has used.
            string vlsId = Outils.Unique("CP");
            // Every field a later read compares is filled here; apikey is made unique too and kept
            // on vloReglage, so the read can be compared against it.
            clsCinetpay vloReglage = new clsCinetpay { clsObjetEnvoi = Outils.Operation("0"), id_cinetpay = vlsId, id_pays = "CI", apikey = Outils.Unique("K"), site_id = "445566", currency = "XOF", customer_country = "CI", customer_state = "Abidjan", customer_zip_code = "00225" };
            // Reussi passes only when SL_CODEMESSAGE is "SUCCESS" and SL_RESULTAT is "TRUE"; the
            // service's SL_MESSAGE becomes the failure text, which shows why an add was refused.
            Reussi(vloService.pvgMajCinetpay(new List<clsCinetpay> { vloReglage }).clsResultat);

            // Single() needs the list to return exactly one item: zero or two would throw before
            // any Assert runs, which is how a stray duplicate row would show up.
            clsCinetpay vloLu = vloService.pvgListeCinetpay(Outils.Liste(vlsId)).Single();
            Reussi(vloLu.clsResultat);
            // Packing expected and read values into two arrays compares all seven fields in one
            // assert, position by position, and a failure prints both arrays whole; the two arrays
            // must keep the same field order.
            Assert.Equal(new[] { "CI", vloReglage.apikey, "445566", "XOF", "CI", "Abidjan", "00225" },
                new[] { vloLu.id_pays, vloLu.apikey, vloLu.site_id, vloLu.currency, vloLu.customer_country, vloLu.customer_state, vloLu.customer_zip_code });

            // The same object goes back with operation "1"; id_cinetpay is unchanged, so the
            // change lands on the row just added, and the Single() that follows confirms no second
            // row appeared.
            vloReglage.clsObjetEnvoi = Outils.Operation("1");
            vloReglage.currency = "EUR";
            vloReglage.customer_state = "Bouake";
            Reussi(vloService.pvgMajCinetpay(new List<clsCinetpay> { vloReglage }).clsResultat);
            vloLu = vloService.pvgListeCinetpay(Outils.Liste(vlsId)).Single();
            // Only the two fields changed above are compared; the others were already checked
            // after the add.
            Assert.Equal(new[] { "EUR", "Bouake" }, new[] { vloLu.currency, vloLu.customer_state });

            // The combo list takes the same filter and is checked only for the key and the country
            // it returns.
            clsCinetpay vloCombo = vloService.pvgListeCinetpayCombo(Outils.Liste(vlsId)).Single();
            Assert.Equal(new[] { vlsId, "CI" }, new[] { vloCombo.id_cinetpay, vloCombo.id_pays });

            // The delete sends a new object carrying just operation "2" and the key, so no other
            // field is needed to remove the row.
            Reussi(vloService.pvgMajCinetpay(new List<clsCinetpay> { new clsCinetpay { clsObjetEnvoi = Outils.Operation("2"), id_cinetpay = vlsId } }).clsResultat);
            // After a delete the list still returns one item; Absent checks that its result
            // carries GNE0280 and "FALSE".
            Absent(vloService.pvgListeCinetpay(Outils.Liste(vlsId)).Single().clsResultat);

            // vloReglage is turned back into an add so it can be sent twice in one batch.
            vloReglage.clsObjetEnvoi = Outils.Operation("0");
            // Both entries are the same object with the same key; the batch answers "FALSE", and
            // the next read shows the first copy was not kept either.
            Assert.Equal("FALSE", vloService.pvgMajCinetpay(new List<clsCinetpay> { vloReglage, vloReglage }).clsResultat.SL_RESULTAT);
            Absent(vloService.pvgListeCinetpay(Outils.Liste(vlsId)).Single().clsResultat);
        }

        /// <summary>
        /// Same path for CinetPay successes, but the list is filtered by the user id rather than by
        /// id_cinsuc; the test's unique user keeps the read to its own row.
        /// </summary>
        [Fact]
        public void CinetPaySuccesses_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsId = Outils.Unique("CS"), vlsUtilisateur = Outils.Unique("U");
            // Amounts travel as strings with a comma as decimal mark, and the read must give
            // "1500,5" back exactly as sent.
            clsCinetpay_success vloSucces = new clsCinetpay_success { clsObjetEnvoi = Outils.Operation("0"), id_cinsuc = vlsId, id_cinetrans = Outils.Unique("CT"), id_utilisateur = vlsUtilisateur, id_transaction = Outils.Unique("TR"), montant = "1500,5", moyen_paiement = "OM", id_operateur = "OP1", date_paiement = "10/04/2024", created_at = "11/04/2024" };
            Reussi(vloService.pvgMajCinetpaySuccess(new List<clsCinetpay_success> { vloSucces }).clsResultat);

            clsCinetpay_success vloLu = vloService.pvgListeCinetpaySuccess(Outils.Liste(vlsUtilisateur)).Single();
            Reussi(vloLu.clsResultat);
            // date_paiement is left out of this array and checked next with StartsWith, so the
            // read value may carry more text after the date, while created_at must match exactly.
            Assert.Equal(new[] { vlsId, vloSucces.id_cinetrans, vloSucces.id_transaction, "1500,5", "OM", "OP1", "11/04/2024" },
                new[] { vloLu.id_cinsuc, vloLu.id_cinetrans, vloLu.id_transaction, vloLu.montant, vloLu.moyen_paiement, vloLu.id_operateur, vloLu.created_at });
            Assert.StartsWith("10/04/2024", vloLu.date_paiement);

            vloSucces.clsObjetEnvoi = Outils.Operation("1");
            vloSucces.montant = "2000";
            vloSucces.date_paiement = "12/04/2024";
            Reussi(vloService.pvgMajCinetpaySuccess(new List<clsCinetpay_success> { vloSucces }).clsResultat);
            vloLu = vloService.pvgListeCinetpaySuccess(Outils.Liste(vlsUtilisateur)).Single();
            // "2000" must come back as sent, without decimals added.
            Assert.Equal("2000", vloLu.montant);
            Assert.StartsWith("12/04/2024", vloLu.date_paiement);

            // The combo read, filtered by the same user, is checked only for the two keys.
            clsCinetpay_success vloCombo = vloService.pvgListeCinetpaySuccessCombo(Outils.Liste(vlsUtilisateur)).Single();
            Assert.Equal(new[] { vlsId, vloSucces.id_cinetrans }, new[] { vloCombo.id_cinsuc, vloCombo.id_cinetrans });

            vloSucces.clsObjetEnvoi = Outils.Operation("2");
            Reussi(vloService.pvgMajCinetpaySuccess(new List<clsCinetpay_success> { vloSucces }).clsResultat);
            Absent(vloService.pvgListeCinetpaySuccess(Outils.Liste(vlsUtilisateur)).Single().clsResultat);

            // a batch whose later item fails keeps none of it; a delete needs only the key
            vloSucces.clsObjetEnvoi = Outils.Operation("0");
            // vloMauvais differs from a valid add by created_at "31/02/2024", a day February does
            // not have, which makes the batch fail; it shares the user with vloSucces, so the read
            // below would show either one if it were kept.
            clsCinetpay_success vloMauvais = new clsCinetpay_success { clsObjetEnvoi = Outils.Operation("0"), id_cinsuc = Outils.Unique("CS"), id_cinetrans = "CT", id_utilisateur = vlsUtilisateur, id_transaction = "TR", montant = "1", moyen_paiement = "OM", id_operateur = "OP1", date_paiement = "10/04/2024", created_at = "31/02/2024" };
            Assert.Equal("FALSE", vloService.pvgMajCinetpaySuccess(new List<clsCinetpay_success> { vloSucces, vloMauvais }).clsResultat.SL_RESULTAT);
            Absent(vloService.pvgListeCinetpaySuccess(Outils.Liste(vlsUtilisateur)).Single().clsResultat);
            // Re-adding vloSucces alone now succeeds, showing the failed batch did not leave its
            // key taken.
            Reussi(vloService.pvgMajCinetpaySuccess(Un(vloSucces)).clsResultat);
            Reussi(vloService.pvgMajCinetpaySuccess(Un(new clsCinetpay_success { clsObjetEnvoi = Outils.Operation("2"), id_cinsuc = vlsId })).clsResultat);
            // The final read confirms the key-only delete removed the row.
            Absent(vloService.pvgListeCinetpaySuccess(Outils.Liste(vlsUtilisateur)).Single().clsResultat);
        }

        /// <summary>
        /// Same path for CinetPay transactions, listed by user id; this call also returns the
        /// stored transaction, whose transaction_id is checked.
        /// </summary>
        [Fact]
        public void CinetPayTransactions_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsId = Outils.Unique("CT"), vlsUtilisateur = Outils.Unique("U"), vlsTransaction = Outils.Unique("TR");
            clsCinetpay_transactions vloTransaction = new clsCinetpay_transactions { clsObjetEnvoi = Outils.Operation("0"), id_cinetrans = vlsId, id_cinetpay = "CP1", id_utilisateur = vlsUtilisateur, montant = "2500,5", transaction_id = vlsTransaction, payment_token = "tok", payment_url = "https://pay.example/t", statuss = "PENDING", code = "201", operator_id = "OP1", cel_phone_num = "0700000000", api_response_id = "API1", id_type_mouvement = "01", payment_method = "OM", messagess = "created", created_at = "20/06/2024" };
            // The returned object, not only its clsResultat, is kept, because the transaction_id
            // it carries is compared with the one sent.
            clsCinetpay_transactions vloRetour = vloService.pvgMajCinetpayTransactions(new List<clsCinetpay_transactions> { vloTransaction });
            Reussi(vloRetour.clsResultat);
            Assert.Equal(vlsTransaction, vloRetour.transaction_id);

            clsCinetpay_transactions vloLu = vloService.pvgListeCinetpayTransactions(Outils.Liste(vlsUtilisateur)).Single();
            Reussi(vloLu.clsResultat);
            // Fourteen fields are compared; id_utilisateur is covered by the filter that found the
            // row, and id_type_mouvement is not read back here.
            Assert.Equal(new[] { vlsId, "CP1", "2500,5", vlsTransaction, "tok", "https://pay.example/t", "PENDING", "201", "OP1", "0700000000", "API1", "OM", "created", "20/06/2024" },
                new[] { vloLu.id_cinetrans, vloLu.id_cinetpay, vloLu.montant, vloLu.transaction_id, vloLu.payment_token, vloLu.payment_url, vloLu.statuss, vloLu.code, vloLu.operator_id, vloLu.cel_phone_num, vloLu.api_response_id, vloLu.payment_method, vloLu.messagess, vloLu.created_at });

            vloTransaction.clsObjetEnvoi = Outils.Operation("1");
            vloTransaction.statuss = "ACCEPTED";
            vloTransaction.montant = "3000";
            Reussi(vloService.pvgMajCinetpayTransactions(new List<clsCinetpay_transactions> { vloTransaction }).clsResultat);
            vloLu = vloService.pvgListeCinetpayTransactions(Outils.Liste(vlsUtilisateur)).Single();
            // The status and amount changed on operation "1" are the only fields checked after the
            // change.
            Assert.Equal(new[] { "ACCEPTED", "3000" }, new[] { vloLu.statuss, vloLu.montant });

            clsCinetpay_transactions vloCombo = vloService.pvgListeCinetpayTransactionsCombo(Outils.Liste(vlsUtilisateur)).Single();
            // The combo read returns the row key together with transaction_id, and both must
            // match.
            Assert.Equal(new[] { vlsId, vlsTransaction }, new[] { vloCombo.id_cinetrans, vloCombo.transaction_id });

            vloTransaction.clsObjetEnvoi = Outils.Operation("2");
            Reussi(vloService.pvgMajCinetpayTransactions(new List<clsCinetpay_transactions> { vloTransaction }).clsResultat);
            Absent(vloService.pvgListeCinetpayTransactions(Outils.Liste(vlsUtilisateur)).Single().clsResultat);

            // a batch whose later item fails keeps none of it; a delete needs only the key
            vloTransaction.clsObjetEnvoi = Outils.Operation("0");
            // vloMauvaise has its own fresh keys, so only its impossible created_at "31/02/2024"
            // can make the batch fail.
            clsCinetpay_transactions vloMauvaise = new clsCinetpay_transactions { clsObjetEnvoi = Outils.Operation("0"), id_cinetrans = Outils.Unique("CT"), id_cinetpay = "CP1", id_utilisateur = vlsUtilisateur, montant = "1", transaction_id = Outils.Unique("TR"), payment_token = "tok", payment_url = "https://pay.example/t", statuss = "PENDING", code = "201", operator_id = "OP1", cel_phone_num = "0700000000", api_response_id = "API1", id_type_mouvement = "01", payment_method = "OM", messagess = "created", created_at = "31/02/2024" };
            Assert.Equal("FALSE", vloService.pvgMajCinetpayTransactions(new List<clsCinetpay_transactions> { vloTransaction, vloMauvaise }).clsResultat.SL_RESULTAT);
            Absent(vloService.pvgListeCinetpayTransactions(Outils.Liste(vlsUtilisateur)).Single().clsResultat);
            // Adding vloTransaction alone after the refused batch succeeds, so its key was not
            // left in use.
            Reussi(vloService.pvgMajCinetpayTransactions(Un(vloTransaction)).clsResultat);
            Reussi(vloService.pvgMajCinetpayTransactions(Un(new clsCinetpay_transactions { clsObjetEnvoi = Outils.Operation("2"), id_cinetrans = vlsId })).clsResultat);
            Absent(vloService.pvgListeCinetpayTransactions(Outils.Liste(vlsUtilisateur)).Single().clsResultat);
        }

        /// <summary>
        /// Same path for Celpay wallets, listed by user id; solde is a string amount with a comma
        /// decimal.
        /// </summary>
        [Fact]
        public void CelpayWallets_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsId = Outils.Unique("CW"), vlsUtilisateur = Outils.Unique("U");
            clsCelpay vloPortefeuille = new clsCelpay { clsObjetEnvoi = Outils.Operation("0"), id_celpay = vlsId, solde = "2500,75", id_utilisateur = vlsUtilisateur, created_at = "01/02/2024", updated_at = "01/02/2024" };
            Reussi(vloService.pvgMajCelpay(new List<clsCelpay> { vloPortefeuille }).clsResultat);

            clsCelpay vloLu = vloService.pvgListeCelpay(Outils.Liste(vlsUtilisateur)).Single();
            Reussi(vloLu.clsResultat);
            Assert.Equal(new[] { vlsId, "2500,75" }, new[] { vloLu.id_celpay, vloLu.solde });
            // created_at is checked with StartsWith, so the read value may carry more text after
            // the date.
            Assert.StartsWith("01/02/2024", vloLu.created_at);

            vloPortefeuille.clsObjetEnvoi = Outils.Operation("1");
            vloPortefeuille.solde = "3000";
            vloPortefeuille.updated_at = "03/02/2024";
            Reussi(vloService.pvgMajCelpay(new List<clsCelpay> { vloPortefeuille }).clsResultat);
            vloLu = vloService.pvgListeCelpay(Outils.Liste(vlsUtilisateur)).Single();
            Assert.Equal("3000", vloLu.solde);
            // updated_at is checked the same way after the change to "03/02/2024".
            Assert.StartsWith("03/02/2024", vloLu.updated_at);

            clsCelpay vloCombo = vloService.pvgListeCelpayCombo(Outils.Liste(vlsUtilisateur)).Single();
            // The combo read returns the balance along with the key, and it must already show the
            // changed "3000".
            Assert.Equal(new[] { vlsId, "3000" }, new[] { vloCombo.id_celpay, vloCombo.solde });

            vloPortefeuille.clsObjetEnvoi = Outils.Operation("2");
            Reussi(vloService.pvgMajCelpay(new List<clsCelpay> { vloPortefeuille }).clsResultat);
            Absent(vloService.pvgListeCelpay(Outils.Liste(vlsUtilisateur)).Single().clsResultat);

            // a batch whose later item fails keeps none of it; a delete needs only the key
            vloPortefeuille.clsObjetEnvoi = Outils.Operation("0");
            // The bad wallet has its own key and a valid updated_at; only created_at "31/02/2024"
            // is not a real date.
            clsCelpay vloMauvais = new clsCelpay { clsObjetEnvoi = Outils.Operation("0"), id_celpay = Outils.Unique("CW"), solde = "1", id_utilisateur = vlsUtilisateur, created_at = "31/02/2024", updated_at = "01/02/2024" };
            Assert.Equal("FALSE", vloService.pvgMajCelpay(new List<clsCelpay> { vloPortefeuille, vloMauvais }).clsResultat.SL_RESULTAT);
            Absent(vloService.pvgListeCelpay(Outils.Liste(vlsUtilisateur)).Single().clsResultat);
            Reussi(vloService.pvgMajCelpay(Un(vloPortefeuille)).clsResultat);
            Reussi(vloService.pvgMajCelpay(Un(new clsCelpay { clsObjetEnvoi = Outils.Operation("2"), id_celpay = vlsId })).clsResultat);
            Absent(vloService.pvgListeCelpay(Outils.Liste(vlsUtilisateur)).Single().clsResultat);
        }

        /// <summary>
        /// One transfer between two unique users must be found when listing by either user: the add
        /// is read back by the beneficiary, and the change, combo and delete are read by the
        /// sender.
        /// </summary>
        [Fact]
        public void CelpayTransactions_AreAddedListedForBothUsersChangedAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsId = Outils.Unique("CX"), vlsExpediteur = Outils.Unique("U"), vlsBeneficiaire = Outils.Unique("U");
            clsCelpay_transactions vloTransfert = new clsCelpay_transactions { clsObjetEnvoi = Outils.Operation("0"), id_transaction = vlsId, id_utilisateur_expediteur = vlsExpediteur, id_utilisateur_beneficiaire = vlsBeneficiaire, montant = "750,25", created_at = "05/03/2024" };
            Reussi(vloService.pvgMajCelpayTransactions(new List<clsCelpay_transactions> { vloTransfert }).clsResultat);

            // Reading by the beneficiary finds the row even though the add was keyed only by
            // id_transaction.
            clsCelpay_transactions vloLu = vloService.pvgListeCelpayTransactions(Outils.Liste(vlsBeneficiaire)).Single();
            Reussi(vloLu.clsResultat);
            Assert.Equal(new[] { vlsId, vlsExpediteur, vlsBeneficiaire, "750,25", "05/03/2024" },
                new[] { vloLu.id_transaction, vloLu.id_utilisateur_expediteur, vloLu.id_utilisateur_beneficiaire, vloLu.montant, vloLu.created_at });

            vloTransfert.clsObjetEnvoi = Outils.Operation("1");
            vloTransfert.montant = "800";
            Reussi(vloService.pvgMajCelpayTransactions(new List<clsCelpay_transactions> { vloTransfert }).clsResultat);
            // Reading by the sender after the change must show "800", so both user filters reach
            // the same row.
            Assert.Equal("800", vloService.pvgListeCelpayTransactions(Outils.Liste(vlsExpediteur)).Single().montant);

            clsCelpay_transactions vloCombo = vloService.pvgListeCelpayTransactionsCombo(Outils.Liste(vlsExpediteur)).Single();
            Assert.Equal(new[] { vlsId, "800" }, new[] { vloCombo.id_transaction, vloCombo.montant });

            vloTransfert.clsObjetEnvoi = Outils.Operation("2");
            Reussi(vloService.pvgMajCelpayTransactions(new List<clsCelpay_transactions> { vloTransfert }).clsResultat);
            // After the delete, the sender's list answers GNE0280.
            Absent(vloService.pvgListeCelpayTransactions(Outils.Liste(vlsExpediteur)).Single().clsResultat);

            // a batch whose later item fails keeps none of it; a delete needs only the key
            vloTransfert.clsObjetEnvoi = Outils.Operation("0");
            // The bad transfer uses the same two users and its own key, failing only on created_at
            // "31/02/2024".
            clsCelpay_transactions vloMauvais = new clsCelpay_transactions { clsObjetEnvoi = Outils.Operation("0"), id_transaction = Outils.Unique("CX"), id_utilisateur_expediteur = vlsExpediteur, id_utilisateur_beneficiaire = vlsBeneficiaire, montant = "1", created_at = "31/02/2024" };
            Assert.Equal("FALSE", vloService.pvgMajCelpayTransactions(new List<clsCelpay_transactions> { vloTransfert, vloMauvais }).clsResultat.SL_RESULTAT);
            Absent(vloService.pvgListeCelpayTransactions(Outils.Liste(vlsExpediteur)).Single().clsResultat);
            Reussi(vloService.pvgMajCelpayTransactions(Un(vloTransfert)).clsResultat);
            Reussi(vloService.pvgMajCelpayTransactions(Un(new clsCelpay_transactions { clsObjetEnvoi = Outils.Operation("2"), id_transaction = vlsId })).clsResultat);
            Absent(vloService.pvgListeCelpayTransactions(Outils.Liste(vlsExpediteur)).Single().clsResultat);
        }

        /// <summary>
        /// Same path for amounts, listed by id_montant; the three top_ flags are strings such as
        /// "1" and "0".
        /// </summary>
        [Fact]
        public void Amounts_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            // The label is unique as well, "5000 XOF " plus ten hex characters, so the changed
            // label can be told apart from earlier runs.
            string vlsId = Outils.Unique("MT"), vlsLibelle = Outils.Unique("5000 XOF ");
            clsMontant vloMontant = new clsMontant { clsObjetEnvoi = Outils.Operation("0"), id_montant = vlsId, libelle_montant = vlsLibelle, top_recharge = "1", top_transfert = "0", top_actif = "1" };
            Reussi(vloService.pvgMajMontant(new List<clsMontant> { vloMontant }).clsResultat);

            clsMontant vloLu = vloService.pvgListeMontant(Outils.Liste(vlsId)).Single();
            Reussi(vloLu.clsResultat);
            // The flags must come back as the same text "1", "0" and "1".
            Assert.Equal(new[] { vlsLibelle, "1", "0", "1" }, new[] { vloLu.libelle_montant, vloLu.top_recharge, vloLu.top_transfert, vloLu.top_actif });

            vloMontant.clsObjetEnvoi = Outils.Operation("1");
            vloMontant.libelle_montant = vlsLibelle + " bis";
            vloMontant.top_recharge = "0";
            vloMontant.top_transfert = "1";
            Reussi(vloService.pvgMajMontant(new List<clsMontant> { vloMontant }).clsResultat);
            vloLu = vloService.pvgListeMontant(Outils.Liste(vlsId)).Single();
            // Both flags were swapped on operation "1", and the read must show the swap along with
            // the new label.
            Assert.Equal(new[] { vlsLibelle + " bis", "0", "1" }, new[] { vloLu.libelle_montant, vloLu.top_recharge, vloLu.top_transfert });

            clsMontant vloCombo = vloService.pvgListeMontantCombo(Outils.Liste(vlsId)).Single();
            // The combo read returns key and label, and the label must already be the changed one.
            Assert.Equal(new[] { vlsId, vlsLibelle + " bis" }, new[] { vloCombo.id_montant, vloCombo.libelle_montant });

            vloMontant.clsObjetEnvoi = Outils.Operation("2");
            Reussi(vloService.pvgMajMontant(new List<clsMontant> { vloMontant }).clsResultat);
            Absent(vloService.pvgListeMontant(Outils.Liste(vlsId)).Single().clsResultat);

            // a batch whose later item fails keeps none of it; a delete needs only the key
            vloMontant.clsObjetEnvoi = Outils.Operation("0");
            // top_recharge "oui" is not a 0/1 value like the others, and that alone makes this
            // item fail.
            clsMontant vloMauvais = new clsMontant { clsObjetEnvoi = Outils.Operation("0"), id_montant = Outils.Unique("MT"), libelle_montant = vlsLibelle, top_recharge = "oui", top_transfert = "0", top_actif = "1" };
            Assert.Equal("FALSE", vloService.pvgMajMontant(new List<clsMontant> { vloMontant, vloMauvais }).clsResultat.SL_RESULTAT);
            Absent(vloService.pvgListeMontant(Outils.Liste(vlsId)).Single().clsResultat);
            Reussi(vloService.pvgMajMontant(Un(vloMontant)).clsResultat);
            Reussi(vloService.pvgMajMontant(Un(new clsMontant { clsObjetEnvoi = Outils.Operation("2"), id_montant = vlsId })).clsResultat);
            Absent(vloService.pvgListeMontant(Outils.Liste(vlsId)).Single().clsResultat);
        }

        /// <summary>
        /// Movement types go through add, read, change, combo and delete; this test has no
        /// refused-batch case.
        /// </summary>
        [Fact]
        public void MovementTypes_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsId = Outils.Unique("TM"), vlsLibelle = Outils.Unique("Remboursement ");
            // The whole record is built inline, since the change below sends a fresh object rather
            // than reusing this one.
            Reussi(vloService.pvgMajTypeMouvement(new List<clsType_mouvement> { new clsType_mouvement { clsObjetEnvoi = Outils.Operation("0"), id_type_mouvement = vlsId, libelle_type_mouvement = vlsLibelle, abreviation_type_mouvement = "RMB" } }).clsResultat);

            clsType_mouvement vloLu = vloService.pvgListeTypeMouvement(Outils.Liste(vlsId)).Single();
            Reussi(vloLu.clsResultat);
            Assert.Equal(new[] { vlsId, vlsLibelle, "RMB" }, new[] { vloLu.id_type_mouvement, vloLu.libelle_type_mouvement, vloLu.abreviation_type_mouvement });

            // The change resends every field under the same id_type_mouvement with operation "1".
            Reussi(vloService.pvgMajTypeMouvement(new List<clsType_mouvement> { new clsType_mouvement { clsObjetEnvoi = Outils.Operation("1"), id_type_mouvement = vlsId, libelle_type_mouvement = vlsLibelle + " bis", abreviation_type_mouvement = "RBS" } }).clsResultat);
            vloLu = vloService.pvgListeTypeMouvement(Outils.Liste(vlsId)).Single();
            Assert.Equal(new[] { vlsLibelle + " bis", "RBS" }, new[] { vloLu.libelle_type_mouvement, vloLu.abreviation_type_mouvement });

            clsType_mouvement vloCombo = vloService.pvgListeTypeMouvementCombo(Outils.Liste(vlsId)).Single();
            Assert.Equal(new[] { vlsId, vlsLibelle + " bis" }, new[] { vloCombo.id_type_mouvement, vloCombo.libelle_type_mouvement });

            Reussi(vloService.pvgMajTypeMouvement(new List<clsType_mouvement> { new clsType_mouvement { clsObjetEnvoi = Outils.Operation("2"), id_type_mouvement = vlsId } }).clsResultat);
            // After the delete, the list filtered by the type id answers GNE0280.
            Absent(vloService.pvgListeTypeMouvement(Outils.Liste(vlsId)).Single().clsResultat);
        }

        /// <summary>
        /// Movement type details are listed by their parent type id; here the refused duplicate
        /// batch comes before the first successful add.
        /// </summary>
        [Fact]
        public void MovementTypeDetails_AreAddedListedByTypeChangedAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            // vlsType is a new unique id, and this test adds no movement type with it, yet the
            // detail add below still succeeds.
            string vlsId = Outils.Unique("TD"), vlsType = Outils.Unique("TM"), vlsLibelle = Outils.Unique("Mobile money ");
            clsType_mouvement_detail vloDetail = new clsType_mouvement_detail { clsObjetEnvoi = Outils.Operation("0"), id_type_mouvement_detail = vlsId, id_type_mouvement = vlsType, libelle_type_mouvement_detail = vlsLibelle, abreviation_type_mouvement_detail = "MM" };
            // The same detail twice in one batch is refused, the read shows nothing kept, and the
            // next call adds it alone without trouble.
            Assert.Equal("FALSE", vloService.pvgMajTypeMouvementDetail(new List<clsType_mouvement_detail> { vloDetail, vloDetail }).clsResultat.SL_RESULTAT);
            Absent(vloService.pvgListeTypeMouvementDetail(Outils.Liste(vlsType)).Single().clsResultat);
            Reussi(vloService.pvgMajTypeMouvementDetail(new List<clsType_mouvement_detail> { vloDetail }).clsResultat);

            clsType_mouvement_detail vloLu = vloService.pvgListeTypeMouvementDetail(Outils.Liste(vlsType)).Single();
            Reussi(vloLu.clsResultat);
            Assert.Equal(new[] { vlsId, vlsType, vlsLibelle, "MM" }, new[] { vloLu.id_type_mouvement_detail, vloLu.id_type_mouvement, vloLu.libelle_type_mouvement_detail, vloLu.abreviation_type_mouvement_detail });

            // The change resends key, parent type, label and abbreviation under operation "1".
            Reussi(vloService.pvgMajTypeMouvementDetail(new List<clsType_mouvement_detail> { new clsType_mouvement_detail { clsObjetEnvoi = Outils.Operation("1"), id_type_mouvement_detail = vlsId, id_type_mouvement = vlsType, libelle_type_mouvement_detail = vlsLibelle + " bis", abreviation_type_mouvement_detail = "MMB" } }).clsResultat);
            vloLu = vloService.pvgListeTypeMouvementDetail(Outils.Liste(vlsType)).Single();
            Assert.Equal(new[] { vlsLibelle + " bis", "MMB" }, new[] { vloLu.libelle_type_mouvement_detail, vloLu.abreviation_type_mouvement_detail });

            clsType_mouvement_detail vloCombo = vloService.pvgListeTypeMouvementDetailCombo(Outils.Liste(vlsType)).Single();
            Assert.Equal(new[] { vlsId, vlsLibelle + " bis" }, new[] { vloCombo.id_type_mouvement_detail, vloCombo.libelle_type_mouvement_detail });

            Reussi(vloService.pvgMajTypeMouvementDetail(new List<clsType_mouvement_detail> { new clsType_mouvement_detail { clsObjetEnvoi = Outils.Operation("2"), id_type_mouvement_detail = vlsId } }).clsResultat);
            // The delete needs only the detail's own key, while the read that proves it still goes
            // by the parent type.
            Absent(vloService.pvgListeTypeMouvementDetail(Outils.Liste(vlsType)).Single().clsResultat);
        }

        /// <summary>
        /// Same path for baskets, listed by user id; quantite and top_panier are strings.
        /// </summary>
        [Fact]
        public void Baskets_AreAddedListedByUserChangedAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsId = Outils.Unique("PA"), vlsUtilisateur = Outils.Unique("U"), vlsSujet = Outils.Unique("SJ");
            clsPanier vloPanier = new clsPanier { clsObjetEnvoi = Outils.Operation("0"), id_panier = vlsId, id_utilisateur = vlsUtilisateur, id_sujet = vlsSujet, quantite = "2", top_panier = "1", created_at = "15/05/2024" };
            Reussi(vloService.pvgMajPanier(new List<clsPanier> { vloPanier }).clsResultat);

            clsPanier vloLu = vloService.pvgListePanier(Outils.Liste(vlsUtilisateur)).Single();
            Reussi(vloLu.clsResultat);
            Assert.Equal(new[] { vlsId, vlsSujet, "2", "1" }, new[] { vloLu.id_panier, vloLu.id_sujet, vloLu.quantite, vloLu.top_panier });
            // created_at is compared with StartsWith, so the read value may carry more text after
            // the date.
            Assert.StartsWith("15/05/2024", vloLu.created_at);

            vloPanier.clsObjetEnvoi = Outils.Operation("1");
            vloPanier.quantite = "3";
            vloPanier.top_panier = "0";
            Reussi(vloService.pvgMajPanier(new List<clsPanier> { vloPanier }).clsResultat);
            vloLu = vloService.pvgListePanier(Outils.Liste(vlsUtilisateur)).Single();
            // Quantity goes from "2" to "3" and the top_panier flag from "1" to "0".
            Assert.Equal(new[] { "3", "0" }, new[] { vloLu.quantite, vloLu.top_panier });

            clsPanier vloCombo = vloService.pvgListePanierCombo(Outils.Liste(vlsUtilisateur)).Single();
            // The combo read returns the key and the changed quantity.
            Assert.Equal(new[] { vlsId, "3" }, new[] { vloCombo.id_panier, vloCombo.quantite });

            vloPanier.clsObjetEnvoi = Outils.Operation("2");
            Reussi(vloService.pvgMajPanier(new List<clsPanier> { vloPanier }).clsResultat);
            Absent(vloService.pvgListePanier(Outils.Liste(vlsUtilisateur)).Single().clsResultat);

            // a batch whose later item fails keeps none of it; a delete needs only the key
            vloPanier.clsObjetEnvoi = Outils.Operation("0");
            // The bad basket shares the user and subject with vloPanier and fails only on
            // created_at "31/02/2024".
            clsPanier vloMauvais = new clsPanier { clsObjetEnvoi = Outils.Operation("0"), id_panier = Outils.Unique("PA"), id_utilisateur = vlsUtilisateur, id_sujet = vlsSujet, quantite = "1", top_panier = "1", created_at = "31/02/2024" };
            Assert.Equal("FALSE", vloService.pvgMajPanier(new List<clsPanier> { vloPanier, vloMauvais }).clsResultat.SL_RESULTAT);
            Absent(vloService.pvgListePanier(Outils.Liste(vlsUtilisateur)).Single().clsResultat);
            // Adding vloPanier alone after the refused batch succeeds, so the failure left nothing
            // behind.
            Reussi(vloService.pvgMajPanier(Un(vloPanier)).clsResultat);
            Reussi(vloService.pvgMajPanier(Un(new clsPanier { clsObjetEnvoi = Outils.Operation("2"), id_panier = vlsId })).clsResultat);
            Absent(vloService.pvgListePanier(Outils.Liste(vlsUtilisateur)).Single().clsResultat);
        }

        /// <summary>
        /// Posts movements for fresh users and reads the balance the service computes for each of
        /// them; a refused batch must leave the balance unchanged.
        /// </summary>
        [Fact]
        public void Movements_ArePostedAndTheBalanceIsCreditsLessDebitsOfThatUser()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsPayeur = Outils.Unique("U"), vlsBeneficiaire = Outils.Unique("U");
            // The payer first gets a credit of 1500,5 with a zero debit; no key is sent for the
            // movement itself.
            Reussi(vloService.pvgMouvement(new List<clsMouvement> { new clsMouvement { clsObjetEnvoi = Outils.Operation("0"), id_type_mouvement = "01", libelle_mouvement = "Recharge", id_utilisateur = vlsPayeur, montant_debit_mouvement = "0", montant_credit_mouvement = "1500,5" } }).clsResultat);
            // One transfer movement names the payer on the debit side and the beneficiary on the
            // credit side, with 500 on each.
            Reussi(vloService.pvgMouvement(new List<clsMouvement> { new clsMouvement { clsObjetEnvoi = Outils.Operation("0"), id_type_mouvement = "02", libelle_mouvement = "Transfert", id_utilisateur = vlsPayeur, id_utilisateurDebit = vlsPayeur, id_utilisateurCredit = vlsBeneficiaire, montant_debit_mouvement = "500", montant_credit_mouvement = "500" } }).clsResultat);

            // The balance is requested with a one-item list holding only the operation and the
            // user id.
            clsMouvement vloSolde = vloService.pvgChargerDansDataSetSoldeCompte(new List<clsMouvement> { new clsMouvement { clsObjetEnvoi = Outils.Operation("0"), id_utilisateur = vlsPayeur } });
            Reussi(vloSolde.clsResultat);
            // 1500,5 credited less 500 debited leaves 1000,5 for the payer, written back with a
            // comma.
            Assert.Equal("1000,5", vloSolde.SOLDE);
            // The beneficiary's 500 comes only from the credit side of the transfer, so one
            // movement counts for both users.
            Assert.Equal("500", vloService.pvgChargerDansDataSetSoldeCompte(new List<clsMouvement> { new clsMouvement { clsObjetEnvoi = Outils.Operation("0"), id_utilisateur = vlsBeneficiaire } }).SOLDE);
            // A user with no movements gets "0", not an absent result.
            Assert.Equal("0", vloService.pvgChargerDansDataSetSoldeCompte(new List<clsMouvement> { new clsMouvement { clsObjetEnvoi = Outils.Operation("0"), id_utilisateur = Outils.Unique("U") } }).SOLDE);

            // a batch whose later movement fails posts none of them
            string vlsAutre = Outils.Unique("U");
            clsMouvement vloRecharge = new clsMouvement { clsObjetEnvoi = Outils.Operation("0"), id_type_mouvement = "01", libelle_mouvement = "Recharge", id_utilisateur = vlsAutre, montant_debit_mouvement = "0", montant_credit_mouvement = "100" };
            // montant_credit_mouvement "cent" is not a number, which makes this second movement
            // fail.
            clsMouvement vloMauvais = new clsMouvement { clsObjetEnvoi = Outils.Operation("0"), id_type_mouvement = "01", libelle_mouvement = "Recharge", id_utilisateur = vlsAutre, montant_debit_mouvement = "0", montant_credit_mouvement = "cent" };
            Assert.Equal("FALSE", vloService.pvgMouvement(new List<clsMouvement> { vloRecharge, vloMauvais }).clsResultat.SL_RESULTAT);
            // vlsAutre still shows "0", so the 100 credit of vloRecharge was not posted.
            Assert.Equal("0", vloService.pvgChargerDansDataSetSoldeCompte(new List<clsMouvement> { new clsMouvement { clsObjetEnvoi = Outils.Operation("0"), id_utilisateur = vlsAutre } }).SOLDE);
        }
    }
}
