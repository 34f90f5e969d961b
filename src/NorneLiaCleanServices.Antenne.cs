/*
 * Exposes three service operations on antenna records: one writes a batch and two read lists. Each
 * operation copies the OE_D and OE_X application settings onto the shared clsDonnee object,
 * switches the current thread to French culture, and checks every input item before touching the
 * database. Only then does it open a transaction with clsDonnee.pvgDemarrerTransaction. Work is
 * handed per item to a fresh clsAntenneWSBLL, whose outcome is read from a clsObjetRetour, and a
 * finally block closes the transaction with the negation of that object's OR_BOOLEEN flag.
 * Exceptions raised inside the transaction block come back as clsAntenne entries whose clsResultat
 * carries SL_RESULTAT "FALSE" and the exception message.
 */
using System;
using System.Collections.Generic;

using DrariRex.DTO;
using System.Configuration;
using DrariRex.WSTOOLS;
using DrariRex.WSBLL;
using DrariRex.BOJ;
using WEB.WSTOOLS.clsDate;

using DrariRex.DTO.Common;
using System.Data.SqlClient;
using clsAntenne = DrariRex.DTO.clsAntenne;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;
using clsObjetRetour = DrariRex.BOJ.clsObjetRetour;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        #region pvgMajAntenne
        /// <summary>
        /// Validates the whole batch first, so one bad item rejects all of them before any write.
        /// It then writes each item inside a single transaction and returns one clsAntenne
        /// describing the outcome instead of one per item.
        /// </summary>
        public clsAntenne pvgMajAntenne(List<clsAntenne> Objets)
        {
            clsObjetRetour laObjetRetour = new clsObjetRetour();
            clsObjetEnvoi lesParametres = new clsObjetEnvoi();
            // These settings are copied onto clsDonnee, which all three operations of this class
            // share. A key missing from the configuration gives null.
            lesParametres.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lesParametres.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = lesParametres.OE_D;
            clsDonnee.vogUtilisateur = lesParametres.OE_X;

            List<clsAntenne> resultat = new List<clsAntenne>();

            // The thread keeps this culture after the call, so DateTime.Parse below reads strings
            // in day-before-month form such as dd/MM/yyyy. Later string conversions on this thread
            // also use it.
            System.Globalization.CultureInfo uneCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = uneCulture;

            // The first failing check returns at once. Because resultat is still empty at that
            // point, resultat[0] is exactly the error just added. Items are checked in list order,
            // so the error reported concerns the earliest bad item.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsAntenne errorResult = new clsAntenne();
                    errorResult.clsResultat = new clsResultat();

                    errorResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    errorResult.clsResultat.SL_RESULTAT = "FALSE";
                    errorResult.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "clsObjetEnvoi";
                    resultat.Add(errorResult);
                    return resultat[0];
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsAntenne errorResult = new clsAntenne();
                    errorResult.clsResultat = new clsResultat();

                    errorResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    errorResult.clsResultat.SL_RESULTAT = "FALSE";
                    errorResult.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "TYPEOPERATION";
                    resultat.Add(errorResult);
                    return resultat[0];
                }

                // AN_CODEANTENNE is required only when TYPEOPERATION is "1" or "2"; for "0" it may
                // be empty. Example: an item with TYPEOPERATION "2" and only a code passes every
                // remaining check, because those checks apply only to "0" and "1".
                if (string.IsNullOrEmpty(item.AN_CODEANTENNE) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION=="2"))
                {
                    clsAntenne errorResult = new clsAntenne();
                    errorResult.clsResultat = new clsResultat();

                    errorResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    errorResult.clsResultat.SL_RESULTAT = "FALSE";
                    errorResult.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "AN_CODEANTENNE";
                    resultat.Add(errorResult);
                    return resultat[0];
                }

                // This check and the ones after it apply only to TYPEOPERATION "0" or "1" and run
                // in a fixed order. An item with TYPEOPERATION "0" missing both
                // ET_CODEETABLISSEMENT and AN_EMAIL reports only ET_CODEETABLISSEMENT.
                // AG_CODEAGENT is copied below but has no check.
                if (string.IsNullOrEmpty(item.ET_CODEETABLISSEMENT) &&(item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne errorResult = new clsAntenne();
                    errorResult.clsResultat = new clsResultat();

                    errorResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    errorResult.clsResultat.SL_RESULTAT = "FALSE";
                    errorResult.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "ET_CODEETABLISSEMENT";
                    resultat.Add(errorResult);
                    return resultat[0];
                }

                if (string.IsNullOrEmpty(item.AN_LIBELLEANTENNE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne errorResult = new clsAntenne();
                    errorResult.clsResultat = new clsResultat();

                    errorResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    errorResult.clsResultat.SL_RESULTAT = "FALSE";
                    errorResult.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "AN_LIBELLEANTENNE";
                    resultat.Add(errorResult);
                    return resultat[0];
                }

                if (string.IsNullOrEmpty(item.AN_CONTACT) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne errorResult = new clsAntenne();
                    errorResult.clsResultat = new clsResultat();

                    errorResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    errorResult.clsResultat.SL_RESULTAT = "FALSE";
                    errorResult.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "AN_CONTACT";
                    resultat.Add(errorResult);
                    return resultat[0];
                }

                if (string.IsNullOrEmpty(item.AN_EMAIL) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne errorResult = new clsAntenne();
                    errorResult.clsResultat = new clsResultat();

                    errorResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    errorResult.clsResultat.SL_RESULTAT = "FALSE";
                    errorResult.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "AN_EMAIL";
                    resultat.Add(errorResult);
                    return resultat[0];
                }

                if (string.IsNullOrEmpty(item.AN_MOTDEPASSEEMAIL) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne errorResult = new clsAntenne();
                    errorResult.clsResultat = new clsResultat();

                    errorResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    errorResult.clsResultat.SL_RESULTAT = "FALSE";
                    errorResult.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "AN_MOTDEPASSEEMAIL";
                    resultat.Add(errorResult);
                    return resultat[0];
                }

                if (string.IsNullOrEmpty(item.AN_ADRESSEGEOGRAPHIQUE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne errorResult = new clsAntenne();
                    errorResult.clsResultat = new clsResultat();

                    errorResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    errorResult.clsResultat.SL_RESULTAT = "FALSE";
                    errorResult.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "AN_ADRESSEGEOGRAPHIQUE";
                    resultat.Add(errorResult);
                    return resultat[0];
                }

                // The two date fields are checked only for presence. A string that DateTime.Parse
                // cannot read passes here and fails later inside the try block, where it becomes a
                // FALSE entry carrying the exception message.
                if (string.IsNullOrEmpty(item.AN_DATECREATION) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne errorResult = new clsAntenne();
                    errorResult.clsResultat = new clsResultat();

                    errorResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    errorResult.clsResultat.SL_RESULTAT = "FALSE";
                    errorResult.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "AN_DATECREATION";
                    resultat.Add(errorResult);
                    return resultat[0];
                }

                if (string.IsNullOrEmpty(item.AN_DATESAISIE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne errorResult = new clsAntenne();
                    errorResult.clsResultat = new clsResultat();

                    errorResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    errorResult.clsResultat.SL_RESULTAT = "FALSE";
                    errorResult.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "AN_DATESAISIE";
                    resultat.Add(errorResult);
                    return resultat[0];
                }

            }

            try
            {
                // The transaction opens only after the whole batch has passed validation, so
                // rejected input never starts one.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    // A fresh clsObjetEnvoi is passed to the business layer. The OE_D and OE_X
                    // values read earlier therefore reach it only through clsDonnee.
                    lesParametres = new clsObjetEnvoi();

                    clsAntenneWSBLL lAntenneWSBLL = new clsAntenneWSBLL();
                    DrariRex.BOJ.clsAntenne lAntenne = new DrariRex.BOJ.clsAntenne();

                    // Each service-side clsAntenne is copied field by field into the
                    // DrariRex.BOJ.clsAntenne that pvgMiseajour takes. The two dates are the only
                    // fields that change type.
                    lAntenne.AN_CODEANTENNE = item.AN_CODEANTENNE;
                    lAntenne.AG_CODEAGENT = item.AG_CODEAGENT;
                    lAntenne.ET_CODEETABLISSEMENT = item.ET_CODEETABLISSEMENT;
                    lAntenne.AN_LIBELLEANTENNE = item.AN_LIBELLEANTENNE;
                    lAntenne.AN_CONTACT = item.AN_CONTACT;
                    lAntenne.AN_EMAIL = item.AN_EMAIL;
                    lAntenne.AN_MOTDEPASSEEMAIL = item.AN_MOTDEPASSEEMAIL;
                    lAntenne.AN_ADRESSEGEOGRAPHIQUE = item.AN_ADRESSEGEOGRAPHIQUE;
                    // An empty date becomes the fixed default DateTime written on this line
                    // instead of failing. Validation allows this only for TYPEOPERATION values
                    // other than "0" and "1", such as "2".
                    lAntenne.AN_DATECREATION = !string.IsNullOrEmpty(item.AN_DATECREATION) ? DateTime.Parse(item.AN_DATECREATION) : new DateTime(1900, 1, 1);
                    lAntenne.AN_DATESAISIE = !string.IsNullOrEmpty(item.AN_DATESAISIE) ? DateTime.Parse(item.AN_DATESAISIE) : new DateTime(1900, 1, 1);

                    // TYPEOPERATION is copied onto the business object, so pvgMiseajour gets the
                    // operation code alongside the data.
                    lAntenne.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;
                    // The value returned by pvgMiseajour goes to SetValue, and the outcome is then
                    // read back from OR_BOOLEEN. The same laObjetRetour is reused for every item,
                    // so after the loop it holds the last item's state.
                    laObjetRetour.SetValue(true, lAntenneWSBLL.pvgMiseajour(clsDonnee, lAntenne, lesParametres), "Operation successfully completed !!!");


                    // Only a true outcome adds an entry. A false outcome adds nothing for that
                    // item, and the loop moves on to the next item.
                    if (laObjetRetour.OR_BOOLEEN)
                    {
                        clsAntenne item1 = new clsAntenne();
                        item1.clsResultat = new clsResultat();
                        item1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        item1.clsResultat.SL_RESULTAT = "TRUE";
                        item1.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        resultat.Add(item1);
                    }
                }
            }

            catch (SqlException ex)
            {
                // Setting OR_BOOLEEN to false makes the finally block pass true to
                // pvgTerminerTransaction. The loop stops at the exception, so later items are not
                // processed, and this entry has no SL_CODEMESSAGE.
                laObjetRetour.OR_BOOLEEN = false;
                clsAntenne errorResult = new clsAntenne();
                errorResult.clsResultat = new clsResultat();
                errorResult.clsResultat.SL_RESULTAT = "FALSE";
                errorResult.clsResultat.SL_MESSAGE = ex.Message;

                resultat.Add(errorResult);
            }
            catch (Exception ex)
            {
                // Handled the same way as a SqlException, for any other exception, including a
                // DateTime.Parse failure on a date string.
                laObjetRetour.OR_BOOLEEN = false;
                clsAntenne errorResult = new clsAntenne();
                errorResult.clsResultat = new clsResultat();
                errorResult.clsResultat.SL_RESULTAT = "FALSE";
                errorResult.clsResultat.SL_MESSAGE = ex.Message;

                resultat.Add(errorResult);
            }
            finally
            {
                // Runs on every path once the transaction has opened. The argument is true after a
                // caught exception; otherwise it is the negation of the last item's outcome.
                clsDonnee.pvgTerminerTransaction(!laObjetRetour.OR_BOOLEEN);
            }
            // Only the last entry is returned. With three valid items that all succeed, this is
            // the third SUCCESS entry. If the second item throws, it is the FALSE entry appended
            // after the first item's SUCCESS. At least one entry must exist for this index to be
            // valid.
            return resultat[resultat.Count - 1];
        }
        #endregion
		
        #region pvgListeAntenne
        /// <summary>
        /// Runs one list query per input item and joins the rows of every query into one returned
        /// list, all under a single transaction.
        /// </summary>
        public List<clsAntenne> pvgListeAntenne(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour laObjetRetour = new clsObjetRetour();
            clsObjetEnvoi lesParametres = new clsObjetEnvoi();
            lesParametres.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lesParametres.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = lesParametres.OE_D;
            clsDonnee.vogUtilisateur = lesParametres.OE_X;

            List<clsAntenne> resultat = new List<clsAntenne>();

            System.Globalization.CultureInfo uneCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = uneCulture;

            // Only the presence of clsObjetEnvoi and TYPEOPERATION is checked. On failure the
            // returned list holds just that error entry, and no transaction is opened.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsAntenne errorResult = new clsAntenne();
                    errorResult.clsResultat = new clsResultat();

                    errorResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    errorResult.clsResultat.SL_RESULTAT = "FALSE";
                    errorResult.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "clsObjetEnvoi";
                    resultat.Add(errorResult);
                    return resultat;
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsAntenne errorResult = new clsAntenne();
                    errorResult.clsResultat = new clsResultat();

                    errorResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    errorResult.clsResultat.SL_RESULTAT = "FALSE";
                    errorResult.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "TYPEOPERATION";
                    resultat.Add(errorResult);
                    return resultat;
                }

            }

            try
            {
                // The queries run inside a transaction, which the finally block always closes.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    lesParametres = new clsObjetEnvoi();
                    clsAntenneWSBLL lAntenneWSBLL = new clsAntenneWSBLL();

                    // Only OE_PARAM from each input item is passed to the query, carried in a
                    // fresh clsObjetEnvoi.
                    lesParametres.OE_PARAM = item.OE_PARAM;
                    // The outcome is read back from OR_BOOLEEN and the rows from OR_DATASET of the
                    // same reused laObjetRetour.
                    laObjetRetour.SetValue(true, lAntenneWSBLL.pvgChargerDansDataSet(clsDonnee, lesParametres), "Operation successfully completed !!!");

                    if (laObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is read.
                        if (laObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes one SUCCESS entry. ToString on a DBNull column
                            // yields an empty string, so null database values arrive as empty
                            // strings.
                            foreach (System.Data.DataRow laLigne in laObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsAntenne item1 = new clsAntenne();
                                item1.clsResultat = new clsResultat();

                                item1.AN_CODEANTENNE = laLigne["AN_CODEANTENNE"].ToString();
                                item1.AG_CODEAGENT = laLigne["AG_CODEAGENT"].ToString();
                                item1.ET_CODEETABLISSEMENT = laLigne["ET_CODEETABLISSEMENT"].ToString();
                                item1.AN_LIBELLEANTENNE = laLigne["AN_LIBELLEANTENNE"].ToString();
                                item1.AN_CONTACT = laLigne["AN_CONTACT"].ToString();
                                item1.AN_EMAIL = laLigne["AN_EMAIL"].ToString();
                                item1.AN_MOTDEPASSEEMAIL = laLigne["AN_MOTDEPASSEEMAIL"].ToString();
                                item1.AN_ADRESSEGEOGRAPHIQUE = laLigne["AN_ADRESSEGEOGRAPHIQUE"].ToString();
                                // The date columns are turned into strings under the French
                                // culture set above and then passed through
                                // ClasseDate.pvgFormaterDate.
                                item1.AN_DATECREATION = ClasseDate.pvgFormaterDate(laLigne["AN_DATECREATION"].ToString());
                                item1.AN_DATESAISIE = ClasseDate.pvgFormaterDate(laLigne["AN_DATESAISIE"].ToString());

                                item1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                item1.clsResultat.SL_RESULTAT = "TRUE";
                                item1.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                resultat.Add(item1);
                            }
                        }

                        else
                        {
                            // An empty result adds one GNE0280 entry for that item rather than
                            // nothing. Example: with two items, where the first finds three rows
                            // and the second none, the list holds four entries, three SUCCESS then
                            // one GNE0280. Callers must therefore check each SL_RESULTAT.
                            clsAntenne item2 = new clsAntenne();
                            item2.clsResultat = new clsResultat();

                            item2.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            item2.clsResultat.SL_RESULTAT = "FALSE";
                            item2.clsResultat.SL_MESSAGE = "No items found !!!";

                            resultat.Add(item2);
                        }
                    }

                    else
                    {
                        // A false outcome from SetValue also adds a GNE0280 entry, so callers
                        // cannot tell it apart from an empty result.
                        clsAntenne errorResult = new clsAntenne();
                        errorResult.clsResultat = new clsResultat();

                        errorResult.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        errorResult.clsResultat.SL_RESULTAT = "FALSE";
                        errorResult.clsResultat.SL_MESSAGE = "No items found !!!";

                        resultat.Add(errorResult);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Entries already added for earlier items are kept. The error is appended after
                // them, and the remaining items are skipped. Unlike pvgMajAntenne, OR_BOOLEEN is
                // left unchanged here, so the finally block passes the negation of whatever the
                // last SetValue left.
                clsAntenne errorResult = new clsAntenne();
                errorResult.clsResultat = new clsResultat();
                errorResult.clsResultat.SL_RESULTAT = "FALSE";
                errorResult.clsResultat.SL_MESSAGE = ex.Message;

                resultat.Add(errorResult);
            }
            catch (Exception ex)
            {
                // Handled the same way as a SqlException; the entry has no SL_CODEMESSAGE.
                clsAntenne errorResult = new clsAntenne();
                errorResult.clsResultat = new clsResultat();
                errorResult.clsResultat.SL_RESULTAT = "FALSE";
                errorResult.clsResultat.SL_MESSAGE = ex.Message;

                resultat.Add(errorResult);
            }
            finally
            {
                // The argument is the negation of the last outcome set through SetValue, because
                // the catch blocks above leave OR_BOOLEEN unchanged.
                clsDonnee.pvgTerminerTransaction(!laObjetRetour.OR_BOOLEEN);
            }
            // The whole list is returned, unlike pvgMajAntenne, which returns only its last entry.
            return resultat;
        }
        #endregion

        #region pvgListeAntenneCombo
        /// <summary>
        /// Follows the same flow as pvgListeAntenne but calls pvgChargerDansDataSetPourCombo. It
        /// copies only each row's code and label, so every other field of the returned entries
        /// stays unset.
        /// </summary>
        public List<clsAntenne> pvgListeAntenneCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour laObjetRetour = new clsObjetRetour();
            clsObjetEnvoi lesParametres = new clsObjetEnvoi();
            lesParametres.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lesParametres.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = lesParametres.OE_D;
            clsDonnee.vogUtilisateur = lesParametres.OE_X;

            List<clsAntenne> resultat = new List<clsAntenne>();

            System.Globalization.CultureInfo uneCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = uneCulture;

            // The same presence checks as pvgListeAntenne run here; on failure the list holds only
            // that error.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsAntenne errorResult = new clsAntenne();
                    errorResult.clsResultat = new clsResultat();

                    errorResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    errorResult.clsResultat.SL_RESULTAT = "FALSE";
                    errorResult.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "clsObjetEnvoi";
                    resultat.Add(errorResult);
                    return resultat;
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsAntenne errorResult = new clsAntenne();
                    errorResult.clsResultat = new clsResultat();

                    errorResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    errorResult.clsResultat.SL_RESULTAT = "FALSE";
                    errorResult.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "TYPEOPERATION";
                    resultat.Add(errorResult);
                    return resultat;
                }

            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    lesParametres = new clsObjetEnvoi();
                    clsAntenneWSBLL lAntenneWSBLL = new clsAntenneWSBLL();

                    lesParametres.OE_PARAM = item.OE_PARAM;
                    // Each item's OE_PARAM drives its own query, and the rows from every query are
                    // appended to one list in input order.
                    laObjetRetour.SetValue(true, lAntenneWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, lesParametres), "Operation successfully completed !!!");

                    if (laObjetRetour.OR_BOOLEEN)
                    {
                        if (laObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow laLigne in laObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsAntenne item1 = new clsAntenne();
                                item1.clsResultat = new clsResultat();

                                // Only AN_CODEANTENNE and AN_LIBELLEANTENNE are read, so the first
                                // table needs just these two columns.
                                item1.AN_CODEANTENNE = laLigne["AN_CODEANTENNE"].ToString();
                                item1.AN_LIBELLEANTENNE = laLigne["AN_LIBELLEANTENNE"].ToString();
                                item1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                item1.clsResultat.SL_RESULTAT = "TRUE";
                                item1.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                resultat.Add(item1);
                            }
                        }

                        else
                        {
                            // As in pvgListeAntenne, an item with no rows adds one GNE0280 entry,
                            // so mixed results can hold both SUCCESS and FALSE entries.
                            clsAntenne item2 = new clsAntenne();
                            item2.clsResultat = new clsResultat();

                            item2.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            item2.clsResultat.SL_RESULTAT = "FALSE";
                            item2.clsResultat.SL_MESSAGE = "No items found !!!";

                            resultat.Add(item2);
                        }
                    }

                    else
                    {
                        clsAntenne errorResult = new clsAntenne();
                        errorResult.clsResultat = new clsResultat();

                        errorResult.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        errorResult.clsResultat.SL_RESULTAT = "FALSE";
                        errorResult.clsResultat.SL_MESSAGE = "No items found !!!";

                        resultat.Add(errorResult);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Earlier entries are kept and the error is appended after them. OR_BOOLEEN is not
                // reset here either.
                clsAntenne errorResult = new clsAntenne();
                errorResult.clsResultat = new clsResultat();
                errorResult.clsResultat.SL_RESULTAT = "FALSE";
                errorResult.clsResultat.SL_MESSAGE = ex.Message;

                resultat.Add(errorResult);
            }
            catch (Exception ex)
            {
                clsAntenne errorResult = new clsAntenne();
                errorResult.clsResultat = new clsResultat();
                errorResult.clsResultat.SL_RESULTAT = "FALSE";
                errorResult.clsResultat.SL_MESSAGE = ex.Message;

                resultat.Add(errorResult);
            }
            finally
            {
                // Closes the transaction with the negation of the last outcome stored in
                // laObjetRetour.
                clsDonnee.pvgTerminerTransaction(!laObjetRetour.OR_BOOLEEN);
            }
            return resultat;
        }
        #endregion

    }
}
