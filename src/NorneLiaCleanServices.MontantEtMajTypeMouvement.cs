/*
 * Exposes service operations that write and read two kinds of reference records, amounts and
 * movement types, as lists of transfer objects that each carry a result block. Every operation
 * follows one path: copy two configuration values onto the shared clsDonnee, force the fr-FR
 * culture on the thread, and check every request item. Then it opens a transaction on clsDonnee,
 * hands each item to a per-record business object, and closes the transaction in a finally block.
 * A validation failure returns before the transaction starts. Update operations return only the
 * last result entry, while the list operations return all of them.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSBLL;
using System.Configuration;
using System.Threading;
using System.Globalization;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using DrariRex.WSTOOLS;
using System.Data.OleDb;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {

        #region clsMontant

        /// <summary>
        /// Validates and then applies a batch of amount changes inside one transaction, returning a
        /// single result object. TYPEOPERATION picks the required fields: "0" needs the label and
        /// the three top flags, "1" needs the id plus those, and "2" needs only the id. Any other
        /// non-empty code passes validation with just clsObjetEnvoi present. The returned object is
        /// the last entry added to the result list. For a fully successful batch of three items it
        /// is the third success entry, and after an exception it is the error entry.
        /// </summary>
        public DrariRex.DTO.clsMontant pvgMajMontant(List<DrariRex.DTO.clsMontant> Objets)
        {
            // Its OR_BOOLEEN flag is read in the finally block to choose the argument for
            // pvgTerminerTransaction, so it carries the outcome of the batch as a whole and not
            // only of one item.
            clsObjetRetour lclsObjetRetourRetour = new clsObjetRetour();
            DrariRex.BOJ.clsObjetEnvoi lclsObjetEnvoi = new DrariRex.BOJ.clsObjetEnvoi();
            // Both values come from appSettings; a missing key gives null from
            // ConfigurationManager.AppSettings rather than an exception.
            lclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // These assignments write shared state on clsDonnee, which every operation in this
            // class rewrites at its start; the per-item send objects created later do not carry
            // these values.
            clsDonnee.vogCleCryptage = lclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = lclsObjetEnvoi.OE_X;

            List<DrariRex.DTO.clsMontant> lclsObjetclsMontantRetours = new List<DrariRex.DTO.clsMontant>();

            // int.Parse below uses the thread's current culture, so the numeric flags are parsed
            // under fr-FR rules; the culture stays set on the thread after the method returns.
            CultureInfo lclsCultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = lclsCultureInfo;


            #region verification de base
            // Every item is checked before any transaction is opened. The first failure returns a
            // one-entry error result, and later items are not inspected. A null Objets list throws
            // at this foreach, outside any try block, so the exception reaches the caller.
            foreach (DrariRex.DTO.clsMontant lclsObjetclsMontant in Objets)
            {
                // The send object is checked first because all the TYPEOPERATION checks below
                // dereference it.
                if (lclsObjetclsMontant.clsObjetEnvoi == null)
                {
                    DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();
                    
                    lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                    lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";

                    lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                    // The result list is still empty at this point, so index 0 is the error entry
                    // just added.
                    return lclsObjetclsMontantRetours[0];
                }

                if (string.IsNullOrEmpty(lclsObjetclsMontant.clsObjetEnvoi.TYPEOPERATION))
                {
                    DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                    lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                    lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";

                    lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                    return lclsObjetclsMontantRetours[0];
                }

                // An id is required only when TYPEOPERATION is "1" or "2"; for "0" an empty id is
                // accepted and passed through unchanged.
                if (string.IsNullOrEmpty(lclsObjetclsMontant.id_montant) && (lclsObjetclsMontant.clsObjetEnvoi.TYPEOPERATION == "1" || lclsObjetclsMontant.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                    lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                    lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! id_montant";

                    lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                    return lclsObjetclsMontantRetours[0];
                }

                // The label and the three top flags are required for "0" and "1" only. For "2"
                // they may be empty, and the conversion below then turns empty flags into 0.
                if (string.IsNullOrEmpty(lclsObjetclsMontant.libelle_montant) && (lclsObjetclsMontant.clsObjetEnvoi.TYPEOPERATION == "0" || lclsObjetclsMontant.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                    lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                    lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! libelle_montant";

                    lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                    return lclsObjetclsMontantRetours[0];
                }

                if (string.IsNullOrEmpty(lclsObjetclsMontant.top_recharge) && (lclsObjetclsMontant.clsObjetEnvoi.TYPEOPERATION == "0" || lclsObjetclsMontant.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                    lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                    lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! top_recharge";

                    lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                    return lclsObjetclsMontantRetours[0];
                }

                if (string.IsNullOrEmpty(lclsObjetclsMontant.top_transfert) && (lclsObjetclsMontant.clsObjetEnvoi.TYPEOPERATION == "0" || lclsObjetclsMontant.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                    lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                    lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! top_transfert";

                    lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                    return lclsObjetclsMontantRetours[0];
                }

                if (string.IsNullOrEmpty(lclsObjetclsMontant.top_actif) && (lclsObjetclsMontant.clsObjetEnvoi.TYPEOPERATION == "0" || lclsObjetclsMontant.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                    lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                    lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! top_actif";

                    lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                    return lclsObjetclsMontantRetours[0];
                }
            }
            #endregion verification de base

            try
            {

                // The transaction opens only after the whole list has passed validation. From here
                // on, the finally block runs pvgTerminerTransaction even when an exception escapes
                // from the loop.
                clsDonnee.pvgDemarrerTransaction();

                #region mettre a jour tous les enregistrements dans la liste
                foreach (DrariRex.DTO.clsMontant lclsObjetclsMontant in Objets)
                {
                    // Each item gets a fresh send object with neither OE_D nor OE_X set, since
                    // those values were already copied onto clsDonnee at the top.
                    lclsObjetEnvoi = new DrariRex.BOJ.clsObjetEnvoi();

                    clsMontantWSBLL lclsclsMontantWSBLL = new clsMontantWSBLL();
                    DrariRex.BOJ.clsMontant lclsclsMontant = new DrariRex.BOJ.clsMontant();

                    // The identifier and the label are passed through as strings; only the three
                    // flags are converted.
                    lclsclsMontant.id_montant = lclsObjetclsMontant.id_montant;                     
                    lclsclsMontant.libelle_montant = lclsObjetclsMontant.libelle_montant;                     
                    // An empty flag becomes 0, and anything else goes through int.Parse. "1" gives
                    // 1 and "" gives 0, while "x" throws FormatException and "99999999999" throws
                    // OverflowException. Both exceptions are caught by the general catch, which
                    // ends the batch with the exception's message.
                    lclsclsMontant.top_recharge = !string.IsNullOrEmpty(lclsObjetclsMontant.top_recharge) ? int.Parse(lclsObjetclsMontant.top_recharge) : 0;                     
                    lclsclsMontant.top_transfert = !string.IsNullOrEmpty(lclsObjetclsMontant.top_transfert) ? int.Parse(lclsObjetclsMontant.top_transfert) : 0;
                    lclsclsMontant.top_actif = !string.IsNullOrEmpty(lclsObjetclsMontant.top_actif) ? int.Parse(lclsObjetclsMontant.top_actif) : 0;
                    // The operation code travels on the business record itself, not on the send
                    // object, so pvgMiseajour reads it from the record.
                    lclsclsMontant.TYPEOPERATION = lclsObjetclsMontant.clsObjetEnvoi.TYPEOPERATION;


                    // The result of pvgMiseajour is stored through SetValue together with the
                    // success text. OR_BOOLEEN, checked next, decides whether a success entry is
                    // added for this item.
                    lclsObjetRetourRetour.SetValue(true, lclsclsMontantWSBLL.pvgMiseajour(clsDonnee, lclsclsMontant, lclsObjetEnvoi), "Operation successfully completed !!!");
                    // When OR_BOOLEEN is false without an exception, no entry is added for this
                    // item and the loop moves on to the next one.
                    if (lclsObjetRetourRetour.OR_BOOLEEN)
                    {
                        DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                        lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                        lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "TRUE";
                        lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                        lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                    }
                }
                #endregion mettre a jour tous les enregistrements dans la liste
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // SqlException is caught before Exception because it derives from it; the reverse
                // order would not compile. Setting OR_BOOLEEN to false here makes the finally
                // block pass true to pvgTerminerTransaction. Success entries for earlier items
                // stay in the list, but the method returns only this error entry because it is
                // added last.
                lclsObjetRetourRetour.OR_BOOLEEN = false;
                DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                // Exception entries set only SL_RESULTAT and the exception message; SL_CODEMESSAGE
                // is left as a new clsResultat has it.
                lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = ex.Message;

                lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
            }
            catch (Exception ex)
            {
                // Any other exception lands here, such as a FormatException or OverflowException
                // from a flag, or a failure inside pvgMiseajour. It has the same effect on the
                // transaction flag and the returned entry.
                lclsObjetRetourRetour.OR_BOOLEEN = false;
                DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = ex.Message;

                lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
            }
            finally
            {
                // pvgTerminerTransaction gets the negation of OR_BOOLEEN. After either catch block
                // it receives true. After a batch whose last SetValue left OR_BOOLEEN true, it
                // receives false.
                clsDonnee.pvgTerminerTransaction(!lclsObjetRetourRetour.OR_BOOLEEN);
            }

            // Only the last entry is returned. With items A, B and C all succeeding, the caller
            // sees C's success entry, and the entries for A and B are dropped.
            return lclsObjetclsMontantRetours[lclsObjetclsMontantRetours.Count - 1];
        }


        
        /// <summary>
        /// Runs one load per request item, each with that item's OE_PARAM, and concatenates every
        /// resulting row into a single list. For example, take two request items where the first
        /// returns three rows and the second returns none. The result has four entries: three
        /// successes, then one GNE0280 entry. Only their order shows which request each entry came
        /// from.
        /// </summary>
        public List<DrariRex.DTO.clsMontant> pvgListeMontant(List<clsObjetEnvoiListe> Objets)
        {
            // This is the same kind of batch flag as in pvgMajMontant. Here only SetValue writes
            // it; the catch blocks leave it as it was.
            clsObjetRetour lclsObjetRetourRetour = new clsObjetRetour();
            DrariRex.BOJ.clsObjetEnvoi lclsObjetEnvoi = new DrariRex.BOJ.clsObjetEnvoi();
            lclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
			clsDonnee.vogCleCryptage = lclsObjetEnvoi.OE_D;
			clsDonnee.vogUtilisateur = lclsObjetEnvoi.OE_X;

            List<DrariRex.DTO.clsMontant> lclsObjetclsMontantRetours = new List<DrariRex.DTO.clsMontant>();

            CultureInfo lclsCultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = lclsCultureInfo;
            

            #region verification de base
            // Validation checks only the send object and its TYPEOPERATION, item by item, and
            // returns on the first failure before any transaction is opened.
            foreach (clsObjetEnvoiListe lclsObjetEnvoiListe in Objets)
            {
                if (lclsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                    lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                    lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";

                    lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                    // Returns the whole list, which at this point holds just the one error entry.
                    return lclsObjetclsMontantRetours;
                }

                if (string.IsNullOrEmpty(lclsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                    lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                    lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";

                    lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                    return lclsObjetclsMontantRetours;
                }
            }
            #endregion verification de base

            try
            {

                // The load runs inside a transaction opened on clsDonnee, just like the updates,
                // and it is closed in the finally block.
                clsDonnee.pvgDemarrerTransaction();

                #region charger les enregistrements pour chaque element de la liste
                foreach (clsObjetEnvoiListe lclsObjetEnvoiListe in Objets)
                {
                    // A fresh send object per request item keeps one item's OE_PARAM from leaking
                    // into the next load.
                    lclsObjetEnvoi = new DrariRex.BOJ.clsObjetEnvoi();

                    clsMontantWSBLL lclsclsMontantWSBLL = new clsMontantWSBLL();

                    // OE_PARAM is taken from the list item itself, not from its clsObjetEnvoi, and
                    // it is the only value set on the send object for the business layer.
                    lclsObjetEnvoi.OE_PARAM = lclsObjetEnvoiListe.OE_PARAM;

                    // The business layer's result goes through SetValue. The code then reads the
                    // first table of OR_DATASET, so a data set with no tables would throw and be
                    // reported by the general catch.
                    lclsObjetRetourRetour.SetValue(true, lclsclsMontantWSBLL.pvgChargerDansDataSet(clsDonnee, lclsObjetEnvoi), "Operation successfully completed !!!");
                    if (lclsObjetRetourRetour.OR_BOOLEEN)
                    {
                        // Each row of the first table becomes one entry; any further tables in the
                        // data set are ignored.
                        if (lclsObjetRetourRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in lclsObjetRetourRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                                lclsObjetclsMontantRetour.clsResultat = new clsResultat(); 
                                // Columns are read by name, so a result lacking any of these five
                                // columns throws ArgumentException from the DataRow indexer, and
                                // the loop ends in the general catch. A database null comes back
                                // as DBNull, whose ToString is an empty string, so a null flag
                                // reads as "".
                                lclsObjetclsMontantRetour.id_montant = dr["id_montant"].ToString();
                                lclsObjetclsMontantRetour.libelle_montant = dr["libelle_montant"].ToString();
                                lclsObjetclsMontantRetour.top_recharge = dr["top_recharge"].ToString();
                                lclsObjetclsMontantRetour.top_transfert = dr["top_transfert"].ToString();
                                lclsObjetclsMontantRetour.top_actif = dr["top_actif"].ToString();
                                lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "TRUE";
                                lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                            }
                        }
                        else
                        {
                            // An empty table adds one GNE0280 entry for this request item, and the
                            // loop continues with the next item.
                            DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                            lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                            lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                            lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "No items found !!!";

                            lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN produces the same GNE0280 entry as an empty table, so
                        // the two cases look identical to a caller.
                        DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                        lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                        lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                        lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "No items found !!!";

                        lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                    }
                }
                #endregion charger les enregistrements pour chaque element de la liste
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Rows already added for earlier request items stay in the returned list, followed
                // by this error entry. Items after the failing one are not loaded.
                DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = ex.Message;

                lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
            }
            catch (Exception ex)
            {
                DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = ex.Message;

                lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
            }
            finally
            {
                // The catch blocks in this method do not reset OR_BOOLEEN, so the argument here
                // depends on the last SetValue call made before the exception.
                clsDonnee.pvgTerminerTransaction(!lclsObjetRetourRetour.OR_BOOLEEN);
            }

            // The whole list is returned, and each entry carries its own result block with
            // SL_RESULTAT "TRUE" or "FALSE".
            return lclsObjetclsMontantRetours;
        }
        

        /// <summary>
        /// Follows the same flow as pvgListeMontant but calls pvgChargerDansDataSetPourCombo and
        /// maps only the id and the label. The three top flags on each returned entry stay as a new
        /// clsMontant has them.
        /// </summary>
        public List<DrariRex.DTO.clsMontant> pvgListeMontantCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour lclsObjetRetourRetour = new clsObjetRetour();
            DrariRex.BOJ.clsObjetEnvoi lclsObjetEnvoi = new DrariRex.BOJ.clsObjetEnvoi();
            lclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
			clsDonnee.vogCleCryptage = lclsObjetEnvoi.OE_D;
			clsDonnee.vogUtilisateur = lclsObjetEnvoi.OE_X;

            List<DrariRex.DTO.clsMontant> lclsObjetclsMontantRetours = new List<DrariRex.DTO.clsMontant>();

            CultureInfo lclsCultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = lclsCultureInfo;
            

            #region verification de base
            // Validation is identical to pvgListeMontant: the send object and a non-empty
            // TYPEOPERATION for each item, with a return on the first failure.
            foreach (clsObjetEnvoiListe lclsObjetEnvoiListe in Objets)
            {
                if (lclsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                    lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                    lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";

                    lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                    return lclsObjetclsMontantRetours;
                }

                if (string.IsNullOrEmpty(lclsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                    lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                    lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";

                    lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                    return lclsObjetclsMontantRetours;
                }
            }
            #endregion verification de base

            try
            {

                clsDonnee.pvgDemarrerTransaction();

                #region charger les enregistrements pour chaque element de la liste
                foreach (clsObjetEnvoiListe lclsObjetEnvoiListe in Objets)
                {
                    lclsObjetEnvoi = new DrariRex.BOJ.clsObjetEnvoi();

                    clsMontantWSBLL lclsclsMontantWSBLL = new clsMontantWSBLL();

                    // As in pvgListeMontant, only OE_PARAM from the request item is passed on to
                    // the loader.
                    lclsObjetEnvoi.OE_PARAM = lclsObjetEnvoiListe.OE_PARAM;

                    // The combo loader is called with the same shape of send object, and its first
                    // table is read in the same way.
                    lclsObjetRetourRetour.SetValue(true, lclsclsMontantWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, lclsObjetEnvoi), "Operation successfully completed !!!");
                    if (lclsObjetRetourRetour.OR_BOOLEEN)
                    {
                        if (lclsObjetRetourRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in lclsObjetRetourRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                                lclsObjetclsMontantRetour.clsResultat = new clsResultat(); 
                                // Only id_montant and libelle_montant are read, so the loader's
                                // first table needs just these two columns; extra columns are
                                // ignored.
                                lclsObjetclsMontantRetour.id_montant = dr["id_montant"].ToString();
                                lclsObjetclsMontantRetour.libelle_montant = dr["libelle_montant"].ToString();
                                lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "TRUE";
                                lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                            }
                        }
                        else
                        {
                            // Empty and failed loads produce the same GNE0280 entry as in
                            // pvgListeMontant, one per request item.
                            DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                            lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                            lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                            lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "No items found !!!";

                            lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                        }
                    }
                    else
                    {
                        DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                        lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                        lclsObjetclsMontantRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                        lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = "No items found !!!";

                        lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
                    }
                }
                #endregion charger les enregistrements pour chaque element de la liste
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Entries gathered before the exception are kept and this error entry is appended
                // last.
                DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = ex.Message;

                lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
            }
            catch (Exception ex)
            {
                DrariRex.DTO.clsMontant lclsObjetclsMontantRetour = new DrariRex.DTO.clsMontant();

                lclsObjetclsMontantRetour.clsResultat = new clsResultat();
                lclsObjetclsMontantRetour.clsResultat.SL_RESULTAT = "FALSE";
                lclsObjetclsMontantRetour.clsResultat.SL_MESSAGE = ex.Message;

                lclsObjetclsMontantRetours.Add(lclsObjetclsMontantRetour);
            }
            finally
            {
                // As in the other list method, the argument follows whatever OR_BOOLEEN held when
                // the loop stopped.
                clsDonnee.pvgTerminerTransaction(!lclsObjetRetourRetour.OR_BOOLEEN);
            }

            return lclsObjetclsMontantRetours;
        }
        #endregion clsMontant

        #region clsType_mouvement

        /// <summary>
        /// Applies a batch of movement-type changes in one transaction, with the same structure as
        /// pvgMajMontant. By TYPEOPERATION, "0" needs the label and the abbreviation, "1" needs the
        /// id, label and abbreviation, and "2" needs only the id. Every field is passed as a string
        /// with no conversion, so this method's own code parses nothing.
        /// </summary>
        public DrariRex.DTO.clsType_mouvement pvgMajTypeMouvement(List<DrariRex.DTO.clsType_mouvement> Objets)
        {
            clsObjetRetour lclsObjetRetourRetour = new clsObjetRetour();
            DrariRex.BOJ.clsObjetEnvoi lclsObjetEnvoi = new DrariRex.BOJ.clsObjetEnvoi();
            lclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = lclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = lclsObjetEnvoi.OE_X;

            // Collects one entry per successful item, or a single error entry; only the last one
            // is returned.
            List<DrariRex.DTO.clsType_mouvement> lclsObjetclsType_mouvementRetours = new List<DrariRex.DTO.clsType_mouvement>();

            CultureInfo lclsCultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = lclsCultureInfo;

            #region verification de base
            // Every item is validated before the transaction starts; the first failure returns a
            // single error entry, and nothing is written.
            foreach (DrariRex.DTO.clsType_mouvement lclsObjetclsType_mouvement in Objets)
            {
                if (lclsObjetclsType_mouvement.clsObjetEnvoi == null)
                {
                    DrariRex.DTO.clsType_mouvement lclsObjetclsType_mouvementRetour = new DrariRex.DTO.clsType_mouvement();

                    lclsObjetclsType_mouvementRetour.clsResultat = new clsResultat();
                    lclsObjetclsType_mouvementRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsObjetclsType_mouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsObjetclsType_mouvementRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";

                    lclsObjetclsType_mouvementRetours.Add(lclsObjetclsType_mouvementRetour);
                    return lclsObjetclsType_mouvementRetours[0];
                }

                if (string.IsNullOrEmpty(lclsObjetclsType_mouvement.clsObjetEnvoi.TYPEOPERATION))
                {
                    DrariRex.DTO.clsType_mouvement lclsObjetclsType_mouvementRetour = new DrariRex.DTO.clsType_mouvement();

                    lclsObjetclsType_mouvementRetour.clsResultat = new clsResultat();
                    lclsObjetclsType_mouvementRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsObjetclsType_mouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsObjetclsType_mouvementRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";

                    lclsObjetclsType_mouvementRetours.Add(lclsObjetclsType_mouvementRetour);
                    return lclsObjetclsType_mouvementRetours[0];
                }

                // The id is required only for "1" and "2"; for "0" it passes through as given,
                // even empty.
                if (string.IsNullOrEmpty(lclsObjetclsType_mouvement.id_type_mouvement) && (lclsObjetclsType_mouvement.clsObjetEnvoi.TYPEOPERATION == "1" || lclsObjetclsType_mouvement.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    DrariRex.DTO.clsType_mouvement lclsObjetclsType_mouvementRetour = new DrariRex.DTO.clsType_mouvement();

                    lclsObjetclsType_mouvementRetour.clsResultat = new clsResultat();
                    lclsObjetclsType_mouvementRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsObjetclsType_mouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsObjetclsType_mouvementRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! id_type_mouvement";

                    lclsObjetclsType_mouvementRetours.Add(lclsObjetclsType_mouvementRetour);
                    return lclsObjetclsType_mouvementRetours[0];
                }

                // The label and the abbreviation are required for "0" and "1". For "2" they may be
                // empty and are passed on unchanged.
                if (string.IsNullOrEmpty(lclsObjetclsType_mouvement.libelle_type_mouvement) && (lclsObjetclsType_mouvement.clsObjetEnvoi.TYPEOPERATION == "0" || lclsObjetclsType_mouvement.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DrariRex.DTO.clsType_mouvement lclsObjetclsType_mouvementRetour = new DrariRex.DTO.clsType_mouvement();

                    lclsObjetclsType_mouvementRetour.clsResultat = new clsResultat();
                    lclsObjetclsType_mouvementRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsObjetclsType_mouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsObjetclsType_mouvementRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! libelle_type_mouvement";

                    lclsObjetclsType_mouvementRetours.Add(lclsObjetclsType_mouvementRetour);
                    return lclsObjetclsType_mouvementRetours[0];
                }

                if (string.IsNullOrEmpty(lclsObjetclsType_mouvement.abreviation_type_mouvement) && (lclsObjetclsType_mouvement.clsObjetEnvoi.TYPEOPERATION == "0" || lclsObjetclsType_mouvement.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DrariRex.DTO.clsType_mouvement lclsObjetclsType_mouvementRetour = new DrariRex.DTO.clsType_mouvement();

                    lclsObjetclsType_mouvementRetour.clsResultat = new clsResultat();
                    lclsObjetclsType_mouvementRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsObjetclsType_mouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsObjetclsType_mouvementRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! abreviation_type_mouvement";

                    lclsObjetclsType_mouvementRetours.Add(lclsObjetclsType_mouvementRetour);
                    return lclsObjetclsType_mouvementRetours[0];
                }
            }
            #endregion verification de base

            try
            {

                // The transaction is opened only after the whole list passed validation, and the
                // finally block below always closes it.
                clsDonnee.pvgDemarrerTransaction();

                #region mettre a jour tous les enregistrements dans la liste
                foreach (DrariRex.DTO.clsType_mouvement lclsObjetclsType_mouvement in Objets)
                {
                    // A fresh send object per item; the configuration values already live on
                    // clsDonnee.
                    lclsObjetEnvoi = new DrariRex.BOJ.clsObjetEnvoi();

                    clsType_mouvementWSBLL lclsclsType_mouvementWSBLL = new clsType_mouvementWSBLL();
                    DrariRex.BOJ.clsType_mouvement lclsclsType_mouvement = new DrariRex.BOJ.clsType_mouvement();

                    // The fields are copied unchanged, and TYPEOPERATION rides on the record,
                    // where pvgMiseajour reads it.
                    lclsclsType_mouvement.id_type_mouvement = lclsObjetclsType_mouvement.id_type_mouvement;                     
                    lclsclsType_mouvement.libelle_type_mouvement = lclsObjetclsType_mouvement.libelle_type_mouvement;                     
                    lclsclsType_mouvement.abreviation_type_mouvement = lclsObjetclsType_mouvement.abreviation_type_mouvement;                     
                    lclsclsType_mouvement.TYPEOPERATION = lclsObjetclsType_mouvement.clsObjetEnvoi.TYPEOPERATION;


                    // SetValue stores the update result. OR_BOOLEEN then decides whether a success
                    // entry is added, and it also feeds the finally block.
                    lclsObjetRetourRetour.SetValue(true, lclsclsType_mouvementWSBLL.pvgMiseajour(clsDonnee, lclsclsType_mouvement, lclsObjetEnvoi), "Operation successfully completed !!!");
                    // A false OR_BOOLEEN without an exception adds nothing for this item, and the
                    // loop continues.
                    if (lclsObjetRetourRetour.OR_BOOLEEN)
                    {
                        DrariRex.DTO.clsType_mouvement lclsObjetclsType_mouvementRetour = new DrariRex.DTO.clsType_mouvement();

                        lclsObjetclsType_mouvementRetour.clsResultat = new clsResultat();
                        lclsObjetclsType_mouvementRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        lclsObjetclsType_mouvementRetour.clsResultat.SL_RESULTAT = "TRUE";
                        lclsObjetclsType_mouvementRetour.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                        lclsObjetclsType_mouvementRetours.Add(lclsObjetclsType_mouvementRetour);
                    }
                }
                #endregion mettre a jour tous les enregistrements dans la liste
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Clearing OR_BOOLEEN makes the finally block pass true to pvgTerminerTransaction.
                // This error entry becomes the last one and is what the caller receives.
                lclsObjetRetourRetour.OR_BOOLEEN = false;
                DrariRex.DTO.clsType_mouvement lclsObjetclsType_mouvementRetour = new DrariRex.DTO.clsType_mouvement();

                lclsObjetclsType_mouvementRetour.clsResultat = new clsResultat();
                lclsObjetclsType_mouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                lclsObjetclsType_mouvementRetour.clsResultat.SL_MESSAGE = ex.Message;

                lclsObjetclsType_mouvementRetours.Add(lclsObjetclsType_mouvementRetour);
            }
            catch (Exception ex)
            {
                // Any non-SQL exception from pvgMiseajour is handled the same way, with its
                // message as the only detail.
                lclsObjetRetourRetour.OR_BOOLEEN = false;
                DrariRex.DTO.clsType_mouvement lclsObjetclsType_mouvementRetour = new DrariRex.DTO.clsType_mouvement();

                lclsObjetclsType_mouvementRetour.clsResultat = new clsResultat();
                lclsObjetclsType_mouvementRetour.clsResultat.SL_RESULTAT = "FALSE";
                lclsObjetclsType_mouvementRetour.clsResultat.SL_MESSAGE = ex.Message;

                lclsObjetclsType_mouvementRetours.Add(lclsObjetclsType_mouvementRetour);
            }
            finally
            {
                // Receives the negation of OR_BOOLEEN: true after either catch block, or false
                // when the last item's SetValue left the flag true.
                clsDonnee.pvgTerminerTransaction(!lclsObjetRetourRetour.OR_BOOLEEN);
            }

            // With items A and B both succeeding, this returns B's success entry; after an
            // exception it returns the error entry.
            return lclsObjetclsType_mouvementRetours[lclsObjetclsType_mouvementRetours.Count - 1];
        }   
        #endregion clsType_mouvement

    }
}
