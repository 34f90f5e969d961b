/*
 * Answers web service calls that list account and service entries for drop-down lists, and that
 * apply country record changes. Each request item is mapped onto a business-layer call, and each
 * result onto a DTO carrying a clsResultat status. Every method copies the OE_D and OE_X
 * application settings onto clsDonnee and sets the thread culture to fr-FR. It then validates all
 * request items before any data access, returning a single error entry at the first failure. Only
 * after that pass does it open one transaction through clsDonnee.pvgDemarrerTransaction, process
 * every item inside it, and close it in a finally block with pvgTerminerTransaction, passing the
 * negation of OR_BOOLEEN. Exceptions raised inside the transaction are caught and turned into an
 * extra error entry rather than thrown to the caller.
 */
using DrariRex.BOJ;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using DrariRex.WSBLL;
using DrariRex.WSTOOLS;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;
using clsObjetRetour = DrariRex.BOJ.clsObjetRetour;
using clsCompte = DrariRex.DTO.clsCompte;
using clsServices = DrariRex.DTO.clsServices;
using clsPays1 = DrariRex.DTO.clsPays1;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        /// <summary>
        /// Builds the account list for a combo. Each request item's OE_PARAM is sent to
        /// clsCompteWSBLL.pvgChargerDansDataSetPourCombo, and every row of the first returned table
        /// becomes one clsCompte with code, label and number. Results for all items are appended to
        /// one list in request order, with no marker of which item produced them. For example, two
        /// items returning 3 and 0 rows yield 4 entries: three successes, then one GNE0280. An
        /// empty Objets list yields an empty list.
        /// </summary>
        public List<clsCompte> pvgListeCompteCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            // These settings are copied onto clsDonnee before validation, so they are set even
            // when the call ends with a validation error and no transaction is started.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsCompte> clsObjetRetourListe = new List<clsCompte>();

            // Setting the current thread's culture affects every culture-sensitive conversion that
            // runs later on this thread, including the ToString calls on numeric or date row
            // values below. The culture is not restored when the method returns.
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // This first pass only checks input. It stops at the first item lacking clsObjetEnvoi
            // or TYPEOPERATION and returns a one-entry error list, so no item is processed and no
            // transaction is opened.
            foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
            {
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsCompte clsCompte = new clsCompte();
                    clsCompte.clsResultat = new clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsObjetRetourListe.Add(clsCompte);
                    return clsObjetRetourListe;
                }
                // TYPEOPERATION is only tested for presence here. It is not forwarded to the
                // business call, which receives OE_PARAM alone.
                if (string.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCompte clsCompte = new clsCompte();
                    clsCompte.clsResultat = new clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsObjetRetourListe.Add(clsCompte);
                    return clsObjetRetourListe;
                }
            }
            try
            {
                // One transaction covers every item of the request. pvgTerminerTransaction in the
                // finally block closes it once, whether the loop ends normally or by an exception.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
                {
                    // A fresh clsObjetEnvoi per item carries only that item's OE_PARAM. The
                    // settings read into the earlier instance are not copied onto it.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsCompteWSBLL clsCompteWSBLL = new clsCompteWSBLL();
                    clsObjetEnvoi.OE_PARAM = clsObjetEnvoiListe.OE_PARAM;
                    // SetValue receives true as its first argument, along with the DataSet from
                    // the business layer. The checks below then read OR_BOOLEEN and OR_DATASET
                    // from this same object, whose state carries over from item to item.
                    clsObjetRetour.SetValue(true, clsCompteWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Only Tables[0] is read, and any other table in the DataSet is ignored. A
                        // table with no rows still adds one GNE0280 entry, so each processed item
                        // contributes at least one list element.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCompte clsCompte = new clsCompte();
                                clsCompte.clsResultat = new clsResultat();
                                // Column values go through ToString, so a DBNull value becomes an
                                // empty string rather than null. A missing column name throws and
                                // lands in the generic catch below.
                                clsCompte.CO_CODECOMPTE = row["CO_CODECOMPTE"].ToString();
                                clsCompte.CO_LIBELLECOMPTE = row["CO_LIBELLECOMPTE"].ToString();
                                clsCompte.CO_NUMEROCOMPTE = row["CO_NUMEROCOMPTE"].ToString();
                                clsCompte.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsCompte.clsResultat.SL_RESULTAT = "TRUE";
                                clsCompte.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                clsObjetRetourListe.Add(clsCompte);
                            }
                        }
                        else
                        {
                            clsCompte clsCompte = new clsCompte();
                            clsCompte.clsResultat = new clsResultat();
                            clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                            clsCompte.clsResultat.SL_MESSAGE = "No items found !!!";
                            clsObjetRetourListe.Add(clsCompte);
                        }
                    }
                    else
                    {
                        clsCompte clsCompte = new clsCompte();
                        clsCompte.clsResultat = new clsResultat();
                        clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                        clsCompte.clsResultat.SL_MESSAGE = "No items found !!!";
                        clsObjetRetourListe.Add(clsCompte);
                    }
                }
            }
            catch (SqlException sqe)
            {
                // The SqlException entry sets no SL_CODEMESSAGE. Entries already added for earlier
                // items or rows stay ahead of it, and the remaining items are skipped because the
                // loop is left.
                clsCompte clsCompte = new clsCompte();
                clsCompte.clsResultat = new clsResultat();
                clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                clsCompte.clsResultat.SL_MESSAGE = sqe.Message;
                clsObjetRetourListe.Add(clsCompte);
            }
            catch (Exception ex)
            {
                clsCompte clsCompte = new clsCompte();
                clsCompte.clsResultat = new clsResultat();
                clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                clsCompte.clsResultat.SL_MESSAGE = ex.Message;
                clsObjetRetourListe.Add(clsCompte);
            }
            finally
            {
                // Neither catch changes OR_BOOLEEN, so the flag passed reflects the last SetValue
                // call, or the initial state of the new clsObjetRetour if the first load threw.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            // Reached after the transaction is closed. The list holds row entries, no-data entries
            // and, after a failure, one trailing error entry.
            return clsObjetRetourListe;
        }
        /// <summary>
        /// Same flow as pvgListeCompteCombo, but each item's OE_PARAM goes to
        /// pvgChargerDansDataSetPourComboSelonNatureTiers. Rows are read with the same three column
        /// names, so that result must contain CO_CODECOMPTE, CO_LIBELLECOMPTE and CO_NUMEROCOMPTE,
        /// or the first row throws into the catch.
        /// </summary>
        public List<clsCompte> pvgListeCompteComboSelonNatureTiers(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsCompte> clsObjetRetourListe = new List<clsCompte>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // Validation runs over all items before the transaction starts, returning at the first
            // bad item with a single error entry.
            foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
            {
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsCompte clsCompte = new clsCompte();
                    clsCompte.clsResultat = new clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsObjetRetourListe.Add(clsCompte);
                    return clsObjetRetourListe;
                }
                if (string.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCompte clsCompte = new clsCompte();
                    clsCompte.clsResultat = new clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsObjetRetourListe.Add(clsCompte);
                    return clsObjetRetourListe;
                }
            }
            try
            {
                // A single transaction spans all items and is closed once in the finally block.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsCompteWSBLL clsCompteWSBLL = new clsCompteWSBLL();
                    clsObjetEnvoi.OE_PARAM = clsObjetEnvoiListe.OE_PARAM;
                    // The DataSet from the business call is stored on the shared clsObjetRetour,
                    // replacing the previous item's.
                    clsObjetRetour.SetValue(true, clsCompteWSBLL.pvgChargerDansDataSetPourComboSelonNatureTiers(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // An item with no rows still yields one GNE0280 entry, so every processed
                        // item leaves at least one entry.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCompte clsCompte = new clsCompte();
                                clsCompte.clsResultat = new clsResultat();
                                // DBNull values come back as empty strings through ToString.
                                clsCompte.CO_CODECOMPTE = row["CO_CODECOMPTE"].ToString();
                                clsCompte.CO_LIBELLECOMPTE = row["CO_LIBELLECOMPTE"].ToString();
                                clsCompte.CO_NUMEROCOMPTE = row["CO_NUMEROCOMPTE"].ToString();
                                clsCompte.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsCompte.clsResultat.SL_RESULTAT = "TRUE";
                                clsCompte.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                clsObjetRetourListe.Add(clsCompte);
                            }
                        }
                        else
                        {
                            clsCompte clsCompte = new clsCompte();
                            clsCompte.clsResultat = new clsResultat();
                            clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                            clsCompte.clsResultat.SL_MESSAGE = "No items found !!!";
                            clsObjetRetourListe.Add(clsCompte);
                        }
                    }
                    else
                    {
                        clsCompte clsCompte = new clsCompte();
                        clsCompte.clsResultat = new clsResultat();
                        clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                        clsCompte.clsResultat.SL_MESSAGE = "No items found !!!";
                        clsObjetRetourListe.Add(clsCompte);
                    }
                }
            }
            catch (SqlException sqe)
            {
                // Error entries carry the exception message but no SL_CODEMESSAGE. Rows added
                // before the failure remain ahead of this entry.
                clsCompte clsCompte = new clsCompte();
                clsCompte.clsResultat = new clsResultat();
                clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                clsCompte.clsResultat.SL_MESSAGE = sqe.Message;
                clsObjetRetourListe.Add(clsCompte);
            }
            catch (Exception ex)
            {
                clsCompte clsCompte = new clsCompte();
                clsCompte.clsResultat = new clsResultat();
                clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                clsCompte.clsResultat.SL_MESSAGE = ex.Message;
                clsObjetRetourListe.Add(clsCompte);
            }
            finally
            {
                // OR_BOOLEEN is left as the last SetValue call set it, since neither catch touches
                // it.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            return clsObjetRetourListe;
        }
        /// <summary>
        /// Lists services for a combo in the same way the account lists do, using
        /// clsServicesWSBLL.pvgChargerDansDataSetPourCombo and mapping SE_CODESERVICE and
        /// SE_LIBELLE into clsServices. For example, one item returning two rows gives two success
        /// entries, and one returning none gives a single GNE0280 entry.
        /// </summary>
        public List<clsServices> pvgListeServiceCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsServices> clsObjetRetourListe = new List<clsServices>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // The first pass only validates. A missing clsObjetEnvoi or empty TYPEOPERATION on any
            // item returns one error entry, and nothing is loaded.
            foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
            {
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsServices clsServices = new clsServices();
                    clsServices.clsResultat = new clsResultat();
                    clsServices.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsServices.clsResultat.SL_RESULTAT = "FALSE";
                    clsServices.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsObjetRetourListe.Add(clsServices);
                    return clsObjetRetourListe;
                }
                if (string.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsServices clsServices = new clsServices();
                    clsServices.clsResultat = new clsResultat();
                    clsServices.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsServices.clsResultat.SL_RESULTAT = "FALSE";
                    clsServices.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsObjetRetourListe.Add(clsServices);
                    return clsObjetRetourListe;
                }
            }
            try
            {
                // All items share this one transaction, closed by the single call in the finally
                // block.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsServicesWSBLL clsServicesWSBLL = new clsServicesWSBLL();
                    clsObjetEnvoi.OE_PARAM = clsObjetEnvoiListe.OE_PARAM;
                    // Each item's DataSet replaces the previous one on clsObjetRetour before its
                    // rows are mapped.
                    clsObjetRetour.SetValue(true, clsServicesWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsServices clsServices = new clsServices();
                                clsServices.clsResultat = new clsResultat();
                                // Both fields come from ToString, so null database values arrive
                                // as empty strings. A missing column throws into the generic
                                // catch.
                                clsServices.SE_CODESERVICE = row["SE_CODESERVICE"].ToString();
                                clsServices.SE_LIBELLE = row["SE_LIBELLE"].ToString();
                                clsServices.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsServices.clsResultat.SL_RESULTAT = "TRUE";
                                clsServices.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                clsObjetRetourListe.Add(clsServices);
                            }
                        }
                        else
                        {
                            clsServices clsServices = new clsServices();
                            clsServices.clsResultat = new clsResultat();
                            clsServices.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsServices.clsResultat.SL_RESULTAT = "FALSE";
                            clsServices.clsResultat.SL_MESSAGE = "No items found !!!";
                            clsObjetRetourListe.Add(clsServices);
                        }
                    }
                    else
                    {
                        clsServices clsServices = new clsServices();
                        clsServices.clsResultat = new clsResultat();
                        clsServices.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsServices.clsResultat.SL_RESULTAT = "FALSE";
                        clsServices.clsResultat.SL_MESSAGE = "No items found !!!";
                        clsObjetRetourListe.Add(clsServices);
                    }
                }
            }
            catch (SqlException sqe)
            {
                // A SQL failure ends the loop and appends one error entry, with no SL_CODEMESSAGE,
                // after whatever entries were already built.
                clsServices clsServices = new clsServices();
                clsServices.clsResultat = new clsResultat();
                clsServices.clsResultat.SL_RESULTAT = "FALSE";
                clsServices.clsResultat.SL_MESSAGE = sqe.Message;
                clsObjetRetourListe.Add(clsServices);
            }
            catch (Exception ex)
            {
                clsServices clsServices = new clsServices();
                clsServices.clsResultat = new clsResultat();
                clsServices.clsResultat.SL_RESULTAT = "FALSE";
                clsServices.clsResultat.SL_MESSAGE = ex.Message;
                clsObjetRetourListe.Add(clsServices);
            }
            finally
            {
                // The flag passed comes from the last SetValue call, because the catches leave it
                // as it was.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            return clsObjetRetourListe;
        }
        /// <summary>
        /// Validates and applies country changes. Each DTO clsPays1 is copied into a BOJ.clsPays1
        /// together with its TYPEOPERATION and sent to clsPays1WSBLL.pvgMiseajour. Unlike the list
        /// methods, it returns a single entry: at a validation error the only entry built,
        /// otherwise the last one added. With two valid items that both succeed, the caller sees
        /// only the second success. If the second throws, the caller sees that exception's entry,
        /// while the first item's work sits in the same transaction.
        /// </summary>
        public clsPays1 pvgMajPays(List<clsPays1> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsPays1> clsObjetRetourListe = new List<clsPays1>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // Required fields depend on TYPEOPERATION: id_pays1 for 1 and 2, and code_pays1,
            // nom_pays1, top_actif, devise_monetaire and code_iso for 0 and 1. So 1 needs all six,
            // 2 needs only id_pays1, and 0 needs all but id_pays1. Any other non-empty value
            // passes these checks with no field set.
            foreach (clsPays1 clsWS in Objets)
            {
                if (clsWS.clsObjetEnvoi == null)
                {
                    clsPays1 clsObjet = new clsPays1();
                    clsObjet.clsResultat = new clsResultat();
                    clsObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjet.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsObjetRetourListe.Add(clsObjet);
                    // The list holds only this entry, so index 0 is the error just built.
                    return clsObjetRetourListe[0];
                }
                if (string.IsNullOrEmpty(clsWS.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPays1 clsObjet = new clsPays1();
                    clsObjet.clsResultat = new clsResultat();
                    clsObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjet.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsObjetRetourListe.Add(clsObjet);
                    return clsObjetRetourListe[0];
                }
                // For example, TYPEOPERATION 2 with id_pays1 empty stops here, while TYPEOPERATION
                // 0 with id_pays1 empty goes on to the next check.
                if ((string.IsNullOrEmpty(clsWS.id_pays1) && (clsWS.clsObjetEnvoi.TYPEOPERATION == "1" || clsWS.clsObjetEnvoi.TYPEOPERATION == "2")))
                {
                    clsPays1 clsObjet = new clsPays1();
                    clsObjet.clsResultat = new clsResultat();
                    clsObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjet.clsResultat.SL_MESSAGE = "Mandatory input !!! id_pays1";
                    clsObjetRetourListe.Add(clsObjet);
                    return clsObjetRetourListe[0];
                }
                // This check tests code_pays1 alone. The other names in the message are not
                // examined here.
                if ((string.IsNullOrEmpty(clsWS.code_pays1) && (clsWS.clsObjetEnvoi.TYPEOPERATION == "0" || clsWS.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsPays1 clsObjet = new clsPays1();
                    clsObjet.clsResultat = new clsResultat();
                    clsObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjet.clsResultat.SL_MESSAGE = "Mandatory input !!! code_pays1 ou top_secondaire ou top_superieur";
                    clsObjetRetourListe.Add(clsObjet);
                    return clsObjetRetourListe[0];
                }
                if ((string.IsNullOrEmpty(clsWS.nom_pays1) && (clsWS.clsObjetEnvoi.TYPEOPERATION == "0" || clsWS.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsPays1 clsObjet = new clsPays1();
                    clsObjet.clsResultat = new clsResultat();
                    clsObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjet.clsResultat.SL_MESSAGE = "Mandatory input !!! nom_pays1";
                    clsObjetRetourListe.Add(clsObjet);
                    return clsObjetRetourListe[0];
                }
                if ((string.IsNullOrEmpty(clsWS.top_actif) && (clsWS.clsObjetEnvoi.TYPEOPERATION == "0" || clsWS.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsPays1 clsObjet = new clsPays1();
                    clsObjet.clsResultat = new clsResultat();
                    clsObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjet.clsResultat.SL_MESSAGE = "Mandatory input !!! top_actif";
                    clsObjetRetourListe.Add(clsObjet);
                    return clsObjetRetourListe[0];
                }

                if ((string.IsNullOrEmpty(clsWS.devise_monetaire) && (clsWS.clsObjetEnvoi.TYPEOPERATION == "0" || clsWS.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsPays1 clsObjet = new clsPays1();
                    clsObjet.clsResultat = new clsResultat();
                    clsObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjet.clsResultat.SL_MESSAGE = "Mandatory input !!! devise_monetaire";
                    clsObjetRetourListe.Add(clsObjet);
                    return clsObjetRetourListe[0];
                }

                if ((string.IsNullOrEmpty(clsWS.code_iso) && (clsWS.clsObjetEnvoi.TYPEOPERATION == "0" || clsWS.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsPays1 clsObjet = new clsPays1();
                    clsObjet.clsResultat = new clsResultat();
                    clsObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjet.clsResultat.SL_MESSAGE = "Mandatory input !!! code_iso";
                    clsObjetRetourListe.Add(clsObjet);
                    return clsObjetRetourListe[0];
                }
            }
            try
            {
                // One transaction wraps every update in the request, so all items' changes are
                // bound to the single pvgTerminerTransaction call in finally.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsPays1 clsWS in Objets)
                {
                    // The fresh clsObjetEnvoi passed to pvgMiseajour has none of its members set
                    // here.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsPays1WSBLL clsPays1WSBLL = new clsPays1WSBLL();
                    BOJ.clsPays1 clsBOJPays1 = new BOJ.clsPays1();

                    // Fields are copied one by one from the DTO to the business object. A field
                    // added to either class must be mapped here to reach pvgMiseajour.
                    clsBOJPays1.id_pays1 = clsWS.id_pays1;
                    clsBOJPays1.code_pays1 = clsWS.code_pays1;
                    clsBOJPays1.nom_pays1 = clsWS.nom_pays1;
                    clsBOJPays1.top_actif = clsWS.top_actif;
                    clsBOJPays1.code_iso = clsWS.code_iso;
                    clsBOJPays1.devise_monetaire = clsWS.devise_monetaire;
                    clsBOJPays1.TYPEOPERATION = clsWS.clsObjetEnvoi.TYPEOPERATION;
                    // pvgMiseajour's result is passed to SetValue with true. An entry is added
                    // only when OR_BOOLEEN is then true, so an item that leaves it false
                    // contributes nothing, and the final return picks an earlier entry.
                    clsObjetRetour.SetValue(true, clsPays1WSBLL.pvgMiseajour(clsDonnee, clsBOJPays1, clsObjetEnvoi), "Operation successfully completed !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        clsPays1 clsObjet = new clsPays1();
                        clsObjet.clsResultat = new clsResultat();
                        clsObjet.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsObjet.clsResultat.SL_RESULTAT = "TRUE";
                        clsObjet.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        clsObjetRetourListe.Add(clsObjet);
                    }
                }
            }
            catch (SqlException sqe)
            {
                // Clearing OR_BOOLEEN before the finally block makes pvgTerminerTransaction
                // receive true after a caught exception. The list methods do not do this.
                clsObjetRetour.OR_BOOLEEN = false;
                clsPays1 clsObjet = new clsPays1();
                clsObjet.clsResultat = new clsResultat();
                clsObjet.clsResultat.SL_RESULTAT = "FALSE";
                clsObjet.clsResultat.SL_MESSAGE = sqe.Message;
                clsObjetRetourListe.Add(clsObjet);
            }
            catch (Exception ex)
            {
                // Same handling as the SqlException branch, for any other exception, including a
                // failure while mapping fields above.
                clsObjetRetour.OR_BOOLEEN = false;
                clsPays1 clsObjet = new clsPays1();
                clsObjet.clsResultat = new clsResultat();
                clsObjet.clsResultat.SL_RESULTAT = "FALSE";
                clsObjet.clsResultat.SL_MESSAGE = ex.Message;
                clsObjetRetourListe.Add(clsObjet);
            }
            finally
            {
                // Receives the negation of OR_BOOLEEN: false when the last item left it true, and
                // true after a caught exception because both catches clear it.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            // After a failure the catch entry is last, so the error is returned over earlier
            // successes. Otherwise the last success entry is returned.
            return clsObjetRetourListe[clsObjetRetourListe.Count - 1];
        }
    }
}
