/*
 * Holds two groups of service methods. The database group (user-type combo, movement write,
 * account balance) follows one pattern. It copies two app settings onto the shared clsDonnee,
 * switches the thread culture to fr-FR, checks every request item before any database work, runs
 * all items in one transaction through a WSBLL class, and closes it in finally with the inverse of
 * the result holder's OR_BOOLEEN. The HTTP group talks to the payment service at the CINETPAY_URL
 * setting: a login that sends an API key and password, and contact, balance and transfer calls
 * that each take a token in the query string. These calls send form-encoded bodies, read the whole
 * JSON reply and map it with Newtonsoft.Json.
 */
using DrariRex.BOJ;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using DrariRex.WSBLL;
using DrariRex.WSTOOLS;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using clsMouvement = DrariRex.DTO.clsMouvement;
using clsCinetpay = DrariRex.DTO.clsCinetpay;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        #region TypeUtilisateur

        /// <summary>
        /// Procédure de chargement dans un dataset
        /// </summary>
        public List<clsTypeutilisateur> pvgListeTypeUtilisateurCombo(List<clsObjetEnvoiListe> Objets)
        {
            // One result holder serves the whole call. Each SetValue overwrites it, so the finally
            // block sees only the last item's OR_BOOLEEN.
            var loClsObjetRetour = new clsObjetRetour();
            var loClsObjetEnvoi = new clsObjetEnvoi();
            loClsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loClsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // The settings go onto the shared clsDonnee. loClsObjetEnvoi is replaced with a blank
            // instance for each item, so the loader never receives them through it.
            clsDonnee.vogCleCryptage = loClsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loClsObjetEnvoi.OE_X;

            var lobjListe = new List<clsTypeutilisateur>();
            // The thread culture becomes fr-FR, so later ToString conversions of column values use
            // French formatting.
            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // Every item is checked before the transaction. The first item lacking clsObjetEnvoi
            // or TYPEOPERATION ends the call with a one-entry list. An empty Objets list yields an
            // empty list.
            foreach (var loClsObjetEnvoiListe in Objets)
            {
                // The null test comes first, because the next check dereferences clsObjetEnvoi.
                if (loClsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    var clsTypeutilisateur = new clsTypeutilisateur();
                    clsTypeutilisateur.clsResultat = new clsResultat();
                    clsTypeutilisateur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypeutilisateur.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypeutilisateur.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    lobjListe.Add(clsTypeutilisateur);
                    return lobjListe;
                }

                if (string.IsNullOrEmpty(loClsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsTypeutilisateur = new clsTypeutilisateur();
                    clsTypeutilisateur.clsResultat = new clsResultat();
                    clsTypeutilisateur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypeutilisateur.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypeutilisateur.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    lobjListe.Add(clsTypeutilisateur);
                    return lobjListe;
                }
            }

            try
            {
                // The transaction start is inside the try. A failure to open it becomes an error
                // entry, and finally still runs.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var loClsObjetEnvoiListe in Objets)
                {
                    loClsObjetEnvoi = new clsObjetEnvoi();
                    var loclsTypeutilisateurWSBLL = new clsTypeutilisateurWSBLL();
                    // The item's OE_PARAM goes unchanged to the combo loader. TYPEOPERATION was
                    // only checked for presence and is not sent.
                    loClsObjetEnvoi.OE_PARAM = loClsObjetEnvoiListe.OE_PARAM;
                    loClsObjetRetour.SetValue(true, loclsTypeutilisateurWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, loClsObjetEnvoi), "Operation successfully completed !!!");
                    if (loClsObjetRetour.OR_BOOLEEN == true)
                    {
                        // Each row of the first table yields one entry holding the code and label
                        // as text. An empty table yields one GNE0280 entry, so each item adds at
                        // least one entry unless an exception stops the loop.
                        if (loClsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow DBRow in loClsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var clsTypeutilisateur = new clsTypeutilisateur();
                                clsTypeutilisateur.clsResultat = new clsResultat();
                                clsTypeutilisateur.Tu_codeTypeutilisateur = DBRow["Tu_codeTypeutilisateur"].ToString();
                                clsTypeutilisateur.Tu_LibelleTypeUtilisateur = DBRow["Tu_LibelleTypeUtilisateur"].ToString();
                                clsTypeutilisateur.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsTypeutilisateur.clsResultat.SL_RESULTAT = "TRUE";
                                clsTypeutilisateur.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                lobjListe.Add(clsTypeutilisateur);
                            }
                        }
                        else
                        {
                            var clsTypeutilisateur = new clsTypeutilisateur();
                            clsTypeutilisateur.clsResultat = new clsResultat();
                            clsTypeutilisateur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsTypeutilisateur.clsResultat.SL_RESULTAT = "FALSE";
                            clsTypeutilisateur.clsResultat.SL_MESSAGE = "No items found !!!";
                            lobjListe.Add(clsTypeutilisateur);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN is reported with the same GNE0280 code as an empty
                        // table.
                        var clsTypeutilisateur = new clsTypeutilisateur();
                        clsTypeutilisateur.clsResultat = new clsResultat();
                        clsTypeutilisateur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsTypeutilisateur.clsResultat.SL_RESULTAT = "FALSE";
                        clsTypeutilisateur.clsResultat.SL_MESSAGE = "No items found !!!";
                        lobjListe.Add(clsTypeutilisateur);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Message-only entry with no SL_CODEMESSAGE, appended after any entries from
                // earlier items. The loop does not resume.
                var clsTypeutilisateur = new clsTypeutilisateur();
                clsTypeutilisateur.clsResultat = new clsResultat();
                clsTypeutilisateur.clsResultat.SL_RESULTAT = "FALSE";
                clsTypeutilisateur.clsResultat.SL_MESSAGE = ex.Message;
                lobjListe.Add(clsTypeutilisateur);

            }
            catch (Exception ex)
            {
                var clsTypeutilisateur = new clsTypeutilisateur();
                clsTypeutilisateur.clsResultat = new clsResultat();
                clsTypeutilisateur.clsResultat.SL_RESULTAT = "FALSE";
                clsTypeutilisateur.clsResultat.SL_MESSAGE = ex.Message;
                lobjListe.Add(clsTypeutilisateur);
            }
            finally
            {
                // The catch blocks do not clear OR_BOOLEEN. The argument is therefore the inverse
                // of the last completed SetValue, or of the holder's initial value if no call
                // completed.
                clsDonnee.pvgTerminerTransaction(!loClsObjetRetour.OR_BOOLEEN);
            }
            return lobjListe;
        }



        #endregion

        #region Mouvements

        /// <summary>
        /// Procédure pour ajouter une Mouvement
        /// </summary>
        public clsMouvement pvgMouvement(List<clsMouvement> Objets)
        {
            // Result holder for all items. The catch blocks clear its OR_BOOLEEN, so the finally
            // call receives true after an exception.
            var clsObjetRetour = new clsObjetRetour();
            var loClsObjetEnvoi = new clsObjetEnvoi();
            loClsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loClsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loClsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loClsObjetEnvoi.OE_X;

            var lobjListe = new List<clsMouvement>();
            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // Every item must carry clsObjetEnvoi, TYPEOPERATION, id_type_mouvement,
            // id_utilisateur and both amounts, whatever its TYPEOPERATION. The label, the credit
            // and debit user ids, id_examen and id_cinetrans are not checked. The first failing
            // field of the first failing item is the only entry returned.
            foreach (var loClsMouvement in Objets)
            {
                if (loClsMouvement.clsObjetEnvoi == null)
                {
                    var clsMouvement = new clsMouvement();
                    clsMouvement.clsResultat = new clsResultat();
                    clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                    clsMouvement.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    lobjListe.Add(clsMouvement);
                    return lobjListe[0];
                }

                if (string.IsNullOrEmpty(loClsMouvement.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsMouvement = new clsMouvement();
                    clsMouvement.clsResultat = new clsResultat();
                    clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                    clsMouvement.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    lobjListe.Add(clsMouvement);
                    return lobjListe[0];
                }

                if (string.IsNullOrEmpty(loClsMouvement.id_type_mouvement))
                {
                    var clsMouvement = new clsMouvement();
                    clsMouvement.clsResultat = new clsResultat();
                    clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                    clsMouvement.clsResultat.SL_MESSAGE = "Mandatory input !!! id_type_mouvement";
                    lobjListe.Add(clsMouvement);
                    return lobjListe[0];
                }

                if (string.IsNullOrEmpty(loClsMouvement.id_utilisateur))
                {
                    var clsMouvement = new clsMouvement();
                    clsMouvement.clsResultat = new clsResultat();
                    clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                    clsMouvement.clsResultat.SL_MESSAGE = "Mandatory input !!! id_utilisateur";
                    lobjListe.Add(clsMouvement);
                    return lobjListe[0];
                }

                // The amounts are checked for presence only and parsed later, inside the try. A
                // non-numeric amount therefore surfaces as the exception entry instead of a
                // GNE0001.
                if (string.IsNullOrEmpty(loClsMouvement.montant_debit_mouvement))
                {
                    var clsMouvement = new clsMouvement();
                    clsMouvement.clsResultat = new clsResultat();
                    clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                    clsMouvement.clsResultat.SL_MESSAGE = "Mandatory input !!! montant_debit_mouvement";
                    lobjListe.Add(clsMouvement);
                    return lobjListe[0];
                }

                if (string.IsNullOrEmpty(loClsMouvement.montant_credit_mouvement))
                {
                    var clsMouvement = new clsMouvement();
                    clsMouvement.clsResultat = new clsResultat();
                    clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                    clsMouvement.clsResultat.SL_MESSAGE = "Mandatory input !!! montant_credit_mouvement";
                    lobjListe.Add(clsMouvement);
                    return lobjListe[0];
                }

            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                // All movement writes share one transaction, with one call per item in request
                // order.
                foreach (var loClsMouvement in Objets)
                {
                    loClsObjetEnvoi = new clsObjetEnvoi();
                    var clsMouvementWSBLL = new clsMouvementWSBLL();
                    // Builds the typed BOJ movement from the DTO's strings. The blank send object
                    // passed alongside carries nothing.
                    var clsMouvement = new DrariRex.BOJ.clsMouvement();
                    clsMouvement.id_type_mouvement = loClsMouvement.id_type_mouvement;
                    clsMouvement.libelle_mouvement = loClsMouvement.libelle_mouvement;
                    clsMouvement.id_utilisateur = loClsMouvement.id_utilisateur;
                    clsMouvement.id_utilisateurCredit = loClsMouvement.id_utilisateurCredit;
                    clsMouvement.id_utilisateurDebit = loClsMouvement.id_utilisateurDebit;
                    clsMouvement.id_examen = loClsMouvement.id_examen;
                    clsMouvement.montant_debit_mouvement = Convert.ToDouble(loClsMouvement.montant_debit_mouvement);
                    clsMouvement.montant_credit_mouvement = Convert.ToDouble(loClsMouvement.montant_credit_mouvement);
                    clsMouvement.id_cinetrans = loClsMouvement.id_cinetrans;
                    // TYPEOPERATION reaches the write on the movement object, while
                    // loClsObjetEnvoi stays blank.
                    clsMouvement.TYPEOPERATION = loClsMouvement.clsObjetEnvoi.TYPEOPERATION;
                    clsObjetRetour.SetValue(true, clsMouvementWSBLL.pvgMouvement(clsDonnee, clsMouvement, loClsObjetEnvoi), "Operation successfully completed !!!");
                    // Only success adds an entry. A false result leaves the item without an entry,
                    // so the returned last entry can come from an earlier item.
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        var clsMouvementResultat = new clsMouvement();
                        clsMouvementResultat.clsResultat = new clsResultat();
                        clsMouvementResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsMouvementResultat.clsResultat.SL_RESULTAT = "TRUE";
                        clsMouvementResultat.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        lobjListe.Add(clsMouvementResultat);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Clearing the flag makes the finally call pass true. The exception entry is added
                // last, so it is what the caller receives.
                clsObjetRetour.OR_BOOLEEN = false;
                var clsMouvement = new clsMouvement();
                clsMouvement.clsResultat = new clsResultat();
                clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                clsMouvement.clsResultat.SL_MESSAGE = ex.Message;
                lobjListe.Add(clsMouvement);

            }
            catch (Exception ex)
            {
                clsObjetRetour.OR_BOOLEEN = false;
                var clsMouvement = new clsMouvement();
                clsMouvement.clsResultat = new clsResultat();
                clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                clsMouvement.clsResultat.SL_MESSAGE = ex.Message;
                lobjListe.Add(clsMouvement);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // Returns the last entry added: the final success, or the exception entry.
            return lobjListe[lobjListe.Count - 1];
        }


        /// <summary>
        /// Reads an account balance. Each item's id_utilisateur and TYPEOPERATION go to
        /// pvgChargerDansDataSetSoldeCompte, and each row of the first table becomes an entry whose
        /// SOLDE is text. Only the first entry of the list is returned, so with several items or
        /// rows the caller sees only the first balance.
        /// </summary>
        public clsMouvement pvgChargerDansDataSetSoldeCompte(List<clsMouvement> Objets)
        {
            var clsObjetRetour = new clsObjetRetour();
            var loClsObjetEnvoi = new clsObjetEnvoi();
            loClsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loClsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loClsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loClsObjetEnvoi.OE_X;

            var lobjListe = new List<clsMouvement>();
            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // clsObjetEnvoi, TYPEOPERATION and id_utilisateur are checked for every item before
            // the transaction, and the first failure is returned alone.
            foreach (var loClsMouvement in Objets)
            {
                if (loClsMouvement.clsObjetEnvoi == null)
                {
                    var clsMouvement = new clsMouvement();
                    clsMouvement.clsResultat = new clsResultat();
                    clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                    clsMouvement.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    lobjListe.Add(clsMouvement);
                    return lobjListe[0];
                }

                if (string.IsNullOrEmpty(loClsMouvement.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsMouvement = new clsMouvement();
                    clsMouvement.clsResultat = new clsResultat();
                    clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                    clsMouvement.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    lobjListe.Add(clsMouvement);
                    return lobjListe[0];
                }


                if (string.IsNullOrEmpty(loClsMouvement.id_utilisateur))
                {
                    var clsMouvement = new clsMouvement();
                    clsMouvement.clsResultat = new clsResultat();
                    clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                    clsMouvement.clsResultat.SL_MESSAGE = "Mandatory input !!! id_utilisateur";
                    lobjListe.Add(clsMouvement);
                    return lobjListe[0];
                }

            }


            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var loClsMouvement in Objets)
                {
                    loClsObjetEnvoi = new clsObjetEnvoi();
                    var clsMouvementWSBLL = new clsMouvementWSBLL();

                    // The loader receives its parameters by position: id_utilisateur first, then
                    // TYPEOPERATION.
                    loClsObjetEnvoi.OE_PARAM = new string[] { loClsMouvement.id_utilisateur, loClsMouvement.clsObjetEnvoi.TYPEOPERATION };

                    clsObjetRetour.SetValue(true, clsMouvementWSBLL.pvgChargerDansDataSetSoldeCompte(clsDonnee, loClsObjetEnvoi), "Operation successfully completed !!!");
                    // There is no branch for a false result here, so such an item adds no entry.
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow DBRow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var clsMouvementResultat = new clsMouvement();
                                clsMouvementResultat.clsResultat = new clsResultat();

                                clsMouvementResultat.SOLDE = Convert.ToDouble(DBRow["SOLDE"].ToString()).ToString();
                                clsMouvementResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsMouvementResultat.clsResultat.SL_RESULTAT = "TRUE";
                                clsMouvementResultat.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                lobjListe.Add(clsMouvementResultat);
                            }
                        }
                        else
                        {
                            // An empty table gives one GNE0280 entry for the item.
                            var clsMouvementResultat = new clsMouvement();
                            clsMouvementResultat.clsResultat = new clsResultat();
                            clsMouvementResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsMouvementResultat.clsResultat.SL_RESULTAT = "FALSE";
                            clsMouvementResultat.clsResultat.SL_MESSAGE = "No items found !!!";
                            lobjListe.Add(clsMouvementResultat);
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                // Message-only entry. Unlike pvgMouvement, OR_BOOLEEN is not cleared here, so
                // finally gets the inverse of the last completed SetValue.
                var clsMouvement = new clsMouvement();
                clsMouvement.clsResultat = new clsResultat();
                clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                clsMouvement.clsResultat.SL_MESSAGE = ex.Message;
                lobjListe.Add(clsMouvement);
            }
            catch (Exception ex)
            {
                var clsMouvement = new clsMouvement();
                clsMouvement.clsResultat = new clsResultat();
                clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                clsMouvement.clsResultat.SL_MESSAGE = ex.Message;
                lobjListe.Add(clsMouvement);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // Only the first entry is handed back, even when several items or rows produced
            // entries.
            return lobjListe[0];
        }
        #endregion

        #region CINETPAY
        /// <summary>
        /// Logs in to the payment service with an API key and password sent as form fields. On
        /// success the list holds one clsCinetpay mapped from the JSON reply. Any exception leaves
        /// the list empty with no error detail, including the WebException that GetResponse throws
        /// for an HTTP error status.
        /// </summary>
        public List<clsCinetpay> pvgDemendetoken(clsCinetpaytoken clsCinetpaytoken)
        {
            clsCinetpay clsCinetpay = new clsCinetpay();
            List<clsCinetpay> lobjListe = new List<clsCinetpay>();
            try
            {
                // The address is built from the CINETPAY_URL app setting, a fixed path and a
                // lang=fr query.
                HttpWebRequest LhttpWebRequest = (HttpWebRequest)HttpWebRequest.Create(ConfigurationManager.AppSettings["CINETPAY_URL"] + "/v1/auth/login?lang=fr");


                StringBuilder LstringBuilder = new StringBuilder();
                // Both values are URL-encoded, so characters such as & or = inside them cannot
                // split the form fields.
                LstringBuilder.Append("apikey=" + HttpUtility.UrlEncode(clsCinetpaytoken.Apikey) + "&");
                LstringBuilder.Append("password=" + HttpUtility.UrlEncode(clsCinetpaytoken.Password) + "&");
                LhttpWebRequest.Method = WebRequestMethods.Http.Post;
                LhttpWebRequest.ContentType = "application/x-www-form-urlencoded";
                // ContentLength is the StringBuilder's character count. It matches the byte count
                // because URL encoding leaves only ASCII, and the StreamWriter writes UTF-8, where
                // each ASCII character is one byte. It has to be set before the request stream is
                // opened.
                LhttpWebRequest.ContentLength = LstringBuilder.Length;

                // SecurityProtocol is a process-wide setting, so forcing TLS 1.2 here also applies
                // to every later outgoing request in the process. It is set before
                // GetRequestStream opens the connection.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                // Disposing the writer flushes and closes the request stream, which has to happen
                // before GetResponse sends the request.
                using (StreamWriter LstreamWriter = new StreamWriter(LhttpWebRequest.GetRequestStream()))
                {
                    LstreamWriter.Write(LstringBuilder);
                }
                // GetResponse throws WebException for an HTTP error status, which sends control to
                // the empty catch.
                HttpWebResponse LhttpWebResponse = (HttpWebResponse)LhttpWebRequest.GetResponse();
                string LstringJON = new StreamReader(LhttpWebResponse.GetResponseStream()).ReadToEnd();
                LhttpWebResponse.Close();
                // Newtonsoft maps the matching JSON properties onto clsCinetpay and, by default,
                // ignores the rest.
                clsCinetpay = JsonConvert.DeserializeObject<clsCinetpay>(LstringJON);
                lobjListe.Add(clsCinetpay);
            }
            catch (Exception)
            {
            }
            return lobjListe;
        }

        /// <summary>
        /// Registers contacts with the payment service. The whole contact list is serialized to one
        /// JSON array and sent as the single form field data, with the token in the query string.
        /// The reply is mapped to one clsDataContact in the returned list, and any exception leaves
        /// the list empty.
        /// </summary>
        public List<clsDataContact> pvgAddContact(List<clsCinetpayContact> listclsCinetpayContact, clsDataToken clsDataTokens)
        {
            clsDataContact clsDataContact = new clsDataContact();
            List<clsDataContact> lobjListe = new List<clsDataContact>();
            try
            {
                // A null clsDataTokens throws here and, like every other failure, is absorbed by
                // the catch.
                string token = clsDataTokens.token;

                HttpWebRequest LhttpWebRequest = (HttpWebRequest)HttpWebRequest.Create(ConfigurationManager.AppSettings["CINETPAY_URL"] + "/v1/transfer/contact?token=" + token + "&lang=fr");

                StringBuilder LstringBuilder = new StringBuilder();
                string ljson = JsonConvert.SerializeObject(listclsCinetpayContact);
                // The JSON is URL-encoded, which keeps the body ASCII, so the ContentLength in
                // characters equals the bytes written.
                LstringBuilder.Append("data=" + HttpUtility.UrlEncode(ljson));

                LhttpWebRequest.Method = WebRequestMethods.Http.Post;
                LhttpWebRequest.ContentType = "application/x-www-form-urlencoded";
                LhttpWebRequest.ContentLength = LstringBuilder.Length;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                using (StreamWriter LstreamWriter = new StreamWriter(LhttpWebRequest.GetRequestStream()))
                {
                    LstreamWriter.Write(LstringBuilder);
                }
                HttpWebResponse LhttpWebResponse = (HttpWebResponse)LhttpWebRequest.GetResponse();
                // The whole body is read as one string before the response is closed.
                string LstringJON = new StreamReader(LhttpWebResponse.GetResponseStream()).ReadToEnd();
                LhttpWebResponse.Close();

                // Nested arrays in the reply are flattened by plain text replacement before
                // mapping, e.g. {"data":[[{...}]]} becomes {"data":[{...}]}. Because the
                // replacement is textual, it also rewrites any [[ or ]] inside string values.
                string LstringJONAplati = LstringJON.Replace("[[", "[");
                LstringJONAplati = LstringJONAplati.Replace("]]", "]");
                clsDataContact = JsonConvert.DeserializeObject<clsDataContact>(LstringJONAplati);

                lobjListe.Add(clsDataContact);

            }
            catch (Exception)
            {
            }
            return lobjListe;
        }

        /// <summary>
        /// Reads the transfer account balance with a GET that carries the token in the query
        /// string. On success the returned object is the one mapped from the flattened JSON. On any
        /// exception it is the pre-built instance, with code set to -1 and message set to the
        /// exception's message.
        /// </summary>
        public clsSoldecompteTransfertCinetpay pvgSOLDE_COMPTE_TRANSFERT_CINET_PAY(string token)
        {
            clsSoldecompteTransfertCinetpay clsSoldecompteTransfertCinetpay = new clsSoldecompteTransfertCinetpay();
            try
            {
                HttpWebRequest LhttpWebRequest = (HttpWebRequest)HttpWebRequest.Create(ConfigurationManager.AppSettings["CINETPAY_URL"] + "/v1/transfer/check/balance?token=" + token + "&lang=fr");
                // A GET carries no body here, so neither ContentLength nor a request stream is
                // used.
                LhttpWebRequest.Method = WebRequestMethods.Http.Get;
                LhttpWebRequest.ContentType = "application/x-www-form-urlencoded";

                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                HttpWebResponse LhttpWebResponse = (HttpWebResponse)LhttpWebRequest.GetResponse();
                string LstringJON = new StreamReader(LhttpWebResponse.GetResponseStream()).ReadToEnd();
                LhttpWebResponse.Close();

                // Same [[ and ]] flattening as pvgAddContact, done before mapping.
                string LstringJONAplati = LstringJON.Replace("[[", "[");
                LstringJONAplati = LstringJONAplati.Replace("]]", "]");
                
                clsSoldecompteTransfertCinetpay = JsonConvert.DeserializeObject<clsSoldecompteTransfertCinetpay>(LstringJONAplati);

            }
            catch (Exception ex)
            {
                // Failure is signalled inside the returned object, not by an empty result as in
                // the other service calls.
                clsSoldecompteTransfertCinetpay.code = -1;
                clsSoldecompteTransfertCinetpay.message = ex.Message;
            }
            return clsSoldecompteTransfertCinetpay;
        }

        /// <summary>
        /// Sends money to contacts. The transfer list is serialized to one JSON array in the form
        /// field data and posted with the token in the query string, and the flattened reply is
        /// mapped to one clsDataTransferts. Any exception, including an HTTP error status, leaves
        /// the returned list empty.
        /// </summary>
        public List<clsDataTransferts> pvgAddTransfert(List<clsCinetpayMoneyContac> ListclsCinetpayMoneyContac, clsDataToken clsDataTokens)
        {
            clsDataTransferts clsDataTransferts = new clsDataTransferts();
            List<clsDataTransferts> lobjListe = new List<clsDataTransferts>();
            try
            {
                string token = clsDataTokens.token;

                HttpWebRequest LhttpWebRequest = (HttpWebRequest)HttpWebRequest.Create(ConfigurationManager.AppSettings["CINETPAY_URL"] + "/v1/transfer/money/send/contact?token=" + token + "&lang=fr");
                StringBuilder LstringBuilder = new StringBuilder();
                string ljson = JsonConvert.SerializeObject(ListclsCinetpayMoneyContac);
                // URL encoding keeps the body ASCII, so the character-count ContentLength below
                // matches the UTF-8 bytes written.
                LstringBuilder.Append("data=" + HttpUtility.UrlEncode(ljson));

                LhttpWebRequest.Method = WebRequestMethods.Http.Post;
                LhttpWebRequest.ContentType = "application/x-www-form-urlencoded";
                LhttpWebRequest.ContentLength = LstringBuilder.Length;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                using (StreamWriter LstreamWriter = new StreamWriter(LhttpWebRequest.GetRequestStream()))
                {
                    LstreamWriter.Write(LstringBuilder);
                }
                HttpWebResponse LhttpWebResponse = (HttpWebResponse)LhttpWebRequest.GetResponse();
                string LstringJON = new StreamReader(LhttpWebResponse.GetResponseStream()).ReadToEnd();
                LhttpWebResponse.Close();

                // Flattens nested arrays with the same textual replacement as the contact call.
                string LstringJONAplati = LstringJON.Replace("[[", "[");
                LstringJONAplati = LstringJONAplati.Replace("]]", "]");
                clsDataTransferts = JsonConvert.DeserializeObject<clsDataTransferts>(LstringJONAplati);

                lobjListe.Add(clsDataTransferts);

            }
            catch (Exception)
            {
            }
            // The list is empty when anything failed, and otherwise holds one mapped entry.
            return lobjListe;
        }

        #endregion

    }
}
