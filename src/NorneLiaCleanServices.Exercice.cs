/*
 * Provides three service operations over fiscal-year (exercice) records: one writes a batch
 * through clsExerciceWSBLL.pvgMiseajour, and two read rows through the BLL's dataset loaders and
 * map them into DTOs. Each operation follows the same order. It copies the OE_D and OE_X settings
 * onto the class's clsDonnee member, sets the thread culture to fr-FR and validates every input
 * element. It then opens one transaction on clsDonnee, processes each element, and closes the
 * transaction in finally with a flag derived from the last outcome held in a clsObjetRetour.
 * Failures caught by the validation checks or the try blocks come back as DTOs whose clsResultat
 * has SL_RESULTAT "FALSE", not as thrown exceptions.
 */
using DrariRex.BOJ;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using DrariRex.WSBLL;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using clsExercice = DrariRex.DTO.clsExercice;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        /// <summary>
        /// Mise a jour de l'exercice
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public clsExercice pvgMajExercice(List<clsExercice> Objets)
        {

            // rc holds the outcome of each BLL call in turn. Its OR_BOOLEEN after the loop, or
            // after a catch block sets it to false, decides the flag given to
            // pvgTerminerTransaction in finally.
            clsObjetRetour rc = new clsObjetRetour();
            // This send object only carries the two settings read below. Inside the loop it is
            // replaced by a fresh object for each element, which carries only OE_PARAM.
            clsObjetEnvoi pc = new clsObjetEnvoi();

            // Obtenir la cle criptage du web config
            pc.OE_D = ConfigurationManager.AppSettings["OE_D"];
            pc.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // These assignments come before pvgDemarrerTransaction, so clsDonnee already holds
            // both values when the transaction is started.
            clsDonnee.vogCleCryptage = pc.OE_D;
            clsDonnee.vogUtilisateur = pc.OE_X;

            // Collects one success DTO per element whose update reports true, plus at most one
            // error entry from a catch block. The method returns only a single entry from it.
            List<clsExercice> clsListe = new List<clsExercice>();

            // Under fr-FR, DateTime.Parse below reads date strings in day-month-year order. The
            // culture stays set on the thread after the method returns, because nothing restores
            // it.
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            //Verifier input
            foreach (var clsElement in Objets)
            {
                // Validation covers the whole batch before any transaction starts, so one bad
                // element rejects the batch and nothing is written. The first failing check
                // returns its GNE0001 DTO at once. A null element in Objets is not tested and
                // raises NullReferenceException here, before any try block.
                if (clsElement.clsObjetEnvoi == null)
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";

                    clsListe.Add(clsDTO);
                    // The list is still empty at this point, so index 0 is the DTO just added.
                    return clsListe[0];
                }

                if (string.IsNullOrEmpty(clsElement.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";

                    clsListe.Add(clsDTO);
                    return clsListe[0];
                }


                // TYPEOPERATION is compared as a string against "0", "1" and "2". Any other
                // non-empty value passes every field check below. AN_CODEANTENNE is required for
                // all three of these values.
                if (string.IsNullOrEmpty(clsElement.AN_CODEANTENNE) && (clsElement.clsObjetEnvoi.TYPEOPERATION == "0"
                     || clsElement.clsObjetEnvoi.TYPEOPERATION == "1" || clsElement.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! AN_CODEANTENNE";

                    clsListe.Add(clsDTO);
                    return clsListe[0];
                }

                // AG_CODEAGENT is required only for "0" and "1". For "2" it may be empty and is
                // copied to the BOJ object as it is.
                if (string.IsNullOrEmpty(clsElement.AG_CODEAGENT) && (clsElement.clsObjetEnvoi.TYPEOPERATION == "0"
                            || clsElement.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! AG_CODEAGENT";

                    clsListe.Add(clsDTO);
                    return clsListe[0];
                }

                // EX_EXERCICE, like AN_CODEANTENNE, is also required for "2". These two values
                // form OE_PARAM for the BLL call further down.
                if (string.IsNullOrEmpty(clsElement.EX_EXERCICE) && (clsElement.clsObjetEnvoi.TYPEOPERATION == "0"
                        || clsElement.clsObjetEnvoi.TYPEOPERATION == "1" || clsElement.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! EX_EXERCICE";

                    clsListe.Add(clsDTO);
                    return clsListe[0];
                }

                // From here on, every check applies only to "0" and "1". With "2", the date fields
                // may be empty, and each empty one becomes 1900-01-01 in the mapping below.
                if (string.IsNullOrEmpty(clsElement.JT_DATEJOURNEETRAVAIL) && (clsElement.clsObjetEnvoi.TYPEOPERATION == "0"
                        || clsElement.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! JT_DATEJOURNEETRAVAIL";

                    clsListe.Add(clsDTO);
                    return clsListe[0];
                }

                if (string.IsNullOrEmpty(clsElement.EX_DATEDEBUT) && (clsElement.clsObjetEnvoi.TYPEOPERATION == "0"
                        || clsElement.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! EX_DATEDEBUT";

                    clsListe.Add(clsDTO);
                    return clsListe[0];
                }

                if (string.IsNullOrEmpty(clsElement.EX_DATEFIN) && (clsElement.clsObjetEnvoi.TYPEOPERATION == "0"
                        || clsElement.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! EX_DATEFIN";

                    clsListe.Add(clsDTO);
                    return clsListe[0];
                }

                if (string.IsNullOrEmpty(clsElement.EX_DESCEXERCICE) && (clsElement.clsObjetEnvoi.TYPEOPERATION == "0"
                        || clsElement.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! EX_DESCEXERCICE";

                    clsListe.Add(clsDTO);
                    return clsListe[0];
                }

                // The two bilan dates are checked only for being present. Their text is first
                // parsed inside the try block, so a malformed value surfaces there as an exception
                // result, not as a GNE0001.
                if (string.IsNullOrEmpty(clsElement.EX_DATEDEBUTBILAN) && (clsElement.clsObjetEnvoi.TYPEOPERATION == "0"
                        || clsElement.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! EX_DATEDEBUTBILAN";

                    clsListe.Add(clsDTO);
                    return clsListe[0];
                }

                if (string.IsNullOrEmpty(clsElement.EX_DATEFINBILAN) && (clsElement.clsObjetEnvoi.TYPEOPERATION == "0"
                        || clsElement.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! EX_DATEFINBILAN";

                    clsListe.Add(clsDTO);
                    return clsListe[0];
                }

                // EX_ETATEXERCICE and EX_DOUBLEEXERCICE are strings checked only for presence.
                // Their content is copied unchanged to the BOJ object.
                if (string.IsNullOrEmpty(clsElement.EX_ETATEXERCICE) && (clsElement.clsObjetEnvoi.TYPEOPERATION == "0"
                        || clsElement.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! EX_ETATEXERCICE";

                    clsListe.Add(clsDTO);
                    return clsListe[0];
                }

                if (string.IsNullOrEmpty(clsElement.EX_DOUBLEEXERCICE) && (clsElement.clsObjetEnvoi.TYPEOPERATION == "0"
                        || clsElement.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! EX_DOUBLEEXERCICE";

                    clsListe.Add(clsDTO);
                    return clsListe[0];
                }

                // This is the last check. An element that passes it, or that has a TYPEOPERATION
                // outside "0" to "2", lets the loop move on to the next element.
                if (string.IsNullOrEmpty(clsElement.EX_DATESAISIE) && (clsElement.clsObjetEnvoi.TYPEOPERATION == "0"
                        || clsElement.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! EX_DATESAISIE";

                    clsListe.Add(clsDTO);
                    return clsListe[0];
                }
            }

            try
            {
                // Started once for the whole batch, so all elements share one transaction. The
                // finally block calls pvgTerminerTransaction once, whatever happens inside the
                // try.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var clsElement in Objets)
                {
                    // A fresh send object is made for each element. It gets only OE_PARAM, not the
                    // OE_D and OE_X values read at the top.
                    pc = new clsObjetEnvoi();

                    // constructeur de la classe BLL
                    clsExerciceWSBLL clsBLL = new clsExerciceWSBLL();
                    // The BOJ type is fully qualified because the alias at the top makes the bare
                    // name clsExercice mean the DTO.
                    DrariRex.BOJ.clsExercice clsBOJ = new DrariRex.BOJ.clsExercice();

                    clsBOJ.AN_CODEANTENNE = clsElement.AN_CODEANTENNE;
                    clsBOJ.AG_CODEAGENT = clsElement.AG_CODEAGENT;
                    clsBOJ.EX_EXERCICE = clsElement.EX_EXERCICE;
                    // Empty or null date strings become 1900-01-01. Non-empty ones go through
                    // DateTime.Parse under fr-FR, and a string it cannot read throws
                    // FormatException, which the general catch turns into a FALSE result that ends
                    // the batch.
                    clsBOJ.JT_DATEJOURNEETRAVAIL = !string.IsNullOrEmpty(clsElement.JT_DATEJOURNEETRAVAIL) ? DateTime.Parse(clsElement.JT_DATEJOURNEETRAVAIL) : new DateTime(1900, 1, 1);
                    clsBOJ.EX_DATEDEBUT = !string.IsNullOrEmpty(clsElement.EX_DATEDEBUT) ? DateTime.Parse(clsElement.EX_DATEDEBUT) : new DateTime(1900, 1, 1);
                    clsBOJ.EX_DATEFIN = !string.IsNullOrEmpty(clsElement.EX_DATEFIN) ? DateTime.Parse(clsElement.EX_DATEFIN) : new DateTime(1900, 1, 1);
                    clsBOJ.EX_DESCEXERCICE = clsElement.EX_DESCEXERCICE;
                    clsBOJ.EX_DATEDEBUTBILAN = !string.IsNullOrEmpty(clsElement.EX_DATEDEBUTBILAN) ? DateTime.Parse(clsElement.EX_DATEDEBUTBILAN) : new DateTime(1900, 1, 1);
                    clsBOJ.EX_DATEFINBILAN = !string.IsNullOrEmpty(clsElement.EX_DATEFINBILAN) ? DateTime.Parse(clsElement.EX_DATEFINBILAN) : new DateTime(1900, 1, 1);
                    clsBOJ.EX_ETATEXERCICE = clsElement.EX_ETATEXERCICE;
                    clsBOJ.EX_DOUBLEEXERCICE = clsElement.EX_DOUBLEEXERCICE;
                    clsBOJ.EX_DATESAISIE = !string.IsNullOrEmpty(clsElement.EX_DATESAISIE) ? DateTime.Parse(clsElement.EX_DATESAISIE) : new DateTime(1900, 1, 1);
                    // Copied from the envelope, which validation has already ensured is present
                    // with a non-empty TYPEOPERATION.
                    clsBOJ.TYPEOPERATION = clsElement.clsObjetEnvoi.TYPEOPERATION;

                    // OE_PARAM holds AN_CODEANTENNE, then EX_EXERCICE, in that order, for the BLL
                    // update call.
                    pc.OE_PARAM = new string[] { clsBOJ.AN_CODEANTENNE, clsBOJ.EX_EXERCICE };

                    // The BLL result is stored in rc through SetValue, and rc.OR_BOOLEEN is then
                    // read as this element's success flag.
                    rc.SetValue(true, clsBLL.pvgMiseajour(clsDonnee, clsBOJ, pc), "Operation successfully completed !!!");

                    // Only a true outcome adds a DTO. An element whose call reports false adds
                    // nothing, and the loop goes on with the next element.
                    if (rc.OR_BOOLEEN)
                    {
                        clsExercice clsDTO = new clsExercice();

                        clsDTO.clsResultat = new clsResultat();
                        clsDTO.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsDTO.clsResultat.SL_RESULTAT = "TRUE";
                        clsDTO.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                        clsListe.Add(clsDTO);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Setting OR_BOOLEEN to false here makes finally pass true to
                // pvgTerminerTransaction after an SQL exception, whatever the earlier elements
                // reported.
                rc.OR_BOOLEEN = false;
                clsExercice clsDTO = new clsExercice();
                clsDTO.clsResultat = new clsResultat();
                clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                // No SL_CODEMESSAGE is set on exception results. The exception's message text is
                // returned as it is.
                clsDTO.clsResultat.SL_MESSAGE = ex.Message;

                clsListe.Add(clsDTO);
            }

            catch (Exception ex)
            {
                // Any other exception, including FormatException from DateTime.Parse, ends the
                // loop in the same way and also forces the flag to false.
                rc.OR_BOOLEEN = false;
                clsExercice clsDTO = new clsExercice();
                clsDTO.clsResultat = new clsResultat();
                clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                clsDTO.clsResultat.SL_MESSAGE = ex.Message;

                clsListe.Add(clsDTO);
            }

            finally
            {
                // The flag passed is the negation of the last recorded outcome. After a caught
                // exception it is true; after a batch whose last call reported true it is false.
                clsDonnee.pvgTerminerTransaction(rc.OR_BOOLEEN != true);
            }

            // Returns only the last entry. After an exception that is the error DTO, even if
            // earlier elements succeeded; otherwise it is the success DTO of the last element that
            // reported true.
            return clsListe[clsListe.Count - 1];
        }

        /// <summary>
        /// Liste des exercice
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsExercice> pvgListeExercice(List<clsObjetEnvoiListe> Objets)
        {
            // rc is reused across elements, so after the loop it reflects the load made for the
            // last element processed.
            clsObjetRetour rc = new clsObjetRetour();
            clsObjetEnvoi pc = new clsObjetEnvoi();

            // Obtenir la cle criptage du web config
            pc.OE_D = ConfigurationManager.AppSettings["OE_D"];
            pc.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = pc.OE_D;
            clsDonnee.vogUtilisateur = pc.OE_X;

            // Results from every element are appended to this one list. A caller sending several
            // elements gets all their rows together, with a GNE0280 entry wherever an element
            // found nothing.
            List<clsExercice> clsListe = new List<clsExercice>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            //Verifier input
            foreach (var clsElement in Objets)
            {
                // Only the envelope and its TYPEOPERATION are checked. OE_PARAM goes to the BLL
                // without any check.
                if (clsElement.clsObjetEnvoi == null)
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";

                    clsListe.Add(clsDTO);
                    // The returned list then holds just this error DTO, and no load is attempted
                    // for any element.
                    return clsListe;
                }

                if (string.IsNullOrEmpty(clsElement.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";

                    clsListe.Add(clsDTO);
                    return clsListe;
                }
            }

            try
            {
                // One transaction is shared by every load and is closed once in finally.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var clsElement in Objets)
                {
                    pc = new clsObjetEnvoi();

                    // constructeur de la classe BLL
                    clsExerciceWSBLL clsBLL = new clsExerciceWSBLL();

                    // OE_PARAM is handed to pvgChargerDansDataSet exactly as the caller sent it;
                    // the BLL decides what its entries select.
                    pc.OE_PARAM = clsElement.OE_PARAM;

                    // The loaded dataset comes back inside rc, and only its first table is read
                    // below.
                    rc.SetValue(true, clsBLL.pvgChargerDansDataSet(
                            clsDonnee
                            , pc
                            ),
                            "Operation successfully completed !!!");

                    if (rc.OR_BOOLEEN)
                    {
                        // An empty first table and a false outcome both produce the same GNE0280
                        // "No items found" entry, so the result alone does not show which case
                        // occurred.
                        if (rc.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow Row in rc.OR_DATASET.Tables[0].Rows)
                            {
                                clsExercice clsDTO = new clsExercice();

                                clsDTO.clsResultat = new clsResultat();
                                // Row[...].ToString() turns a DBNull column into an empty string,
                                // so missing values reach the caller as "" rather than null.
                                clsDTO.AN_CODEANTENNE = Row["AN_CODEANTENNE"].ToString();
                                clsDTO.EX_EXERCICE = Row["EX_EXERCICE"].ToString();
                                // The five date columns pass through pvgFormaterDate as text
                                // before being returned. The other columns keep their plain
                                // ToString form.
                                clsDTO.JT_DATEJOURNEETRAVAIL = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(Row["JT_DATEJOURNEETRAVAIL"].ToString());
                                clsDTO.EX_DATEDEBUT = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(Row["EX_DATEDEBUT"].ToString());
                                clsDTO.EX_DATEFIN = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(Row["EX_DATEFIN"].ToString());
                                clsDTO.EX_DESCEXERCICE = Row["EX_DESCEXERCICE"].ToString();
                                clsDTO.EX_DATEDEBUTBILAN = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(Row["EX_DATEDEBUTBILAN"].ToString());
                                clsDTO.EX_DATEFINBILAN = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(Row["EX_DATEFINBILAN"].ToString());
                                clsDTO.EX_ETATEXERCICE = Row["EX_ETATEXERCICE"].ToString();
                                clsDTO.EX_DOUBLEEXERCICE = Row["EX_DOUBLEEXERCICE"].ToString();
                                clsDTO.EX_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(Row["EX_DATESAISIE"].ToString());
                                clsDTO.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsDTO.clsResultat.SL_RESULTAT = "TRUE";
                                clsDTO.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                clsListe.Add(clsDTO);
                            }
                        }
                        else
                        {
                            // This marker is added for the current element only; processing
                            // continues with the next element of Objets.
                            clsExercice clsDTO = new clsExercice();

                            clsDTO.clsResultat = new clsResultat();
                            clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                            clsDTO.clsResultat.SL_MESSAGE = "No items found !!!";

                            clsListe.Add(clsDTO);

                        }
                    }
                    else
                    {
                        clsExercice clsDTO = new clsExercice();

                        clsDTO.clsResultat = new clsResultat();
                        clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                        clsDTO.clsResultat.SL_MESSAGE = "No items found !!!";

                        clsListe.Add(clsDTO);
                    }
                }
            }
            catch (SqlException ex)
            {
                // A catch ends the loop, so elements after the failing one are not loaded. Entries
                // already added stay in the list ahead of the error entry. Here OR_BOOLEEN is not
                // changed, so the flag in finally follows the last SetValue.
                clsExercice clsDTO = new clsExercice();
                clsDTO.clsResultat = new clsResultat();
                clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                clsDTO.clsResultat.SL_MESSAGE = ex.Message;

                clsListe.Add(clsDTO);
            }

            catch (Exception ex)
            {
                clsExercice clsDTO = new clsExercice();
                clsDTO.clsResultat = new clsResultat();
                clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                clsDTO.clsResultat.SL_MESSAGE = ex.Message;

                clsListe.Add(clsDTO);
            }

            finally
            {
                clsDonnee.pvgTerminerTransaction(rc.OR_BOOLEEN != true);
            }
            // Returns the whole list. With an empty Objets it is empty, because neither loop adds
            // anything.
            return clsListe;
        }

        /// <summary>
        /// Liste des exercice combo
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsExercice> pvgListeExerciceCombo(List<clsObjetEnvoiListe> Objets)
        {
            // Follows the same sequence as pvgListeExercice, but loads through
            // pvgChargerDansDataSetPourCombo and maps only two columns per row.
            clsObjetRetour rc = new clsObjetRetour();
            clsObjetEnvoi pc = new clsObjetEnvoi();

            // Obtenir la cle criptage du web config
            pc.OE_D = ConfigurationManager.AppSettings["OE_D"];
            pc.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = pc.OE_D;
            clsDonnee.vogUtilisateur = pc.OE_X;

            List<clsExercice> clsListe = new List<clsExercice>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            //Verifier input
            foreach (var clsElement in Objets)
            {
                // As in the other list method, only the envelope and TYPEOPERATION are required,
                // and the first missing one returns a single GNE0001 entry.
                if (clsElement.clsObjetEnvoi == null)
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";

                    clsListe.Add(clsDTO);
                    return clsListe;
                }

                if (string.IsNullOrEmpty(clsElement.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsExercice clsDTO = new clsExercice();

                    clsDTO.clsResultat = new clsResultat();
                    clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                    clsDTO.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";

                    clsListe.Add(clsDTO);
                    return clsListe;
                }
            }

            try
            {
                // A single transaction covers all combo loads; finally closes it whatever the
                // outcome.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var clsElement in Objets)
                {
                    pc = new clsObjetEnvoi();

                    // constructeur de la classe BLL
                    clsExerciceWSBLL clsBLL = new clsExerciceWSBLL();

                    // The caller's OE_PARAM is passed through unchanged as the filter for the
                    // combo loader.
                    pc.OE_PARAM = clsElement.OE_PARAM;

                    rc.SetValue(true, clsBLL.pvgChargerDansDataSetPourCombo(
                            clsDonnee
                            , pc
                            ),
                            "Operation successfully completed !!!");

                    if (rc.OR_BOOLEEN)
                    {
                        // Zero rows and a false outcome lead to the same GNE0280 entry, as in
                        // pvgListeExercice.
                        if (rc.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow Row in rc.OR_DATASET.Tables[0].Rows)
                            {
                                clsExercice clsDTO = new clsExercice();
                                clsDTO.clsResultat = new clsResultat();
                                clsDTO.EX_EXERCICE = Row["EX_EXERCICE"].ToString();
                                // EX_DATEDEBUT is copied as the column's own ToString text, not
                                // through pvgFormaterDate. If the column holds a DateTime, its
                                // format therefore follows the fr-FR culture set above.
                                clsDTO.EX_DATEDEBUT = Row["EX_DATEDEBUT"].ToString();
                                clsDTO.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsDTO.clsResultat.SL_RESULTAT = "TRUE";
                                clsDTO.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                clsListe.Add(clsDTO);
                            }
                        }
                        else
                        {
                            clsExercice clsDTO = new clsExercice();

                            clsDTO.clsResultat = new clsResultat();
                            clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                            clsDTO.clsResultat.SL_MESSAGE = "No items found !!!";

                            clsListe.Add(clsDTO);

                        }
                    }
                    else
                    {
                        clsExercice clsDTO = new clsExercice();

                        clsDTO.clsResultat = new clsResultat();
                        clsDTO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                        clsDTO.clsResultat.SL_MESSAGE = "No items found !!!";

                        clsListe.Add(clsDTO);
                    }
                }
            }
            catch (SqlException ex)
            {
                // An exception stops the loop. The error entry is appended after any rows already
                // mapped, with no SL_CODEMESSAGE.
                clsExercice clsDTO = new clsExercice();
                clsDTO.clsResultat = new clsResultat();
                clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                clsDTO.clsResultat.SL_MESSAGE = ex.Message;

                clsListe.Add(clsDTO);
            }

            catch (Exception ex)
            {
                clsExercice clsDTO = new clsExercice();
                clsDTO.clsResultat = new clsResultat();
                clsDTO.clsResultat.SL_RESULTAT = "FALSE";
                clsDTO.clsResultat.SL_MESSAGE = ex.Message;

                clsListe.Add(clsDTO);
            }

            finally
            {
                // The flag is the negation of the last OR_BOOLEEN recorded by SetValue, since the
                // catch blocks here leave it untouched.
                clsDonnee.pvgTerminerTransaction(rc.OR_BOOLEEN != true);
            }
            return clsListe;
        }
    }
}
