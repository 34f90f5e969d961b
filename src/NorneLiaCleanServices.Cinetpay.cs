/*
 * Provides three service operations over Cinetpay records: one writes a batch and two read records
 * back, either in full or as two columns. Each operation copies the OE_D and OE_X app settings
 * onto the shared clsDonnee, sets the thread culture, and then checks every input item before any
 * database work. It stops at the first bad item with a single GNE0001 entry. Valid input is
 * processed inside one transaction opened with pvgDemarrerTransaction and closed in a finally
 * block with pvgTerminerTransaction, while clsCinetpayWSBLL does the per-item data work. Caught
 * exceptions are returned as FALSE result entries rather than thrown to the caller.
 */
using DrariRex.BOJ;
using System.Collections.Generic;
using System;
using DrariRex.WSTOOLS;
using DrariRex.WSBLL;
using DrariRex.DTO;
using System.Configuration;
using Newtonsoft.Json;
using DrariRex.DTO.Common;
using clsCinetpay = DrariRex.DTO.clsCinetpay;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        #region clsCinetpay

        /// <summary>
        /// Writes a batch and returns one entry. All items are validated first, and any failure
        /// returns that error with nothing written. Otherwise each item is mapped to a
        /// BOJ.clsCinetpay and passed to pvgMiseajour inside one transaction. The method returns
        /// the last entry appended: the success entry of the last item, or the error entry if an
        /// exception stopped the loop. Example: with two valid items whose second write throws, the
        /// list is [SUCCESS, FALSE] and the FALSE entry is returned.
        /// </summary>
        public clsCinetpay pvgMajCinetpay(List<clsCinetpay> Objets)
        {
            clsObjetRetour vlObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vlObjetEnvoi = new clsObjetEnvoi();
            // The settings are read from the app config on every call and copied onto clsDonnee,
            // which every BLL call below receives. A missing key yields null.
            vlObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = vlObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlObjetEnvoi.OE_X;

            List<clsCinetpay> vlResultatList = new List<clsCinetpay>();

            // The culture is set before any data work so that culture-sensitive formatting and
            // parsing later on follow French rules, with a decimal comma. It remains set on the
            // thread after the method returns.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");

            // First pass, validation only. The whole list is checked before the transaction opens,
            // so a single bad item rejects the batch with no database work. The returned entry is
            // always index 0 because the list is still empty at this point.
            foreach (clsCinetpay vlValeurDepart in Objets)
            {
                // clsObjetEnvoi is tested first because every later check reads TYPEOPERATION from
                // it and would otherwise throw NullReferenceException.
                if (vlValeurDepart.clsObjetEnvoi == null)
                {
                    clsCinetpay vlResultat = new clsCinetpay();
                    vlResultat.clsResultat = new clsResultat();
                    vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vlResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlResultatList.Add(vlResultat);
                    return vlResultatList[0];
                }
                if (string.IsNullOrEmpty(vlValeurDepart.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCinetpay vlResultat = new clsCinetpay();
                    vlResultat.clsResultat = new clsResultat();
                    vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vlResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlResultatList.Add(vlResultat);
                    return vlResultatList[0];
                }

                // The required fields depend on TYPEOPERATION. id_cinetpay is needed for "1" and
                // "2", and the seven data fields checked below are needed for "0" and "1". So "0"
                // needs every field except id_cinetpay, "1" needs all eight, "2" needs only
                // id_cinetpay, and any other code passes with just TYPEOPERATION set.
                if (string.IsNullOrEmpty(vlValeurDepart.id_cinetpay) && (vlValeurDepart.clsObjetEnvoi.TYPEOPERATION == "1" || vlValeurDepart.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCinetpay vlResultat = new clsCinetpay();
                    vlResultat.clsResultat = new clsResultat();
                    vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vlResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! id_cinetpay";
                    vlResultatList.Add(vlResultat);
                    return vlResultatList[0];
                }

                // The checks run in field order, so when several fields are blank only the first
                // is named. For example, TYPEOPERATION "0" with both id_pays and apikey empty
                // reports id_pays.
                if (string.IsNullOrEmpty(vlValeurDepart.id_pays) && (vlValeurDepart.clsObjetEnvoi.TYPEOPERATION == "0" || vlValeurDepart.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay vlResultat = new clsCinetpay();
                    vlResultat.clsResultat = new clsResultat();
                    vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vlResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! id_pays";
                    vlResultatList.Add(vlResultat);
                    return vlResultatList[0];
                }

                if (string.IsNullOrEmpty(vlValeurDepart.apikey) && (vlValeurDepart.clsObjetEnvoi.TYPEOPERATION == "0" || vlValeurDepart.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay vlResultat = new clsCinetpay();
                    vlResultat.clsResultat = new clsResultat();
                    vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vlResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! apikey";
                    vlResultatList.Add(vlResultat);
                    return vlResultatList[0];
                }

                if (string.IsNullOrEmpty(vlValeurDepart.site_id) && (vlValeurDepart.clsObjetEnvoi.TYPEOPERATION == "0" || vlValeurDepart.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay vlResultat = new clsCinetpay();
                    vlResultat.clsResultat = new clsResultat();
                    vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vlResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! site_id";
                    vlResultatList.Add(vlResultat);
                    return vlResultatList[0];
                }

                // Only presence is tested, not format or length. Any non-empty text is accepted
                // here and handed to pvgMiseajour as is.
                if (string.IsNullOrEmpty(vlValeurDepart.currency) && (vlValeurDepart.clsObjetEnvoi.TYPEOPERATION == "0" || vlValeurDepart.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay vlResultat = new clsCinetpay();
                    vlResultat.clsResultat = new clsResultat();
                    vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vlResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! currency";
                    vlResultatList.Add(vlResultat);
                    return vlResultatList[0];
                }

                if (string.IsNullOrEmpty(vlValeurDepart.customer_country) && (vlValeurDepart.clsObjetEnvoi.TYPEOPERATION == "0" || vlValeurDepart.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay vlResultat = new clsCinetpay();
                    vlResultat.clsResultat = new clsResultat();
                    vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vlResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! customer_country";
                    vlResultatList.Add(vlResultat);
                    return vlResultatList[0];
                }

                if (string.IsNullOrEmpty(vlValeurDepart.customer_state) && (vlValeurDepart.clsObjetEnvoi.TYPEOPERATION == "0" || vlValeurDepart.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay vlResultat = new clsCinetpay();
                    vlResultat.clsResultat = new clsResultat();
                    vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vlResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! customer_state";
                    vlResultatList.Add(vlResultat);
                    return vlResultatList[0];
                }

                if (string.IsNullOrEmpty(vlValeurDepart.customer_zip_code) && (vlValeurDepart.clsObjetEnvoi.TYPEOPERATION == "0" || vlValeurDepart.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay vlResultat = new clsCinetpay();
                    vlResultat.clsResultat = new clsResultat();
                    vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vlResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! customer_zip_code";
                    vlResultatList.Add(vlResultat);
                    return vlResultatList[0];
                }
            }

            // Second pass, the writes. All items share one transaction, and the finally block
            // closes it whether the loop completes or throws.
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsCinetpay vlValeurDepart in Objets)
                {
                    // Each write receives a fresh, empty clsObjetEnvoi. The OE_D and OE_X values
                    // from the top are not copied onto it, because they already sit on clsDonnee.
                    vlObjetEnvoi = new clsObjetEnvoi();

                    // A new BLL instance is created per item, so no BLL state carries from one
                    // item to the next.
                    clsCinetpayWSBLL vlCinetpayBLL = new clsCinetpayWSBLL();
                    DrariRex.BOJ.clsCinetpay vlCinetpay = new DrariRex.BOJ.clsCinetpay();
                    vlCinetpay.id_cinetpay = vlValeurDepart.id_cinetpay;
                    vlCinetpay.id_pays = vlValeurDepart.id_pays;
                    vlCinetpay.apikey = vlValeurDepart.apikey;
                    vlCinetpay.currency = vlValeurDepart.currency;
                    vlCinetpay.site_id = vlValeurDepart.site_id;
                    vlCinetpay.customer_country = vlValeurDepart.customer_country;
                    vlCinetpay.customer_state = vlValeurDepart.customer_state;
                    vlCinetpay.customer_zip_code = vlValeurDepart.customer_zip_code;
                    // TYPEOPERATION is copied onto the BOJ object, which is the only place this
                    // call hands it to pvgMiseajour.
                    vlCinetpay.TYPEOPERATION = vlValeurDepart.clsObjetEnvoi.TYPEOPERATION;
                    // SetValue stores the pvgMiseajour result in vlObjetRetour. OR_BOOLEEN is read
                    // from it on the next line, and its final value also sets the flag passed to
                    // pvgTerminerTransaction.
                    vlObjetRetour.SetValue(true, vlCinetpayBLL.pvgMiseajour(clsDonnee, vlCinetpay, vlObjetEnvoi), "Operation successfully completed !!!");

                    // An entry is added only when OR_BOOLEEN is true. An item that comes back
                    // false adds nothing, and the loop moves on to the next item.
                    if (vlObjetRetour.OR_BOOLEEN)
                    {
                        clsCinetpay vlResultat = new clsCinetpay();
                        vlResultat.clsResultat = new clsResultat();
                        vlResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        vlResultat.clsResultat.SL_RESULTAT = "TRUE";
                        vlResultat.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        vlResultatList.Add(vlResultat);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException EX1)
            {
                // Setting OR_BOOLEEN to false means the finally block passes true to
                // pvgTerminerTransaction after any exception in this method. The entry carries
                // only FALSE and the exception text, with no SL_CODEMESSAGE.
                vlObjetRetour.OR_BOOLEEN = false;
                clsCinetpay vlResultat = new clsCinetpay();
                vlResultat.clsResultat = new clsResultat();
                vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                vlResultat.clsResultat.SL_MESSAGE = EX1.Message;
                vlResultatList.Add(vlResultat);
            }
            catch (Exception EX1)
            {
                // Non-SQL exceptions, including one thrown by pvgDemarrerTransaction itself, are
                // handled the same way as the SQL case above.
                vlObjetRetour.OR_BOOLEEN = false;
                clsCinetpay vlResultat = new clsCinetpay();
                vlResultat.clsResultat = new clsResultat();
                vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                vlResultat.clsResultat.SL_MESSAGE = EX1.Message;
                vlResultatList.Add(vlResultat);
            }
            finally
            {
                // Runs on every path once the try block is entered. The argument is the negation
                // of OR_BOOLEEN, so it is true after a caught exception and otherwise follows the
                // last SetValue.
                clsDonnee.pvgTerminerTransaction(!vlObjetRetour.OR_BOOLEEN);
            }

            // Returns the last entry, for example the second SUCCESS entry when a two-item batch
            // completes with both items true.
            return vlResultatList[vlResultatList.Count - 1];
        }

        /// <summary>
        /// Reads records. Each clsObjetEnvoiListe is one query whose OE_PARAM is passed to
        /// pvgChargerDansDataSet, and the results of all queries are appended to one list in input
        /// order. A query with no rows, or one that leaves OR_BOOLEEN false, adds a single GNE0280
        /// entry instead. Example: two queries returning 3 rows and 0 rows give four entries, the
        /// last being GNE0280.
        /// </summary>
        public List<clsCinetpay> pvgListeCinetpay(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vlObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vlObjetEnvoi = new clsObjetEnvoi();
            vlObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = vlObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlObjetEnvoi.OE_X;

            List<clsCinetpay> vlResultatList = new List<clsCinetpay>();

            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");

            // Only clsObjetEnvoi and its TYPEOPERATION are checked, and OE_PARAM is not validated.
            // The first failure returns a one-entry list.
            foreach (clsObjetEnvoiListe vlValeurDepart in Objets)
            {
                if (vlValeurDepart.clsObjetEnvoi == null)
                {
                    clsCinetpay vlResultat = new clsCinetpay();
                    vlResultat.clsResultat = new clsResultat();
                    vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vlResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlResultatList.Add(vlResultat);
                    return vlResultatList;
                }
                if (string.IsNullOrEmpty(vlValeurDepart.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCinetpay vlResultat = new clsCinetpay();
                    vlResultat.clsResultat = new clsResultat();
                    vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vlResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlResultatList.Add(vlResultat);
                    return vlResultatList;
                }
            }

            try
            {
                // The reads also run inside a transaction on clsDonnee, opened once for all
                // queries.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe vlValeurDepart in Objets)
                {
                    vlObjetEnvoi = new clsObjetEnvoi();

                    clsCinetpayWSBLL vlCinetpayBLL = new clsCinetpayWSBLL();

                    // OE_PARAM is the only value forwarded to the query. TYPEOPERATION, although
                    // required above, is not passed on.
                    vlObjetEnvoi.OE_PARAM = vlValeurDepart.OE_PARAM;

                    vlObjetRetour.SetValue(true, vlCinetpayBLL.pvgChargerDansDataSet(clsDonnee, vlObjetEnvoi), "Operation successfully completed !!!");

                    if (vlObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is read.
                        if (vlObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow vlDataRow in vlObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCinetpay vlResultat = new clsCinetpay();
                                vlResultat.clsResultat = new clsResultat();
                                // Each column is copied with ToString, so a DBNull value becomes
                                // an empty string rather than null. A column name absent from the
                                // result set makes the indexer throw, and the catch below turns
                                // that into an error entry.
                                vlResultat.id_cinetpay = vlDataRow["id_cinetpay"].ToString();
                                vlResultat.id_pays = vlDataRow["id_pays"].ToString();
                                vlResultat.apikey = vlDataRow["apikey"].ToString();
                                vlResultat.currency = vlDataRow["currency"].ToString();
                                vlResultat.site_id = vlDataRow["site_id"].ToString();
                                vlResultat.customer_country = vlDataRow["customer_country"].ToString();
                                vlResultat.customer_state = vlDataRow["customer_state"].ToString();
                                vlResultat.customer_zip_code = vlDataRow["customer_zip_code"].ToString();
                                vlResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vlResultat.clsResultat.SL_RESULTAT = "TRUE";
                                vlResultat.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                vlResultatList.Add(vlResultat);
                            }
                        }
                        else
                        {
                            clsCinetpay vlResultat = new clsCinetpay();
                            vlResultat.clsResultat = new clsResultat();
                            vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                            vlResultat.clsResultat.SL_MESSAGE = "No items found !!!";
                            vlResultatList.Add(vlResultat);
                        }
                    }
                    else
                    {
                        clsCinetpay vlResultat = new clsCinetpay();
                        vlResultat.clsResultat = new clsResultat();
                        vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                        vlResultat.clsResultat.SL_MESSAGE = "No items found !!!";
                        vlResultatList.Add(vlResultat);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException EX1)
            {
                // OR_BOOLEEN is left as the last SetValue set it, so the flag passed to
                // pvgTerminerTransaction depends on that value. Entries gathered before the
                // exception stay in the list, followed by this one.
                clsCinetpay vlResultat = new clsCinetpay();
                vlResultat.clsResultat = new clsResultat();
                vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                vlResultat.clsResultat.SL_MESSAGE = EX1.Message;
                vlResultatList.Add(vlResultat);
            }
            catch (Exception ex)
            {
                clsCinetpay vlResultat = new clsCinetpay();
                vlResultat.clsResultat = new clsResultat();
                vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                vlResultat.clsResultat.SL_MESSAGE = ex.Message;
                vlResultatList.Add(vlResultat);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!vlObjetRetour.OR_BOOLEEN);
            }

            // The whole list is returned, and it can mix data entries with GNE0280 or error
            // entries. The caller must therefore check SL_RESULTAT on each entry.
            return vlResultatList;
        }

        /// <summary>
        /// Follows the same flow as pvgListeCinetpay, but calls pvgChargerDansDataSetPourCombo and
        /// copies only id_cinetpay and id_pays from each row.
        /// </summary>
        public List<clsCinetpay> pvgListeCinetpayCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vlObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vlObjetEnvoi = new clsObjetEnvoi();
            vlObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = vlObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlObjetEnvoi.OE_X;

            List<clsCinetpay> vlResultatList = new List<clsCinetpay>();

            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("fr-FR");

            foreach (clsObjetEnvoiListe vlValeurDepart in Objets)
            {
                if (vlValeurDepart.clsObjetEnvoi == null)
                {
                    clsCinetpay vlResultat = new clsCinetpay();
                    vlResultat.clsResultat = new clsResultat();
                    vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vlResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlResultatList.Add(vlResultat);
                    return vlResultatList;
                }
                if (string.IsNullOrEmpty(vlValeurDepart.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCinetpay vlResultat = new clsCinetpay();
                    vlResultat.clsResultat = new clsResultat();
                    vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vlResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlResultatList.Add(vlResultat);
                    return vlResultatList;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe vlValeurDepart in Objets)
                {
                    vlObjetEnvoi = new clsObjetEnvoi();

                    clsCinetpayWSBLL vlCinetpayBLL = new clsCinetpayWSBLL();

                    vlObjetEnvoi.OE_PARAM = vlValeurDepart.OE_PARAM;

                    vlObjetRetour.SetValue(true, vlCinetpayBLL.pvgChargerDansDataSetPourCombo(clsDonnee, vlObjetEnvoi), "Operation successfully completed !!!");

                    if (vlObjetRetour.OR_BOOLEEN)
                    {
                        if (vlObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow vlDataRow in vlObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCinetpay vlResultat = new clsCinetpay();
                                vlResultat.clsResultat = new clsResultat();
                                // Only these two columns are read. The other fields of each entry
                                // are left unset, so a caller of this operation cannot rely on
                                // them.
                                vlResultat.id_cinetpay = vlDataRow["id_cinetpay"].ToString();
                                vlResultat.id_pays = vlDataRow["id_pays"].ToString();
                                vlResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vlResultat.clsResultat.SL_RESULTAT = "TRUE";
                                vlResultat.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                vlResultatList.Add(vlResultat);
                            }
                        }
                        else
                        {
                            clsCinetpay vlResultat = new clsCinetpay();
                            vlResultat.clsResultat = new clsResultat();
                            // An empty result and a false OR_BOOLEEN produce the same GNE0280
                            // entry, so the entry alone does not show which case occurred.
                            vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                            vlResultat.clsResultat.SL_MESSAGE = "No items found !!!";
                            vlResultatList.Add(vlResultat);
                        }
                    }
                    else
                    {
                        clsCinetpay vlResultat = new clsCinetpay();
                        vlResultat.clsResultat = new clsResultat();
                        vlResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                        vlResultat.clsResultat.SL_MESSAGE = "No items found !!!";
                        vlResultatList.Add(vlResultat);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException EX1)
            {
                clsCinetpay vlResultat = new clsCinetpay();
                vlResultat.clsResultat = new clsResultat();
                vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                vlResultat.clsResultat.SL_MESSAGE = EX1.Message;
                vlResultatList.Add(vlResultat);
            }
            catch (Exception ex)
            {
                clsCinetpay vlResultat = new clsCinetpay();
                vlResultat.clsResultat = new clsResultat();
                vlResultat.clsResultat.SL_RESULTAT = "FALSE";
                vlResultat.clsResultat.SL_MESSAGE = ex.Message;
                vlResultatList.Add(vlResultat);
            }
            finally
            {
                // Closes the read transaction opened above, using the same negated OR_BOOLEEN
                // flag.
                clsDonnee.pvgTerminerTransaction(!vlObjetRetour.OR_BOOLEEN);
            }

            return vlResultatList;
        }

        #endregion clsCinetpay
    }
}
