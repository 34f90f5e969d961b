/*
 * Lists gallery rows, lists gallery rows in a reduced combo form, lists image types and updates
 * image types, all through one shared pattern. Each method copies two app-setting values into the
 * shared clsDonnee, sets the thread culture to fr-FR and checks every input item before any data
 * access. It then opens a transaction on clsDonnee and hands each item to a WSBLL object, turning
 * the result into DTO entries whose clsResultat carries a code, "TRUE"/"FALSE" and a message.
 * Exceptions raised inside the try become error entries rather than leaving the method. The list
 * methods return every entry gathered across all items, while the update method returns one entry.
 * pvgTerminerTransaction runs in finally whenever the try is entered, with a flag taken from the
 * last OR_BOOLEEN value.
 */
using System;
using System.Collections.Generic;
using DrariRex.DTO.Common;
using DrariRex.BOJ;
using DrariRex.WSBLL;
using System.Configuration;
using System.Globalization;
using System.Threading;
using DrariRex.DTO;
using System.Data.SqlClient;
using DrariRex.WSTOOLS;
using clsCleaprestationsgalerie = DrariRex.DTO.clsCleaprestationsgalerie;
using clsCleaprestationsgalerietypeimage = DrariRex.DTO.clsCleaprestationsgalerietypeimage;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        #region clsCleaprestationsgalerie

        /// <summary>
        /// Returns gallery rows for every input item, one DTO entry per row, concatenated in input
        /// order. If the first pass rejects an item, it returns a one-entry list describing that
        /// rejection. Otherwise it returns the row entries plus any "No items found" or exception
        /// entries.
        /// </summary>
        public List<clsCleaprestationsgalerie> pvgListeGalerie(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vlpObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vlpObjetEnvoi = new clsObjetEnvoi();
            #region Authentification

            // The two values come from app settings rather than from the caller, so every call
            // uses the same pair whatever the request carries.
            vlpObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlpObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is shared by the class, so these assignments are visible to the
            // transaction calls and the WSBLL calls made below with the same clsDonnee.
            clsDonnee.vogCleCryptage = vlpObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlpObjetEnvoi.OE_X;

            #endregion

            #region Déclaration des variables
            List<clsCleaprestationsgalerie> vlpListeCleaprestationsgalerie = new List<clsCleaprestationsgalerie>();
            #endregion

            #region Paramétrage des propriétés
            // The culture stays on the current thread after the method returns. It also governs
            // how the ToString calls below format numeric and date column values.
            CultureInfo ClInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ClInfo;

            #endregion

            #region Vérification des paramètres obligatoires

            // This pass completes before the transaction starts, so a rejected request never
            // reaches the data layer. A null Objets throws NullReferenceException here, outside
            // the try, and so is not turned into an entry.
            foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
            {
                // Only the first failing item is reported. For example, if item 1 passes and item
                // 2 has no clsObjetEnvoi, the result is one GNE0001 entry naming clsObjetEnvoi,
                // and nothing is loaded for item 1.
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsCleaprestationsgalerie vlpCleaprestationsgalerie = new clsCleaprestationsgalerie();
                    vlpCleaprestationsgalerie.clsResultat = new clsResultat();
                    vlpCleaprestationsgalerie.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpCleaprestationsgalerie.clsResultat.SL_RESULTAT = "FALSE";
                    vlpCleaprestationsgalerie.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlpListeCleaprestationsgalerie.Add(vlpCleaprestationsgalerie);
                    return vlpListeCleaprestationsgalerie;
                }


                // TYPEOPERATION is checked only after clsObjetEnvoi is known to be non-null, so
                // this access cannot throw for a null clsObjetEnvoi.
                if (String.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaprestationsgalerie vlpCleaprestationsgalerie = new clsCleaprestationsgalerie();
                    vlpCleaprestationsgalerie.clsResultat = new clsResultat();
                    vlpCleaprestationsgalerie.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpCleaprestationsgalerie.clsResultat.SL_RESULTAT = "FALSE";
                    vlpCleaprestationsgalerie.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlpListeCleaprestationsgalerie.Add(vlpCleaprestationsgalerie);
                    return vlpListeCleaprestationsgalerie;
                }
            }
            #endregion
            try
            {
                // Reached only when every item has passed the checks above. If this call throws,
                // the catch blocks still add an entry and the finally block still runs.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe clsObjetEnvoiLists in Objets)
                {
                    // A fresh object replaces the one that received the settings values. The
                    // object sent to the WSBLL therefore carries only OE_PARAM, and the settings
                    // values reach the data layer only through clsDonnee.
                    vlpObjetEnvoi = new clsObjetEnvoi();
                    #region Déclaration des variables
                    clsCleaprestationsgalerieWSBLL vlpCleaprestationsgalerieWSBLL = new clsCleaprestationsgalerieWSBLL();

                    #endregion

                    #region Paramètres Obligatoire
                    // OE_PARAM is taken from the list item itself, not from its nested
                    // clsObjetEnvoi, which the checks required only to be present.
                    vlpObjetEnvoi.OE_PARAM = clsObjetEnvoiLists.OE_PARAM;
                    #endregion


                    // vlpObjetRetour is reused for every item, so after the loop it holds the
                    // outcome of the last item only.
                    vlpObjetRetour.SetValue(true, vlpCleaprestationsgalerieWSBLL.pvgChargerDansDataSet(clsDonnee, vlpObjetEnvoi), "Operation successfully completed !!!");

                    if (vlpObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is read. A null DataSet or
                        // a missing table raises an exception here, which the generic catch turns
                        // into an error entry.
                        if (vlpObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row produces its own entry, so one item can add many entries to
                            // the shared result list.
                            foreach (System.Data.DataRow _Row in vlpObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCleaprestationsgalerie vlpCleaprestationsgalerie = new clsCleaprestationsgalerie();
                                vlpCleaprestationsgalerie.clsResultat = new clsResultat();
                                // A DBNull column value becomes an empty string through ToString.
                                // A missing column name throws ArgumentException, which stops the
                                // loop and leaves the entries already added in place, followed by
                                // one error entry.
                                vlpCleaprestationsgalerie.GA_CODEGALERIE = _Row["GA_CODEGALERIE"].ToString();
                                vlpCleaprestationsgalerie.PR_CODEPRESTATION = _Row["PR_CODEPRESTATION"].ToString();
                                vlpCleaprestationsgalerie.TI_CODETYPEIMAGE = _Row["TI_CODETYPEIMAGE"].ToString();
                                vlpCleaprestationsgalerie.GA_URLIMAGE = _Row["GA_URLIMAGE"].ToString();
                                vlpCleaprestationsgalerie.GA_URLIMAGEAPRES = _Row["GA_URLIMAGEAPRES"].ToString();
                                // Every row entry carries its own success result, so callers can
                                // read the status from any element, not just the first.
                                vlpCleaprestationsgalerie.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vlpCleaprestationsgalerie.clsResultat.SL_RESULTAT = "TRUE";
                                vlpCleaprestationsgalerie.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                vlpListeCleaprestationsgalerie.Add(vlpCleaprestationsgalerie);
                            }
                        }
                        else
                        {
                            // An item whose query returns no rows still adds one GNE0280 entry.
                            // For example, an item with 3 rows followed by an item with 0 rows
                            // gives 4 entries, the last being "No items found".
                            clsCleaprestationsgalerie vlpCleaprestationsgalerie = new clsCleaprestationsgalerie();
                            vlpCleaprestationsgalerie.clsResultat = new clsResultat();
                            vlpCleaprestationsgalerie.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vlpCleaprestationsgalerie.clsResultat.SL_RESULTAT = "FALSE";
                            vlpCleaprestationsgalerie.clsResultat.SL_MESSAGE = "No items found !!!";
                            vlpListeCleaprestationsgalerie.Add(vlpCleaprestationsgalerie);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN gives the same GNE0280 entry as an empty table, so
                        // callers cannot tell the two cases apart from the result.
                        clsCleaprestationsgalerie vlpCleaprestationsgalerie = new clsCleaprestationsgalerie();
                        vlpCleaprestationsgalerie.clsResultat = new clsResultat();
                        vlpCleaprestationsgalerie.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vlpCleaprestationsgalerie.clsResultat.SL_RESULTAT = "FALSE";
                        vlpCleaprestationsgalerie.clsResultat.SL_MESSAGE = "No items found !!!";
                        vlpListeCleaprestationsgalerie.Add(vlpCleaprestationsgalerie);
                    }
                }
            }
            #region Gestion des exceptions
            catch (SqlException ex)
            {
                // The SqlException handler must come before the general one, because SqlException
                // derives from Exception and the later handler would otherwise catch it. Neither
                // handler sets SL_CODEMESSAGE, so error entries carry only "FALSE" and the
                // exception message. Items after the failing one are not processed.
                clsCleaprestationsgalerie vlpCleaprestationsgalerie = new clsCleaprestationsgalerie();
                vlpCleaprestationsgalerie.clsResultat = new clsResultat();
                vlpCleaprestationsgalerie.clsResultat.SL_RESULTAT = "FALSE";
                vlpCleaprestationsgalerie.clsResultat.SL_MESSAGE = ex.Message;
                vlpListeCleaprestationsgalerie.Add(vlpCleaprestationsgalerie);
            }
            catch (Exception ex)
            {
                clsCleaprestationsgalerie vlpCleaprestationsgalerie = new clsCleaprestationsgalerie();
                vlpCleaprestationsgalerie.clsResultat = new clsResultat();
                vlpCleaprestationsgalerie.clsResultat.SL_RESULTAT = "FALSE";
                vlpCleaprestationsgalerie.clsResultat.SL_MESSAGE = ex.Message;
                vlpListeCleaprestationsgalerie.Add(vlpCleaprestationsgalerie);
            }
            finally
            {
                // The flag reflects only the last SetValue. For example, if item 1 leaves
                // OR_BOOLEEN true and item 2 leaves it false, the call receives true. This handler
                // does not change OR_BOOLEEN, so a caught exception leaves the last value in
                // place.
                clsDonnee.pvgTerminerTransaction(!vlpObjetRetour.OR_BOOLEEN);
            }
            #endregion
            // On success paths the list may mix success, "No items found" and, at its end, one
            // exception entry.
            return vlpListeCleaprestationsgalerie;
        }

        /// <summary>
        /// Works as pvgListeGalerie does, but loads through the WSBLL combo loader and fills only
        /// the code and URL of each gallery entry.
        /// </summary>
        public List<clsCleaprestationsgalerie> pvgListeGalerieCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vlpObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vlpObjetEnvoi = new clsObjetEnvoi();
            #region Authentification

            // Uses the same settings pair and shared clsDonnee assignment as the other methods, so
            // a call here overwrites what an earlier call stored.
            vlpObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlpObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = vlpObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlpObjetEnvoi.OE_X;

            #endregion

            #region Déclaration des variables
            List<clsCleaprestationsgalerie> vlpListeCleaprestationsgalerie = new List<clsCleaprestationsgalerie>();
            #endregion

            #region Paramétrage des propriétés
            CultureInfo ClInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ClInfo;

            #endregion

            #region Vérification des paramètres obligatoires

            // Same two checks as in pvgListeGalerie. The first item missing clsObjetEnvoi or
            // TYPEOPERATION decides the single entry returned.
            foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
            {
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsCleaprestationsgalerie vlpCleaprestationsgalerie = new clsCleaprestationsgalerie();
                    vlpCleaprestationsgalerie.clsResultat = new clsResultat();
                    vlpCleaprestationsgalerie.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpCleaprestationsgalerie.clsResultat.SL_RESULTAT = "FALSE";
                    vlpCleaprestationsgalerie.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlpListeCleaprestationsgalerie.Add(vlpCleaprestationsgalerie);
                    return vlpListeCleaprestationsgalerie;
                }


                if (String.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaprestationsgalerie vlpCleaprestationsgalerie = new clsCleaprestationsgalerie();
                    vlpCleaprestationsgalerie.clsResultat = new clsResultat();
                    vlpCleaprestationsgalerie.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpCleaprestationsgalerie.clsResultat.SL_RESULTAT = "FALSE";
                    vlpCleaprestationsgalerie.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlpListeCleaprestationsgalerie.Add(vlpCleaprestationsgalerie);
                    return vlpListeCleaprestationsgalerie;
                }
            }
            #endregion
            try
            {
                // Opened only after all items pass. Every later outcome is settled by the finally
                // call to pvgTerminerTransaction.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe clsObjetEnvoiLists in Objets)
                {
                    vlpObjetEnvoi = new clsObjetEnvoi();
                    #region Déclaration des variables
                    clsCleaprestationsgalerieWSBLL vlpCleaprestationsgalerieWSBLL = new clsCleaprestationsgalerieWSBLL();

                    #endregion

                    #region Paramètres Obligatoire
                    vlpObjetEnvoi.OE_PARAM = clsObjetEnvoiLists.OE_PARAM;
                    #endregion


                    // The combo loader receives only OE_PARAM in a fresh clsObjetEnvoi, as in the
                    // full listing.
                    vlpObjetRetour.SetValue(true, vlpCleaprestationsgalerieWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, vlpObjetEnvoi), "Operation successfully completed !!!");

                    if (vlpObjetRetour.OR_BOOLEEN)
                    {
                        if (vlpObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow _Row in vlpObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCleaprestationsgalerie vlpCleaprestationsgalerie = new clsCleaprestationsgalerie();
                                vlpCleaprestationsgalerie.clsResultat = new clsResultat();
                                // Only GA_CODEGALERIE and GA_URLIMAGE are read, so the combo
                                // result set need not include the other gallery columns. The
                                // remaining DTO fields keep whatever the DTO constructor gives
                                // them.
                                vlpCleaprestationsgalerie.GA_CODEGALERIE = _Row["GA_CODEGALERIE"].ToString();
                                 vlpCleaprestationsgalerie.GA_URLIMAGE = _Row["GA_URLIMAGE"].ToString();

                                vlpCleaprestationsgalerie.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vlpCleaprestationsgalerie.clsResultat.SL_RESULTAT = "TRUE";
                                vlpCleaprestationsgalerie.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                vlpListeCleaprestationsgalerie.Add(vlpCleaprestationsgalerie);
                            }
                        }
                        else
                        {
                            // One GNE0280 entry per item with no rows. Results from several items
                            // are appended in order to the same list.
                            clsCleaprestationsgalerie vlpCleaprestationsgalerie = new clsCleaprestationsgalerie();
                            vlpCleaprestationsgalerie.clsResultat = new clsResultat();
                            vlpCleaprestationsgalerie.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vlpCleaprestationsgalerie.clsResultat.SL_RESULTAT = "FALSE";
                            vlpCleaprestationsgalerie.clsResultat.SL_MESSAGE = "No items found !!!";
                            vlpListeCleaprestationsgalerie.Add(vlpCleaprestationsgalerie);
                        }
                    }
                    else
                    {
                        clsCleaprestationsgalerie vlpCleaprestationsgalerie = new clsCleaprestationsgalerie();
                        vlpCleaprestationsgalerie.clsResultat = new clsResultat();
                        vlpCleaprestationsgalerie.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vlpCleaprestationsgalerie.clsResultat.SL_RESULTAT = "FALSE";
                        vlpCleaprestationsgalerie.clsResultat.SL_MESSAGE = "No items found !!!";
                        vlpListeCleaprestationsgalerie.Add(vlpCleaprestationsgalerie);
                    }
                }
            }
            #region Gestion des exceptions
            catch (SqlException ex)
            {
                // The entry is appended after any entries already built for earlier items, and the
                // loop ends at the failing item.
                clsCleaprestationsgalerie vlpCleaprestationsgalerie = new clsCleaprestationsgalerie();
                vlpCleaprestationsgalerie.clsResultat = new clsResultat();
                vlpCleaprestationsgalerie.clsResultat.SL_RESULTAT = "FALSE";
                vlpCleaprestationsgalerie.clsResultat.SL_MESSAGE = ex.Message;
                vlpListeCleaprestationsgalerie.Add(vlpCleaprestationsgalerie);
            }
            catch (Exception ex)
            {
                clsCleaprestationsgalerie vlpCleaprestationsgalerie = new clsCleaprestationsgalerie();
                vlpCleaprestationsgalerie.clsResultat = new clsResultat();
                vlpCleaprestationsgalerie.clsResultat.SL_RESULTAT = "FALSE";
                vlpCleaprestationsgalerie.clsResultat.SL_MESSAGE = ex.Message;
                vlpListeCleaprestationsgalerie.Add(vlpCleaprestationsgalerie);
            }
            finally
            {
                // As in pvgListeGalerie, the argument is the negation of the last OR_BOOLEEN, and
                // neither catch block changes that value.
                clsDonnee.pvgTerminerTransaction(!vlpObjetRetour.OR_BOOLEEN);
            }
            #endregion
            return vlpListeCleaprestationsgalerie;
        }
        #endregion

        #region clsCleaprestationsgalerietypeimage

        /// <summary>
        /// Sends each input item to pvgMiseajour inside one transaction and returns a single entry:
        /// the first check failure, or the last entry added during processing. TI_CODETYPEIMAGE and
        /// TI_LIBELLE are required depending on TYPEOPERATION, and the checks run in a fixed order.
        /// </summary>
        public clsCleaprestationsgalerietypeimage pvgMajGalerieTypeImage(List<clsCleaprestationsgalerietypeimage> Objets)
        {
            clsObjetRetour vlpObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vlpObjetEnvoi = new clsObjetEnvoi();
            #region Authentification

            vlpObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlpObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = vlpObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlpObjetEnvoi.OE_X;

            #endregion

            #region Déclaration des variables
            // The list only collects entries. Callers receive one element of it, chosen at each
            // return.
            List<clsCleaprestationsgalerietypeimage> vlpListeCleaprestationsgalerietypeimage = new List<clsCleaprestationsgalerietypeimage>();
            #endregion

            #region Paramétrage des propriétés
            CultureInfo ClInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ClInfo;

            #endregion

            #region Vérification des paramètres obligatoires

            // Each item is a galerietypeimage DTO that carries its own clsObjetEnvoi. Both the
            // nested object and the item's fields are checked before any item is sent.
            foreach (clsCleaprestationsgalerietypeimage clsCleaprestationsgalerietypeimage in Objets)
            {
                if (clsCleaprestationsgalerietypeimage.clsObjetEnvoi == null)
                {
                    clsCleaprestationsgalerietypeimage vlpCleaprestationsgalerietypeimage = new clsCleaprestationsgalerietypeimage();
                    vlpCleaprestationsgalerietypeimage.clsResultat = new clsResultat();
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlpListeCleaprestationsgalerietypeimage.Add(vlpCleaprestationsgalerietypeimage);
                    // The list is empty until this point, so index 0 is always the entry just
                    // added.
                    return vlpListeCleaprestationsgalerietypeimage[0];
                }


                if (String.IsNullOrEmpty(clsCleaprestationsgalerietypeimage.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaprestationsgalerietypeimage vlpCleaprestationsgalerietypeimage = new clsCleaprestationsgalerietypeimage();
                    vlpCleaprestationsgalerietypeimage.clsResultat = new clsResultat();
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlpListeCleaprestationsgalerietypeimage.Add(vlpCleaprestationsgalerietypeimage);
                    return vlpListeCleaprestationsgalerietypeimage[0];
                }


                // The checks run in this order. For TYPEOPERATION "1" with both fields empty, the
                // reported field is TI_CODETYPEIMAGE. For "0" with both empty, this check is
                // skipped and the next one reports TI_LIBELLE. Values other than "0", "1" and "2"
                // pass with both fields empty.
                if (String.IsNullOrEmpty(clsCleaprestationsgalerietypeimage.TI_CODETYPEIMAGE) && (clsCleaprestationsgalerietypeimage.clsObjetEnvoi.TYPEOPERATION == "1" || clsCleaprestationsgalerietypeimage.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCleaprestationsgalerietypeimage vlpCleaprestationsgalerietypeimage = new clsCleaprestationsgalerietypeimage();
                    vlpCleaprestationsgalerietypeimage.clsResultat = new clsResultat();
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_MESSAGE = "Mandatory input !!! TI_CODETYPEIMAGE";
                    vlpListeCleaprestationsgalerietypeimage.Add(vlpCleaprestationsgalerietypeimage);
                    return vlpListeCleaprestationsgalerietypeimage[0];
                }


                // TI_LIBELLE is required only for "0" and "1", so a "2" item may leave it empty.
                if (String.IsNullOrEmpty(clsCleaprestationsgalerietypeimage.TI_LIBELLE) && (clsCleaprestationsgalerietypeimage.clsObjetEnvoi.TYPEOPERATION == "0" || clsCleaprestationsgalerietypeimage.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaprestationsgalerietypeimage vlpCleaprestationsgalerietypeimage = new clsCleaprestationsgalerietypeimage();
                    vlpCleaprestationsgalerietypeimage.clsResultat = new clsResultat();
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_MESSAGE = "Mandatory input !!! TI_LIBELLE";
                    vlpListeCleaprestationsgalerietypeimage.Add(vlpCleaprestationsgalerietypeimage);
                    return vlpListeCleaprestationsgalerietypeimage[0];
                }


                // Together with the first field check, this makes TI_CODETYPEIMAGE required for
                // "0", "1" and "2". It can fire only for "0" with a non-empty TI_LIBELLE, because
                // "1" is already caught earlier.
                if (String.IsNullOrEmpty(clsCleaprestationsgalerietypeimage.TI_CODETYPEIMAGE) && (clsCleaprestationsgalerietypeimage.clsObjetEnvoi.TYPEOPERATION == "0" || clsCleaprestationsgalerietypeimage.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaprestationsgalerietypeimage vlpCleaprestationsgalerietypeimage = new clsCleaprestationsgalerietypeimage();
                    vlpCleaprestationsgalerietypeimage.clsResultat = new clsResultat();
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_MESSAGE = "Mandatory input !!! TI_CODETYPEIMAGE";
                    vlpListeCleaprestationsgalerietypeimage.Add(vlpCleaprestationsgalerietypeimage);
                    return vlpListeCleaprestationsgalerietypeimage[0];
                }
            }
            #endregion
            try
            {
                // Opened only after every item has passed, so one failing item rejects the whole
                // batch before any update runs.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsCleaprestationsgalerietypeimage clsCleaprestationsgalerietypeimage in Objets)
                {
                    // This fresh object is passed to pvgMiseajour with no fields set, so the
                    // settings values reach the WSBLL only through clsDonnee.
                    vlpObjetEnvoi = new clsObjetEnvoi();
                    #region Déclaration des variables
                    clsCleaprestationsgalerietypeimageWSBLL vlpCleaprestationsgalerietypeimageWSBLL = new clsCleaprestationsgalerietypeimageWSBLL();
                    // The WSBLL takes the BOJ type, not the DTO, so the three fields below are
                    // copied across by hand. Any other DTO field does not reach pvgMiseajour.
                    BOJ.clsCleaprestationsgalerietypeimage vlpCleaprestationsgalerietypeimage = new BOJ.clsCleaprestationsgalerietypeimage();
                    #endregion

                    #region Paramètres Obligatoire
                    vlpCleaprestationsgalerietypeimage.TI_CODETYPEIMAGE = clsCleaprestationsgalerietypeimage.TI_CODETYPEIMAGE;
                    vlpCleaprestationsgalerietypeimage.TI_LIBELLE = clsCleaprestationsgalerietypeimage.TI_LIBELLE;
                    // TYPEOPERATION travels inside the business object here, unlike the list
                    // methods, where only OE_PARAM is forwarded.
                    vlpCleaprestationsgalerietypeimage.TYPEOPERATION = clsCleaprestationsgalerietypeimage.clsObjetEnvoi.TYPEOPERATION;
                    #endregion


                    // vlpObjetRetour is shared across items, so its OR_BOOLEEN after the loop
                    // describes the last update only.
                    vlpObjetRetour.SetValue(true, vlpCleaprestationsgalerietypeimageWSBLL.pvgMiseajour(clsDonnee, vlpCleaprestationsgalerietypeimage, vlpObjetEnvoi), "Operation successfully completed !!!");

                    // A false result adds no entry for that item. The returned entry is then one
                    // from an earlier item, if any.
                    if (vlpObjetRetour.OR_BOOLEEN)
                    {
                        clsCleaprestationsgalerietypeimage vlpResultat = new clsCleaprestationsgalerietypeimage();
                        vlpResultat.clsResultat = new clsResultat();
                        vlpResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        vlpResultat.clsResultat.SL_RESULTAT = "TRUE";
                        vlpResultat.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        vlpListeCleaprestationsgalerietypeimage.Add(vlpResultat);

                    }
                }
            }
            #region Gestion des exceptions
            catch (SqlException ex)
            {
                // Forcing OR_BOOLEEN to false makes the finally block pass true to
                // pvgTerminerTransaction after any caught exception, regardless of earlier items'
                // results.
                vlpObjetRetour.OR_BOOLEEN = false;
                clsCleaprestationsgalerietypeimage vlpCleaprestationsgalerietypeimage = new clsCleaprestationsgalerietypeimage();
                vlpCleaprestationsgalerietypeimage.clsResultat = new clsResultat();
                vlpCleaprestationsgalerietypeimage.clsResultat.SL_RESULTAT = "FALSE";
                vlpCleaprestationsgalerietypeimage.clsResultat.SL_MESSAGE = ex.Message;
                vlpListeCleaprestationsgalerietypeimage.Add(vlpCleaprestationsgalerietypeimage);
            }
            catch (Exception ex)
            {
                // Same handling as the SqlException case. The entry gets no SL_CODEMESSAGE, only
                // "FALSE" and the message.
                vlpObjetRetour.OR_BOOLEEN = false;
                clsCleaprestationsgalerietypeimage vlpCleaprestationsgalerietypeimage = new clsCleaprestationsgalerietypeimage();
                vlpCleaprestationsgalerietypeimage.clsResultat = new clsResultat();
                vlpCleaprestationsgalerietypeimage.clsResultat.SL_RESULTAT = "FALSE";
                vlpCleaprestationsgalerietypeimage.clsResultat.SL_MESSAGE = ex.Message;
                vlpListeCleaprestationsgalerietypeimage.Add(vlpCleaprestationsgalerietypeimage);
            }
            finally
            {
                // The argument is true exactly when the last recorded result, or a caught
                // exception, left OR_BOOLEEN false.
                clsDonnee.pvgTerminerTransaction(!vlpObjetRetour.OR_BOOLEEN);
            }
            #endregion
            // Returns the last entry added. For example, with three successful items the list
            // holds three identical success entries and the third is returned. If the second item
            // throws, the list holds one success entry and one error entry, and the error entry is
            // returned.
            return vlpListeCleaprestationsgalerietypeimage[vlpListeCleaprestationsgalerietypeimage.Count - 1];
        }

        /// <summary>
        /// Lists image types for every input item in the same way as pvgListeGalerie, mapping each
        /// row to a code and a label.
        /// </summary>
        public List<clsCleaprestationsgalerietypeimage> pvgListeGalerieTypeImage(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vlpObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vlpObjetEnvoi = new clsObjetEnvoi();
            #region Authentification

            // The same settings pair is stored on clsDonnee, replacing the values left by any
            // earlier call.
            vlpObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlpObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = vlpObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlpObjetEnvoi.OE_X;

            #endregion

            #region Déclaration des variables
            List<clsCleaprestationsgalerietypeimage> vlpListeCleaprestationsgalerietypeimage = new List<clsCleaprestationsgalerietypeimage>();
            #endregion

            #region Paramétrage des propriétés
            CultureInfo ClInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ClInfo;

            #endregion

            #region Vérification des paramètres obligatoires

            // The first item lacking clsObjetEnvoi or TYPEOPERATION ends the call with a single
            // GNE0001 entry naming the missing input.
            foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
            {
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsCleaprestationsgalerietypeimage vlpCleaprestationsgalerietypeimage = new clsCleaprestationsgalerietypeimage();
                    vlpCleaprestationsgalerietypeimage.clsResultat = new clsResultat();
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlpListeCleaprestationsgalerietypeimage.Add(vlpCleaprestationsgalerietypeimage);
                    return vlpListeCleaprestationsgalerietypeimage;
                }


                if (String.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaprestationsgalerietypeimage vlpCleaprestationsgalerietypeimage = new clsCleaprestationsgalerietypeimage();
                    vlpCleaprestationsgalerietypeimage.clsResultat = new clsResultat();
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_RESULTAT = "FALSE";
                    vlpCleaprestationsgalerietypeimage.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlpListeCleaprestationsgalerietypeimage.Add(vlpCleaprestationsgalerietypeimage);
                    return vlpListeCleaprestationsgalerietypeimage;
                }
            }
            #endregion
            try
            {
                // Opened only for a fully checked request. pvgTerminerTransaction in finally
                // closes it on every path through the try.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe clsObjetEnvoiLists in Objets)
                {
                    vlpObjetEnvoi = new clsObjetEnvoi();
                    #region Déclaration des variables
                    clsCleaprestationsgalerietypeimageWSBLL vlpCleaprestationsgalerietypeimageWSBLL = new clsCleaprestationsgalerietypeimageWSBLL();

                    #endregion

                    #region Paramètres Obligatoire
                    // OE_PARAM is copied unchanged from the list item and is the only field set on
                    // the object sent to the loader.
                    vlpObjetEnvoi.OE_PARAM = clsObjetEnvoiLists.OE_PARAM;
                    #endregion


                    // Each item's result overwrites the previous one in vlpObjetRetour, so only
                    // the last item's OR_BOOLEEN reaches the finally call.
                    vlpObjetRetour.SetValue(true, vlpCleaprestationsgalerietypeimageWSBLL.pvgChargerDansDataSet(clsDonnee, vlpObjetEnvoi), "Operation successfully completed !!!");

                    if (vlpObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the DataSet is read. A null DataSet raises an
                        // exception that becomes an error entry in the generic catch.
                        if (vlpObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow _Row in vlpObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCleaprestationsgalerietypeimage vlpCleaprestationsgalerietypeimage = new clsCleaprestationsgalerietypeimage();
                                vlpCleaprestationsgalerietypeimage.clsResultat = new clsResultat();
                                // DBNull values become empty strings through ToString. A missing
                                // column throws and ends processing, and one error entry is added
                                // after the rows already mapped.
                                vlpCleaprestationsgalerietypeimage.TI_CODETYPEIMAGE = _Row["TI_CODETYPEIMAGE"].ToString();
                                vlpCleaprestationsgalerietypeimage.TI_LIBELLE = _Row["TI_LIBELLE"].ToString();
                                vlpCleaprestationsgalerietypeimage.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vlpCleaprestationsgalerietypeimage.clsResultat.SL_RESULTAT = "TRUE";
                                vlpCleaprestationsgalerietypeimage.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                vlpListeCleaprestationsgalerietypeimage.Add(vlpCleaprestationsgalerietypeimage);
                            }
                        }
                        else
                        {
                            // Each item with no rows adds one GNE0280 entry. For example, two
                            // items that both return empty tables give two "No items found"
                            // entries.
                            clsCleaprestationsgalerietypeimage vlpCleaprestationsgalerietypeimage = new clsCleaprestationsgalerietypeimage();
                            vlpCleaprestationsgalerietypeimage.clsResultat = new clsResultat();
                            vlpCleaprestationsgalerietypeimage.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vlpCleaprestationsgalerietypeimage.clsResultat.SL_RESULTAT = "FALSE";
                            vlpCleaprestationsgalerietypeimage.clsResultat.SL_MESSAGE = "No items found !!!";
                            vlpListeCleaprestationsgalerietypeimage.Add(vlpCleaprestationsgalerietypeimage);
                        }
                    }
                    else
                    {
                        clsCleaprestationsgalerietypeimage vlpCleaprestationsgalerietypeimage = new clsCleaprestationsgalerietypeimage();
                        vlpCleaprestationsgalerietypeimage.clsResultat = new clsResultat();
                        vlpCleaprestationsgalerietypeimage.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vlpCleaprestationsgalerietypeimage.clsResultat.SL_RESULTAT = "FALSE";
                        vlpCleaprestationsgalerietypeimage.clsResultat.SL_MESSAGE = "No items found !!!";
                        vlpListeCleaprestationsgalerietypeimage.Add(vlpCleaprestationsgalerietypeimage);
                    }
                }
            }
            #region Gestion des exceptions
            catch (SqlException ex)
            {
                // The error entry follows any entries built before the failure, so callers must
                // check each element's SL_RESULTAT rather than only the first.
                clsCleaprestationsgalerietypeimage vlpCleaprestationsgalerietypeimage = new clsCleaprestationsgalerietypeimage();
                vlpCleaprestationsgalerietypeimage.clsResultat = new clsResultat();
                vlpCleaprestationsgalerietypeimage.clsResultat.SL_RESULTAT = "FALSE";
                vlpCleaprestationsgalerietypeimage.clsResultat.SL_MESSAGE = ex.Message;
                vlpListeCleaprestationsgalerietypeimage.Add(vlpCleaprestationsgalerietypeimage);
            }
            catch (Exception ex)
            {
                clsCleaprestationsgalerietypeimage vlpCleaprestationsgalerietypeimage = new clsCleaprestationsgalerietypeimage();
                vlpCleaprestationsgalerietypeimage.clsResultat = new clsResultat();
                vlpCleaprestationsgalerietypeimage.clsResultat.SL_RESULTAT = "FALSE";
                vlpCleaprestationsgalerietypeimage.clsResultat.SL_MESSAGE = ex.Message;
                vlpListeCleaprestationsgalerietypeimage.Add(vlpCleaprestationsgalerietypeimage);
            }
            finally
            {
                // OR_BOOLEEN is not changed by either catch here, so the argument follows the last
                // SetValue even after an exception.
                clsDonnee.pvgTerminerTransaction(!vlpObjetRetour.OR_BOOLEEN);
            }
            #endregion
            // The result may hold row entries, "No items found" entries and at most one exception
            // entry at the end.
            return vlpListeCleaprestationsgalerietypeimage;
        }

        #endregion
    }
}
