/*
 * Exposes celpay transaction records through three service methods: one saves records and two list
 * them, one full and one trimmed to id and amount. Each method reads the OE_D and OE_X settings
 * into the shared clsDonnee member and switches the thread culture to fr-FR. It then checks every
 * input item before any data call, opens a transaction on clsDonnee, and hands each item to a
 * WSBLL.clsCelpay_transactionsWSBLL call. Results, failures and caught exceptions are all reported
 * as DTO entries whose clsResultat carries a code, a TRUE/FALSE flag and a message, so callers
 * read outcomes from the data rather than from exceptions.
 */
using System;
using System.Globalization;
using System.Threading;
using DrariRex.DTO.Common;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;
using WSDTO = DrariRex.DTO;
using WSBLL = DrariRex.WSBLL;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web.Http;
using System.Xml.Serialization;
using Newtonsoft.Json;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {

        //Methods containing the #pvgMaj prefix are used in update procedures
        //Methods containing the pvgList prefix are used in listing procedures
        #region celpay_transactions

        #region pvgMajCelpayTransactions
        public WSDTO.clsCelpay_transactions pvgMajCelpayTransactions(List<WSDTO.clsCelpay_transactions> Objets)
        {
            // One result holder serves the whole call: each item's SetValue overwrites it, and the
            // finally block reads its OR_BOOLEEN to close the transaction.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            // Both values come straight from the application settings on every call, so a setting
            // changed in the config file applies to the next request.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is a member shared by all three methods, and these two assignments must
            // happen before pvgDemarrerTransaction, which uses that same object.
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            // Every outcome is added to this list, but the method returns only one element: the
            // first one on a validation failure, the last one otherwise.
            var clsDTOResultat = new List<WSDTO.clsCelpay_transactions>();

            // The fr-FR culture governs the DateTime.Parse and double.Parse calls further down, so
            // input must follow French formats: a decimal comma, as in "1234,5" read as 1234.5,
            // and day-before-month dates.
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // This first pass checks every item before anything touches the database, so one bad
            // item among many stops the whole batch with no write at all.
            foreach (var objet in Objets)
            {
                // A missing clsObjetEnvoi is tested first because every later check reads
                // TYPEOPERATION through it.
                if (objet.clsObjetEnvoi == null)
                {
                    var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                    clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                    clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay_transactions.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsDTOResultat.Add(clsCelpay_transactions);
                    return clsDTOResultat[0];
                }

                // TYPEOPERATION picks which fields are mandatory below; a value other than "0",
                // "1" or "2" passes with no field checks at all.
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                    clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                    clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay_transactions.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsDTOResultat.Add(clsCelpay_transactions);
                    return clsDTOResultat[0];
                }

                // id_transaction is required for TYPEOPERATION "1" and "2" but not for "0", so "0"
                // is the only value that may arrive without an id.
                if (string.IsNullOrEmpty(objet.id_transaction) && (objet.clsObjetEnvoi.TYPEOPERATION == "1" || objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                    clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                    clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay_transactions.clsResultat.SL_MESSAGE = "Mandatory input !!! id_transaction";
                    clsDTOResultat.Add(clsCelpay_transactions);
                    return clsDTOResultat[0];
                 }

                // The sender, beneficiary, amount and creation date are required for TYPEOPERATION
                // "0" and "1", so "2" needs only id_transaction; for example, a "2" item with only
                // id_transaction set passes every check.
                if (string.IsNullOrEmpty(objet.id_utilisateur_expediteur) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                    clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                    clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay_transactions.clsResultat.SL_MESSAGE = "Mandatory input !!! id_utilisateur_expediteur";
                    clsDTOResultat.Add(clsCelpay_transactions);
                    return clsDTOResultat[0];
                 }

                if (string.IsNullOrEmpty(objet.id_utilisateur_beneficiaire) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                    clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                    clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay_transactions.clsResultat.SL_MESSAGE = "Mandatory input !!! id_utilisateur_beneficiaire";
                    clsDTOResultat.Add(clsCelpay_transactions);
                    return clsDTOResultat[0];
                 }

                if (string.IsNullOrEmpty(objet.montant) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                    clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                    clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay_transactions.clsResultat.SL_MESSAGE = "Mandatory input !!! montant";
                    clsDTOResultat.Add(clsCelpay_transactions);
                    return clsDTOResultat[0];
                 }

                if (string.IsNullOrEmpty(objet.created_at) && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                    clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                    clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay_transactions.clsResultat.SL_MESSAGE = "Mandatory input !!! created_at";
                    clsDTOResultat.Add(clsCelpay_transactions);
                    return clsDTOResultat[0];
                 }


            }

            // The save loop runs inside try/finally so the transaction opened next is always
            // closed, whatever the outcome.
            try
            {
                // All items share this one transaction on clsDonnee, so the batch is closed by a
                // single pvgTerminerTransaction call in the finally block.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var objet in Objets)
                {
                    // A fresh send object is built for each item. OE_D and OE_X are not copied
                    // onto it; they already reached clsDonnee above.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    var clsCelpay_transactionsWSBLL = new WSBLL.clsCelpay_transactionsWSBLL();

                    var clsBOCelpay_transactions = new clsCelpay_transactions();

                    clsBOCelpay_transactions.id_transaction = objet.id_transaction;
                    clsBOCelpay_transactions.id_utilisateur_expediteur = objet.id_utilisateur_expediteur;
                    clsBOCelpay_transactions.id_utilisateur_beneficiaire = objet.id_utilisateur_beneficiaire;
                    // An empty created_at, which is allowed for TYPEOPERATION "2", becomes the
                    // fixed DateTime built here. A non-empty one is parsed under fr-FR, so
                    // "05/03/…" means 5 March, and text that cannot be parsed throws
                    // FormatException into the generic catch.
                    clsBOCelpay_transactions.created_at = !string.IsNullOrEmpty(objet.created_at) ? DateTime.Parse(objet.created_at) : new DateTime(1900, 1, 1);
                    // An empty montant becomes 0. Otherwise parsing uses the fr-FR culture, so
                    // "250,75" gives 250.75, and a malformed amount throws into the generic catch.
                    clsBOCelpay_transactions.montant = !string.IsNullOrEmpty(objet.montant) ? double.Parse(objet.montant) : 0;
                    
                    // TYPEOPERATION travels with the business object, so pvgMiseajour receives the
                    // operation code along with the field values.
                    clsBOCelpay_transactions.TYPEOPERATION = objet.clsObjetEnvoi.TYPEOPERATION;

                    // The value returned by pvgMiseajour is passed to SetValue together with true
                    // and a fixed message; the outcome is then read back from OR_BOOLEEN below.
                    clsObjetRetour.SetValue(true, clsCelpay_transactionsWSBLL.pvgMiseajour(clsDonnee, clsBOCelpay_transactions, clsObjetEnvoi), "Operation successfully completed !!!");

                    // A success entry is added only when OR_BOOLEEN is true, so with three items
                    // the list holds up to three success entries and the last of them is returned.
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                        clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                        clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsCelpay_transactions.clsResultat.SL_RESULTAT = "TRUE";
                        clsCelpay_transactions.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        clsDTOResultat.Add(clsCelpay_transactions);
                    }
                }
                
            }
            catch (SqlException sqlEx)
            {
                // Clearing OR_BOOLEEN here makes the finally block pass true to
                // pvgTerminerTransaction. The error entry has no SL_CODEMESSAGE, only FALSE and
                // the SQL message.
                clsObjetRetour.OR_BOOLEEN = false;
                var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                clsCelpay_transactions.clsResultat.SL_MESSAGE = sqlEx.Message;

                clsDTOResultat.Add(clsCelpay_transactions);
            }
            catch (Exception ex)
            {
                // Parse errors from created_at or montant land here as well. Any success entries
                // already added stay in the list, but the error entry is appended after them, so
                // it is the one returned.
                clsObjetRetour.OR_BOOLEEN = false;

                var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                clsCelpay_transactions.clsResultat.SL_MESSAGE = ex.Message;

                clsDTOResultat.Add(clsCelpay_transactions);
            }
            finally
            {
                // The flag passed is the opposite of OR_BOOLEEN: false after a normal run, true
                // after either catch. It runs even if pvgDemarrerTransaction itself threw.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            // Returning the last element means that with items A, B and C, where C throws, the
            // caller sees only C's error entry, not the successes of A and B.
            return clsDTOResultat[clsDTOResultat.Count - 1];
        }
        #endregion

        //Methods containing the pvgList prefix are used in listing procedures
        #region pvgListCelpayTransactions
        public List<WSDTO.clsCelpay_transactions> pvgListeCelpayTransactions(List<clsObjetEnvoiListe> Objets)
        {
            // Same setup as the save method, but the result list is returned whole, so a caller
            // may get several rows per input item.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            var clsDTOResultat = new List<WSDTO.clsCelpay_transactions>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Only the send object and TYPEOPERATION are checked here, and a failure returns a
            // list holding just that one error entry.
            foreach (var objet in Objets)
            {
                if (objet.clsObjetEnvoi == null)
                {
                    var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                    clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                    clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay_transactions.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsDTOResultat.Add(clsCelpay_transactions);
                    return clsDTOResultat;
                }

                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                    clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                    clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay_transactions.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsDTOResultat.Add(clsCelpay_transactions);
                    return clsDTOResultat;
                } 
            }

            try
            {
                // The listing also opens a transaction on clsDonnee, closed in the finally block
                // with the same OR_BOOLEEN rule.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var objet in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    var clsCelpay_transactionsWSBLL = new WSBLL.clsCelpay_transactionsWSBLL();

                    // Only OE_PARAM is carried over from the input item; it is the sole filter
                    // handed to pvgChargerDansDataSet.
                    clsObjetEnvoi.OE_PARAM = objet.OE_PARAM;
                    // The loaded DataSet comes back through SetValue and is read from OR_DATASET.
                    // Only its first table is used below.
                    clsObjetRetour.SetValue(true, clsCelpay_transactionsWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");

                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        // Each row of the first table becomes one DTO with its own SUCCESS result;
                        // an empty table yields a single GNE0280 entry instead.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                             foreach (DataRow dataRow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                             {
						          var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                                  clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

									// Each column is converted with ToString, so a DBNull value
									// becomes an empty string rather than null.
									clsCelpay_transactions.id_transaction = dataRow["id_transaction"].ToString();
                                    clsCelpay_transactions.id_utilisateur_expediteur = dataRow["id_utilisateur_expediteur"].ToString();
                                    // If montant holds a number, ToString uses the fr-FR culture
                                    // set above, so 1234.5 is sent as "1234,5".
                                    clsCelpay_transactions.montant = dataRow["montant"].ToString();
                                    clsCelpay_transactions.id_utilisateur_beneficiaire = dataRow["id_utilisateur_beneficiaire"].ToString();
                                    // created_at is passed as text through pvgFormaterDate, which
                                    // sets the date format the client receives.
                                    clsCelpay_transactions.created_at = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dataRow["created_at"].ToString());

                                 clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                 clsCelpay_transactions.clsResultat.SL_RESULTAT = "TRUE";
                                 clsCelpay_transactions.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                 clsDTOResultat.Add(clsCelpay_transactions);
                             }
                        }
                        else
                        {
                            // Results for several input items are added to one list, so an item
                            // with no rows adds a GNE0280 entry between other items' data rows.
                            var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                            clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                            clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                            clsCelpay_transactions.clsResultat.SL_MESSAGE = "No items found !!!";
                            clsDTOResultat.Add(clsCelpay_transactions);
                        }
                    }
                    else 
                    {
                        // This branch builds the same GNE0280 entry as the empty-table case, so
                        // callers cannot tell a false OR_BOOLEEN from an empty result.
                        var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                        clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                        clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                        clsCelpay_transactions.clsResultat.SL_MESSAGE = "No items found !!!";
                        clsDTOResultat.Add(clsCelpay_transactions);
                    }
                }
                
            }
            catch (SqlException sqlEx)
            {
                // These catch blocks do not touch OR_BOOLEEN, so the flag given to
                // pvgTerminerTransaction reflects the last SetValue call made before the
                // exception. Rows already mapped stay in the list, followed by this error entry.
                var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                clsCelpay_transactions.clsResultat.SL_MESSAGE = sqlEx.Message;

                clsDTOResultat.Add(clsCelpay_transactions);
            }
            catch (Exception ex)
            {

                var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                clsCelpay_transactions.clsResultat.SL_MESSAGE = ex.Message;

                clsDTOResultat.Add(clsCelpay_transactions);
            }
            finally
            {
                // Negating OR_BOOLEEN gives false here after a normal listing, since SetValue was
                // last called with true.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            // The caller gets every entry in order: data rows, GNE0280 entries and, after an
            // exception, a final FALSE entry without a code.
            return clsDTOResultat;
        }
        #endregion

        #region pvgListCelpayTransactionsCombo
        /// <summary>
        /// Same flow as the full listing, but rows come from pvgChargerDansDataSetPourCombo and
        /// only id_transaction and montant are filled, which suits a pick list; the other DTO
        /// fields stay unset.
        /// </summary>
        public List<WSDTO.clsCelpay_transactions> pvgListeCelpayTransactionsCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            var clsDTOResultat = new List<WSDTO.clsCelpay_transactions>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            foreach (var objet in Objets)
            {
                if (objet.clsObjetEnvoi == null)
                {
                    var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                    clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                    clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay_transactions.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsDTOResultat.Add(clsCelpay_transactions);
                    return clsDTOResultat;
                }

                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                    clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                    clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay_transactions.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsDTOResultat.Add(clsCelpay_transactions);
                    return clsDTOResultat;
                } 
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (var objet in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    var clsCelpay_transactionsWSBLL = new WSBLL.clsCelpay_transactionsWSBLL();

                    clsObjetEnvoi.OE_PARAM = objet.OE_PARAM;
                    // The filter in OE_PARAM is passed unchanged; which rows come back depends on
                    // that combo query alone.
                    clsObjetRetour.SetValue(true, clsCelpay_transactionsWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");

                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                             foreach (DataRow dataRow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                             {
						          var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                                  clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

											// Only these two columns are read, so the combo result
											// set must contain them; a missing column makes the
											// DataRow lookup throw into the generic catch.
											clsCelpay_transactions.id_transaction = dataRow["id_transaction"].ToString();
											clsCelpay_transactions.montant = dataRow["montant"].ToString();

								 clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "SUCCESS";
								 clsCelpay_transactions.clsResultat.SL_RESULTAT = "TRUE";
								 clsCelpay_transactions.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
								 clsDTOResultat.Add(clsCelpay_transactions);
                             }
                        }
                        else
                        {
                            var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                            clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                            clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                            clsCelpay_transactions.clsResultat.SL_MESSAGE = "No items found !!!";
                            clsDTOResultat.Add(clsCelpay_transactions);
                        }
                    }
                    else 
                    {
                        var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                        clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                        clsCelpay_transactions.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                        clsCelpay_transactions.clsResultat.SL_MESSAGE = "No items found !!!";
                        clsDTOResultat.Add(clsCelpay_transactions);
                    }
                }
                
            }
            catch (SqlException sqlEx)
            {
                var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                clsCelpay_transactions.clsResultat.SL_MESSAGE = sqlEx.Message;

                clsDTOResultat.Add(clsCelpay_transactions);
            }
            catch (Exception ex)
            {

                var clsCelpay_transactions = new WSDTO.clsCelpay_transactions();
                clsCelpay_transactions.clsResultat = new WSDTO.Common.clsResultat();

                clsCelpay_transactions.clsResultat.SL_RESULTAT = "FALSE";
                clsCelpay_transactions.clsResultat.SL_MESSAGE = ex.Message;

                clsDTOResultat.Add(clsCelpay_transactions);
            }
            finally
            {
                // Closing works as in the full listing: the flag is the opposite of the last
                // stored OR_BOOLEEN, because neither catch clears it.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            return clsDTOResultat;
        }
        #endregion
        #endregion

    }
}
