/*
 * Exposes three service operations over establishment records, and all three follow the same path.
 * Each loads the OE_D and OE_X application settings into the shared clsDonnee and switches the
 * thread to the fr-FR culture. It then checks every input item before touching the database and
 * runs the items through a clsEtablissementWSBLL call inside one transaction, opened with
 * pvgDemarrerTransaction and ended in a finally block with pvgTerminerTransaction.
 * pvgMajEtablissement writes records and returns a single status object, while the two list
 * operations flatten the rows of the first table of a returned DataSet into DTOs. Successes,
 * validation errors and caught exceptions all come back as a clsEtablissement whose clsResultat
 * holds a code, a TRUE/FALSE flag and a message.
 */
using DrariRex.BOJ;
using DrariRex.DTO;
using DrariRex.WSBLL;

using System;
using System.Collections.Generic;
using System.Data;
using DrariRex.DTO.Common;
using DrariRex.WSTOOLS;
using clsDate = WEB.WSTOOLS.clsDate;
using clsEtablissement = DrariRex.DTO.clsEtablissement;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;

using Newtonsoft.Json;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Configuration;


namespace DrariRex.WCF {
    public partial class NorneLiaCleanServices : INorneLiaCleanServices {
        /// <summary>
        /// Shared by every operation on this instance: each call overwrites its vogCleCryptage and
        /// vogUtilisateur and then opens and ends its transaction on this same object.
        /// </summary>
        private clsDonnee _clsDonnee = new clsDonnee();
        private string vlpTYPEOPERATION;
        /// <summary>
        /// Replacing this object changes which clsDonnee the next call configures and runs its
        /// transaction on.
        /// </summary>
        public clsDonnee clsDonnee {
            get => _clsDonnee; set => _clsDonnee = value;
        }

        /// <summary>
        /// 
        /// Mise à jour Etablissement---------------
        /// 
        /// </summary>
        public clsEtablissement pvgMajEtablissement(List<clsEtablissement> Objets) {

            // Its OR_BOOLEEN decides whether a SUCCESS entry is added for an item, and its
            // negation is what the finally block passes to pvgTerminerTransaction.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            // Read from configuration on every call rather than taken from the request, then
            // copied into clsDonnee before any transaction is started.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsEtablissement> lstMessages = new List<clsEtablissement>();

            // Set before the loops so that DateTime.Parse further down reads ET_DATECREATION and
            // ET_DATESAISIE in French day-first order; the culture stays on the thread after the
            // method returns.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // Checks every item before anything is written, so one invalid item stops the whole
            // batch. The first failing check on the first failing item ends the call. The list is
            // still empty here, so lstMessages[0] in each branch is the error entry just added.
            foreach (clsEtablissement clsEtablissement in Objets) {

                if (clsEtablissement.clsObjetEnvoi == null) {

                    clsEtablissement clsEtablissement1 = new clsEtablissement();
                    clsEtablissement1.clsResultat = new clsResultat();
                    clsEtablissement1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEtablissement1.clsResultat.SL_RESULTAT = "FALSE";
                    clsEtablissement1.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";

                    lstMessages.Add(clsEtablissement1);
                    return lstMessages[0];

                }

                // TYPEOPERATION selects which fields are required below: "1" and "2" need the
                // code, while "0" and "1" need every descriptive field. Any other non-empty value
                // passes all the remaining checks.
                if (string.IsNullOrEmpty(clsEtablissement.clsObjetEnvoi.TYPEOPERATION)) {

                    clsEtablissement clsEtablissement1 = new clsEtablissement();
                    clsEtablissement1.clsResultat = new clsResultat();
                    clsEtablissement1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEtablissement1.clsResultat.SL_RESULTAT = "FALSE";
                    clsEtablissement1.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";

                    lstMessages.Add(clsEtablissement1);
                    return lstMessages[0];

                }

                // Example: TYPEOPERATION "2" with an empty code fails here, while "2" with only a
                // code set passes every later check, since those checks apply only to "0" and "1".
                if (string.IsNullOrEmpty(clsEtablissement.ET_CODEETABLISSEMENT) && (clsEtablissement.clsObjetEnvoi.TYPEOPERATION == "1" || clsEtablissement.clsObjetEnvoi.TYPEOPERATION == "2")) {

                    clsEtablissement clsEtablissement1 = new clsEtablissement();
                    clsEtablissement1.clsResultat = new clsResultat();
                    clsEtablissement1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEtablissement1.clsResultat.SL_RESULTAT = "FALSE";
                    clsEtablissement1.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_CODEETABLISSEMENT";

                    lstMessages.Add(clsEtablissement1);
                    return lstMessages[0];

                }

                // For "0" the code may be empty but the label and each following field are
                // required. The checks run in this order, so only the first missing field is named
                // in the message.
                if (string.IsNullOrEmpty(clsEtablissement.ET_LIBELLEETABLISSEMENT) && (clsEtablissement.clsObjetEnvoi.TYPEOPERATION == "0" || clsEtablissement.clsObjetEnvoi.TYPEOPERATION == "1")) {

                    clsEtablissement clsEtablissement1 = new clsEtablissement();
                    clsEtablissement1.clsResultat = new clsResultat();
                    clsEtablissement1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEtablissement1.clsResultat.SL_RESULTAT = "FALSE";
                    clsEtablissement1.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_LIBELLEETABLISSEMENT";

                    lstMessages.Add(clsEtablissement1);
                    return lstMessages[0];

                }
                if (string.IsNullOrEmpty(clsEtablissement.ET_CONTACT) && (clsEtablissement.clsObjetEnvoi.TYPEOPERATION == "0" || clsEtablissement.clsObjetEnvoi.TYPEOPERATION == "1")) {

                    clsEtablissement clsEtablissement1 = new clsEtablissement();
                    clsEtablissement1.clsResultat = new clsResultat();
                    clsEtablissement1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEtablissement1.clsResultat.SL_RESULTAT = "FALSE";
                    clsEtablissement1.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_CONTACT";

                    lstMessages.Add(clsEtablissement1);
                    return lstMessages[0];

                }
                if (string.IsNullOrEmpty(clsEtablissement.ET_EMAIL) && (clsEtablissement.clsObjetEnvoi.TYPEOPERATION == "0" || clsEtablissement.clsObjetEnvoi.TYPEOPERATION == "1")) {

                    clsEtablissement clsEtablissement1 = new clsEtablissement();
                    clsEtablissement1.clsResultat = new clsResultat();
                    clsEtablissement1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEtablissement1.clsResultat.SL_RESULTAT = "FALSE";
                    clsEtablissement1.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_EMAIL";

                    lstMessages.Add(clsEtablissement1);
                    return lstMessages[0];

                }
                if (string.IsNullOrEmpty(clsEtablissement.ET_MOTDEPASSEEMAIL) && (clsEtablissement.clsObjetEnvoi.TYPEOPERATION == "0" || clsEtablissement.clsObjetEnvoi.TYPEOPERATION == "1")) {

                    clsEtablissement clsEtablissement1 = new clsEtablissement();
                    clsEtablissement1.clsResultat = new clsResultat();
                    clsEtablissement1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEtablissement1.clsResultat.SL_RESULTAT = "FALSE";
                    clsEtablissement1.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_MOTDEPASSEEMAIL";

                    lstMessages.Add(clsEtablissement1);
                    return lstMessages[0];

                }
                if (string.IsNullOrEmpty(clsEtablissement.ET_ADRESSEGEOGRAPHIQUE) && (clsEtablissement.clsObjetEnvoi.TYPEOPERATION == "0" || clsEtablissement.clsObjetEnvoi.TYPEOPERATION == "1")) {

                    clsEtablissement clsEtablissement1 = new clsEtablissement();
                    clsEtablissement1.clsResultat = new clsResultat();
                    clsEtablissement1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEtablissement1.clsResultat.SL_RESULTAT = "FALSE";
                    clsEtablissement1.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_ADRESSEGEOGRAPHIQUE";

                    lstMessages.Add(clsEtablissement1);
                    return lstMessages[0];

                }
                // Only presence is checked here, not format. An unparsable date therefore fails
                // later at DateTime.Parse inside the try, after the transaction has started, and
                // is reported through the general catch.
                if (string.IsNullOrEmpty(clsEtablissement.ET_DATECREATION) && (clsEtablissement.clsObjetEnvoi.TYPEOPERATION == "0" || clsEtablissement.clsObjetEnvoi.TYPEOPERATION == "1")) {

                    clsEtablissement clsEtablissement1 = new clsEtablissement();
                    clsEtablissement1.clsResultat = new clsResultat();
                    clsEtablissement1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEtablissement1.clsResultat.SL_RESULTAT = "FALSE";
                    clsEtablissement1.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DATECREATION";

                    lstMessages.Add(clsEtablissement1);
                    return lstMessages[0];

                }
                if (string.IsNullOrEmpty(clsEtablissement.ET_DATESAISIE) && (clsEtablissement.clsObjetEnvoi.TYPEOPERATION == "0" || clsEtablissement.clsObjetEnvoi.TYPEOPERATION == "1")) {

                    clsEtablissement clsEtablissement1 = new clsEtablissement();
                    clsEtablissement1.clsResultat = new clsResultat();
                    clsEtablissement1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEtablissement1.clsResultat.SL_RESULTAT = "FALSE";
                    clsEtablissement1.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DATESAISIE";

                    lstMessages.Add(clsEtablissement1);
                    return lstMessages[0];
                }
            }

            // One transaction covers all items, so every write made by this call ends together in
            // the finally block.
            try {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsEtablissement clsEtablissement in Objets) {

                    // A fresh clsObjetEnvoi is created for each item, so the OE_D and OE_X values
                    // set earlier are not on the object passed to pvgMiseajour; they remain only
                    // in clsDonnee.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    WSBLL.clsEtablissementWSBLL clsEtablissementWSBLL = new WSBLL.clsEtablissementWSBLL();

                    BOJ.clsEtablissement clsEtablissementBoj = new BOJ.clsEtablissement();
                    clsEtablissementBoj.ET_CODEETABLISSEMENT = clsEtablissement.ET_CODEETABLISSEMENT;
                    clsEtablissementBoj.ET_LIBELLEETABLISSEMENT = clsEtablissement.ET_LIBELLEETABLISSEMENT;
                    clsEtablissementBoj.ET_CONTACT = clsEtablissement.ET_CONTACT;
                    clsEtablissementBoj.ET_EMAIL = clsEtablissement.ET_EMAIL;
                    clsEtablissementBoj.ET_MOTDEPASSEEMAIL = clsEtablissement.ET_MOTDEPASSEEMAIL;
                    clsEtablissementBoj.ET_ADRESSEGEOGRAPHIQUE = clsEtablissement.ET_ADRESSEGEOGRAPHIQUE;
                    // An empty date becomes the fixed year-1900 default. That can only happen for
                    // operations that skip the date checks, such as "2". A non-empty value is
                    // parsed with the fr-FR culture and throws FormatException if it does not
                    // parse.
                    clsEtablissementBoj.ET_DATECREATION = !string.IsNullOrEmpty(clsEtablissement.ET_DATECREATION) ? DateTime.Parse(clsEtablissement.ET_DATECREATION) : new DateTime(1900, 1, 1);
                    clsEtablissementBoj.ET_DATESAISIE = !string.IsNullOrEmpty(clsEtablissement.ET_DATESAISIE) ? DateTime.Parse(clsEtablissement.ET_DATESAISIE) : new DateTime(1900, 1, 1);

                    // The operation code travels on the business object, not on the clsObjetEnvoi
                    // passed alongside it.
                    clsEtablissementBoj.TYPEOPERATION = clsEtablissement.clsObjetEnvoi.TYPEOPERATION;

                    // SetValue receives true as its flag together with the pvgMiseajour result.
                    // The branch below then tests OR_BOOLEEN, and an exception from pvgMiseajour
                    // jumps straight to a catch without adding a SUCCESS entry.
                    clsObjetRetour.SetValue(true, clsEtablissementWSBLL.pvgMiseajour(clsDonnee,clsEtablissementBoj,clsObjetEnvoi), "Operation successfully completed !!!");

                    // One SUCCESS entry is added per item written, so three items give three
                    // entries, although only the last entry is returned.
                    if (clsObjetRetour.OR_BOOLEEN) {
                        clsEtablissement clsEtablissement1 = new clsEtablissement();
                        clsEtablissement1.clsResultat = new clsResultat();
                        clsEtablissement1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsEtablissement1.clsResultat.SL_RESULTAT = "TRUE";
                        clsEtablissement1.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                        lstMessages.Add(clsEtablissement1);
                    }
                }

            } catch(System.Data.SqlClient.SqlException oException) {
                // Clearing OR_BOOLEEN makes the finally block pass true to pvgTerminerTransaction.
                // SQL errors carry only the exception text and no SL_CODEMESSAGE.
                clsObjetRetour.OR_BOOLEEN = false;
                clsEtablissement clsEtablissement1 = new clsEtablissement();
                clsEtablissement1.clsResultat = new clsResultat();
                clsEtablissement1.clsResultat.SL_RESULTAT = "FALSE";
                clsEtablissement1.clsResultat.SL_MESSAGE = oException.Message;

                lstMessages.Add(clsEtablissement1);

            }catch(Exception oException) {
                // Any other failure, including a FormatException from the date parsing above, is
                // reported the same way.
                clsObjetRetour.OR_BOOLEEN = false;
                clsEtablissement clsEtablissement1 = new clsEtablissement();
                clsEtablissement1.clsResultat = new clsResultat();
                clsEtablissement1.clsResultat.SL_RESULTAT = "FALSE";
                clsEtablissement1.clsResultat.SL_MESSAGE = oException.Message;

                lstMessages.Add(clsEtablissement1);
            } finally {
                // Runs whether or not an exception occurred. The argument is false when the last
                // item left OR_BOOLEEN true, and true after either catch.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // Returns only the most recent entry. With three items where the third throws, the
            // list holds SUCCESS, SUCCESS and the error, and the caller sees just the error.
            return lstMessages[lstMessages.Count - 1];
        }


        /// <summary>
        /// 
        /// Liste Etablissement---------------
        /// 
        /// </summary>
        public List<clsEtablissement> pvgListeEtablissement(List<clsObjetEnvoiListe> Objets) {

            // Whatever OR_BOOLEEN holds after the last SetValue decides what the finally block
            // passes; the catch blocks in this method do not change it.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            // Collects entries for all requests, so a single call can return rows from several
            // loads.
            List<clsEtablissement> lstMessages = new List<clsEtablissement>();

            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // Each request must carry a clsObjetEnvoi with a non-empty TYPEOPERATION. The first
            // request that does not ends the call with a one-element error list, before any
            // transaction is opened.
            foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets) {

                if (clsObjetEnvoiListe.clsObjetEnvoi == null) {

                    clsEtablissement clsEtablissement = new clsEtablissement();
                    clsEtablissement.clsResultat = new clsResultat();
                    clsEtablissement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEtablissement.clsResultat.SL_RESULTAT = "FALSE";
                    clsEtablissement.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";

                    lstMessages.Add(clsEtablissement);
                    return lstMessages;
                }

                if (string.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION)) {

                    clsEtablissement clsEtablissement = new clsEtablissement();
                    clsEtablissement.clsResultat = new clsResultat();
                    clsEtablissement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEtablissement.clsResultat.SL_RESULTAT = "FALSE";
                    clsEtablissement.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";

                    lstMessages.Add(clsEtablissement);
                    return lstMessages;

                }

            }


            try {

                // One transaction wraps the loads for every request in this call.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets) {

                    clsObjetEnvoi = new clsObjetEnvoi();
                    WSBLL.clsEtablissementWSBLL clsEtablissementWSBLL = new WSBLL.clsEtablissementWSBLL();

                    // Only OE_PARAM is carried from the request into the fresh clsObjetEnvoi
                    // passed to the business layer; the TYPEOPERATION checked above is not copied.
                    clsObjetEnvoi.OE_PARAM = clsObjetEnvoiListe.OE_PARAM;

                    // The DataSet returned by pvgChargerDansDataSet is read back through
                    // OR_DATASET, and only its first table is used.
                    clsObjetRetour.SetValue(true, clsEtablissementWSBLL.pvgChargerDansDataSet(clsDonnee,clsObjetEnvoi), "Operation successfully completed !!!");

                    if (clsObjetRetour.OR_BOOLEEN) {

                        // Results from all requests are appended in order. For example, requests
                        // returning 3 rows and 0 rows give three SUCCESS entries followed by one
                        // GNE0280 entry.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0) {

                            foreach (DataRow row in clsObjetRetour.OR_DATASET.Tables[0].Rows) {

                                clsEtablissement clsEtablissement = new clsEtablissement();
                                clsEtablissement.clsResultat = new clsResultat();

                                // ToString turns a DBNull column into an empty string. A missing
                                // column name throws, and the general catch below reports that as
                                // an error entry.
                                clsEtablissement.ET_CODEETABLISSEMENT = row["ET_CODEETABLISSEMENT"].ToString();
                                clsEtablissement.ET_LIBELLEETABLISSEMENT = row["ET_LIBELLEETABLISSEMENT"].ToString();
                                clsEtablissement.ET_CONTACT = row["ET_CONTACT"].ToString();
                                clsEtablissement.ET_EMAIL = row["ET_EMAIL"].ToString();
                                clsEtablissement.ET_MOTDEPASSEEMAIL = row["ET_MOTDEPASSEEMAIL"].ToString();
                                clsEtablissement.ET_ADRESSEGEOGRAPHIQUE = row["ET_ADRESSEGEOGRAPHIQUE"].ToString();
                                // Dates are returned as strings formatted by
                                // clsDate.ClasseDate.pvgFormaterDate. pvgMajEtablissement parses
                                // this string form again on its way in.
                                clsEtablissement.ET_DATECREATION = clsDate.ClasseDate.pvgFormaterDate(row["ET_DATECREATION"].ToString());
                                clsEtablissement.ET_DATESAISIE = clsDate.ClasseDate.pvgFormaterDate(row["ET_DATESAISIE"].ToString());

                                clsEtablissement.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsEtablissement.clsResultat.SL_RESULTAT = "TRUE";
                                clsEtablissement.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                lstMessages.Add(clsEtablissement);
                            }
                        } else {

                            // An empty table is not treated as a failure. It adds one GNE0280
                            // entry, and the loop moves on to the next request.
                            clsEtablissement clsEtablissement = new clsEtablissement();
                            clsEtablissement.clsResultat = new clsResultat();
                            clsEtablissement.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsEtablissement.clsResultat.SL_RESULTAT = "FALSE";
                            clsEtablissement.clsResultat.SL_MESSAGE = "No items found !!!";

                            lstMessages.Add(clsEtablissement);
                        }

                    } else {

                        // Reached when OR_BOOLEEN is false after SetValue, and reported with the
                        // same GNE0280 entry as an empty result.
                        clsEtablissement clsEtablissement = new clsEtablissement();
                        clsEtablissement.clsResultat = new clsResultat();
                        clsEtablissement.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsEtablissement.clsResultat.SL_RESULTAT = "FALSE";
                        clsEtablissement.clsResultat.SL_MESSAGE = "No items found !!!";

                        lstMessages.Add(clsEtablissement);

                    }
                }
            } catch(System.Data.SqlClient.SqlException oException) {
                // Entries added for earlier requests stay in the list, so the caller gets partial
                // results followed by this error entry, which has no SL_CODEMESSAGE.
                clsEtablissement clsEtablissement = new clsEtablissement();
                clsEtablissement.clsResultat = new clsResultat();
                clsEtablissement.clsResultat.SL_RESULTAT = "FALSE";
                clsEtablissement.clsResultat.SL_MESSAGE = oException.Message;

                lstMessages.Add(clsEtablissement);

            }catch(System.Exception oException) {
                clsEtablissement clsEtablissement = new clsEtablissement();
                clsEtablissement.clsResultat = new clsResultat();
                clsEtablissement.clsResultat.SL_RESULTAT = "FALSE";
                clsEtablissement.clsResultat.SL_MESSAGE = oException.Message;

                lstMessages.Add(clsEtablissement);

            }finally {
                // Runs after success or either catch, passing the negation of the current
                // OR_BOOLEEN.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // Unlike pvgMajEtablissement, this returns the whole list, so every row and every
            // per-request message reaches the caller.
            return lstMessages;
        }


        /// <summary>
        /// 
        /// Lister Etablissementpour combo---------------
        /// 
        /// </summary>
        public List<clsEtablissement> pvgListeEtablissementCombo(List<clsObjetEnvoiListe> Objets) {

            // Follows the same flow as pvgListeEtablissement, but rows come from
            // pvgChargerDansDataSetPourCombo and each entry fills only the code and the label.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsEtablissement> lstMessages = new List<clsEtablissement>();

            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // Same pre-check as the full listing: the first request lacking clsObjetEnvoi or
            // TYPEOPERATION returns a one-element error list before any transaction starts.
            foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets) {

                if (clsObjetEnvoiListe.clsObjetEnvoi == null) {

                    clsEtablissement clsEtablissement = new clsEtablissement();
                    clsEtablissement.clsResultat = new clsResultat();
                    clsEtablissement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEtablissement.clsResultat.SL_RESULTAT = "FALSE";
                    clsEtablissement.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";

                    lstMessages.Add(clsEtablissement);
                    return lstMessages;
                }

                if (string.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION)) {

                    clsEtablissement clsEtablissement = new clsEtablissement();
                    clsEtablissement.clsResultat = new clsResultat();
                    clsEtablissement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsEtablissement.clsResultat.SL_RESULTAT = "FALSE";
                    clsEtablissement.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";

                    lstMessages.Add(clsEtablissement);
                    return lstMessages;
                }
            }


            try {

                // A single transaction spans every request, and it ends in the finally block
                // below.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets) {

                    clsObjetEnvoi = new clsObjetEnvoi();
                    WSBLL.clsEtablissementWSBLL clsEtablissementWSBLL = new WSBLL.clsEtablissementWSBLL();

                    // As in the full listing, OE_PARAM is the only request value forwarded to the
                    // business layer.
                    clsObjetEnvoi.OE_PARAM = clsObjetEnvoiListe.OE_PARAM;

                    clsObjetRetour.SetValue(true, clsEtablissementWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");

                    if (clsObjetRetour.OR_BOOLEEN) {
                        // Only the first table is read, and rows from every request accumulate in
                        // one list.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0) {
                            foreach (DataRow row in clsObjetRetour.OR_DATASET.Tables[0].Rows) {
                                clsEtablissement clsEtablissement = new clsEtablissement();
                                clsEtablissement.clsResultat = new clsResultat();

                                // The other DTO fields stay at their defaults, so the table only
                                // needs these two columns; a missing one throws and is reported by
                                // the general catch.
                                clsEtablissement.ET_CODEETABLISSEMENT = row["ET_CODEETABLISSEMENT"].ToString();
                                clsEtablissement.ET_LIBELLEETABLISSEMENT = row["ET_LIBELLEETABLISSEMENT"].ToString();

                                clsEtablissement.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsEtablissement.clsResultat.SL_RESULTAT = "TRUE";
                                clsEtablissement.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                lstMessages.Add(clsEtablissement);
                            }
                        } else {

                            // An empty table adds a GNE0280 entry for this request, and later
                            // requests are still processed.
                            clsEtablissement clsEtablissement = new clsEtablissement();
                            clsEtablissement.clsResultat = new clsResultat();
                            clsEtablissement.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsEtablissement.clsResultat.SL_RESULTAT = "FALSE";
                            clsEtablissement.clsResultat.SL_MESSAGE = "No items found !!!";

                            lstMessages.Add(clsEtablissement);
                        }
                    } else {

                        // A false OR_BOOLEEN after SetValue is reported exactly like an empty
                        // table.
                        clsEtablissement clsEtablissement = new clsEtablissement();
                        clsEtablissement.clsResultat = new clsResultat();
                        clsEtablissement.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsEtablissement.clsResultat.SL_RESULTAT = "FALSE";
                        clsEtablissement.clsResultat.SL_MESSAGE = "No items found !!!";

                        lstMessages.Add(clsEtablissement);

                    }
                }
            } catch(System.Data.SqlClient.SqlException oException) {
                // Rows already added for earlier requests are kept ahead of this error entry.
                clsEtablissement clsEtablissement = new clsEtablissement();
                clsEtablissement.clsResultat = new clsResultat();
                clsEtablissement.clsResultat.SL_RESULTAT = "FALSE";
                clsEtablissement.clsResultat.SL_MESSAGE = oException.Message;

                lstMessages.Add(clsEtablissement);

            }catch(System.Exception oException) {
                clsEtablissement clsEtablissement = new clsEtablissement();
                clsEtablissement.clsResultat = new clsResultat();
                clsEtablissement.clsResultat.SL_RESULTAT = "FALSE";
                clsEtablissement.clsResultat.SL_MESSAGE = oException.Message;

                lstMessages.Add(clsEtablissement);
            }finally {
                // The flag passed is the negation of OR_BOOLEEN as the last SetValue left it,
                // since neither catch block changes it.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // Returns every entry collected: rows, per-request GNE0280 messages and any error
            // entry.
            return lstMessages;
        }

    }
}
