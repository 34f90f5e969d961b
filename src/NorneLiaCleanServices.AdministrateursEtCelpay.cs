/*
 * Service operations for administrators and for celpay records: for each, one update method and
 * two list methods. Every method copies the OE_D and OE_X app settings onto the class-level
 * clsDonnee and switches the thread culture to fr-FR. It then checks every request item and
 * returns a single FALSE entry at the first bad one. Only after that does it open a transaction on
 * clsDonnee, call the matching WSBLL class for each item and end the transaction in finally.
 * Outcomes come back as DTOs whose clsResultat holds SL_CODEMESSAGE, SL_RESULTAT and SL_MESSAGE.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Configuration;
using System.Web.Http;

using DrariRex.WSBLL;
using DrariRex.WSTOOLS;
using DrariRex.BOJ;

using DrariRex.DTO;
using DrariRex.DTO.Common;
using System.Globalization;
using System.Threading;

using clsAdministrateurs = DrariRex.DTO.clsAdministrateurs;
using clsCelpay = DrariRex.DTO.clsCelpay;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;
using clsObjetRetour = DrariRex.BOJ.clsObjetRetour;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        #region Objet

        #region clsAdministrateurs

        /// <summary>
        /// Applies a batch of administrator changes in one transaction and returns a single DTO. On
        /// bad input that DTO is the validation error; otherwise it is the last entry appended
        /// during the batch, which is a success marker or a caught exception's message.
        /// </summary>
        public clsAdministrateurs pvgMajAdministrateurs(List<clsAdministrateurs> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            // These values are read again on every call, so a change to the config file takes
            // effect on the next request without other state to reset.
            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee lives on the class, not in this method, so these assignments and the
            // transaction started below act on that shared object.
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsAdministrateurs> clsListeAdministrateursSortie = new List<clsAdministrateurs>();

            // The culture is set on the current thread and is not restored before returning, so
            // later parsing and formatting on that thread also follow fr-FR rules.
            CultureInfo aFRFormat = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = aFRFormat;

            #region "Input " 

            // The whole batch is validated before anything is written. An invalid third item
            // therefore stops the call before the first item reaches the database, and the caller
            // gets a one-entry list's only element.
            foreach (clsAdministrateurs item in Objets)
            {
                // This check must come first, because each later test reads
                // item.clsObjetEnvoi.TYPEOPERATION and would throw on a null envelope.
                if (item.clsObjetEnvoi == null)
                {
                    clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                    clsAdministrateurs.clsResultat = new clsResultat();
                    clsAdministrateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                    clsAdministrateurs.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsListeAdministrateursSortie.Add(clsAdministrateurs);
                    return clsListeAdministrateursSortie[0];
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                    clsAdministrateurs.clsResultat = new clsResultat();
                    clsAdministrateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                    clsAdministrateurs.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsListeAdministrateursSortie.Add(clsAdministrateurs);
                    return clsListeAdministrateursSortie[0];
                }

                // The id is required only for TYPEOPERATION "1" or "2". With "0" an empty id_admin
                // passes this check.
                if (string.IsNullOrEmpty(item.id_admin) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                    clsAdministrateurs.clsResultat = new clsResultat();
                    clsAdministrateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                    clsAdministrateurs.clsResultat.SL_MESSAGE = "Mandatory input !!! id_admin";
                    clsListeAdministrateursSortie.Add(clsAdministrateurs);
                    return clsListeAdministrateursSortie[0];
                }

                // privilèges is required only for TYPEOPERATION "0" or "1", so a "2" request may
                // leave it empty. A "1" request needs both the id and privilèges.
                if (string.IsNullOrEmpty(item.privilèges) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                    clsAdministrateurs.clsResultat = new clsResultat();
                    clsAdministrateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                    clsAdministrateurs.clsResultat.SL_MESSAGE = "Mandatory input !!! privilèges";
                    clsListeAdministrateursSortie.Add(clsAdministrateurs);
                    return clsListeAdministrateursSortie[0];
                }
            }

            #endregion

            try
            {
                // The transaction starts only after validation has passed, so an early return
                // above never leaves a transaction open.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsAdministrateurs item in Objets)
                {

                    // A new clsObjetEnvoi and a new WSBLL are built for each item, and the
                    // envelope used for the settings above is not passed on. Only TYPEOPERATION
                    // from the caller's envelope is carried into the business object.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsAdministrateursWSBLL clsAdministrateursWSBLL = new clsAdministrateursWSBLL();
                    // clsAdministrateurs here is the DTO alias, so the BOJ prefix is needed to
                    // build the business object that pvgMiseajour takes.
                    BOJ.clsAdministrateurs clsAdministrateurs = new BOJ.clsAdministrateurs();

                    clsAdministrateurs.id_admin = item.id_admin;
                    clsAdministrateurs.privilèges = item.privilèges;
                    clsAdministrateurs.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;

                    // pvgMiseajour's result goes through SetValue, and the branch below reads
                    // OR_BOOLEEN afterwards. The same clsObjetRetour is reused for every item, so
                    // the finally block sees the state left by the last update or by a catch.
                    clsObjetRetour.SetValue(true, clsAdministrateursWSBLL.pvgMiseajour(clsDonnee, clsAdministrateurs, clsObjetEnvoi), "Operation successfully completed !!!");

                    // One success marker is appended per item whose update sets OR_BOOLEEN. With
                    // three items that all succeed, the list holds three identical markers.
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        clsAdministrateurs clsAdministrateursOutput = new clsAdministrateurs();

                        clsAdministrateursOutput.clsResultat = new clsResultat();
                        clsAdministrateursOutput.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsAdministrateursOutput.clsResultat.SL_RESULTAT = "TRUE";
                        clsAdministrateursOutput.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                        clsListeAdministrateursSortie.Add(clsAdministrateursOutput);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Clearing OR_BOOLEEN makes the finally block pass true to pvgTerminerTransaction
                // for this failure. The error entry is appended last, so it is the one the method
                // returns.
                clsObjetRetour.OR_BOOLEEN = false;
                clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                clsAdministrateurs.clsResultat = new clsResultat();
                clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                clsAdministrateurs.clsResultat.SL_MESSAGE = ex.Message;
                clsListeAdministrateursSortie.Add(clsAdministrateurs);
            }
            catch (Exception ex)
            {
                // Any other exception, such as a null item in Objets, is handled the same way as a
                // SqlException: the flag is cleared and the message becomes the returned entry.
                clsObjetRetour.OR_BOOLEEN = false;
                clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                clsAdministrateurs.clsResultat = new clsResultat();
                clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                clsAdministrateurs.clsResultat.SL_MESSAGE = ex.Message;
                clsListeAdministrateursSortie.Add(clsAdministrateurs);
            }
            finally
            {
                // The flag passed is the negation of OR_BOOLEEN, so a batch ending in success
                // passes false and a caught failure passes true.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            // Only the last entry is returned. For example, if two items succeed and the third
            // throws, the list is success, success, error and the caller sees the error.
            return clsListeAdministrateursSortie[clsListeAdministrateursSortie.Count - 1];
        }

        /// <summary>
        /// Runs one load per request item and merges every row from every load into one flat list.
        /// Each row becomes a SUCCESS DTO, while a load with no rows or a failed load adds one
        /// GNE0280 entry in its place.
        /// </summary>
        public List<clsAdministrateurs> pvgListeAdministrateurs(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsAdministrateurs> clsListeAdministrateursSortie = new List<clsAdministrateurs>();

            CultureInfo aFRFormat = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = aFRFormat;

            #region "Input " 

            // Only the envelope and TYPEOPERATION are checked. OE_PARAM is passed through
            // unchecked, and an empty Objets skips straight to an empty result.
            foreach (clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                    clsAdministrateurs.clsResultat = new clsResultat();
                    clsAdministrateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                    clsAdministrateurs.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsListeAdministrateursSortie.Add(clsAdministrateurs);
                    return clsListeAdministrateursSortie;
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                    clsAdministrateurs.clsResultat = new clsResultat();
                    clsAdministrateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                    clsAdministrateurs.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsListeAdministrateursSortie.Add(clsAdministrateurs);
                    return clsListeAdministrateursSortie;
                }
            }

            #endregion

            try
            {
                // A transaction is opened even for these reads, and it is closed by the finally
                // block below.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe item in Objets)
                {


                    // Only OE_PARAM from the request item is copied into the fresh envelope, so it
                    // is the single input that shapes what pvgChargerDansDataSet loads.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsAdministrateursWSBLL clsAdministrateursWSBLL = new clsAdministrateursWSBLL();

                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    clsObjetRetour.SetValue(true, clsAdministrateursWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is read. Extra tables, if
                        // any, are ignored.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();

                                clsAdministrateurs.clsResultat = new clsResultat();
                                // Every column is turned into text with ToString, so a DBNull
                                // value becomes an empty string rather than null.
                                clsAdministrateurs.id_admin = row["id_admin"].ToString();
                                clsAdministrateurs.privilèges = row["privilèges"].ToString();
                                clsAdministrateurs.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsAdministrateurs.clsResultat.SL_RESULTAT = "TRUE";
                                clsAdministrateurs.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                clsListeAdministrateursSortie.Add(clsAdministrateurs);
                            }
                        }
                        else
                        {
                            // An empty result still adds one entry, so for two request items where
                            // the first finds two rows and the second none, the list holds two
                            // SUCCESS rows then one GNE0280 entry.
                            clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                            clsAdministrateurs.clsResultat = new clsResultat();
                            clsAdministrateurs.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                            clsAdministrateurs.clsResultat.SL_MESSAGE = "No items found !!!";
                            clsListeAdministrateursSortie.Add(clsAdministrateurs);
                        }

                    }

                    else
                    {

                        // When OR_BOOLEEN is false after SetValue, the same GNE0280 "No items
                        // found" entry is added, so callers cannot tell an empty load from a
                        // failed one by code alone.
                        clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                        clsAdministrateurs.clsResultat = new clsResultat();
                        clsAdministrateurs.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                        clsAdministrateurs.clsResultat.SL_MESSAGE = "No items found !!!";
                        clsListeAdministrateursSortie.Add(clsAdministrateurs);
                    }

                }
            }
            catch (SqlException ex)
            {
                // The exception message is appended after any rows already collected, and no
                // SL_CODEMESSAGE is set on this entry.
                clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                clsAdministrateurs.clsResultat = new clsResultat();
                clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                clsAdministrateurs.clsResultat.SL_MESSAGE = ex.Message;
                clsListeAdministrateursSortie.Add(clsAdministrateurs);
            }
            catch (Exception ex)
            {
                clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                clsAdministrateurs.clsResultat = new clsResultat();
                clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                clsAdministrateurs.clsResultat.SL_MESSAGE = ex.Message;
                clsListeAdministrateursSortie.Add(clsAdministrateurs);
            }
            finally
            {
                // Here a catch does not touch OR_BOOLEEN, so the flag passed is whatever the last
                // SetValue left.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            // The full list is returned, not the last entry, unlike pvgMajAdministrateurs.
            return clsListeAdministrateursSortie;
        }

        /// <summary>
        /// Same flow as pvgListeAdministrateurs, but the rows come from
        /// pvgChargerDansDataSetPourCombo. The same two columns, id_admin and privilèges, are
        /// mapped into each DTO.
        /// </summary>
        public List<clsAdministrateurs> pvgListeAdministrateursCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsAdministrateurs> clsListeAdministrateursSortie = new List<clsAdministrateurs>();

            CultureInfo aFRFormat = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = aFRFormat;

            #region "Input " 

            foreach (clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                    clsAdministrateurs.clsResultat = new clsResultat();
                    clsAdministrateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                    clsAdministrateurs.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsListeAdministrateursSortie.Add(clsAdministrateurs);
                    return clsListeAdministrateursSortie;
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                    clsAdministrateurs.clsResultat = new clsResultat();
                    clsAdministrateurs.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                    clsAdministrateurs.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsListeAdministrateursSortie.Add(clsAdministrateurs);
                    return clsListeAdministrateursSortie;
                }
            }

            #endregion

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe item in Objets)
                {


                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsAdministrateursWSBLL clsAdministrateursWSBLL = new clsAdministrateursWSBLL();

                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // The combo load gets the same OE_PARAM, so what the combo set returns is
                    // decided in clsAdministrateursWSBLL.
                    clsObjetRetour.SetValue(true, clsAdministrateursWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();

                                clsAdministrateurs.clsResultat = new clsResultat();
                                clsAdministrateurs.id_admin = row["id_admin"].ToString();
                                clsAdministrateurs.privilèges = row["privilèges"].ToString();
                                clsAdministrateurs.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsAdministrateurs.clsResultat.SL_RESULTAT = "TRUE";
                                clsAdministrateurs.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                clsListeAdministrateursSortie.Add(clsAdministrateurs);
                            }
                        }
                        else
                        {
                            clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                            clsAdministrateurs.clsResultat = new clsResultat();
                            clsAdministrateurs.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                            clsAdministrateurs.clsResultat.SL_MESSAGE = "No items found !!!";
                            clsListeAdministrateursSortie.Add(clsAdministrateurs);
                        }

                    }

                    else
                    {

                        clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                        clsAdministrateurs.clsResultat = new clsResultat();
                        clsAdministrateurs.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                        clsAdministrateurs.clsResultat.SL_MESSAGE = "No items found !!!";
                        clsListeAdministrateursSortie.Add(clsAdministrateurs);
                    }

                }
            }
            catch (SqlException ex)
            {
                clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                clsAdministrateurs.clsResultat = new clsResultat();
                clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                clsAdministrateurs.clsResultat.SL_MESSAGE = ex.Message;
                clsListeAdministrateursSortie.Add(clsAdministrateurs);
            }
            catch (Exception ex)
            {
                clsAdministrateurs clsAdministrateurs = new clsAdministrateurs();
                clsAdministrateurs.clsResultat = new clsResultat();
                clsAdministrateurs.clsResultat.SL_RESULTAT = "FALSE";
                clsAdministrateurs.clsResultat.SL_MESSAGE = ex.Message;
                clsListeAdministrateursSortie.Add(clsAdministrateurs);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            return clsListeAdministrateursSortie;
        }

        #endregion

        #region clsCelpay

        /// <summary>
        /// Applies a batch of celpay changes in one transaction and returns one DTO, following the
        /// same validation, transaction and last-entry rules as pvgMajAdministrateurs. It also
        /// turns the text amount and date fields into double and DateTime values.
        /// </summary>
        public clsCelpay pvgMajCelpay(List<clsCelpay> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsCelpay> clsListeClsCelpay = new List<clsCelpay>();

            CultureInfo aFRFormat = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = aFRFormat;

            #region "Input " 

            foreach (clsCelpay item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsCelpay clsCelpay = new clsCelpay();
                    clsCelpay.clsResultat = new clsResultat();
                    clsCelpay.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsListeClsCelpay.Add(clsCelpay);
                    return clsListeClsCelpay[0];
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCelpay clsCelpay = new clsCelpay();
                    clsCelpay.clsResultat = new clsResultat();
                    clsCelpay.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsListeClsCelpay.Add(clsCelpay);
                    return clsListeClsCelpay[0];
                }

                // id_celpay is required only for TYPEOPERATION "1" or "2".
                if (string.IsNullOrEmpty(item.id_celpay) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCelpay clsCelpay = new clsCelpay();
                    clsCelpay.clsResultat = new clsResultat();
                    clsCelpay.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay.clsResultat.SL_MESSAGE = "Mandatory input !!! id_celpay";
                    clsListeClsCelpay.Add(clsCelpay);
                    return clsListeClsCelpay[0];
                }

                // For TYPEOPERATION "0" or "1", solde, id_utilisateur, created_at and updated_at
                // must all be non-empty, and they are checked in that order. A "2" request needs
                // only id_celpay.
                if (string.IsNullOrEmpty(item.solde) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCelpay clsCelpay = new clsCelpay();
                    clsCelpay.clsResultat = new clsResultat();
                    clsCelpay.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay.clsResultat.SL_MESSAGE = "Mandatory input !!! solde";
                    clsListeClsCelpay.Add(clsCelpay);
                    return clsListeClsCelpay[0];
                }

                if (string.IsNullOrEmpty(item.id_utilisateur) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCelpay clsCelpay = new clsCelpay();
                    clsCelpay.clsResultat = new clsResultat();
                    clsCelpay.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay.clsResultat.SL_MESSAGE = "Mandatory input !!! id_utilisateur";
                    clsListeClsCelpay.Add(clsCelpay);
                    return clsListeClsCelpay[0];
                }


                if (string.IsNullOrEmpty(item.created_at) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCelpay clsCelpay = new clsCelpay();
                    clsCelpay.clsResultat = new clsResultat();
                    clsCelpay.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay.clsResultat.SL_MESSAGE = "Mandatory input !!! created_at";
                    clsListeClsCelpay.Add(clsCelpay);
                    return clsListeClsCelpay[0];
                }

                if (string.IsNullOrEmpty(item.updated_at) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCelpay clsCelpay = new clsCelpay();
                    clsCelpay.clsResultat = new clsResultat();
                    clsCelpay.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay.clsResultat.SL_MESSAGE = "Mandatory input !!! updated_at";
                    clsListeClsCelpay.Add(clsCelpay);
                    return clsListeClsCelpay[0];
                }
            }

            #endregion

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsCelpay item in Objets)
                {

                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsCelpayWSBLL clsCelpayWSBLL = new clsCelpayWSBLL();
                    BOJ.clsCelpay clsCelpay = new BOJ.clsCelpay();

                    clsCelpay.id_celpay = item.id_celpay;
                    // The amount is parsed under the fr-FR culture set above, so "12,5" gives
                    // 12.5. A value that does not match fr-FR format throws FormatException, which
                    // the general catch turns into the returned FALSE entry. An empty solde,
                    // allowed for "2", becomes 0.
                    clsCelpay.solde = !string.IsNullOrEmpty(item.solde) ? double.Parse(item.solde) : 0;
                    clsCelpay.id_utilisateur = item.id_utilisateur;
                    // Dates are parsed with fr-FR rules, so text such as "05/03/…" is read day
                    // first. An empty value, possible only for TYPEOPERATION "2", becomes the
                    // fixed DateTime built in this line instead of throwing.
                    clsCelpay.updated_at = !string.IsNullOrEmpty(item.updated_at) ? DateTime.Parse(item.updated_at) : new DateTime(1900, 1, 1);
                    clsCelpay.created_at = !string.IsNullOrEmpty(item.created_at) ? DateTime.Parse(item.created_at) : new DateTime(1900, 1, 1);
                    clsCelpay.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;

                    // The BOJ object now holds a double and DateTime values, while the DTO keeps
                    // strings; the conversions on the lines above are the only bridge between the
                    // two.
                    clsObjetRetour.SetValue(true, clsCelpayWSBLL.pvgMiseajour(clsDonnee, clsCelpay, clsObjetEnvoi), "Operation successfully completed !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        clsCelpay clsCelpayOutput = new clsCelpay();

                        clsCelpayOutput.clsResultat = new clsResultat();
                        clsCelpayOutput.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsCelpayOutput.clsResultat.SL_RESULTAT = "TRUE";
                        clsCelpayOutput.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                        clsListeClsCelpay.Add(clsCelpayOutput);
                    }
                }
            }
            catch (SqlException ex)
            {
                // A parse failure on any item ends the whole batch here, because the parsing runs
                // inside the try, so earlier items in the same transaction are covered by the flag
                // passed in finally.
                clsObjetRetour.OR_BOOLEEN = false;
                clsCelpay clsCelpay = new clsCelpay();
                clsCelpay.clsResultat = new clsResultat();
                clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                clsCelpay.clsResultat.SL_MESSAGE = ex.Message;
                clsListeClsCelpay.Add(clsCelpay);
            }
            catch (Exception ex)
            {
                clsObjetRetour.OR_BOOLEEN = false;
                clsCelpay clsCelpay = new clsCelpay();
                clsCelpay.clsResultat = new clsResultat();
                clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                clsCelpay.clsResultat.SL_MESSAGE = ex.Message;
                clsListeClsCelpay.Add(clsCelpay);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            // As in pvgMajAdministrateurs, the caller sees only the last entry, which is an error
            // if the batch stopped on an exception.
            return clsListeClsCelpay[clsListeClsCelpay.Count - 1];
        }

        /// <summary>
        /// Loads celpay rows for each request item and returns all of them in one list, with the
        /// same empty, failed and exception handling as pvgListeAdministrateurs.
        /// </summary>
        public List<clsCelpay> pvgListeCelpay(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsCelpay> clsListeClsCelpay = new List<clsCelpay>();

            CultureInfo aFRFormat = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = aFRFormat;

            #region "Input " 

            foreach (clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsCelpay clsCelpay = new clsCelpay();
                    clsCelpay.clsResultat = new clsResultat();
                    clsCelpay.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsListeClsCelpay.Add(clsCelpay);
                    return clsListeClsCelpay;
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCelpay clsCelpay = new clsCelpay();
                    clsCelpay.clsResultat = new clsResultat();
                    clsCelpay.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsListeClsCelpay.Add(clsCelpay);
                    return clsListeClsCelpay;
                }
            }

            #endregion

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe item in Objets)
                {


                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsCelpayWSBLL clsCelpayWSBLL = new clsCelpayWSBLL();

                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    clsObjetRetour.SetValue(true, clsCelpayWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCelpay clsCelpay = new clsCelpay();

                                clsCelpay.clsResultat = new clsResultat();
                                // solde and the two date columns are returned as ToString text. If
                                // those columns hold a number or a date, the text follows the
                                // thread's fr-FR format, so 12.5 comes back as "12,5". That
                                // matches what pvgMajCelpay parses on the way in.
                                clsCelpay.id_celpay = row["id_celpay"].ToString();
                                clsCelpay.solde = row["solde"].ToString();
                                clsCelpay.id_utilisateur = row["id_utilisateur"].ToString();
                                clsCelpay.created_at = row["created_at"].ToString();
                                clsCelpay.updated_at = row["updated_at"].ToString();
                                clsCelpay.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsCelpay.clsResultat.SL_RESULTAT = "TRUE";
                                clsCelpay.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                clsListeClsCelpay.Add(clsCelpay);
                            }
                        }
                        else
                        {
                            // A load that finds nothing adds one GNE0280 entry, so the list is
                            // never empty once at least one request item reaches this loop.
                            clsCelpay clsCelpay = new clsCelpay();
                            clsCelpay.clsResultat = new clsResultat();
                            clsCelpay.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                            clsCelpay.clsResultat.SL_MESSAGE = "No items found !!!";
                            clsListeClsCelpay.Add(clsCelpay);
                        }

                    }

                    else
                    {

                        clsCelpay clsCelpay = new clsCelpay();
                        clsCelpay.clsResultat = new clsResultat();
                        clsCelpay.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                        clsCelpay.clsResultat.SL_MESSAGE = "No items found !!!";
                        clsListeClsCelpay.Add(clsCelpay);
                    }

                }
            }
            catch (SqlException ex)
            {
                clsCelpay clsCelpay = new clsCelpay();
                clsCelpay.clsResultat = new clsResultat();
                clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                clsCelpay.clsResultat.SL_MESSAGE = ex.Message;
                clsListeClsCelpay.Add(clsCelpay);
            }
            catch (Exception ex)
            {
                clsCelpay clsCelpay = new clsCelpay();
                clsCelpay.clsResultat = new clsResultat();
                clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                clsCelpay.clsResultat.SL_MESSAGE = ex.Message;
                clsListeClsCelpay.Add(clsCelpay);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            return clsListeClsCelpay;
        }

        /// <summary>
        /// Same flow as pvgListeCelpay, but it calls pvgChargerDansDataSetPourCombo and fills only
        /// id_celpay and solde. id_utilisateur, created_at and updated_at stay null on each entry.
        /// </summary>
        public List<clsCelpay> pvgListeCelpayCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsCelpay> clsListeClsCelpay = new List<clsCelpay>();

            CultureInfo aFRFormat = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = aFRFormat;

            #region "Input " 

            foreach (clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsCelpay clsCelpay = new clsCelpay();
                    clsCelpay.clsResultat = new clsResultat();
                    clsCelpay.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsListeClsCelpay.Add(clsCelpay);
                    return clsListeClsCelpay;
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCelpay clsCelpay = new clsCelpay();
                    clsCelpay.clsResultat = new clsResultat();
                    clsCelpay.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                    clsCelpay.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsListeClsCelpay.Add(clsCelpay);
                    return clsListeClsCelpay;
                }
            }

            #endregion

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe item in Objets)
                {


                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsCelpayWSBLL clsCelpayWSBLL = new clsCelpayWSBLL();

                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    clsObjetRetour.SetValue(true, clsCelpayWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCelpay clsCelpay = new clsCelpay();

                                clsCelpay.clsResultat = new clsResultat();
                                // Only these two columns are read here, so the combo load must
                                // return columns named id_celpay and solde or the indexer throws
                                // and the general catch reports it.
                                clsCelpay.id_celpay = row["id_celpay"].ToString();
                                clsCelpay.solde = row["solde"].ToString();
                                clsCelpay.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsCelpay.clsResultat.SL_RESULTAT = "TRUE";
                                clsCelpay.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                clsListeClsCelpay.Add(clsCelpay);
                            }
                        }
                        else
                        {
                            clsCelpay clsCelpay = new clsCelpay();
                            clsCelpay.clsResultat = new clsResultat();
                            clsCelpay.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                            clsCelpay.clsResultat.SL_MESSAGE = "No items found !!!";
                            clsListeClsCelpay.Add(clsCelpay);
                        }

                    }

                    else
                    {

                        clsCelpay clsCelpay = new clsCelpay();
                        clsCelpay.clsResultat = new clsResultat();
                        clsCelpay.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                        clsCelpay.clsResultat.SL_MESSAGE = "No items found !!!";
                        clsListeClsCelpay.Add(clsCelpay);
                    }

                }
            }
            catch (SqlException ex)
            {
                clsCelpay clsCelpay = new clsCelpay();
                clsCelpay.clsResultat = new clsResultat();
                clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                clsCelpay.clsResultat.SL_MESSAGE = ex.Message;
                clsListeClsCelpay.Add(clsCelpay);
            }
            catch (Exception ex)
            {
                clsCelpay clsCelpay = new clsCelpay();
                clsCelpay.clsResultat = new clsResultat();
                clsCelpay.clsResultat.SL_RESULTAT = "FALSE";
                clsCelpay.clsResultat.SL_MESSAGE = ex.Message;
                clsListeClsCelpay.Add(clsCelpay);
            }
            finally
            {
                // As in the other list methods, the catches leave OR_BOOLEEN unchanged, so the
                // flag passed comes from the last SetValue call.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            return clsListeClsCelpay;
        }

        #endregion
        #endregion
    }
}
