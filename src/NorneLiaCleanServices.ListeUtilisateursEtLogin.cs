/*
 * Serves account lists and a login check as service operations that turn rows from the account
 * business layer into DTOs, each carrying its own clsResultat. All four methods follow the same
 * path. First, copy two app-setting keys onto the shared clsDonnee and switch the thread culture
 * to fr-FR. Next, reject the whole batch if any request item lacks clsObjetEnvoi or TYPEOPERATION.
 * Then open a transaction on clsDonnee, call one clsCompteutilisateurWSBLL loader per item with
 * that item's OE_PARAM, and map the first table's rows into entries. Once started, the transaction
 * is ended in finally with the negation of the last OR_BOOLEEN value, so one list can mix one
 * item's successes with another item's failure entries.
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
using WEB.WSTOOLS.clsDate;
using clsCompteutilisateur = DrariRex.DTO.clsCompteutilisateur;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        #region COMPTEUTILISATEUR

        /// <summary>
        /// Returns full account rows for each request item. Every row of the first table becomes
        /// one clsCompteutilisateur tagged SUCCESS, and an empty table becomes one GNE0280 entry.
        /// An exception adds one FALSE entry and stops the loop. For example, two items whose loads
        /// give 3 rows and 0 rows produce four entries, the last a GNE0280 failure. Callers must
        /// read clsResultat on each entry rather than rely on the list length.
        /// </summary>
        public List<clsCompteutilisateur> pvgListeUtilisateurs(List<clsObjetEnvoiListe> Objets)
        {
            // voRetour is shared by all loop iterations, so the OR_BOOLEEN it holds after the last
            // loader call decides the argument given to pvgTerminerTransaction in finally.
            var voRetour = new clsObjetRetour();
            var voEnvoi = new clsObjetEnvoi();
           
            //Récuperation des cles
            voEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            voEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // The keys reach the data layer only through clsDonnee, because voEnvoi is replaced by
            // a fresh object in the loop below that carries only OE_PARAM. Each call overwrites
            // whatever an earlier call left in these two members.
            clsDonnee.vogCleCryptage = voEnvoi.OE_D;
            clsDonnee.vogUtilisateur = voEnvoi.OE_X;

            var voRetours = new List<clsCompteutilisateur>();
            // The culture is set on the current thread and not restored. Culture-sensitive
            // conversions in this method, such as ToString on a DateTime column value, use French
            // formats, and the thread keeps fr-FR after the method returns.
            var cultureInfo = new CultureInfo("fr-FR");

            //Affecter Culture
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            // Validation covers the whole batch before any database work. If the third of three
            // items has an empty TYPEOPERATION, the caller gets a single GNE0001 entry and no
            // loader is called for any of the three items.
            foreach (var loObj in Objets)
            {
                // A missing clsObjetEnvoi returns at once, before the transaction is started, so
                // the finally block below does not run on this path and there is nothing to end.
                if (loObj.clsObjetEnvoi == null) { var clsCompteutilisateur = new clsCompteutilisateur(); clsCompteutilisateur.clsResultat = new clsResultat(); clsCompteutilisateur.clsResultat.SL_CODEMESSAGE = "GNE0001"; clsCompteutilisateur.clsResultat.SL_RESULTAT = "FALSE"; clsCompteutilisateur.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi"; voRetours.Add(clsCompteutilisateur); return voRetours; }

                // Only the presence of TYPEOPERATION is checked. Its value is not forwarded to the
                // business layer, which receives OE_PARAM alone from each item.
                if (String.IsNullOrEmpty(loObj.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsCompteutilisateur = new clsCompteutilisateur();
                    clsCompteutilisateur.clsResultat = new clsResultat();
                    clsCompteutilisateur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompteutilisateur.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompteutilisateur.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    voRetours.Add(clsCompteutilisateur);
                    return voRetours;
                }
            }

            try
            {
                // The transaction is opened on the shared clsDonnee only after every item has
                // passed validation, so all loader calls of the batch run inside this one
                // transaction and are closed by the single finally block.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var loObj in Objets)
                {
                    // A fresh request object per item keeps one item's parameters from carrying
                    // over into the next. It carries only OE_PARAM; OE_D and OE_X are not copied
                    // onto it.
                    voEnvoi = new clsObjetEnvoi();
                    var loClass = new clsCompteutilisateurWSBLL();
                    voEnvoi.OE_PARAM = loObj.OE_PARAM;
                    // The loaded DataSet is stored in voRetour, and the branches below read
                    // OR_BOOLEEN and OR_DATASET from it. An exception thrown by the loader goes
                    // straight to the catch blocks and leaves the remaining items unprocessed.
                    voRetour.SetValue(true, loClass.pvgChargerDansDataSet(clsDonnee, voEnvoi), "Operation successfully completed !!!");

                    if (voRetour.OR_BOOLEEN == true)
                    {
                        // Only the first table of the returned DataSet is read; any further tables
                        // are ignored.
                        if (voRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes its own entry. A column name absent from the table
                            // makes the DataRow indexer throw ArgumentException, which lands in
                            // the general catch and ends the loop with a FALSE entry after the
                            // rows already added.
                            foreach (DataRow loDataRow in voRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var loE = new clsCompteutilisateur();
                                loE.clsResultat = new clsResultat();
                                // ToString on a DBNull column value yields an empty string, so
                                // null columns reach the caller as empty strings rather than null.
                                loE.CU_CODECOMPTEUTULISATEUR = loDataRow["CU_CODECOMPTEUTULISATEUR"].ToString();
                                loE.AN_CODEANTENNE = loDataRow["AN_CODEANTENNE"].ToString();
                                loE.TU_CODETYPEUTILISATEUR = loDataRow["TU_CODETYPEUTILISATEUR"].ToString();
                                loE.CU_NUMEROUTILISATEUR = loDataRow["CU_NUMEROUTILISATEUR"].ToString();
                                loE.PO_CODEPROFIL = loDataRow["PO_CODEPROFIL"].ToString();
                                loE.CO_CODECOMPTE = loDataRow["CO_CODECOMPTE"].ToString();
                                loE.CU_CODECOMPTEUTULISATEURAGENT = loDataRow["CU_CODECOMPTEUTULISATEURAGENT"].ToString();
                                loE.CU_ADRESSEGEOGRAPHIQUEUTILISATEUR = loDataRow["CU_ADRESSEGEOGRAPHIQUEUTILISATEUR"].ToString();
                                loE.CU_NOMUTILISATEUR = loDataRow["CU_NOMUTILISATEUR"].ToString();
                                loE.CU_CONTACT = loDataRow["CU_CONTACT"].ToString();
                                loE.CU_EMAIL = loDataRow["CU_EMAIL"].ToString();
                                loE.CU_LOGIN = loDataRow["CU_LOGIN"].ToString();
                                // The stored password column is copied as read; pvgLogin below
                                // blanks this same field instead.
                                loE.CU_MOTDEPASSE = loDataRow["CU_MOTDEPASSE"].ToString();
                                // The three date columns go through ClasseDate.pvgFormaterDate on
                                // their string form, and that string was produced under the fr-FR
                                // culture set above.
                                loE.CU_DATECREATION = ClasseDate.pvgFormaterDate(loDataRow["CU_DATECREATION"].ToString());
                                loE.CU_DATECLOTURE = ClasseDate.pvgFormaterDate(loDataRow["CU_DATECLOTURE"].ToString());
                                loE.CU_TOKEN = loDataRow["CU_TOKEN"].ToString();
                                loE.PI_CODEPIECE = loDataRow["PI_CODEPIECE"].ToString();
                                loE.CU_NUMEROPIECE = loDataRow["CU_NUMEROPIECE"].ToString();
                                loE.CU_DATEPIECE = ClasseDate.pvgFormaterDate(loDataRow["CU_DATEPIECE"].ToString());
                                // SUCCESS is set per row, which lets a caller tell mapped rows
                                // apart from the failure entries that may sit in the same list.
                                loE.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loE.clsResultat.SL_RESULTAT = "TRUE";
                                loE.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                voRetours.Add(loE);
                            }
                        }
                        else
                        {
                            // An empty first table adds one GNE0280 entry for this item, and the
                            // loop moves on to the next item instead of stopping.
                            var loE = new clsCompteutilisateur();
                            loE.clsResultat = new clsResultat();
                            loE.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loE.clsResultat.SL_RESULTAT = "FALSE";
                            loE.clsResultat.SL_MESSAGE = "No items found !!!";
                            voRetours.Add(loE);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN after the loader call is reported exactly like an
                        // empty table, with GNE0280 and the same message.
                        var loE = new clsCompteutilisateur();
                        loE.clsResultat = new clsResultat();
                        loE.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loE.clsResultat.SL_RESULTAT = "FALSE";
                        loE.clsResultat.SL_MESSAGE = "No items found !!!";
                        voRetours.Add(loE);
                    }
                }
            }
            catch (SqlException ex)
            {
                // SQL errors add an entry with SL_RESULTAT FALSE and the database message but no
                // SL_CODEMESSAGE, so a caller keyed on the code finds it unset here. Entries added
                // before the error stay in the list ahead of it.
                var loE = new clsCompteutilisateur();
                loE.clsResultat = new clsResultat();
                loE.clsResultat.SL_RESULTAT = "FALSE";
                loE.clsResultat.SL_MESSAGE = ex.Message;
                voRetours.Add(loE);
            }
            catch (Exception ex)
            {
                // Any other exception, including a missing column or a missing first table, is
                // reported the same way as a SQL error.
                var loE = new clsCompteutilisateur();
                loE.clsResultat = new clsResultat();
                loE.clsResultat.SL_RESULTAT = "FALSE";
                loE.clsResultat.SL_MESSAGE = ex.Message;
                voRetours.Add(loE);
            }
            finally
            {
                // The argument is the negation of OR_BOOLEEN as last stored. The catch blocks do
                // not change it, so after an exception the value comes from the last completed
                // loader call, or from the initial state of voRetour if none completed.
                clsDonnee.pvgTerminerTransaction(!voRetour.OR_BOOLEEN);
            }
            // An empty Objets list gives an empty result, since neither loop adds anything.
            // Otherwise each item adds row entries or a failure entry, unless an exception stopped
            // the loop first.
            return voRetours;
        }

        /// <summary>
        /// Follows the same flow as pvgListeUtilisateurs but loads through
        /// pvgChargerDansDataSetSelonType. It also maps five extra columns, so the returned table
        /// must contain AC_CODEACTEUR, TA_TYPEACTEUR, AG_CODEAGENT, SE_CODESERVICE and
        /// NA_CODENATUREAGENT as well.
        /// </summary>
        public List<clsCompteutilisateur> pvgListeUtilisateursSelonTypeCompte(List<clsObjetEnvoiListe> Objets)
        {
            var voRetour = new clsObjetRetour();
            var voEnvoi = new clsObjetEnvoi();
           
            //Récuperation des cles
            voEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            voEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = voEnvoi.OE_D;
            // These overwrite the shared clsDonnee keys on every call, just as in the other
            // methods.
            clsDonnee.vogUtilisateur = voEnvoi.OE_X;

            var voRetours = new List<clsCompteutilisateur>();
            var cultureInfo = new CultureInfo("fr-FR");

            //Affecter Culture
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            foreach (var loObj in Objets)
            {
                // The first item lacking clsObjetEnvoi ends the method with one GNE0001 entry and
                // no database work.
                if (loObj.clsObjetEnvoi == null) { var clsCompteutilisateur = new clsCompteutilisateur(); clsCompteutilisateur.clsResultat = new clsResultat(); clsCompteutilisateur.clsResultat.SL_CODEMESSAGE = "GNE0001"; clsCompteutilisateur.clsResultat.SL_RESULTAT = "FALSE"; clsCompteutilisateur.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi"; voRetours.Add(clsCompteutilisateur); return voRetours; }

                if (String.IsNullOrEmpty(loObj.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsCompteutilisateur = new clsCompteutilisateur();
                    clsCompteutilisateur.clsResultat = new clsResultat();
                    clsCompteutilisateur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompteutilisateur.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompteutilisateur.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    voRetours.Add(clsCompteutilisateur);
                    return voRetours;
                }
            }

            try
            {
                // The whole batch shares this transaction, which the finally block below ends.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var loObj in Objets)
                {
                    voEnvoi = new clsObjetEnvoi();
                    var loClass = new clsCompteutilisateurWSBLL();
                    voEnvoi.OE_PARAM = loObj.OE_PARAM;
                    // Only the loader method differs from pvgListeUtilisateurs. It still receives
                    // nothing from the item but OE_PARAM.
                    voRetour.SetValue(true, loClass.pvgChargerDansDataSetSelonType(clsDonnee, voEnvoi), "Operation successfully completed !!!");

                    if (voRetour.OR_BOOLEEN == true)
                    {
                        if (voRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow loDataRow in voRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var loE = new clsCompteutilisateur();
                                loE.clsResultat = new clsResultat();
                                loE.CU_CODECOMPTEUTULISATEUR = loDataRow["CU_CODECOMPTEUTULISATEUR"].ToString();
                                loE.AN_CODEANTENNE = loDataRow["AN_CODEANTENNE"].ToString();
                                loE.TU_CODETYPEUTILISATEUR = loDataRow["TU_CODETYPEUTILISATEUR"].ToString();
                                loE.CU_NUMEROUTILISATEUR = loDataRow["CU_NUMEROUTILISATEUR"].ToString();
                                loE.PO_CODEPROFIL = loDataRow["PO_CODEPROFIL"].ToString();
                                loE.CO_CODECOMPTE = loDataRow["CO_CODECOMPTE"].ToString();
                                loE.CU_CODECOMPTEUTULISATEURAGENT = loDataRow["CU_CODECOMPTEUTULISATEURAGENT"].ToString();
                                loE.CU_ADRESSEGEOGRAPHIQUEUTILISATEUR = loDataRow["CU_ADRESSEGEOGRAPHIQUEUTILISATEUR"].ToString();
                                loE.CU_NOMUTILISATEUR = loDataRow["CU_NOMUTILISATEUR"].ToString();
                                loE.CU_CONTACT = loDataRow["CU_CONTACT"].ToString();
                                loE.CU_EMAIL = loDataRow["CU_EMAIL"].ToString();
                                loE.CU_LOGIN = loDataRow["CU_LOGIN"].ToString();
                                loE.CU_MOTDEPASSE = loDataRow["CU_MOTDEPASSE"].ToString();
                                loE.CU_DATECREATION = ClasseDate.pvgFormaterDate(loDataRow["CU_DATECREATION"].ToString());
                                loE.CU_DATECLOTURE = ClasseDate.pvgFormaterDate(loDataRow["CU_DATECLOTURE"].ToString());
                                loE.CU_TOKEN = loDataRow["CU_TOKEN"].ToString();
                                loE.PI_CODEPIECE = loDataRow["PI_CODEPIECE"].ToString();
                                loE.CU_NUMEROPIECE = loDataRow["CU_NUMEROPIECE"].ToString();
                                // These five columns are read only by this method. If the loader's
                                // table lacks any of them, the indexer throws and the general
                                // catch reports it after the rows already mapped.
                                loE.AC_CODEACTEUR = loDataRow["AC_CODEACTEUR"].ToString();
                                loE.TA_TYPEACTEUR = loDataRow["TA_TYPEACTEUR"].ToString();
                                loE.AG_CODEAGENT = loDataRow["AG_CODEAGENT"].ToString();
                                loE.SE_CODESERVICE = loDataRow["SE_CODESERVICE"].ToString();
                                loE.NA_CODENATUREAGENT = loDataRow["NA_CODENATUREAGENT"].ToString();
                                // The piece date is formatted last, after the extra columns, using
                                // the same date helper as the other dates.
                                loE.CU_DATEPIECE = ClasseDate.pvgFormaterDate(loDataRow["CU_DATEPIECE"].ToString());
                                loE.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loE.clsResultat.SL_RESULTAT = "TRUE";
                                loE.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                voRetours.Add(loE);
                            }
                        }
                        else
                        {
                            // An item with no matching rows adds one GNE0280 entry, and the
                            // following items are still processed.
                            var loE = new clsCompteutilisateur();
                            loE.clsResultat = new clsResultat();
                            loE.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loE.clsResultat.SL_RESULTAT = "FALSE";
                            loE.clsResultat.SL_MESSAGE = "No items found !!!";
                            voRetours.Add(loE);
                        }
                    }
                    else
                    {
                        var loE = new clsCompteutilisateur();
                        loE.clsResultat = new clsResultat();
                        loE.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loE.clsResultat.SL_RESULTAT = "FALSE";
                        loE.clsResultat.SL_MESSAGE = "No items found !!!";
                        voRetours.Add(loE);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Error entries here also carry no SL_CODEMESSAGE.
                var loE = new clsCompteutilisateur();
                loE.clsResultat = new clsResultat();
                loE.clsResultat.SL_RESULTAT = "FALSE";
                loE.clsResultat.SL_MESSAGE = ex.Message;
                voRetours.Add(loE);
            }
            catch (Exception ex)
            {
                var loE = new clsCompteutilisateur();
                loE.clsResultat = new clsResultat();
                loE.clsResultat.SL_RESULTAT = "FALSE";
                loE.clsResultat.SL_MESSAGE = ex.Message;
                voRetours.Add(loE);
            }
            finally
            {
                // The transaction is ended with the negation of the last stored OR_BOOLEEN, as in
                // the other methods.
                clsDonnee.pvgTerminerTransaction(!voRetour.OR_BOOLEEN);
            }
            return voRetours;
        }

        /// <summary>
        /// Lighter variant meant for selection lists. Only the account code and name are mapped, so
        /// every other field of each returned entry is left unset.
        /// </summary>
        public List<clsCompteutilisateur> pvgListeUtilisateursCombo(List<clsObjetEnvoiListe> Objets)
        {
            var voRetour = new clsObjetRetour();
            var voEnvoi = new clsObjetEnvoi();
           
            //Récuperation des cles
            voEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            voEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = voEnvoi.OE_D;
            clsDonnee.vogUtilisateur = voEnvoi.OE_X;

            var voRetours = new List<clsCompteutilisateur>();
            var cultureInfo = new CultureInfo("fr-FR");

            //Affecter Culture
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            foreach (var loObj in Objets)
            {
                if (loObj.clsObjetEnvoi == null) { var clsCompteutilisateur = new clsCompteutilisateur(); clsCompteutilisateur.clsResultat = new clsResultat(); clsCompteutilisateur.clsResultat.SL_CODEMESSAGE = "GNE0001"; clsCompteutilisateur.clsResultat.SL_RESULTAT = "FALSE"; clsCompteutilisateur.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi"; voRetours.Add(clsCompteutilisateur); return voRetours; }

                if (String.IsNullOrEmpty(loObj.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsCompteutilisateur = new clsCompteutilisateur();
                    clsCompteutilisateur.clsResultat = new clsResultat();
                    clsCompteutilisateur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompteutilisateur.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompteutilisateur.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    voRetours.Add(clsCompteutilisateur);
                    return voRetours;
                }
            }

            try
            {
                // All items share one transaction on clsDonnee.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var loObj in Objets)
                {
                    voEnvoi = new clsObjetEnvoi();
                    var loClass = new clsCompteutilisateurWSBLL();
                    voEnvoi.OE_PARAM = loObj.OE_PARAM;
                    // pvgChargerDansDataSetPourCombo supplies the rows. Its table only needs
                    // CU_CODECOMPTEUTULISATEUR and CU_NOMUTILISATEUR for the mapping below.
                    voRetour.SetValue(true, loClass.pvgChargerDansDataSetPourCombo(clsDonnee, voEnvoi), "Operation successfully completed !!!");

                    if (voRetour.OR_BOOLEEN == true)
                    {
                        if (voRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow loDataRow in voRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var loE = new clsCompteutilisateur();
                                loE.clsResultat = new clsResultat();
                                // The code and display name are the only two columns read from
                                // each row.
                                loE.CU_CODECOMPTEUTULISATEUR = loDataRow["CU_CODECOMPTEUTULISATEUR"].ToString();
                                loE.CU_NOMUTILISATEUR = loDataRow["CU_NOMUTILISATEUR"].ToString();
                                loE.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loE.clsResultat.SL_RESULTAT = "TRUE";
                                loE.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                voRetours.Add(loE);
                            }
                        }
                        else
                        {
                            // An empty result still produces one GNE0280 entry, so a selection
                            // list built from the result must skip entries whose SL_RESULTAT is
                            // FALSE.
                            var loE = new clsCompteutilisateur();
                            loE.clsResultat = new clsResultat();
                            loE.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loE.clsResultat.SL_RESULTAT = "FALSE";
                            loE.clsResultat.SL_MESSAGE = "No items found !!!";
                            voRetours.Add(loE);
                        }
                    }
                    else
                    {
                        var loE = new clsCompteutilisateur();
                        loE.clsResultat = new clsResultat();
                        loE.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loE.clsResultat.SL_RESULTAT = "FALSE";
                        loE.clsResultat.SL_MESSAGE = "No items found !!!";
                        voRetours.Add(loE);
                    }
                }
            }
            catch (SqlException ex)
            {
                var loE = new clsCompteutilisateur();
                loE.clsResultat = new clsResultat();
                loE.clsResultat.SL_RESULTAT = "FALSE";
                loE.clsResultat.SL_MESSAGE = ex.Message;
                voRetours.Add(loE);
            }
            catch (Exception ex)
            {
                var loE = new clsCompteutilisateur();
                loE.clsResultat = new clsResultat();
                loE.clsResultat.SL_RESULTAT = "FALSE";
                loE.clsResultat.SL_MESSAGE = ex.Message;
                voRetours.Add(loE);
            }
            finally
            {
                // The transaction is ended with the negation of the last stored OR_BOOLEEN.
                clsDonnee.pvgTerminerTransaction(!voRetour.OR_BOOLEEN);
            }
            return voRetours;
        }

        /// <summary>
        /// Login check that runs the business-layer pvgLogin per item and returns the matched
        /// account rows with the password field blanked. A successful call that returns no rows is
        /// reported as an invalid login rather than as an empty list.
        /// </summary>
        public List<clsCompteutilisateur> pvgLogin(List<clsObjetEnvoiListe> Objets)
        {
            var voRetour = new clsObjetRetour();
            var voEnvoi = new clsObjetEnvoi();
           
            //Récuperation des cles
            voEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            voEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = voEnvoi.OE_D;
            clsDonnee.vogUtilisateur = voEnvoi.OE_X;

            var voRetours = new List<clsCompteutilisateur>();
            var cultureInfo = new CultureInfo("fr-FR");

            //Affecter Culture
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            foreach (var loObj in Objets)
            {
                if (loObj.clsObjetEnvoi == null) { var clsCompteutilisateur = new clsCompteutilisateur(); clsCompteutilisateur.clsResultat = new clsResultat(); clsCompteutilisateur.clsResultat.SL_CODEMESSAGE = "GNE0001"; clsCompteutilisateur.clsResultat.SL_RESULTAT = "FALSE"; clsCompteutilisateur.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi"; voRetours.Add(clsCompteutilisateur); return voRetours; }

                if (String.IsNullOrEmpty(loObj.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsCompteutilisateur = new clsCompteutilisateur();
                    clsCompteutilisateur.clsResultat = new clsResultat();
                    clsCompteutilisateur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompteutilisateur.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompteutilisateur.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    voRetours.Add(clsCompteutilisateur);
                    return voRetours;
                }
            }

            try
            {
                // The login lookups of all items run inside this one transaction.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var loObj in Objets)
                {
                    voEnvoi = new clsObjetEnvoi();
                    var loClass = new clsCompteutilisateurWSBLL();
                    voEnvoi.OE_PARAM = loObj.OE_PARAM;
                    // Whatever the caller puts in OE_PARAM is all that pvgLogin receives from this
                    // item.
                    voRetour.SetValue(true, loClass.pvgLogin(clsDonnee, voEnvoi), "Operation successfully completed !!!");

                    if (voRetour.OR_BOOLEEN == true)
                    {
                        if (voRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow loDataRow in voRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var loE = new clsCompteutilisateur();
                                loE.clsResultat = new clsResultat();
                                loE.CU_CODECOMPTEUTULISATEUR = loDataRow["CU_CODECOMPTEUTULISATEUR"].ToString();
                                loE.AN_CODEANTENNE = loDataRow["AN_CODEANTENNE"].ToString();
                                loE.TU_CODETYPEUTILISATEUR = loDataRow["TU_CODETYPEUTILISATEUR"].ToString();
                                loE.CU_NUMEROUTILISATEUR = loDataRow["CU_NUMEROUTILISATEUR"].ToString();
                                loE.PO_CODEPROFIL = loDataRow["PO_CODEPROFIL"].ToString();
                                loE.CO_CODECOMPTE = loDataRow["CO_CODECOMPTE"].ToString();
                                loE.CU_CODECOMPTEUTULISATEURAGENT = loDataRow["CU_CODECOMPTEUTULISATEURAGENT"].ToString();
                                loE.CU_ADRESSEGEOGRAPHIQUEUTILISATEUR = loDataRow["CU_ADRESSEGEOGRAPHIQUEUTILISATEUR"].ToString();
                                loE.CU_NOMUTILISATEUR = loDataRow["CU_NOMUTILISATEUR"].ToString();
                                loE.CU_CONTACT = loDataRow["CU_CONTACT"].ToString();
                                loE.CU_EMAIL = loDataRow["CU_EMAIL"].ToString();
                                loE.CU_LOGIN = loDataRow["CU_LOGIN"].ToString();
                                // The password is never copied from the row: CU_MOTDEPASSE is an
                                // empty string in every entry this method returns.
                                loE.CU_MOTDEPASSE = "";
                                loE.CU_DATECREATION = ClasseDate.pvgFormaterDate(loDataRow["CU_DATECREATION"].ToString());
                                loE.CU_DATECLOTURE = ClasseDate.pvgFormaterDate(loDataRow["CU_DATECLOTURE"].ToString());
                                loE.CU_TOKEN = loDataRow["CU_TOKEN"].ToString();
                                loE.PI_CODEPIECE = loDataRow["PI_CODEPIECE"].ToString();
                                loE.CU_NUMEROPIECE = loDataRow["CU_NUMEROPIECE"].ToString();
                                loE.CU_DATEPIECE = ClasseDate.pvgFormaterDate(loDataRow["CU_DATEPIECE"].ToString());
                                loE.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loE.clsResultat.SL_RESULTAT = "TRUE";
                                loE.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                voRetours.Add(loE);
                            }
                        }
                        else
                        {
                            // A successful call with no rows is reported with the same GNE0280
                            // code as the list methods, but with the login message. Only
                            // SL_MESSAGE tells this case apart from "No items found".
                            var loE = new clsCompteutilisateur();
                            loE.clsResultat = new clsResultat();
                            loE.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loE.clsResultat.SL_RESULTAT = "FALSE";
                            loE.clsResultat.SL_MESSAGE = "Invalid login or password !!!";
                            voRetours.Add(loE);
                        }
                    }
                    else
                    {
                        // When OR_BOOLEEN is false, the message stays "No items found" rather than
                        // the login message.
                        var loE = new clsCompteutilisateur();
                        loE.clsResultat = new clsResultat();
                        loE.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loE.clsResultat.SL_RESULTAT = "FALSE";
                        loE.clsResultat.SL_MESSAGE = "No items found !!!";
                        voRetours.Add(loE);
                    }
                }
            }
            catch (SqlException ex)
            {
                var loE = new clsCompteutilisateur();
                loE.clsResultat = new clsResultat();
                loE.clsResultat.SL_RESULTAT = "FALSE";
                loE.clsResultat.SL_MESSAGE = ex.Message;
                voRetours.Add(loE);
            }
            catch (Exception ex)
            {
                var loE = new clsCompteutilisateur();
                loE.clsResultat = new clsResultat();
                loE.clsResultat.SL_RESULTAT = "FALSE";
                loE.clsResultat.SL_MESSAGE = ex.Message;
                voRetours.Add(loE);
            }
            finally
            {
                // The transaction is ended with the negation of the last stored OR_BOOLEEN,
                // whether the login matched or not.
                clsDonnee.pvgTerminerTransaction(!voRetour.OR_BOOLEEN);
            }
            // Several matching rows for one item all come back as separate SUCCESS entries.
            return voRetours;
        }

        #endregion COMPTEUTILISATEUR
    }
}
