/*
 * Exposes four service operations over movement types and movement-type details. Three of them
 * read rows through a business-layer loader and turn each DataRow into a result DTO. The fourth
 * copies each detail DTO into a business object and passes it to the detail business layer's
 * pvgMiseajour. Every operation follows the same path: copy the OE_D and OE_X app settings into
 * clsDonnee, switch the thread to fr-FR, validate all input items before any database work, then
 * open a transaction on clsDonnee, process the items in order, and end the transaction in finally.
 * Exceptions raised inside that transaction are caught and returned as result objects whose
 * clsResultat carries SL_RESULTAT "FALSE" and the exception message.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using DrariRex.BOJ;
using DrariRex.WSBLL;
using DrariRex.WSTOOLS;
using System.Data.SqlClient;
using System.Threading;
using System.Globalization;
using System.Data;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using clsType_mouvement = DrariRex.DTO.clsType_mouvement;
using clsType_mouvement_detail = DrariRex.DTO.clsType_mouvement_detail;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        #region
        /// <summary>
        /// Returns one clsType_mouvement per row found across all request items, each tagged
        /// SUCCESS, or a single GNE0001 entry when any item lacks clsObjetEnvoi or TYPEOPERATION.
        /// TYPEOPERATION is only checked for presence here; only OE_PARAM from each item reaches
        /// the loader.
        /// </summary>
        public List<clsType_mouvement> pvgListeTypeMouvement(List<clsObjetEnvoiListe> Objets)
        {
            // A single clsObjetRetour is reused for every item, so after the loop its OR_BOOLEEN
            // holds the value from the last item processed, and the finally block reads that
            // value.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            // clsDonnee is not local to this method, so these assignments outlive the call. They
            // are written on every call before validation, so even a request rejected below still
            // updates clsDonnee.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            // OR collects every entry the caller receives: data rows, "no items" markers and error
            // entries all go into this one list.
            List<clsType_mouvement> OR = new List<clsType_mouvement>();

            // Setting fr-FR on the current thread makes culture-sensitive conversions, such as the
            // DataRow ToString calls below on numeric or date columns, use French formatting; for
            // example, 1.5 is rendered as "1,5". The culture stays set on the thread after the
            // method returns.
            CultureInfo newCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = newCulture;

            // Validation runs over all items before the transaction starts, so a rejected request
            // returns without opening or ending a transaction. The first failing item ends the
            // call: the list then holds only that one GNE0001 entry, and no item is loaded, not
            // even valid ones earlier in the list.
            foreach (clsObjetEnvoiListe item_OE in Objets)
            {
                // The null check has to come before the TYPEOPERATION check, which dereferences
                // clsObjetEnvoi and would otherwise throw outside any try block.
                if (item_OE.clsObjetEnvoi == null)
                {
                    clsType_mouvement clsTypeMouvementRetour = new clsType_mouvement();
                    clsTypeMouvementRetour.clsResultat = new clsResultat();
                    clsTypeMouvementRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypeMouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypeMouvementRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    OR.Add(clsTypeMouvementRetour);
                    return OR;
                }
                if (string.IsNullOrEmpty(item_OE.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_mouvement clsTypeMouvementRetour = new clsType_mouvement();
                    clsTypeMouvementRetour.clsResultat = new clsResultat();
                    clsTypeMouvementRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypeMouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypeMouvementRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    OR.Add(clsTypeMouvementRetour);
                    return OR;
                }
            }

            try
            {
                // Everything from here until finally runs inside the transaction opened on
                // clsDonnee. The finally call to pvgTerminerTransaction is reached whether the
                // loop completes or throws.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe item_OE in Objets)
                {
                    // A fresh clsObjetEnvoi replaces the one built above, so it carries only this
                    // item's OE_PARAM. The OE_D and OE_X values set earlier reach the loader only
                    // through clsDonnee.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsType_mouvementWSBLL clsType_mouvementWSBLL = new clsType_mouvementWSBLL();
                    clsObjetEnvoi.OE_PARAM = item_OE.OE_PARAM;

                    // The loader's result is stored in clsObjetRetour, whose OR_BOOLEEN and
                    // OR_DATASET are read next. Only Tables[0] of the returned DataSet is ever
                    // read.
                    clsObjetRetour.SetValue(true, clsType_mouvementWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        // Results from every item are appended to one flat list. Example: if item
                        // A returns two rows and item B none, the list has three entries, two
                        // SUCCESS followed by one GNE0280, with nothing marking which item
                        // produced which entry.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsType_mouvement clsTypeMouvementRetour = new clsType_mouvement();
                                clsTypeMouvementRetour.clsResultat = new clsResultat();
                                // Each column goes through ToString, so a DBNull value becomes an
                                // empty string rather than null on the DTO.
                                clsTypeMouvementRetour.id_type_mouvement = dr["id_type_mouvement"].ToString();
                                clsTypeMouvementRetour.libelle_type_mouvement = dr["libelle_type_mouvement"].ToString();
                                clsTypeMouvementRetour.abreviation_type_mouvement = dr["abreviation_type_mouvement"].ToString();
                                clsTypeMouvementRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsTypeMouvementRetour.clsResultat.SL_RESULTAT = "TRUE";
                                clsTypeMouvementRetour.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                OR.Add(clsTypeMouvementRetour);
                            }
                        }
                        else
                        {
                            clsType_mouvement clsTypeMouvementRetour = new clsType_mouvement();
                            clsTypeMouvementRetour.clsResultat = new clsResultat();
                            clsTypeMouvementRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsTypeMouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                            clsTypeMouvementRetour.clsResultat.SL_MESSAGE = "No items found !!!";
                            OR.Add(clsTypeMouvementRetour);
                        }
                    }
                    else
                    {
                        // When OR_BOOLEEN is false, the caller gets the same GNE0280 "No items
                        // found" entry as for an empty table, so the response looks the same in
                        // both cases.
                        clsType_mouvement clsTypeMouvementRetour = new clsType_mouvement();
                        clsTypeMouvementRetour.clsResultat = new clsResultat();
                        clsTypeMouvementRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsTypeMouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                        clsTypeMouvementRetour.clsResultat.SL_MESSAGE = "No items found !!!";
                        OR.Add(clsTypeMouvementRetour);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Entries already added for earlier items stay in the list, and this entry is
                // appended after them, leaving SL_CODEMESSAGE unset. SqlException is caught first,
                // but it produces the same kind of entry as the general catch below.
                clsType_mouvement clsTypeMouvementRetour = new clsType_mouvement();
                clsTypeMouvementRetour.clsResultat = new clsResultat();
                clsTypeMouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                clsTypeMouvementRetour.clsResultat.SL_MESSAGE = ex.Message;
                OR.Add(clsTypeMouvementRetour);
            }
            catch (Exception ex)
            {
                clsType_mouvement clsTypeMouvementRetour = new clsType_mouvement();
                clsTypeMouvementRetour.clsResultat = new clsResultat();
                clsTypeMouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                clsTypeMouvementRetour.clsResultat.SL_MESSAGE = ex.Message;
                OR.Add(clsTypeMouvementRetour);
            }
            finally
            {
                // The argument is the negation of OR_BOOLEEN as last set by SetValue. Neither
                // catch block changes it, so after an exception it reflects the last item that
                // reached SetValue, or clsObjetRetour's initial value if none did.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return OR;
        }
        #endregion

        #region
        /// <summary>
        /// Same flow as pvgListeTypeMouvement, but it loads through pvgChargerDansDataSetPourCombo
        /// and fills only id_type_mouvement and libelle_type_mouvement. abreviation_type_mouvement
        /// is left unset on each entry, so the loader's table only needs those two columns.
        /// </summary>
        public List<clsType_mouvement> pvgListeTypeMouvementCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsType_mouvement> OR = new List<clsType_mouvement>();

            CultureInfo newCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = newCulture;

            // Same all-or-nothing pre-check: any item with a null clsObjetEnvoi or an empty
            // TYPEOPERATION rejects the whole request before the transaction opens.
            foreach (clsObjetEnvoiListe item_OE in Objets)
            {
                if (item_OE.clsObjetEnvoi == null)
                {
                    clsType_mouvement clsTypeMouvementRetour = new clsType_mouvement();
                    clsTypeMouvementRetour.clsResultat = new clsResultat();
                    clsTypeMouvementRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypeMouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypeMouvementRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    OR.Add(clsTypeMouvementRetour);
                    return OR;
                }
                if (string.IsNullOrEmpty(item_OE.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_mouvement clsTypeMouvementRetour = new clsType_mouvement();
                    clsTypeMouvementRetour.clsResultat = new clsResultat();
                    clsTypeMouvementRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypeMouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypeMouvementRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    OR.Add(clsTypeMouvementRetour);
                    return OR;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                // Items are loaded one after another inside the single transaction. An exception
                // on any item stops the loop, so later items are never loaded.
                foreach (clsObjetEnvoiListe item_OE in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsType_mouvementWSBLL clsType_mouvementWSBLL = new clsType_mouvementWSBLL();
                    clsObjetEnvoi.OE_PARAM = item_OE.OE_PARAM;

                    // The combo loader's DataSet must expose Tables[0] with the id_type_mouvement
                    // and libelle_type_mouvement columns read below. A missing column makes the
                    // DataRow indexer throw, and the general catch turns that into an error entry.
                    clsObjetRetour.SetValue(true, clsType_mouvementWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsType_mouvement clsTypeMouvementRetour = new clsType_mouvement();
                                clsTypeMouvementRetour.clsResultat = new clsResultat();
                                clsTypeMouvementRetour.id_type_mouvement = dr["id_type_mouvement"].ToString();
                                clsTypeMouvementRetour.libelle_type_mouvement = dr["libelle_type_mouvement"].ToString();
                                clsTypeMouvementRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsTypeMouvementRetour.clsResultat.SL_RESULTAT = "TRUE";
                                clsTypeMouvementRetour.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                OR.Add(clsTypeMouvementRetour);
                            }
                        }
                        else
                        {
                            // An empty table still adds exactly one GNE0280 entry for this item,
                            // so the list never silently skips an item that loaded successfully.
                            clsType_mouvement clsTypeMouvementRetour = new clsType_mouvement();
                            clsTypeMouvementRetour.clsResultat = new clsResultat();
                            clsTypeMouvementRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsTypeMouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                            clsTypeMouvementRetour.clsResultat.SL_MESSAGE = "No items found !!!";
                            OR.Add(clsTypeMouvementRetour);
                        }
                    }
                    else
                    {
                        clsType_mouvement clsTypeMouvementRetour = new clsType_mouvement();
                        clsTypeMouvementRetour.clsResultat = new clsResultat();
                        clsTypeMouvementRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsTypeMouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                        clsTypeMouvementRetour.clsResultat.SL_MESSAGE = "No items found !!!";
                        OR.Add(clsTypeMouvementRetour);
                    }
                }
            }
            catch (SqlException ex)
            {
                // As in the full listing, an exception appends one entry without SL_CODEMESSAGE
                // after any rows already collected for earlier items.
                clsType_mouvement clsTypeMouvementRetour = new clsType_mouvement();
                clsTypeMouvementRetour.clsResultat = new clsResultat();
                clsTypeMouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                clsTypeMouvementRetour.clsResultat.SL_MESSAGE = ex.Message;
                OR.Add(clsTypeMouvementRetour);
            }
            catch (Exception ex)
            {
                clsType_mouvement clsTypeMouvementRetour = new clsType_mouvement();
                clsTypeMouvementRetour.clsResultat = new clsResultat();
                clsTypeMouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                clsTypeMouvementRetour.clsResultat.SL_MESSAGE = ex.Message;
                OR.Add(clsTypeMouvementRetour);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return OR;
        }
        #endregion

        #region 
        /// <summary>
        /// Applies each clsType_mouvement_detail DTO through the detail business layer's
        /// pvgMiseajour within one transaction. It returns a single result object rather than a
        /// list: the last entry appended to OR.
        /// </summary>
        public clsType_mouvement_detail pvgMajTypeMouvementDetail(List<clsType_mouvement_detail> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsType_mouvement_detail> OR = new List<clsType_mouvement_detail>();

            CultureInfo newCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = newCulture;

            // Checks run in a fixed order, and the first failure returns OR[0], the single GNE0001
            // entry just added. Which fields are required depends on TYPEOPERATION. "1" needs
            // id_type_mouvement_detail, id_type_mouvement, libelle and abreviation. "2" needs only
            // id_type_mouvement_detail. "0" needs the last three but not id_type_mouvement_detail.
            // Any other non-empty value needs none of them.
            foreach (clsType_mouvement_detail item_OE in Objets)
            {
                if (item_OE.clsObjetEnvoi == null)
                {
                    clsType_mouvement_detail clsTypeMouvementDetailRetour = new clsType_mouvement_detail();
                    clsTypeMouvementDetailRetour.clsResultat = new clsResultat();
                    clsTypeMouvementDetailRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypeMouvementDetailRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypeMouvementDetailRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    OR.Add(clsTypeMouvementDetailRetour);
                    return OR[0];
                }
                if (string.IsNullOrEmpty(item_OE.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_mouvement_detail clsTypeMouvementDetailRetour = new clsType_mouvement_detail();
                    clsTypeMouvementDetailRetour.clsResultat = new clsResultat();
                    clsTypeMouvementDetailRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypeMouvementDetailRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypeMouvementDetailRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    OR.Add(clsTypeMouvementDetailRetour);
                    return OR[0];
                }
                // Example: TYPEOPERATION "0" with an empty id_type_mouvement_detail passes this
                // check, since only "1" and "2" require that field.
                if (string.IsNullOrEmpty(item_OE.id_type_mouvement_detail) && (item_OE.clsObjetEnvoi.TYPEOPERATION == "1" || item_OE.clsObjetEnvoi.TYPEOPERATION=="2"))
                {
                    clsType_mouvement_detail clsTypeMouvementDetailRetour = new clsType_mouvement_detail();
                    clsTypeMouvementDetailRetour.clsResultat = new clsResultat();
                    clsTypeMouvementDetailRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypeMouvementDetailRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypeMouvementDetailRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! id_type_mouvement_detail";
                    OR.Add(clsTypeMouvementDetailRetour);
                    return OR[0];
                }
                // For "2" this check and the next two are skipped, so an item with only
                // id_type_mouvement_detail and TYPEOPERATION set is accepted.
                if (string.IsNullOrEmpty(item_OE.id_type_mouvement) && (item_OE.clsObjetEnvoi.TYPEOPERATION == "0" || item_OE.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsType_mouvement_detail clsTypeMouvementDetailRetour = new clsType_mouvement_detail();
                    clsTypeMouvementDetailRetour.clsResultat = new clsResultat();
                    clsTypeMouvementDetailRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypeMouvementDetailRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypeMouvementDetailRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! id_type_mouvement";
                    OR.Add(clsTypeMouvementDetailRetour);
                    return OR[0];
                }
                if (string.IsNullOrEmpty(item_OE.libelle_type_mouvement_detail) && (item_OE.clsObjetEnvoi.TYPEOPERATION == "0" || item_OE.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsType_mouvement_detail clsTypeMouvementDetailRetour = new clsType_mouvement_detail();
                    clsTypeMouvementDetailRetour.clsResultat = new clsResultat();
                    clsTypeMouvementDetailRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypeMouvementDetailRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypeMouvementDetailRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! libelle_type_mouvement_detail";
                    OR.Add(clsTypeMouvementDetailRetour);
                    return OR[0];
                }
                if (string.IsNullOrEmpty(item_OE.abreviation_type_mouvement_detail) && (item_OE.clsObjetEnvoi.TYPEOPERATION == "0" || item_OE.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsType_mouvement_detail clsTypeMouvementDetailRetour = new clsType_mouvement_detail();
                    clsTypeMouvementDetailRetour.clsResultat = new clsResultat();
                    clsTypeMouvementDetailRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypeMouvementDetailRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypeMouvementDetailRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! abreviation_type_mouvement_detail";
                    OR.Add(clsTypeMouvementDetailRetour);
                    return OR[0];
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsType_mouvement_detail item_OE in Objets)
                {
                    // pvgMiseajour receives a fresh clsObjetEnvoi with nothing set on it; the
                    // item's data travels in the BOJ object built below instead.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsType_mouvement_detailWSBLL clsType_mouvement_detailWSBLL = new clsType_mouvement_detailWSBLL();
                    // The DTO is copied field by field into the BOJ type of the same name.
                    // TYPEOPERATION, which the DTO keeps inside its clsObjetEnvoi, becomes a
                    // direct property of the BOJ object.
                    DrariRex.BOJ.clsType_mouvement_detail clsType_mouvement_detail = new DrariRex.BOJ.clsType_mouvement_detail();
                    clsType_mouvement_detail.id_type_mouvement_detail = item_OE.id_type_mouvement_detail;
                    clsType_mouvement_detail.id_type_mouvement = item_OE.id_type_mouvement;
                    clsType_mouvement_detail.libelle_type_mouvement_detail = item_OE.libelle_type_mouvement_detail;
                    clsType_mouvement_detail.abreviation_type_mouvement_detail = item_OE.abreviation_type_mouvement_detail;
                    clsType_mouvement_detail.TYPEOPERATION = item_OE.clsObjetEnvoi.TYPEOPERATION;

                    // An entry is appended only when OR_BOOLEEN comes back true, so an item whose
                    // update reports false adds nothing to OR.
                    clsObjetRetour.SetValue(true, clsType_mouvement_detailWSBLL.pvgMiseajour(clsDonnee, clsType_mouvement_detail, clsObjetEnvoi), "Operation successfully completed !!!");
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        // Success entries carry only the clsResultat; none of the item's fields
                        // are echoed back to the caller.
                        clsType_mouvement_detail clsTypeMouvementDetailRetour = new clsType_mouvement_detail();
                        clsTypeMouvementDetailRetour.clsResultat = new clsResultat();

                        clsTypeMouvementDetailRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsTypeMouvementDetailRetour.clsResultat.SL_RESULTAT = "TRUE";
                        clsTypeMouvementDetailRetour.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        OR.Add(clsTypeMouvementDetailRetour);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Setting OR_BOOLEEN to false here makes the finally block pass true to
                // pvgTerminerTransaction after any exception, whatever the items processed before
                // it returned.
                clsObjetRetour.OR_BOOLEEN = false;
                clsType_mouvement_detail clsTypeMouvementDetailRetour = new clsType_mouvement_detail();
                clsTypeMouvementDetailRetour.clsResultat = new clsResultat();
                clsTypeMouvementDetailRetour.clsResultat.SL_RESULTAT = "FALSE";
                clsTypeMouvementDetailRetour.clsResultat.SL_MESSAGE = ex.Message;
                OR.Add(clsTypeMouvementDetailRetour);
            }
            catch (Exception ex)
            {
                clsObjetRetour.OR_BOOLEEN = false;
                clsType_mouvement_detail clsTypeMouvementDetailRetour = new clsType_mouvement_detail();
                clsTypeMouvementDetailRetour.clsResultat = new clsResultat();
                clsTypeMouvementDetailRetour.clsResultat.SL_RESULTAT = "FALSE";
                clsTypeMouvementDetailRetour.clsResultat.SL_MESSAGE = ex.Message;
                OR.Add(clsTypeMouvementDetailRetour);
            }
            finally
            {
                // The argument is true after an exception or when the last item's update left
                // OR_BOOLEEN false, and false when the last item succeeded.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // Returns the last entry appended. Example: three items that all succeed give three
            // SUCCESS entries, and the third is returned. If the second item throws, the loop
            // stops, OR holds item one's success followed by the exception entry, and the
            // exception entry is returned.
            return OR[OR.Count - 1];
        }
        #endregion

        #region
        /// <summary>
        /// Lists movement-type details with the same validate, load and map flow as
        /// pvgListeTypeMouvement. It goes through
        /// clsType_mouvement_detailWSBLL.pvgChargerDansDataSet and returns four columns per row.
        /// </summary>
        public List<clsType_mouvement_detail> pvgListeTypeMouvementDetail(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsType_mouvement_detail> OR = new List<clsType_mouvement_detail>();

            CultureInfo newCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = newCulture;

            // Any item with a null clsObjetEnvoi or an empty TYPEOPERATION rejects the whole
            // request with one GNE0001 entry before the transaction opens. The null check must
            // stay first because the second check dereferences clsObjetEnvoi.
            foreach (clsObjetEnvoiListe item_OE in Objets)
            {
                if (item_OE.clsObjetEnvoi == null)
                {
                    clsType_mouvement_detail clsTypeMouvementDetailRetour = new clsType_mouvement_detail();
                    clsTypeMouvementDetailRetour.clsResultat = new clsResultat();
                    clsTypeMouvementDetailRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypeMouvementDetailRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypeMouvementDetailRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    OR.Add(clsTypeMouvementDetailRetour);
                    return OR;
                }
                if (string.IsNullOrEmpty(item_OE.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_mouvement_detail clsTypeMouvementDetailRetour = new clsType_mouvement_detail();
                    clsTypeMouvementDetailRetour.clsResultat = new clsResultat();
                    clsTypeMouvementDetailRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypeMouvementDetailRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypeMouvementDetailRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    OR.Add(clsTypeMouvementDetailRetour);
                    return OR;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe item_OE in Objets)
                {
                    // Only OE_PARAM is taken from the item, so two items with the same OE_PARAM
                    // return the same rows twice in the flat result list.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsType_mouvement_detailWSBLL clsType_mouvement_detailWSBLL = new clsType_mouvement_detailWSBLL();
                    clsObjetEnvoi.OE_PARAM = item_OE.OE_PARAM;

                    // Tables[0] must contain id_type_mouvement_detail, id_type_mouvement,
                    // libelle_type_mouvement_detail and abreviation_type_mouvement_detail. A
                    // missing column throws ArgumentException from the DataRow indexer, and the
                    // general catch turns that into an entry.
                    clsObjetRetour.SetValue(true, clsType_mouvement_detailWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsType_mouvement_detail clsTypeMouvementDetailRetour = new clsType_mouvement_detail();
                                clsTypeMouvementDetailRetour.clsResultat = new clsResultat();
                                // ToString turns a DBNull column into an empty string, so callers
                                // see "" rather than null for missing values.
                                clsTypeMouvementDetailRetour.id_type_mouvement_detail = dr["id_type_mouvement_detail"].ToString();
                                clsTypeMouvementDetailRetour.id_type_mouvement = dr["id_type_mouvement"].ToString();
                                clsTypeMouvementDetailRetour.libelle_type_mouvement_detail = dr["libelle_type_mouvement_detail"].ToString();
                                clsTypeMouvementDetailRetour.abreviation_type_mouvement_detail = dr["abreviation_type_mouvement_detail"].ToString();
                                clsTypeMouvementDetailRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsTypeMouvementDetailRetour.clsResultat.SL_RESULTAT = "TRUE";
                                clsTypeMouvementDetailRetour.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                OR.Add(clsTypeMouvementDetailRetour);
                            }
                        }
                        else
                        {
                            // One GNE0280 entry per item with an empty table. Example: two items
                            // that both find nothing give two identical "No items found" entries.
                            clsType_mouvement_detail clsTypeMouvementDetailRetour = new clsType_mouvement_detail();
                            clsTypeMouvementDetailRetour.clsResultat = new clsResultat();
                            clsTypeMouvementDetailRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsTypeMouvementDetailRetour.clsResultat.SL_RESULTAT = "FALSE";
                            clsTypeMouvementDetailRetour.clsResultat.SL_MESSAGE = "No items found !!!";
                            OR.Add(clsTypeMouvementDetailRetour);
                        }
                    }
                    else
                    {
                        clsType_mouvement_detail clsTypeMouvementDetailRetour = new clsType_mouvement_detail();
                        clsTypeMouvementDetailRetour.clsResultat = new clsResultat();
                        clsTypeMouvementDetailRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsTypeMouvementDetailRetour.clsResultat.SL_RESULTAT = "FALSE";
                        clsTypeMouvementDetailRetour.clsResultat.SL_MESSAGE = "No items found !!!";
                        OR.Add(clsTypeMouvementDetailRetour);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The error entry follows any rows already added; SL_CODEMESSAGE stays unset, so
                // callers must rely on SL_RESULTAT to detect it.
                clsType_mouvement_detail clsTypeMouvementDetailRetour = new clsType_mouvement_detail();
                clsTypeMouvementDetailRetour.clsResultat = new clsResultat();
                clsTypeMouvementDetailRetour.clsResultat.SL_RESULTAT = "FALSE";
                clsTypeMouvementDetailRetour.clsResultat.SL_MESSAGE = ex.Message;
                OR.Add(clsTypeMouvementDetailRetour);
            }
            catch (Exception ex)
            {
                clsType_mouvement_detail clsTypeMouvementDetailRetour = new clsType_mouvement_detail();
                clsTypeMouvementDetailRetour.clsResultat = new clsResultat();
                clsTypeMouvementDetailRetour.clsResultat.SL_RESULTAT = "FALSE";
                clsTypeMouvementDetailRetour.clsResultat.SL_MESSAGE = ex.Message;
                OR.Add(clsTypeMouvementDetailRetour);
            }
            finally
            {
                // OR_BOOLEEN is not reset in the catch blocks here, so the argument comes from the
                // last SetValue reached inside the loop.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return OR;
        }
        #endregion

    }
}
