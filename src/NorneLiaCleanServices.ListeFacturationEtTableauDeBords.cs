/*
 * Serves four list queries over a batch of request objects: invoice lists, an extended invoice
 * list with service and logistics dates, code/label pairs, and admin dashboard counters. Each
 * operation checks every request first, then opens one transaction on clsDonnee, asks
 * clsFacturationWSBLL for a DataSet per request and maps the rows of its first table into result
 * objects. Status travels inside each object through clsResultat rather than through exceptions,
 * so callers must inspect SL_RESULTAT on every entry. clsDonnee receives the configured key and
 * user before any database work. The thread culture is switched to fr-FR, which governs how dates
 * and numbers are turned into text and parsed back.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using DrariRex.WSTOOLS;
using DrariRex.WSBLL;
using DrariRex.BOJ;
using System.Configuration;
using System.Data.SqlClient;
using clsFacturation = DrariRex.DTO.clsFacturation;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        /// <summary>
        /// Returns invoice rows for every request in Objets, joined in request order. If any
        /// request is malformed, the result is a single GNE0001 entry and nothing else. Otherwise
        /// each valid request gives either its mapped rows or one GNE0280 entry. If anything
        /// throws, the result holds the rows gathered so far followed by one entry with the
        /// exception message, and later requests are skipped.
        /// </summary>
        public List<clsFacturation> pvgListeFacturation(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour OE_R = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();
            // Both settings are read on every call; a missing key yields null from AppSettings,
            // and that null is handed to clsDonnee as is.
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is declared outside this method, so these values outlive the call. They
            // are set before pvgDemarrerTransaction, and the request objects built later carry
            // only OE_PARAM, not these two values.
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            List<clsFacturation> clsFacturations = new List<clsFacturation>();

            // Changing CurrentCulture affects the whole calling thread and is left in place after
            // the method returns. It fixes the text form of DataRow values produced by ToString;
            // for example, a DateTime cell becomes "dd/MM/yyyy HH:mm:ss" text.
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            // Validation runs over the whole batch before any database access, so one bad request
            // rejects all of them and no transaction is opened.
            foreach (var ii in Objets)
            {
                // Only validation has run so far, so the list is still empty and the call returns
                // just this single GNE0001 entry.
                if (ii.clsObjetEnvoi == null)
                {
                    clsFacturation clsFacturationErreur = new clsFacturation();
                    clsFacturationErreur.clsResultat = new clsResultat();
                    clsFacturationErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsFacturationErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsFacturations.Add(clsFacturationErreur);
                    return clsFacturations;
                }

                // TYPEOPERATION must be non-null and non-empty, but this method only checks it;
                // the BLL later receives OE_PARAM alone.
                if (String.IsNullOrEmpty(ii.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsFacturation clsFacturationErreur = new clsFacturation();
                    clsFacturationErreur.clsResultat = new clsResultat();
                    clsFacturationErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsFacturationErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsFacturations.Add(clsFacturationErreur);
                    return clsFacturations;
                }
            }

            try
            {
                // Everything from here runs inside one transaction for the whole batch, and the
                // finally block ends it whether the loop completes or throws.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var i in Objets)
                {
                    // A fresh clsObjetEnvoi per request keeps one request's parameters out of the
                    // next; the OE_D and OE_X values set earlier are not copied into it.
                    OE = new clsObjetEnvoi();
                    clsFacturationWSBLL clsFacturationWSBLL = new clsFacturationWSBLL();

                    OE.OE_PARAM = i.OE_PARAM;
                    // The BLL call runs before SetValue. If it throws, OE_R still holds the
                    // previous request's values, or its initial ones on the first request, and
                    // control goes straight to the catch blocks.
                    OE_R.SetValue(true, clsFacturationWSBLL.pvgChargerDansDataSet(clsDonnee, OE), "Operation successfully completed !!!");
                    // The else branch reports the same GNE0280 code and message as an empty
                    // result, so a caller cannot tell the two cases apart from the returned entry.
                    if (OE_R.OR_BOOLEEN)
                    {
                        // Only the first table of the DataSet is read; a DataSet with no tables
                        // throws here, and the generic catch reports it.
                        if (OE_R.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes one DTO marked SUCCESS. Rows from several requests
                            // go into the same list, with nothing marking which request they came
                            // from.
                            foreach (DataRow dr in OE_R.OR_DATASET.Tables[0].Rows)
                            {
                                clsFacturation clsFacturation = new clsFacturation();
                                clsFacturation.clsResultat = new clsResultat();

                                // Every column name read below must exist in the table, or the
                                // DataRow indexer throws ArgumentException and the generic catch
                                // ends the batch. DBNull cells become empty strings through
                                // ToString.
                                clsFacturation.FA_CODEFACTURATION = dr["FA_CODEFACTURATION"].ToString();
                                clsFacturation.AN_CODEANTENNE = dr["AN_CODEANTENNE"].ToString();
                                clsFacturation.NF_CODENATUREFACTURATION = dr["NF_CODENATUREFACTURATION"].ToString();
                                clsFacturation.CU_CODECOMPTEUTULISATEURAGENT = dr["CU_CODECOMPTEUTULISATEURAGENT"].ToString();
                                clsFacturation.FA_LIBELLEFACTURATION = dr["FA_LIBELLEFACTURATION"].ToString();
                                clsFacturation.CU_CODECOMPTEUTULISATEURACTEUR = dr["CU_CODECOMPTEUTULISATEURACTEUR"].ToString();
                                clsFacturation.FA_REFERENCEFACTURE = dr["FA_REFERENCEFACTURE"].ToString();
                                // pvgFormaterDate receives the cell as text already shaped by the
                                // fr-FR culture set above, so its input format depends on that
                                // culture.
                                clsFacturation.FA_DATEFACTURATION = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["FA_DATEFACTURATION"].ToString());
                                clsFacturation.FA_DATEANNULATIONFACTURATION = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["FA_DATEANNULATIONFACTURATION"].ToString());
                                clsFacturation.FA_STATUT = dr["FA_STATUT"].ToString();
                                clsFacturation.CU_NUMEROUTILISATEUR = dr["CU_NUMEROUTILISATEUR"].ToString();
                                clsFacturation.CU_NOMUTILISATEUR = dr["CU_NOMUTILISATEUR"].ToString();
                                clsFacturation.CU_CONTACT = dr["CU_CONTACT"].ToString();
                                clsFacturation.CU_EMAIL = dr["CU_EMAIL"].ToString();
                                clsFacturation.NUMEROFACTURE = dr["NUMEROFACTURE"].ToString();

                                clsFacturation.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsFacturation.clsResultat.SL_RESULTAT = "TRUE";
                                clsFacturation.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                clsFacturations.Add(clsFacturation);
                            }
                        }
                        else
                        {
                            // An empty first table yields one failure entry for this request, and
                            // the loop then moves on to the next request.
                            clsFacturation clsFacturationErreur = new clsFacturation();
                            clsFacturationErreur.clsResultat = new clsResultat();
                            clsFacturationErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                            clsFacturationErreur.clsResultat.SL_MESSAGE = "No items found !!!";
                            clsFacturations.Add(clsFacturationErreur);
                        }

                    }
                    else
                    {
                        clsFacturation clsFacturationErreur = new clsFacturation();
                        clsFacturationErreur.clsResultat = new clsResultat();
                        clsFacturationErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsFacturationErreur.clsResultat.SL_MESSAGE = "No items found !!!";
                        clsFacturations.Add(clsFacturationErreur);
                    }
                }
            }
            catch (SqlException e)
            {
                // This entry sets no SL_CODEMESSAGE, unlike the validation and empty-result
                // entries, so callers see only SL_RESULTAT and the database message. The loop is
                // abandoned, but entries already added for earlier requests stay in the returned
                // list.
                clsFacturation clsFacturationErreur = new clsFacturation();
                clsFacturationErreur.clsResultat = new clsResultat();
                clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsFacturationErreur.clsResultat.SL_MESSAGE = e.Message;
                clsFacturations.Add(clsFacturationErreur);
            }
            catch (Exception e)
            {
                // Handles everything that is not a SqlException, such as a missing column or
                // table, or anything the mapping code throws. The entry has the same shape as for
                // database errors.
                clsFacturation clsFacturationErreur = new clsFacturation();
                clsFacturationErreur.clsResultat = new clsResultat();
                clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsFacturationErreur.clsResultat.SL_MESSAGE = e.Message;
                clsFacturations.Add(clsFacturationErreur);
            }
            finally
            {
                // The flag is the negation of OR_BOOLEEN as last written by SetValue. It reflects
                // the last request that reached SetValue, not whether an exception occurred.
                clsDonnee.pvgTerminerTransaction(!OE_R.OR_BOOLEEN);
            }

            // Reached after success or after either catch; the validation returns above never get
            // here.
            return clsFacturations;
        }

        /// <summary>
        /// Follows the same flow as pvgListeFacturation, but loads through
        /// pvgChargerDansDataSetList. Each row also carries service columns, validation and
        /// end-of-processing dates, two derived flags, and logistics dates and times. Any row with
        /// an unparseable date throws, so the rest of the batch is skipped.
        /// </summary>
        public List<clsFacturation> pvgListeFacturationList(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour OE_R = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            List<clsFacturation> clsFacturations = new List<clsFacturation>();

            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            // The same validation applies as above: the first malformed request returns a single
            // GNE0001 entry before any transaction starts.
            foreach (var ii in Objets)
            {
                if (ii.clsObjetEnvoi == null)
                {
                    clsFacturation clsFacturationErreur = new clsFacturation();
                    clsFacturationErreur.clsResultat = new clsResultat();
                    clsFacturationErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsFacturationErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsFacturations.Add(clsFacturationErreur);
                    return clsFacturations;
                }

                if (String.IsNullOrEmpty(ii.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsFacturation clsFacturationErreur = new clsFacturation();
                    clsFacturationErreur.clsResultat = new clsResultat();
                    clsFacturationErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsFacturationErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsFacturations.Add(clsFacturationErreur);
                    return clsFacturations;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var i in Objets)
                {
                    OE = new clsObjetEnvoi();
                    clsFacturationWSBLL clsFacturationWSBLL = new clsFacturationWSBLL();

                    OE.OE_PARAM = i.OE_PARAM;
                    // pvgChargerDansDataSetList must also return the PR_ columns,
                    // FA_DATEVALIDATION, FA_DATEFINTRAITEMENT and the FS_ columns read below, or
                    // the row mapping throws.
                    OE_R.SetValue(true, clsFacturationWSBLL.pvgChargerDansDataSetList(clsDonnee, OE), "Operation successfully completed !!!");
                    if (OE_R.OR_BOOLEEN)
                    {
                        if (OE_R.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in OE_R.OR_DATASET.Tables[0].Rows)
                            {
                                clsFacturation clsFacturation = new clsFacturation();
                                clsFacturation.clsResultat = new clsResultat();

                                clsFacturation.FA_CODEFACTURATION = dr["FA_CODEFACTURATION"].ToString();
                                clsFacturation.AN_CODEANTENNE = dr["AN_CODEANTENNE"].ToString();
                                clsFacturation.NF_CODENATUREFACTURATION = dr["NF_CODENATUREFACTURATION"].ToString();
                                clsFacturation.CU_CODECOMPTEUTULISATEURAGENT = dr["CU_CODECOMPTEUTULISATEURAGENT"].ToString();
                                clsFacturation.FA_LIBELLEFACTURATION = dr["FA_LIBELLEFACTURATION"].ToString();
                                clsFacturation.CU_CODECOMPTEUTULISATEURACTEUR = dr["CU_CODECOMPTEUTULISATEURACTEUR"].ToString();
                                clsFacturation.FA_REFERENCEFACTURE = dr["FA_REFERENCEFACTURE"].ToString();
                                clsFacturation.FA_DATEFACTURATION = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["FA_DATEFACTURATION"].ToString());
                                clsFacturation.FA_DATEANNULATIONFACTURATION = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["FA_DATEANNULATIONFACTURATION"].ToString());
                                clsFacturation.FA_STATUT = dr["FA_STATUT"].ToString();
                                clsFacturation.CU_NUMEROUTILISATEUR = dr["CU_NUMEROUTILISATEUR"].ToString();
                                clsFacturation.CU_NOMUTILISATEUR = dr["CU_NOMUTILISATEUR"].ToString();
                                clsFacturation.CU_CONTACT = dr["CU_CONTACT"].ToString();
                                clsFacturation.CU_EMAIL = dr["CU_EMAIL"].ToString();
                                clsFacturation.NUMEROFACTURE = dr["NUMEROFACTURE"].ToString();

                                clsFacturation.PR_CODEPRESTATION = dr["PR_CODEPRESTATION"].ToString();
                                clsFacturation.PR_LIBELLEPRESTATION = dr["PR_LIBELLEPRESTATION"].ToString();
                                clsFacturation.PR_STATUT = dr["PR_STATUT"].ToString();
                                // DateTime.Parse reads the cell text with the fr-FR culture, and
                                // ToShortDateString writes it back as dd/MM/yyyy, so a cell
                                // holding 1900-01-01 ends up as "01/01/1900". An empty or DBNull
                                // cell gives "", which DateTime.Parse rejects with
                                // FormatException, and the generic catch reports it.
                                clsFacturation.FA_DATEVALIDATION = DateTime.Parse(dr["FA_DATEVALIDATION"].ToString()).ToShortDateString();
                                clsFacturation.FA_DATEFINTRAITEMENT = DateTime.Parse(dr["FA_DATEFINTRAITEMENT"].ToString()).ToShortDateString();

                                // Any end-of-processing date other than the text "01/01/1900" sets
                                // PR_STATUTAVIS true and PR_STATUTANNULER false. The match is
                                // exact text, so it holds only while the culture above yields the
                                // dd/MM/yyyy form.
                                if (clsFacturation.FA_DATEFINTRAITEMENT != "01/01/1900")
                                {
                                    clsFacturation.PR_STATUTAVIS = true;
                                    clsFacturation.PR_STATUTANNULER = false;
                                }
                                else
                                {
                                    // With the marker end date, PR_STATUTANNULER becomes true only
                                    // when the cancellation date also reads "01/01/1900";
                                    // otherwise it is not assigned and keeps the value
                                    // clsFacturation starts with. That date comes from
                                    // pvgFormaterDate, so the match needs that method to produce
                                    // exactly this text. Example: both dates 01/01/1900 give
                                    // PR_STATUTAVIS false and PR_STATUTANNULER true.
                                    clsFacturation.PR_STATUTAVIS = false;
                                    if (clsFacturation.FA_DATEANNULATIONFACTURATION == "01/01/1900")
                                        clsFacturation.PR_STATUTANNULER = true;
                                }

                                /******SUIVI LOGISTIQUE******/

                                clsFacturation.FS_DATEDEBUT = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["FS_DATEDEBUT"].ToString());
                                // These dates go through pvgFormaterDate like the other invoice
                                // dates, while the hour columns are copied as raw text.
                                clsFacturation.FS_DATEFIN = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["FS_DATEFIN"].ToString());
                                clsFacturation.FS_HEUREDEBUT = dr["FS_HEUREDEBUT"].ToString();
                                clsFacturation.FS_HEUREFIN = dr["FS_HEUREFIN"].ToString();

                                clsFacturation.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsFacturation.clsResultat.SL_RESULTAT = "TRUE";
                                clsFacturation.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                clsFacturations.Add(clsFacturation);
                            }
                        }
                        else
                        {
                            clsFacturation clsFacturationErreur = new clsFacturation();
                            clsFacturationErreur.clsResultat = new clsResultat();
                            clsFacturationErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                            clsFacturationErreur.clsResultat.SL_MESSAGE = "No items found !!!";
                            clsFacturations.Add(clsFacturationErreur);
                        }

                    }
                    else
                    {
                        clsFacturation clsFacturationErreur = new clsFacturation();
                        clsFacturationErreur.clsResultat = new clsResultat();
                        clsFacturationErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsFacturationErreur.clsResultat.SL_MESSAGE = "No items found !!!";
                        clsFacturations.Add(clsFacturationErreur);
                    }
                }
            }
            catch (SqlException e)
            {
                clsFacturation clsFacturationErreur = new clsFacturation();
                clsFacturationErreur.clsResultat = new clsResultat();
                clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsFacturationErreur.clsResultat.SL_MESSAGE = e.Message;
                clsFacturations.Add(clsFacturationErreur);
            }
            catch (Exception e)
            {
                clsFacturation clsFacturationErreur = new clsFacturation();
                clsFacturationErreur.clsResultat = new clsResultat();
                clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsFacturationErreur.clsResultat.SL_MESSAGE = e.Message;
                clsFacturations.Add(clsFacturationErreur);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!OE_R.OR_BOOLEEN);
            }

            return clsFacturations;
        }

        /// <summary>
        /// The lightest variant: it loads through pvgChargerDansDataSetPourCombo and keeps only
        /// each row's code and label, so only those two columns must exist in the first table.
        /// Validation, the transaction and error entries follow the same rules as
        /// pvgListeFacturation.
        /// </summary>
        public List<clsFacturation> pvgListeFacturationCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour OE_R = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            List<clsFacturation> clsFacturations = new List<clsFacturation>();

            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            foreach (var ii in Objets)
            {
                if (ii.clsObjetEnvoi == null)
                {
                    clsFacturation clsFacturationErreur = new clsFacturation();
                    clsFacturationErreur.clsResultat = new clsResultat();
                    clsFacturationErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsFacturationErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsFacturations.Add(clsFacturationErreur);
                    return clsFacturations;
                }

                if (String.IsNullOrEmpty(ii.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsFacturation clsFacturationErreur = new clsFacturation();
                    clsFacturationErreur.clsResultat = new clsResultat();
                    clsFacturationErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsFacturationErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsFacturations.Add(clsFacturationErreur);
                    return clsFacturations;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var i in Objets)
                {
                    OE = new clsObjetEnvoi();
                    clsFacturationWSBLL clsFacturationWSBLL = new clsFacturationWSBLL();

                    OE.OE_PARAM = i.OE_PARAM;
                    // The loaded table must expose FA_CODEFACTURATION and FA_LIBELLEFACTURATION;
                    // any other columns it returns are ignored.
                    OE_R.SetValue(true, clsFacturationWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, OE), "Operation successfully completed !!!");
                    if (OE_R.OR_BOOLEEN)
                    {
                        if (OE_R.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in OE_R.OR_DATASET.Tables[0].Rows)
                            {
                                clsFacturation clsFacturation = new clsFacturation();
                                clsFacturation.clsResultat = new clsResultat();

                                // No date parsing or formatting is applied here; both values are
                                // copied through ToString.
                                clsFacturation.FA_CODEFACTURATION = dr["FA_CODEFACTURATION"].ToString();
                                clsFacturation.FA_LIBELLEFACTURATION = dr["FA_LIBELLEFACTURATION"].ToString();

                                clsFacturation.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsFacturation.clsResultat.SL_RESULTAT = "TRUE";
                                clsFacturation.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                clsFacturations.Add(clsFacturation);
                            }
                        }
                        else
                        {
                            // An empty result for one request puts a GNE0280 entry between the
                            // code/label pairs of other requests. Callers that want only pairs
                            // must skip entries whose SL_RESULTAT is "FALSE".
                            clsFacturation clsFacturationErreur = new clsFacturation();
                            clsFacturationErreur.clsResultat = new clsResultat();
                            clsFacturationErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                            clsFacturationErreur.clsResultat.SL_MESSAGE = "No items found !!!";
                            clsFacturations.Add(clsFacturationErreur);
                        }

                    }
                    else
                    {
                        clsFacturation clsFacturationErreur = new clsFacturation();
                        clsFacturationErreur.clsResultat = new clsResultat();
                        clsFacturationErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsFacturationErreur.clsResultat.SL_MESSAGE = "No items found !!!";
                        clsFacturations.Add(clsFacturationErreur);
                    }
                }
            }
            catch (SqlException e)
            {
                clsFacturation clsFacturationErreur = new clsFacturation();
                clsFacturationErreur.clsResultat = new clsResultat();
                clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsFacturationErreur.clsResultat.SL_MESSAGE = e.Message;
                clsFacturations.Add(clsFacturationErreur);
            }
            catch (Exception e)
            {
                clsFacturation clsFacturationErreur = new clsFacturation();
                clsFacturationErreur.clsResultat = new clsResultat();
                clsFacturationErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsFacturationErreur.clsResultat.SL_MESSAGE = e.Message;
                clsFacturations.Add(clsFacturationErreur);
            }
            finally
            {
                // Ends the single transaction opened for this batch, whichever path the try block
                // took.
                clsDonnee.pvgTerminerTransaction(!OE_R.OR_BOOLEEN);
            }

            return clsFacturations;
        }

        /// <summary>
        /// Builds one dashboard counter object per row from
        /// pvgChargerDansDataSetTableauDeBordAdmin, reached through the same clsFacturationWSBLL
        /// class as the invoice lists. Each counter is returned as text, and empty cells are turned
        /// into "0".
        /// </summary>
        public List<clsTableauDeBord> pvgTableauDeBords(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour OE_R = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            // The list type differs, but validation failures, empty results and exceptions are
            // reported with the same codes and messages as in the invoice methods.
            List<clsTableauDeBord> clsTableauDeBords = new List<clsTableauDeBord>();

            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            foreach (var ii in Objets)
            {
                if (ii.clsObjetEnvoi == null)
                {
                    clsTableauDeBord clsTableauDeBordErreur = new clsTableauDeBord();
                    clsTableauDeBordErreur.clsResultat = new clsResultat();
                    clsTableauDeBordErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTableauDeBordErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsTableauDeBordErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    clsTableauDeBords.Add(clsTableauDeBordErreur);
                    return clsTableauDeBords;
                }

                if (String.IsNullOrEmpty(ii.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsTableauDeBord clsTableauDeBordErreur = new clsTableauDeBord();
                    clsTableauDeBordErreur.clsResultat = new clsResultat();
                    clsTableauDeBordErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTableauDeBordErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsTableauDeBordErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    clsTableauDeBords.Add(clsTableauDeBordErreur);
                    return clsTableauDeBords;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var i in Objets)
                {
                    OE = new clsObjetEnvoi();
                    clsFacturationWSBLL clsFacturationWSBLL = new clsFacturationWSBLL();

                    OE.OE_PARAM = i.OE_PARAM;
                    // Every request in the batch is sent to the same admin dashboard loader; only
                    // its OE_PARAM differs.
                    OE_R.SetValue(true, clsFacturationWSBLL.pvgChargerDansDataSetTableauDeBordAdmin(clsDonnee, OE), "Operation successfully completed !!!");
                    if (OE_R.OR_BOOLEEN)
                    {
                        if (OE_R.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in OE_R.OR_DATASET.Tables[0].Rows)
                            {
                                clsTableauDeBord clsTableauDeBord = new clsTableauDeBord();
                                clsTableauDeBord.clsResultat = new clsResultat();
                                // A DBNull counter prints as "" and is replaced by "0". Only
                                // TOTALOPERATEUR is parsed as an int and printed again, so "007"
                                // becomes "7". Text such as "12,00" fails with FormatException,
                                // and the generic catch ends the batch.
                                if (dr["TOTALOPERATEUR"].ToString() != "")
                                    clsTableauDeBord.TOTALOPERATEUR = int.Parse(dr["TOTALOPERATEUR"].ToString()).ToString();
                                else
                                    clsTableauDeBord.TOTALOPERATEUR = "0";
                                // The other counters are copied as returned, without numeric
                                // parsing, so they keep the text form the fr-FR culture gives
                                // them. For example, a decimal cell holding 3.00 arrives as
                                // "3,00".
                                if (dr["TOTALCLIENT"].ToString() != "")
                                    clsTableauDeBord.TOTALCLIENT = dr["TOTALCLIENT"].ToString();
                                else
                                    clsTableauDeBord.TOTALCLIENT = "0";
                                if (dr["TOTALNOUVELLESCOMMANDES"].ToString() != "")
                                    clsTableauDeBord.TOTALNOUVELLESCOMMANDES = dr["TOTALNOUVELLESCOMMANDES"].ToString();
                                else
                                    clsTableauDeBord.TOTALNOUVELLESCOMMANDES = "0";
                                if (dr["TOTALCOMMANDESATRAITER"].ToString() != "")
                                    clsTableauDeBord.TOTALCOMMANDESATRAITER = dr["TOTALCOMMANDESATRAITER"].ToString();
                                else
                                    clsTableauDeBord.TOTALCOMMANDESATRAITER = "0";
                                if (dr["TOTALCOMMANDESTRAITEES"].ToString() != "")
                                    clsTableauDeBord.TOTALCOMMANDESTRAITEES = dr["TOTALCOMMANDESTRAITEES"].ToString();
                                else
                                    clsTableauDeBord.TOTALCOMMANDESTRAITEES = "0";
                                if (dr["TOTALCOMMANDESANNULEES"].ToString() != "")
                                    clsTableauDeBord.TOTALCOMMANDESANNULEES = dr["TOTALCOMMANDESANNULEES"].ToString();
                                else
                                    clsTableauDeBord.TOTALCOMMANDESANNULEES = "0";

                                // Success status is set per row, after all six counters have been
                                // filled.
                                clsTableauDeBord.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsTableauDeBord.clsResultat.SL_RESULTAT = "TRUE";
                                clsTableauDeBord.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                clsTableauDeBords.Add(clsTableauDeBord);
                            }
                        }
                        else
                        {
                            clsTableauDeBord clsTableauDeBordErreur = new clsTableauDeBord();
                            clsTableauDeBordErreur.clsResultat = new clsResultat();
                            clsTableauDeBordErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsTableauDeBordErreur.clsResultat.SL_RESULTAT = "FALSE";
                            clsTableauDeBordErreur.clsResultat.SL_MESSAGE = "No items found !!!";
                            clsTableauDeBords.Add(clsTableauDeBordErreur);
                        }

                    }
                    else
                    {
                        clsTableauDeBord clsTableauDeBordErreur = new clsTableauDeBord();
                        clsTableauDeBordErreur.clsResultat = new clsResultat();
                        clsTableauDeBordErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsTableauDeBordErreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsTableauDeBordErreur.clsResultat.SL_MESSAGE = "No items found !!!";
                        clsTableauDeBords.Add(clsTableauDeBordErreur);
                    }
                }
            }
            catch (SqlException e)
            {
                // An entry created here assigns none of the TOTAL fields, so they keep the values
                // clsTableauDeBord starts with.
                clsTableauDeBord clsTableauDeBordErreur = new clsTableauDeBord();
                clsTableauDeBordErreur.clsResultat = new clsResultat();
                clsTableauDeBordErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsTableauDeBordErreur.clsResultat.SL_MESSAGE = e.Message;
                clsTableauDeBords.Add(clsTableauDeBordErreur);
            }
            catch (Exception e)
            {
                clsTableauDeBord clsTableauDeBordErreur = new clsTableauDeBord();
                clsTableauDeBordErreur.clsResultat = new clsResultat();
                clsTableauDeBordErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsTableauDeBordErreur.clsResultat.SL_MESSAGE = e.Message;
                clsTableauDeBords.Add(clsTableauDeBordErreur);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!OE_R.OR_BOOLEEN);
            }

            // When several requests are sent, the list can mix counter rows and failure entries,
            // kept in request order.
            return clsTableauDeBords;
        }
    }
}
