/*
 * Exposes four service operations over collective accounts and accounts. Each operation loads the
 * OE_D and OE_X application settings into the shared clsDonnee object and switches the thread
 * culture to fr-FR. It then validates every request item before touching the database, and one bad
 * item rejects the whole batch with a single GNE0001 entry. Valid items are processed inside one
 * transaction opened by pvgDemarrerTransaction and closed in finally by pvgTerminerTransaction.
 * Read operations turn DataSet rows into DTO entries that each carry a clsResultat status. The
 * update operation returns a single clsCompte status.
 */
using DrariRex.BOJ;
using System;
using System.Collections.Generic;
using DrariRex.WSBLL;
using DrariRex.WSTOOLS;
using System.Configuration;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.Globalization;
using clsCompte = DrariRex.DTO.clsCompte;
using clsComptecollectif = DrariRex.DTO.clsComptecollectif;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {

        /// <summary>
        /// Returns one clsComptecollectif per row that pvgChargerDansDataSet finds for each request
        /// item, in request order. For example, item A with two rows and item B with none yields
        /// three entries: two with SUCCESS and one with GNE0280. The caller must read clsResultat
        /// on each entry, because successes and failures are mixed in the same list.
        /// </summary>
        public List<clsComptecollectif> pvgListeCompteCollectif(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vlpObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vlpObjetEnvoi = new clsObjetEnvoi();
            // clsDonnee is shared by every operation in this class, so each call overwrites
            // vogCleCryptage and vogUtilisateur with the configured values before any database
            // access.
            vlpObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlpObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = vlpObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlpObjetEnvoi.OE_X;
            List<clsComptecollectif> vllListObjects = new List<clsComptecollectif>();

            // The culture change stays on the current thread and governs how row values are
            // formatted by ToString below, for example a decimal comma in numbers.
            CultureInfo ulpCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ulpCulture;

            // The whole list is validated before the transaction starts. A failing item, even the
            // last one, stops the call with a one-entry list, and nothing is read.
            foreach (clsObjetEnvoiListe item in Objets)
            {
                #region CONTROLES
                // This null check must come before the TYPEOPERATION test, which dereferences
                // clsObjetEnvoi.
                if (item.clsObjetEnvoi == null)
                {
                    clsComptecollectif vlpMessage = new clsComptecollectif();
                    vlpMessage.clsResultat = new clsResultat();
                    vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpMessage.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vllListObjects.Add(vlpMessage);
                    return vllListObjects;
                }

                // TYPEOPERATION must be non-empty here, but the read below forwards only OE_PARAM
                // to the business layer.
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsComptecollectif vlpMessage = new clsComptecollectif();
                    vlpMessage.clsResultat = new clsResultat();
                    vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpMessage.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vllListObjects.Add(vlpMessage);
                    return vllListObjects;
                }
                #endregion
            }

            try
            {
                // One transaction covers all items, so every read in the batch runs under the same
                // clsDonnee connection state.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {
                    // A fresh clsObjetEnvoi is created for each item and receives only OE_PARAM.
                    // The OE_D and OE_X values set earlier reach the data layer through clsDonnee,
                    // not through this object.
                    vlpObjetEnvoi = new clsObjetEnvoi();
                    clsComptecollectifWSBLL vllComptecollectif = new clsComptecollectifWSBLL();
                    vlpObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // SetValue is given true and the DataSet from the business layer; OR_BOOLEEN
                    // and OR_DATASET are then read from vlpObjetRetour.
                    vlpObjetRetour.SetValue(true, vllComptecollectif.pvgChargerDansDataSet(clsDonnee, vlpObjetEnvoi), "Operation successfully completed !!!");
                    if (vlpObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is mapped.
                        if (vlpObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in vlpObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsComptecollectif vlpMessage = new clsComptecollectif();
                                vlpMessage.clsResultat = new clsResultat();
                                // Each column is read with ToString, so a DBNull value becomes an
                                // empty string rather than null.
                                vlpMessage.CL_CODECOMPTECOLLECTIF = row["CL_CODECOMPTECOLLECTIF"].ToString();
                                vlpMessage.ET_CODEETABLISSEMENT = row["ET_CODEETABLISSEMENT"].ToString();
                                vlpMessage.CL_LIBELLECOMPTECOLLECTIF = row["CL_LIBELLECOMPTECOLLECTIF"].ToString();
                                vlpMessage.CL_NUMEROCOMPTECOLLECTIF = row["CL_NUMEROCOMPTECOLLECTIF"].ToString();
                                vlpMessage.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vlpMessage.clsResultat.SL_RESULTAT = "TRUE";
                                vlpMessage.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                vllListObjects.Add(vlpMessage);
                            }
                        }
                        else
                        {
                            // An item that matches no rows still adds one GNE0280 entry, so the
                            // caller can tell an empty result from a skipped item.
                            clsComptecollectif vlpMessage = new clsComptecollectif();
                            vlpMessage.clsResultat = new clsResultat();
                            vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                            vlpMessage.clsResultat.SL_MESSAGE = "No items found !!!";
                            vllListObjects.Add(vlpMessage);
                        }
                    }
                    else
                    {
                        clsComptecollectif vlpMessage = new clsComptecollectif();
                        vlpMessage.clsResultat = new clsResultat();
                        vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                        vlpMessage.clsResultat.SL_MESSAGE = "No items found !!!";
                        vllListObjects.Add(vlpMessage);
                    }
                }
            }
            catch (SqlException vlpSQLEx)
            {
                // Exception entries set no SL_CODEMESSAGE, only SL_RESULTAT and the exception
                // message.
                clsComptecollectif vlpMessage = new clsComptecollectif();
                vlpMessage.clsResultat = new clsResultat();
                vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                vlpMessage.clsResultat.SL_MESSAGE = vlpSQLEx.Message;
                vllListObjects.Add(vlpMessage);
            }
            catch (Exception ex)
            {
                clsComptecollectif vlpMessage = new clsComptecollectif();
                vlpMessage.clsResultat = new clsResultat();
                vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                vlpMessage.clsResultat.SL_MESSAGE = ex.Message;
                vllListObjects.Add(vlpMessage);
            }
            finally
            {
                // The transaction ends with the negation of OR_BOOLEEN as left by the last
                // SetValue, because these catch blocks do not change that flag.
                clsDonnee.pvgTerminerTransaction(!vlpObjetRetour.OR_BOOLEEN);
            }
            return vllListObjects;
        }

        /// <summary>
        /// Works like pvgListeCompteCollectif but reads through pvgChargerDansDataSetPourCombo and
        /// fills only the code and number of each collective account.
        /// </summary>
        public List<clsComptecollectif> pvgListeCompteCollectifCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vlpObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vlpObjetEnvoi = new clsObjetEnvoi();
            vlpObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlpObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = vlpObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlpObjetEnvoi.OE_X;
            List<clsComptecollectif> vllListObjects = new List<clsComptecollectif>();

            CultureInfo ulpCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ulpCulture;

            // Every item is checked up front, as in the other operations, so the transaction below
            // never starts on an invalid batch.
            foreach (clsObjetEnvoiListe item in Objets)
            {
                #region CONTROLES
                if (item.clsObjetEnvoi == null)
                {
                    clsComptecollectif vlpMessage = new clsComptecollectif();
                    vlpMessage.clsResultat = new clsResultat();
                    vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpMessage.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vllListObjects.Add(vlpMessage);
                    return vllListObjects;
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsComptecollectif vlpMessage = new clsComptecollectif();
                    vlpMessage.clsResultat = new clsResultat();
                    vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpMessage.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vllListObjects.Add(vlpMessage);
                    return vllListObjects;
                }
                #endregion
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {
                    vlpObjetEnvoi = new clsObjetEnvoi();
                    clsComptecollectifWSBLL vllComptecollectif = new clsComptecollectifWSBLL();
                    vlpObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // A different business-layer loader is used than in pvgListeCompteCollectif,
                    // and only two of its columns are used below.
                    vlpObjetRetour.SetValue(true, vllComptecollectif.pvgChargerDansDataSetPourCombo(clsDonnee, vlpObjetEnvoi), "Operation successfully completed !!!");
                    if (vlpObjetRetour.OR_BOOLEEN)
                    {
                        if (vlpObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in vlpObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsComptecollectif vlpMessage = new clsComptecollectif();
                                vlpMessage.clsResultat = new clsResultat();
                                // Label and establishment fields stay unset on combo entries.
                                vlpMessage.CL_CODECOMPTECOLLECTIF = row["CL_CODECOMPTECOLLECTIF"].ToString();
                                vlpMessage.CL_NUMEROCOMPTECOLLECTIF = row["CL_NUMEROCOMPTECOLLECTIF"].ToString();
                                vlpMessage.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vlpMessage.clsResultat.SL_RESULTAT = "TRUE";
                                vlpMessage.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                vllListObjects.Add(vlpMessage);
                            }
                        }
                        else
                        {
                            clsComptecollectif vlpMessage = new clsComptecollectif();
                            vlpMessage.clsResultat = new clsResultat();
                            vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                            vlpMessage.clsResultat.SL_MESSAGE = "No items found !!!";
                            vllListObjects.Add(vlpMessage);
                        }
                    }
                    else
                    {
                        clsComptecollectif vlpMessage = new clsComptecollectif();
                        vlpMessage.clsResultat = new clsResultat();
                        vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                        vlpMessage.clsResultat.SL_MESSAGE = "No items found !!!";
                        vllListObjects.Add(vlpMessage);
                    }
                }
            }
            catch (SqlException vlpSQLEx)
            {
                clsComptecollectif vlpMessage = new clsComptecollectif();
                vlpMessage.clsResultat = new clsResultat();
                vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                vlpMessage.clsResultat.SL_MESSAGE = vlpSQLEx.Message;
                vllListObjects.Add(vlpMessage);
            }
            catch (Exception ex)
            {
                clsComptecollectif vlpMessage = new clsComptecollectif();
                vlpMessage.clsResultat = new clsResultat();
                vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                vlpMessage.clsResultat.SL_MESSAGE = ex.Message;
                vllListObjects.Add(vlpMessage);
            }
            finally
            {
                // As in the full listing, the flag passed here comes from the last successful
                // SetValue call.
                clsDonnee.pvgTerminerTransaction(!vlpObjetRetour.OR_BOOLEEN);
            }
            return vllListObjects;
        }

        /// <summary>
        /// Applies the create, update or delete operation named by each item's TYPEOPERATION
        /// through clsCompteWSBLL.pvgMiseajour. It returns one clsCompte status rather than a list.
        /// On a validation failure, that status is the single error entry. Otherwise it is the last
        /// entry appended, so with three successful items it is the third SUCCESS entry, and if the
        /// second item throws it is that error entry.
        /// </summary>
        public clsCompte pvgMajCompte(List<clsCompte> Objets)
        {
            clsObjetRetour vlpObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vlpObjetEnvoi = new clsObjetEnvoi();
            vlpObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlpObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = vlpObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlpObjetEnvoi.OE_X;
            List<clsCompte> vllListObjects = new List<clsCompte>();

            CultureInfo ulpCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ulpCulture;

            foreach (clsCompte item in Objets)
            {
                #region CONTROLES
                // Each early return hands back element 0, which is the only entry at that point
                // because validation runs before anything else is added.
                if (item.clsObjetEnvoi == null)
                {
                    clsCompte vlpMessage = new clsCompte();
                    vlpMessage.clsResultat = new clsResultat();
                    vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpMessage.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vllListObjects.Add(vlpMessage);
                    return vllListObjects[0];
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCompte vlpMessage = new clsCompte();
                    vlpMessage.clsResultat = new clsResultat();
                    vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpMessage.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vllListObjects.Add(vlpMessage);
                    return vllListObjects[0];
                }

                // The required fields depend on TYPEOPERATION. "0" needs the collective code,
                // label and number. "1" needs those plus CO_CODECOMPTE. "2" needs only
                // CO_CODECOMPTE. Any other non-empty value passes with no field checks. For
                // example, TYPEOPERATION "2" with an empty label is accepted.
                if (string.IsNullOrEmpty(item.CO_CODECOMPTE) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCompte vlpMessage = new clsCompte();
                    vlpMessage.clsResultat = new clsResultat();
                    vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpMessage.clsResultat.SL_MESSAGE = "Mandatory input !!! CO_CODECOMPTE";
                    vllListObjects.Add(vlpMessage);
                    return vllListObjects[0];
                }

                // CO_CODECOMPTE is not required for "0", so a new account can be sent without its
                // code.
                if (string.IsNullOrEmpty(item.CL_CODECOMPTECOLLECTIF) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCompte vlpMessage = new clsCompte();
                    vlpMessage.clsResultat = new clsResultat();
                    vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpMessage.clsResultat.SL_MESSAGE = "Mandatory input !!! CL_CODECOMPTECOLLECTIF";
                    vllListObjects.Add(vlpMessage);
                    return vllListObjects[0];
                }

                if (string.IsNullOrEmpty(item.CO_LIBELLECOMPTE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCompte vlpMessage = new clsCompte();
                    vlpMessage.clsResultat = new clsResultat();
                    vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpMessage.clsResultat.SL_MESSAGE = "Mandatory input !!! CO_LIBELLECOMPTE";
                    vllListObjects.Add(vlpMessage);
                    return vllListObjects[0];
                }

                if (string.IsNullOrEmpty(item.CO_NUMEROCOMPTE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCompte vlpMessage = new clsCompte();
                    vlpMessage.clsResultat = new clsResultat();
                    vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpMessage.clsResultat.SL_MESSAGE = "Mandatory input !!! CO_NUMEROCOMPTE";
                    vllListObjects.Add(vlpMessage);
                    return vllListObjects[0];
                }
                #endregion
            }

            try
            {
                // All updates in the batch share this transaction, which finally ends with the
                // negated success flag.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsCompte item in Objets)
                {
                    vlpObjetEnvoi = new clsObjetEnvoi();
                    clsCompteWSBLL vllBllObject = new clsCompteWSBLL();
                    // The request DTO is copied field by field into the business-object clsCompte
                    // that pvgMiseajour expects. Any new DTO field must be copied here as well, or
                    // it will not reach the update.
                    DrariRex.BOJ.clsCompte vlpBOJObject = new DrariRex.BOJ.clsCompte();
                    vlpBOJObject.CO_CODECOMPTE = item.CO_CODECOMPTE;
                    vlpBOJObject.CL_CODECOMPTECOLLECTIF = item.CL_CODECOMPTECOLLECTIF;
                    vlpBOJObject.CO_LIBELLECOMPTE = item.CO_LIBELLECOMPTE;
                    vlpBOJObject.CO_NUMEROCOMPTE = item.CO_NUMEROCOMPTE;
                    // TYPEOPERATION moves from the request envelope onto the business object,
                    // where pvgMiseajour reads the operation kind.
                    vlpBOJObject.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;
                    vlpObjetRetour.SetValue(true, vllBllObject.pvgMiseajour(clsDonnee, vlpBOJObject, vlpObjetEnvoi), "Operation successfully completed !!!");
                    // A status entry is added only when OR_BOOLEEN is true after SetValue.
                    if (vlpObjetRetour.OR_BOOLEEN)
                    {
                        clsCompte vlpMessage = new clsCompte();
                        vlpMessage.clsResultat = new clsResultat();
                        vlpMessage.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        vlpMessage.clsResultat.SL_RESULTAT = "TRUE";
                        vlpMessage.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        vllListObjects.Add(vlpMessage);
                    }
                }
            }
            catch (SqlException vlpSQLEx)
            {
                // Unlike the listing operations, this catch clears OR_BOOLEEN, so the finally
                // block passes true to pvgTerminerTransaction after any exception.
                vlpObjetRetour.OR_BOOLEEN = false;
                clsCompte vlpMessage = new clsCompte();
                vlpMessage.clsResultat = new clsResultat();
                vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                vlpMessage.clsResultat.SL_MESSAGE = vlpSQLEx.Message;
                vllListObjects.Add(vlpMessage);
            }
            catch (Exception ex)
            {
                // The general handler does the same for non-SQL exceptions, so every failure path
                // ends the transaction with the same argument.
                vlpObjetRetour.OR_BOOLEEN = false;
                clsCompte vlpMessage = new clsCompte();
                vlpMessage.clsResultat = new clsResultat();
                vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                vlpMessage.clsResultat.SL_MESSAGE = ex.Message;
                vllListObjects.Add(vlpMessage);
            }
            finally
            {
                // The value passed is the negation of OR_BOOLEEN: false after the last successful
                // update, true after a caught exception.
                clsDonnee.pvgTerminerTransaction(!vlpObjetRetour.OR_BOOLEEN);
            }
            // Reading the last entry means a trailing error from a catch block takes precedence
            // over earlier success entries.
            return vllListObjects[vllListObjects.Count - 1];
        }

        /// <summary>
        /// Lists accounts with the same flow as pvgListeCompteCollectif, but through
        /// clsCompteWSBLL. Each row maps to a clsCompte carrying its code, collective account code,
        /// label and number.
        /// </summary>
        public List<clsCompte> pvgListeCompte(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vlpObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vlpObjetEnvoi = new clsObjetEnvoi();
            vlpObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlpObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = vlpObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlpObjetEnvoi.OE_X;
            List<clsCompte> vllListObjects = new List<clsCompte>();

            CultureInfo ulpCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ulpCulture;

            // Only the envelope and TYPEOPERATION are checked here. OE_PARAM itself is passed on
            // unchecked.
            foreach (clsObjetEnvoiListe item in Objets)
            {
                #region CONTROLES
                if (item.clsObjetEnvoi == null)
                {
                    clsCompte vlpMessage = new clsCompte();
                    vlpMessage.clsResultat = new clsResultat();
                    vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpMessage.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vllListObjects.Add(vlpMessage);
                    return vllListObjects;
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCompte vlpMessage = new clsCompte();
                    vlpMessage.clsResultat = new clsResultat();
                    vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpMessage.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vllListObjects.Add(vlpMessage);
                    return vllListObjects;
                }
                #endregion
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {
                    vlpObjetEnvoi = new clsObjetEnvoi();
                    clsCompteWSBLL vllCompte = new clsCompteWSBLL();
                    vlpObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // pvgChargerDansDataSet on clsCompteWSBLL supplies the account rows for this
                    // item's OE_PARAM.
                    vlpObjetRetour.SetValue(true, vllCompte.pvgChargerDansDataSet(clsDonnee, vlpObjetEnvoi), "Operation successfully completed !!!");
                    if (vlpObjetRetour.OR_BOOLEEN)
                    {
                        if (vlpObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in vlpObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCompte vlpMessage = new clsCompte();
                                vlpMessage.clsResultat = new clsResultat();
                                // Column names must match the DataSet returned by the business
                                // layer, otherwise the row indexer throws and the general catch
                                // reports the error.
                                vlpMessage.CO_CODECOMPTE = row["CO_CODECOMPTE"].ToString();
                                vlpMessage.CL_CODECOMPTECOLLECTIF = row["CL_CODECOMPTECOLLECTIF"].ToString();
                                vlpMessage.CO_LIBELLECOMPTE = row["CO_LIBELLECOMPTE"].ToString();
                                vlpMessage.CO_NUMEROCOMPTE = row["CO_NUMEROCOMPTE"].ToString();
                                vlpMessage.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vlpMessage.clsResultat.SL_RESULTAT = "TRUE";
                                vlpMessage.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                vllListObjects.Add(vlpMessage);
                            }
                        }
                        else
                        {
                            // Zero rows for an item adds one GNE0280 entry, and processing
                            // continues with the next item.
                            clsCompte vlpMessage = new clsCompte();
                            vlpMessage.clsResultat = new clsResultat();
                            vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                            vlpMessage.clsResultat.SL_MESSAGE = "No items found !!!";
                            vllListObjects.Add(vlpMessage);
                        }
                    }
                    else
                    {
                        clsCompte vlpMessage = new clsCompte();
                        vlpMessage.clsResultat = new clsResultat();
                        vlpMessage.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                        vlpMessage.clsResultat.SL_MESSAGE = "No items found !!!";
                        vllListObjects.Add(vlpMessage);
                    }
                }
            }
            catch (SqlException vlpSQLEx)
            {
                // Error entries from either catch block are appended after any rows already
                // mapped, so the returned list may end with a failure that follows successes.
                clsCompte vlpMessage = new clsCompte();
                vlpMessage.clsResultat = new clsResultat();
                vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                vlpMessage.clsResultat.SL_MESSAGE = vlpSQLEx.Message;
                vllListObjects.Add(vlpMessage);
            }
            catch (Exception ex)
            {
                clsCompte vlpMessage = new clsCompte();
                vlpMessage.clsResultat = new clsResultat();
                vlpMessage.clsResultat.SL_RESULTAT = "FALSE";
                vlpMessage.clsResultat.SL_MESSAGE = ex.Message;
                vllListObjects.Add(vlpMessage);
            }
            finally
            {
                // The argument here reflects the last SetValue call, since neither catch block in
                // this method modifies OR_BOOLEEN.
                clsDonnee.pvgTerminerTransaction(!vlpObjetRetour.OR_BOOLEEN);
            }
            return vllListObjects;
        }
    }
}
