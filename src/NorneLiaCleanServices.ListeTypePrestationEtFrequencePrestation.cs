/*
 * Serves four operations: listing service types in full or short form, listing service
 * frequencies, and saving service frequencies. Each turns the request items into result objects
 * that carry a status. Every operation loads two app settings into clsDonnee, sets the thread
 * culture to fr-FR, and checks all request items, returning a single GNE0001 entry at the first
 * bad one. It then starts a transaction on clsDonnee, calls a WSBLL class once per item, and ends
 * the transaction in finally. The list operations copy each row of the first returned table into
 * an entry marked SUCCESS, or add one GNE0280 entry when that table is empty. Exceptions become a
 * FALSE entry holding the exception message instead of propagating.
 */
using DrariRex.WSTOOLS;
using DrariRex.DTO;
using System;
using System.Collections.Generic;
using System.Data;
using DrariRex.BOJ;
using DrariRex.DTO.Common;
using System.Configuration;
using System.Globalization;
using System.Threading;
using System.Data.SqlClient;
using DrariRex.WSBLL;

namespace DrariRex.WCF
{
    using clsCleaprestationfrequence = DrariRex.DTO.clsCleaprestationfrequence;
    using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;
    using clsCleapartypeprestations = DrariRex.DTO.clsCleapartypeprestations;

    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        /// <summary>
        /// Returns one flat list for all request items: each item's OE_PARAM drives one
        /// pvgChargerDansDataSet query, and each row becomes one entry with the four type columns.
        /// Rows from different items are appended one after another with no separator, so only
        /// their order shows which item produced them.
        /// </summary>
        public List<clsCleapartypeprestations> pvgListeTypePrestation(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objenvoi = new clsObjetEnvoi();
            // Both settings are copied into clsDonnee before any check runs. objenvoi is replaced
            // for every item further down, so these two values reach the data layer only through
            // clsDonnee.vogCleCryptage and clsDonnee.vogUtilisateur.
            objenvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objenvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objenvoi.OE_D;
            clsDonnee.vogUtilisateur = objenvoi.OE_X;
            List<clsCleapartypeprestations> lstTypePrestation = new List<clsCleapartypeprestations>();
            CultureInfo culture = new CultureInfo("fr-FR");
            // The culture is set on the current thread and not restored afterwards, so later work
            // on the same thread also runs as fr-FR. ToString on numeric or date columns below
            // formats with French conventions, for example 1.5 becomes "1,5".
            Thread.CurrentThread.CurrentCulture = culture;
            // Every item is checked before the transaction starts, so one bad item anywhere
            // rejects the whole request and no query runs. A null Objets throws here, outside the
            // try, so it is not turned into a result entry.
            foreach (clsObjetEnvoiListe itemListes in Objets)
            {
                if (itemListes.clsObjetEnvoi == null)
                {
                    clsCleapartypeprestations clsTypePrestation = new clsCleapartypeprestations();
                    clsTypePrestation.clsResultat = new clsResultat();
                    clsTypePrestation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypePrestation.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypePrestation.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    lstTypePrestation.Add(clsTypePrestation);
                    // The returned list holds only this error entry. pvgTerminerTransaction is not
                    // called on this path because pvgDemarrerTransaction has not run yet.
                    return lstTypePrestation;
                }
                // Only presence is checked; this method makes no further use of the value of
                // TYPEOPERATION.
                if (string.IsNullOrEmpty(itemListes.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleapartypeprestations clsTypePrestation = new clsCleapartypeprestations();
                    clsTypePrestation.clsResultat = new clsResultat();
                    clsTypePrestation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypePrestation.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypePrestation.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    lstTypePrestation.Add(clsTypePrestation);
                    return lstTypePrestation;
                }
            }
            try
            {
                // Started once for the whole batch, so every item's query runs inside the same
                // transaction; the finally block ends it on both the success and the exception
                // paths.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe itemListes in Objets)
                {
                    // A fresh clsObjetEnvoi for each item carries only that item's OE_PARAM, so
                    // parameters from one item cannot carry over to the next.
                    objenvoi = new clsObjetEnvoi();
                    clsCleapartypeprestationsWSBLL clsCleapartypeprestationsWSBLL = new clsCleapartypeprestationsWSBLL();
                    objenvoi.OE_PARAM = itemListes.OE_PARAM;
                    // SetValue is given true together with the DataSet, and OR_BOOLEEN and
                    // OR_DATASET below are read back from it. objRetour is reused across items, so
                    // after the loop it holds the state left by the last item.
                    objRetour.SetValue(true, clsCleapartypeprestationsWSBLL.pvgChargerDansDataSet(clsDonnee, objenvoi), "Operation successfully completed !!!");
                    if (objRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the DataSet is read. An item that matches no
                        // rows still adds one entry, so each item contributes at least one entry
                        // to the list.
                        if (objRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item in objRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCleapartypeprestations clsTypePrestation = new clsCleapartypeprestations();
                                clsTypePrestation.clsResultat = new clsResultat();
                                // Converting DBNull with ToString gives an empty string, so null
                                // columns reach the caller as "" rather than null.
                                clsTypePrestation.TP_CODETYPEPRESTATION = item["TP_CODETYPEPRESTATION"].ToString();
                                clsTypePrestation.NP_CODENATUREPRESTATION = item["NP_CODENATUREPRESTATION"].ToString();
                                clsTypePrestation.TP_LIBELLETYPEPRESTATION = item["TP_LIBELLETYPEPRESTATION"].ToString();
                                clsTypePrestation.TP_ACTIF = item["TP_ACTIF"].ToString();
                                clsTypePrestation.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsTypePrestation.clsResultat.SL_RESULTAT = "TRUE";
                                clsTypePrestation.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                lstTypePrestation.Add(clsTypePrestation);
                            }
                        }
                        else
                        {
                            // This entry carries only the status; all the type fields stay unset.
                            clsCleapartypeprestations clsTypePrestation = new clsCleapartypeprestations();
                            clsTypePrestation.clsResultat = new clsResultat();
                            clsTypePrestation.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsTypePrestation.clsResultat.SL_RESULTAT = "FALSE";
                            clsTypePrestation.clsResultat.SL_MESSAGE = "No items found !!!";
                            lstTypePrestation.Add(clsTypePrestation);
                        }
                    }
                    else
                    {
                        // When OR_BOOLEEN comes back false, the same no-items entry is added as
                        // for an empty table, so the caller sees no difference between the two
                        // cases.
                        clsCleapartypeprestations clsTypePrestation = new clsCleapartypeprestations();
                        clsTypePrestation.clsResultat = new clsResultat();
                        clsTypePrestation.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsTypePrestation.clsResultat.SL_RESULTAT = "FALSE";
                        clsTypePrestation.clsResultat.SL_MESSAGE = "No items found !!!";
                        lstTypePrestation.Add(clsTypePrestation);
                    }
                }
            }
            catch (SqlException sqlex)
            {
                // Entries added before the failure stay in the list and this FALSE entry, which
                // has no SL_CODEMESSAGE, is appended after them. The caller therefore gets partial
                // rows followed by the error. The remaining items are not queried.
                clsCleapartypeprestations clsTypePrestation = new clsCleapartypeprestations();
                clsTypePrestation.clsResultat = new clsResultat();
                clsTypePrestation.clsResultat.SL_RESULTAT = "FALSE";
                clsTypePrestation.clsResultat.SL_MESSAGE = sqlex.Message;
                lstTypePrestation.Add(clsTypePrestation);
            }
            catch (Exception ex)
            {
                // Any other failure is reported the same way, including a DataSet with no tables,
                // where Tables[0] throws.
                clsCleapartypeprestations clsTypePrestation = new clsCleapartypeprestations();
                clsTypePrestation.clsResultat = new clsResultat();
                clsTypePrestation.clsResultat.SL_RESULTAT = "FALSE";
                clsTypePrestation.clsResultat.SL_MESSAGE = ex.Message;
                lstTypePrestation.Add(clsTypePrestation);
            }
            finally
            {
                // The flag passed here is the inverse of OR_BOOLEEN from the last SetValue. These
                // catch blocks leave it unchanged, so after an exception it reflects the last item
                // that reached SetValue, or objRetour's initial state if none did.
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            return lstTypePrestation;
        }

        /// <summary>
        /// Follows the same steps as pvgListeTypePrestation but calls
        /// pvgChargerDansDataSetPourCombo and fills only the code and label. The nature code and
        /// TP_ACTIF are left unset on every entry.
        /// </summary>
        public List<clsCleapartypeprestations> pvgListeTypePrestationCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objenvoi = new clsObjetEnvoi();
            objenvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objenvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objenvoi.OE_D;
            clsDonnee.vogUtilisateur = objenvoi.OE_X;
            List<clsCleapartypeprestations> lstTypePrestation = new List<clsCleapartypeprestations>();
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // These are the same all-or-nothing checks as in the full list: a null clsObjetEnvoi
            // or an empty TYPEOPERATION on any item stops the request before the transaction
            // starts.
            foreach (clsObjetEnvoiListe itemListes in Objets)
            {
                if (itemListes.clsObjetEnvoi == null)
                {
                    clsCleapartypeprestations clsTypePrestation = new clsCleapartypeprestations();
                    clsTypePrestation.clsResultat = new clsResultat();
                    clsTypePrestation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypePrestation.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypePrestation.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    lstTypePrestation.Add(clsTypePrestation);
                    return lstTypePrestation;
                }
                if (string.IsNullOrEmpty(itemListes.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleapartypeprestations clsTypePrestation = new clsCleapartypeprestations();
                    clsTypePrestation.clsResultat = new clsResultat();
                    clsTypePrestation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypePrestation.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypePrestation.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    lstTypePrestation.Add(clsTypePrestation);
                    return lstTypePrestation;
                }
            }
            try
            {
                // One transaction covers every item's combo query and is ended in the finally
                // block below.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe itemListes in Objets)
                {
                    objenvoi = new clsObjetEnvoi();
                    clsCleapartypeprestationsWSBLL clsCleapartypeprestationsWSBLL = new clsCleapartypeprestationsWSBLL();
                    objenvoi.OE_PARAM = itemListes.OE_PARAM;
                    // Unlike the full list, this path reads from pvgChargerDansDataSetPourCombo,
                    // which is why only two columns are mapped below.
                    objRetour.SetValue(true, clsCleapartypeprestationsWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, objenvoi), "Operation successfully completed !!!");
                    if (objRetour.OR_BOOLEEN)
                    {
                        if (objRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item in objRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCleapartypeprestations clsTypePrestation = new clsCleapartypeprestations();
                                clsTypePrestation.clsResultat = new clsResultat();
                                // Only these two columns are read, so the combo DataSet does not
                                // need to contain TP_ACTIF or NP_CODENATUREPRESTATION.
                                clsTypePrestation.TP_CODETYPEPRESTATION = item["TP_CODETYPEPRESTATION"].ToString();
                                clsTypePrestation.TP_LIBELLETYPEPRESTATION = item["TP_LIBELLETYPEPRESTATION"].ToString();
                                clsTypePrestation.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsTypePrestation.clsResultat.SL_RESULTAT = "TRUE";
                                clsTypePrestation.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                lstTypePrestation.Add(clsTypePrestation);
                            }
                        }
                        else
                        {
                            // An item whose combo query returns no rows still adds one GNE0280
                            // entry, which keeps the one-entry-minimum rule of the full list.
                            clsCleapartypeprestations clsTypePrestation = new clsCleapartypeprestations();
                            clsTypePrestation.clsResultat = new clsResultat();
                            clsTypePrestation.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsTypePrestation.clsResultat.SL_RESULTAT = "FALSE";
                            clsTypePrestation.clsResultat.SL_MESSAGE = "No items found !!!";
                            lstTypePrestation.Add(clsTypePrestation);
                        }
                    }
                    else
                    {
                        clsCleapartypeprestations clsTypePrestation = new clsCleapartypeprestations();
                        clsTypePrestation.clsResultat = new clsResultat();
                        clsTypePrestation.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsTypePrestation.clsResultat.SL_RESULTAT = "FALSE";
                        clsTypePrestation.clsResultat.SL_MESSAGE = "No items found !!!";
                        lstTypePrestation.Add(clsTypePrestation);
                    }
                }
            }
            catch (SqlException sqlex)
            {
                // Rows already added are kept, and this error entry is appended after them without
                // a message code.
                clsCleapartypeprestations clsTypePrestation = new clsCleapartypeprestations();
                clsTypePrestation.clsResultat = new clsResultat();
                clsTypePrestation.clsResultat.SL_RESULTAT = "FALSE";
                clsTypePrestation.clsResultat.SL_MESSAGE = sqlex.Message;
                lstTypePrestation.Add(clsTypePrestation);
            }
            catch (Exception ex)
            {
                clsCleapartypeprestations clsTypePrestation = new clsCleapartypeprestations();
                clsTypePrestation.clsResultat = new clsResultat();
                clsTypePrestation.clsResultat.SL_RESULTAT = "FALSE";
                clsTypePrestation.clsResultat.SL_MESSAGE = ex.Message;
                lstTypePrestation.Add(clsTypePrestation);
            }
            finally
            {
                // Same rule as the full list: the catch blocks above do not reset OR_BOOLEEN, so
                // the flag reflects the last SetValue reached.
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            return lstTypePrestation;
        }


        /// <summary>
        /// Saves frequency records by calling pvgMiseajour once per item and returns a single
        /// result object rather than a list. Results are gathered in an internal list and the last
        /// entry is returned. That is the lone error after a failed check, the exception entry
        /// after a throw, and otherwise the last success entry.
        /// </summary>
        public clsCleaprestationfrequence pvgMajFrequencePrestation(List<clsCleaprestationfrequence> Objets)
        {
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objenvoi = new clsObjetEnvoi();
            objenvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objenvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objenvoi.OE_D;
            clsDonnee.vogUtilisateur = objenvoi.OE_X;
            // Used only as an accumulator; the caller never receives the list itself, only one of
            // its entries.
            List<clsCleaprestationfrequence> lstFrequencePrestation = new List<clsCleaprestationfrequence>();
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // The required fields depend on TYPEOPERATION: the code is needed for "1" and "2", and
            // the label and PF_ACTIF for "0" and "1". For example, "2" with only a code passes,
            // and "0" with a label and PF_ACTIF but no code also passes. Any other non-empty value
            // skips the field checks.
            foreach (clsCleaprestationfrequence item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsCleaprestationfrequence clsFrequencePrestation = new clsCleaprestationfrequence();
                    clsFrequencePrestation.clsResultat = new clsResultat();
                    clsFrequencePrestation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFrequencePrestation.clsResultat.SL_RESULTAT = "FALSE";
                    clsFrequencePrestation.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    lstFrequencePrestation.Add(clsFrequencePrestation);
                    // Index 0 is the only entry at this point, because checking runs before
                    // anything else is added to the list.
                    return lstFrequencePrestation[0];
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaprestationfrequence clsFrequencePrestation = new clsCleaprestationfrequence();
                    clsFrequencePrestation.clsResultat = new clsResultat();
                    clsFrequencePrestation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFrequencePrestation.clsResultat.SL_RESULTAT = "FALSE";
                    clsFrequencePrestation.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    lstFrequencePrestation.Add(clsFrequencePrestation);
                    return lstFrequencePrestation[0];
                }
                // For "0" the code may be empty, since this check applies only when TYPEOPERATION
                // is "1" or "2".
                if (string.IsNullOrEmpty(item.PF_CODENATUREPRESTATIONFREQUENCE) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCleaprestationfrequence clsFrequencePrestation = new clsCleaprestationfrequence();
                    clsFrequencePrestation.clsResultat = new clsResultat();
                    clsFrequencePrestation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFrequencePrestation.clsResultat.SL_RESULTAT = "FALSE";
                    clsFrequencePrestation.clsResultat.SL_MESSAGE = "Mandatory input !!! PF_CODENATUREPRESTATIONFREQUENCE";
                    lstFrequencePrestation.Add(clsFrequencePrestation);
                    return lstFrequencePrestation[0];
                }
                // Not enforced for "2", so a "2" request may carry the code alone.
                if (string.IsNullOrEmpty(item.PF_LIBELLEPRESTATIONFREQUENCE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaprestationfrequence clsFrequencePrestation = new clsCleaprestationfrequence();
                    clsFrequencePrestation.clsResultat = new clsResultat();
                    clsFrequencePrestation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFrequencePrestation.clsResultat.SL_RESULTAT = "FALSE";
                    clsFrequencePrestation.clsResultat.SL_MESSAGE = "Mandatory input !!! PF_LIBELLEPRESTATIONFREQUENCE";
                    lstFrequencePrestation.Add(clsFrequencePrestation);
                    return lstFrequencePrestation[0];
                }
                // PF_ACTIF follows the same rule as the label: required for "0" and "1" only.
                if (string.IsNullOrEmpty(item.PF_ACTIF) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaprestationfrequence clsFrequencePrestation = new clsCleaprestationfrequence();
                    clsFrequencePrestation.clsResultat = new clsResultat();
                    clsFrequencePrestation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFrequencePrestation.clsResultat.SL_RESULTAT = "FALSE";
                    clsFrequencePrestation.clsResultat.SL_MESSAGE = "Mandatory input !!! PF_ACTIF";
                    lstFrequencePrestation.Add(clsFrequencePrestation);
                    return lstFrequencePrestation[0];
                }
            }
            try
            {
                // All items are saved inside one transaction, so how the flag passed in finally is
                // set decides how the whole batch is closed.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsCleaprestationfrequence item in Objets)
                {
                    // objenvoi is new and empty for each item, and unlike the list methods no
                    // OE_PARAM is set; the values travel on the BOJ object instead.
                    objenvoi = new clsObjetEnvoi();
                    clsCleaprestationfrequenceWSBLL clsCleaprestationfrequenceWSBLL = new clsCleaprestationfrequenceWSBLL();
                    // The short name clsCleaprestationfrequence refers to the DTO through the
                    // using alias at the top, so the BOJ type is written out in full. Each field
                    // is copied across, and TYPEOPERATION moves from the item's clsObjetEnvoi onto
                    // the BOJ.
                    DrariRex.BOJ.clsCleaprestationfrequence clsCleaprestationfrequenceBOJ = new DrariRex.BOJ.clsCleaprestationfrequence();
                    clsCleaprestationfrequenceBOJ.PF_CODENATUREPRESTATIONFREQUENCE = item.PF_CODENATUREPRESTATIONFREQUENCE;
                    clsCleaprestationfrequenceBOJ.PF_LIBELLEPRESTATIONFREQUENCE = item.PF_LIBELLEPRESTATIONFREQUENCE;
                    clsCleaprestationfrequenceBOJ.PF_ACTIF = item.PF_ACTIF;
                    clsCleaprestationfrequenceBOJ.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;
                    // SetValue wraps whatever pvgMiseajour returns. A success entry is added only
                    // when OR_BOOLEEN is true, so an item with a false flag adds nothing and the
                    // entry returned at the end then belongs to an earlier item.
                    objRetour.SetValue(true, clsCleaprestationfrequenceWSBLL.pvgMiseajour(clsDonnee, clsCleaprestationfrequenceBOJ, objenvoi), "Operation successfully completed !!!");
                    if (objRetour.OR_BOOLEEN)
                    {
                        clsCleaprestationfrequence clsFrequencePrestation = new clsCleaprestationfrequence();
                        clsFrequencePrestation.clsResultat = new clsResultat();
                        clsFrequencePrestation.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsFrequencePrestation.clsResultat.SL_RESULTAT = "TRUE";
                        clsFrequencePrestation.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        lstFrequencePrestation.Add(clsFrequencePrestation);
                    }
                }
            }
            catch (SqlException sqlex)
            {
                // Unlike the list methods, OR_BOOLEEN is forced to false here, so after an SQL
                // error the finally block always passes true.
                objRetour.OR_BOOLEEN = false;
                clsCleaprestationfrequence clsFrequencePrestation = new clsCleaprestationfrequence();
                clsFrequencePrestation.clsResultat = new clsResultat();
                clsFrequencePrestation.clsResultat.SL_RESULTAT = "FALSE";
                clsFrequencePrestation.clsResultat.SL_MESSAGE = sqlex.Message;
                lstFrequencePrestation.Add(clsFrequencePrestation);
            }
            catch (Exception ex)
            {
                // The same reset applies to every other exception, so both catch paths close the
                // transaction with the same flag.
                objRetour.OR_BOOLEEN = false;
                clsCleaprestationfrequence clsFrequencePrestation = new clsCleaprestationfrequence();
                clsFrequencePrestation.clsResultat = new clsResultat();
                clsFrequencePrestation.clsResultat.SL_RESULTAT = "FALSE";
                clsFrequencePrestation.clsResultat.SL_MESSAGE = ex.Message;
                lstFrequencePrestation.Add(clsFrequencePrestation);
            }
            finally
            {
                // On the success path this is the inverse of the last item's OR_BOOLEEN; after
                // either catch it is true.
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            // For example, two successful items leave two SUCCESS entries and the second is
            // returned. If the second item throws, the FALSE entry appended by the catch is last
            // and is returned instead of the first item's success.
            return lstFrequencePrestation[lstFrequencePrestation.Count - 1];
        }
        /// <summary>
        /// Lists service frequencies: each item's OE_PARAM is passed to pvgChargerDansDataSet on
        /// the frequency WSBLL, and each returned row becomes one entry with its code, label and
        /// PF_ACTIF. It shares the check, transaction and error rules of the type lists above.
        /// </summary>
        public List<clsCleaprestationfrequence> pvgListeFrequencePrestation(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objenvoi = new clsObjetEnvoi();
            objenvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objenvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objenvoi.OE_D;
            clsDonnee.vogUtilisateur = objenvoi.OE_X;
            List<clsCleaprestationfrequence> lstFrequencePrestation = new List<clsCleaprestationfrequence>();
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // Only clsObjetEnvoi and TYPEOPERATION are checked here. Unlike
            // pvgMajFrequencePrestation there are no field rules, because the filter travels in
            // OE_PARAM.
            foreach (clsObjetEnvoiListe itemListes in Objets)
            {
                if (itemListes.clsObjetEnvoi == null)
                {
                    clsCleaprestationfrequence clsFrequencePrestation = new clsCleaprestationfrequence();
                    clsFrequencePrestation.clsResultat = new clsResultat();
                    clsFrequencePrestation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFrequencePrestation.clsResultat.SL_RESULTAT = "FALSE";
                    clsFrequencePrestation.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    lstFrequencePrestation.Add(clsFrequencePrestation);
                    return lstFrequencePrestation;
                }
                if (string.IsNullOrEmpty(itemListes.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaprestationfrequence clsFrequencePrestation = new clsCleaprestationfrequence();
                    clsFrequencePrestation.clsResultat = new clsResultat();
                    clsFrequencePrestation.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFrequencePrestation.clsResultat.SL_RESULTAT = "FALSE";
                    clsFrequencePrestation.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    lstFrequencePrestation.Add(clsFrequencePrestation);
                    return lstFrequencePrestation;
                }
            }
            try
            {
                // One transaction wraps all the frequency queries and is ended in finally whether
                // or not a query throws.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe itemListes in Objets)
                {
                    objenvoi = new clsObjetEnvoi();
                    clsCleaprestationfrequenceWSBLL clsCleaprestationfrequenceWSBLL = new clsCleaprestationfrequenceWSBLL();
                    // The fresh objenvoi carries only this item's OE_PARAM, so each query uses
                    // that item's parameters alone.
                    objenvoi.OE_PARAM = itemListes.OE_PARAM;
                    objRetour.SetValue(true, clsCleaprestationfrequenceWSBLL.pvgChargerDansDataSet(clsDonnee, objenvoi), "Operation successfully completed !!!");
                    if (objRetour.OR_BOOLEEN)
                    {
                        // Only the first table is read; an empty table still adds one GNE0280
                        // entry, so every item contributes at least one entry.
                        if (objRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item in objRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCleaprestationfrequence clsFrequencePrestation = new clsCleaprestationfrequence();
                                clsFrequencePrestation.clsResultat = new clsResultat();
                                // DBNull columns become empty strings through ToString, and with
                                // the culture set above any non-text value is formatted as fr-FR.
                                clsFrequencePrestation.PF_CODENATUREPRESTATIONFREQUENCE = item["PF_CODENATUREPRESTATIONFREQUENCE"].ToString();
                                clsFrequencePrestation.PF_LIBELLEPRESTATIONFREQUENCE = item["PF_LIBELLEPRESTATIONFREQUENCE"].ToString();
                                clsFrequencePrestation.PF_ACTIF = item["PF_ACTIF"].ToString();
                                clsFrequencePrestation.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsFrequencePrestation.clsResultat.SL_RESULTAT = "TRUE";
                                clsFrequencePrestation.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                lstFrequencePrestation.Add(clsFrequencePrestation);
                            }
                        }
                        else
                        {
                            clsCleaprestationfrequence clsFrequencePrestation = new clsCleaprestationfrequence();
                            clsFrequencePrestation.clsResultat = new clsResultat();
                            clsFrequencePrestation.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsFrequencePrestation.clsResultat.SL_RESULTAT = "FALSE";
                            clsFrequencePrestation.clsResultat.SL_MESSAGE = "No items found !!!";
                            lstFrequencePrestation.Add(clsFrequencePrestation);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN is reported with the same no-items entry as an empty
                        // table.
                        clsCleaprestationfrequence clsFrequencePrestation = new clsCleaprestationfrequence();
                        clsFrequencePrestation.clsResultat = new clsResultat();
                        clsFrequencePrestation.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsFrequencePrestation.clsResultat.SL_RESULTAT = "FALSE";
                        clsFrequencePrestation.clsResultat.SL_MESSAGE = "No items found !!!";
                        lstFrequencePrestation.Add(clsFrequencePrestation);
                    }
                }
            }
            catch (SqlException sqlex)
            {
                // Entries from items already loaded stay in the list, followed by this FALSE entry
                // without a message code; later items are not queried.
                clsCleaprestationfrequence clsFrequencePrestation = new clsCleaprestationfrequence();
                clsFrequencePrestation.clsResultat = new clsResultat();
                clsFrequencePrestation.clsResultat.SL_RESULTAT = "FALSE";
                clsFrequencePrestation.clsResultat.SL_MESSAGE = sqlex.Message;
                lstFrequencePrestation.Add(clsFrequencePrestation);
            }
            catch (Exception ex)
            {
                clsCleaprestationfrequence clsFrequencePrestation = new clsCleaprestationfrequence();
                clsFrequencePrestation.clsResultat = new clsResultat();
                clsFrequencePrestation.clsResultat.SL_RESULTAT = "FALSE";
                clsFrequencePrestation.clsResultat.SL_MESSAGE = ex.Message;
                lstFrequencePrestation.Add(clsFrequencePrestation);
            }
            finally
            {
                // These catch blocks do not reset OR_BOOLEEN, so after an exception the flag still
                // reflects the last SetValue reached, as in the type lists.
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            return lstFrequencePrestation;
        }
    }
}
