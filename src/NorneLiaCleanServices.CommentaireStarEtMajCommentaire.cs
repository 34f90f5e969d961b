/*
 * Exposes four service operations over two related record sets: one keyed by ST_IDSTATR and one of
 * comments keyed by CM_IDCOMMENTAIRE that refer back to an ST_IDSTATR. Every operation follows the
 * same path: it loads the OE_D and OE_X application settings into the shared clsDonnee object and
 * switches the thread culture to fr-FR. It then checks every input item before any database work
 * and opens one transaction for the whole batch. Each item goes to a WSBLL object, and the
 * transaction is ended in a finally block with a flag derived from OR_BOOLEEN. Failures come back
 * as result objects whose clsResultat carries SL_RESULTAT "FALSE" and a message, not as thrown
 * exceptions.
 */
using System;
using System.Collections.Generic;
using DrariRex.BOJ;
using DrariRex.DTO;
using DrariRex.WSBLL;
using DrariRex.WSTOOLS;
using System.Threading;
using System.Globalization;
using System.Configuration;
using System.Data;
using clsCleaparstar = DrariRex.DTO.clsCleaparstar;
using clsCleaparstarcommentaire = DrariRex.DTO.clsCleaparstarcommentaire;
namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        /// <summary>
        /// Creates, updates or deletes ST_IDSTATR records in one batch, depending on each item's
        /// clsObjetEnvoi.TYPEOPERATION, and returns a single result object. On a validation failure
        /// that object is the first error found. Otherwise it is the last entry added during
        /// processing, which is the last success or the entry built by a catch block.
        /// </summary>
        public clsCleaparstar pvgMajCommentaireStar(List<clsCleaparstar> Objets)
        {
            clsObjetRetour vleObjetRetour = new clsObjetRetour();
            // This request object exists only to carry the two configuration values into
            // clsDonnee; the loop below replaces it with a fresh, empty clsObjetEnvoi for each
            // item.
            clsObjetEnvoi vleObjetEnvoi = new clsObjetEnvoi()
            {
                OE_D = ConfigurationManager.AppSettings["OE_D"],
                OE_X = ConfigurationManager.AppSettings["OE_X"],
            };

            // clsDonnee is shared by all four operations, so these two assignments must run before
            // pvgDemarrerTransaction and before any WSBLL call that receives clsDonnee.
            clsDonnee.vogCleCryptage = vleObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vleObjetEnvoi.OE_X;

            var vllResultat = new List<clsCleaparstar>();

            // Setting the culture before the loop means every culture-sensitive step in this call
            // uses fr-FR for formatting and parsing, including the int.Parse of ST_VALEUR further
            // down.
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Every item is validated before the transaction starts, so one bad item rejects the
            // whole batch and nothing is written. For example, with two items where only the
            // second has an empty TYPEOPERATION, the method returns GNE0001 for that field and
            // never reaches pvgDemarrerTransaction.
            foreach (var Objet in Objets)
            {
                // Checked first because every later test reads Objet.clsObjetEnvoi.TYPEOPERATION
                // and would throw a NullReferenceException on a null clsObjetEnvoi.
                if (Objet.clsObjetEnvoi == null)
                {
                    clsCleaparstar vleResultat = new clsCleaparstar();
                    vleResultat.clsResultat = new DTO.Common.clsResultat();
                    vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vleResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vllResultat.Add(vleResultat);
                    return vllResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaparstar vleResultat = new clsCleaparstar();
                    vleResultat.clsResultat = new DTO.Common.clsResultat();
                    vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vleResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vllResultat.Add(vleResultat);
                    return vllResultat[0];
                }
                // The required fields depend on the operation code. "1" and "2" need the
                // identifier, and "0" and "1" need the label and value. An item with TYPEOPERATION
                // "2" and ST_IDSTATR "5" but an empty label and value therefore passes. Any other
                // non-empty code, such as "3", passes with no field checks at all.
                if (string.IsNullOrEmpty(Objet.ST_IDSTATR) && (Objet.clsObjetEnvoi.TYPEOPERATION == "1" || Objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCleaparstar vleResultat = new clsCleaparstar();
                    vleResultat.clsResultat = new DTO.Common.clsResultat();
                    vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vleResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! ST_IDSTATR";
                    vllResultat.Add(vleResultat);
                    return vllResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.ST_LIBELLESTATR) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaparstar vleResultat = new clsCleaparstar();
                    vleResultat.clsResultat = new DTO.Common.clsResultat();
                    vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vleResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! ST_LIBELLESTATR";
                    vllResultat.Add(vleResultat);
                    return vllResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.ST_VALEUR) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaparstar vleResultat = new clsCleaparstar();
                    vleResultat.clsResultat = new DTO.Common.clsResultat();
                    vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vleResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! ST_VALEUR";
                    vllResultat.Add(vleResultat);
                    return vllResultat[0];
                }
            }
            try
            {
                // A single transaction covers every item, so the outcome of the whole batch is
                // settled once in the finally block, not item by item.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var Objet in Objets)
                {
                    // A new, empty clsObjetEnvoi is passed to pvgMiseajour for each item; it does
                    // not carry the OE_D and OE_X values read above.
                    vleObjetEnvoi = new clsObjetEnvoi();
                    clsCleaparstarWSBLL vleCleaparstarWSBLL = new clsCleaparstarWSBLL();
                    // Maps the incoming DTO, whose fields are all strings, onto the BOJ type that
                    // the WSBLL layer takes.
                    var vleCleaparstarParametres = new DrariRex.BOJ.clsCleaparstar()
                    {
                        ST_IDSTATR=Objet.ST_IDSTATR,
                        ST_LIBELLESTATR=Objet.ST_LIBELLESTATR,
                        ST_VALEUR = !string.IsNullOrEmpty(Objet.ST_VALEUR) ? int.Parse(Objet.ST_VALEUR) : 0,
                        TYPEOPERATION = Objet.clsObjetEnvoi.TYPEOPERATION,

                    };
                    // The WSBLL result is stored in vleObjetRetour through SetValue, and the
                    // OR_BOOLEEN it leaves behind decides both whether a success entry is added
                    // and what flag the finally block passes.
                    vleObjetRetour.SetValue(true, vleCleaparstarWSBLL.pvgMiseajour(clsDonnee, vleCleaparstarParametres, vleObjetEnvoi), "Operation successfully completed !!!");

                    // Only successes produce an entry here; an item whose call leaves OR_BOOLEEN
                    // false adds nothing to vllResultat.
                    if (vleObjetRetour.OR_BOOLEEN)
                    {
                        clsCleaparstar vleResultat = new clsCleaparstar();
                        vleResultat.clsResultat = new DTO.Common.clsResultat();
                        vleResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        vleResultat.clsResultat.SL_RESULTAT = "TRUE";
                        vleResultat.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        vllResultat.Add(vleResultat);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // OR_BOOLEEN is forced to false so that the finally block passes true to
                // pvgTerminerTransaction after any SQL error, even if earlier items succeeded. The
                // error entry has no SL_CODEMESSAGE, only SL_RESULTAT "FALSE" and the exception
                // message.
                vleObjetRetour.OR_BOOLEEN = false;
                clsCleaparstar vleResultat = new clsCleaparstar();
                vleResultat.clsResultat = new DTO.Common.clsResultat();
                vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                vleResultat.clsResultat.SL_MESSAGE = ex.Message;
                vllResultat.Add(vleResultat);
            }
            catch (Exception ex)
            {
                // Same handling as the SQL case for every other exception, including the
                // FormatException from int.Parse.
                vleObjetRetour.OR_BOOLEEN = false;
                clsCleaparstar vleResultat = new clsCleaparstar();
                vleResultat.clsResultat = new DTO.Common.clsResultat();
                vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                vleResultat.clsResultat.SL_MESSAGE = ex.Message;
                vllResultat.Add(vleResultat);
            }
            finally
            {
                // Runs on success and after any caught exception. It passes the negation of
                // OR_BOOLEEN, so the argument is false when the last call succeeded and true once
                // a catch block has run.
                clsDonnee.pvgTerminerTransaction(!vleObjetRetour.OR_BOOLEEN);
            }
            // Only the last entry is returned. After a catch block it is the error entry, because
            // the catch always adds its entry last.
            return vllResultat[vllResultat.Count - 1];
        }
        /// <summary>
        /// Reads ST_IDSTATR records and returns every row found, across all request items, as a
        /// flat list. Each record carries its own SUCCESS status; a "No items found" or exception
        /// entry is mixed in with the rows.
        /// </summary>
        public List<clsCleaparstar> pvgListeCommentaireStar(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vleObjetRetour = new clsObjetRetour();

            clsObjetEnvoi vleObjetEnvoi = new clsObjetEnvoi()
            {
                OE_D = ConfigurationManager.AppSettings["OE_D"],
                OE_X = ConfigurationManager.AppSettings["OE_X"],
            };

            clsDonnee.vogCleCryptage = vleObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vleObjetEnvoi.OE_X;

            var vllResultat = new List<clsCleaparstar>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Only clsObjetEnvoi and TYPEOPERATION are required here. A failure returns a
            // one-element list holding the error, and no query is run.
            foreach (var Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsCleaparstar vleResultat = new clsCleaparstar();
                    vleResultat.clsResultat = new DTO.Common.clsResultat();
                    vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vleResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vllResultat.Add(vleResultat);
                    return vllResultat;
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaparstar vleResultat = new clsCleaparstar();
                    vleResultat.clsResultat = new DTO.Common.clsResultat();
                    vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vleResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vllResultat.Add(vleResultat);
                    return vllResultat;
                }
            }
            try
            {
                // Reads also run inside a transaction opened once for the whole batch and closed
                // in the finally block.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var Objet in Objets)
                {
                    vleObjetEnvoi = new clsObjetEnvoi();
                    clsCleaparstarWSBLL vleCleaparstarWSBLL = new clsCleaparstarWSBLL();
                    // OE_PARAM is the only value copied from the request item; it is handed to the
                    // WSBLL query unchanged.
                    vleObjetEnvoi.OE_PARAM = Objet.OE_PARAM;
                    vleObjetRetour.SetValue(true, vleCleaparstarWSBLL.pvgChargerDansDataSet(clsDonnee, vleObjetEnvoi), "Operation successfully completed !!!");

                    if (vleObjetRetour.OR_BOOLEEN)
                    {


                        // Only the first table of the returned DataSet is read. With OR_BOOLEEN
                        // true, each row becomes one result entry, and an empty table gives a
                        // single GNE0280 entry instead.
                        if (vleObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow ligne in vleObjetRetour.OR_DATASET.Tables[0].Rows)
                            {

                                clsCleaparstar vleResultat = new clsCleaparstar();
                                vleResultat.clsResultat = new DTO.Common.clsResultat();
                                
                                // Columns are read by name and converted with ToString, so a
                                // DBNull column comes back as an empty string rather than null.
                                vleResultat.ST_IDSTATR = ligne["ST_IDSTATR"].ToString();
                                vleResultat.ST_LIBELLESTATR = ligne["ST_LIBELLESTATR"].ToString();
                                vleResultat.ST_VALEUR = ligne["ST_VALEUR"].ToString();

                                vleResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vleResultat.clsResultat.SL_RESULTAT = "TRUE";
                                vleResultat.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                vllResultat.Add(vleResultat);
                            }
                        }
                        else
                        {
                            // Results accumulate across request items. Two items where the first
                            // finds three rows and the second finds none give four entries: three
                            // SUCCESS and one GNE0280.
                            clsCleaparstar vleResultat = new clsCleaparstar();
                            vleResultat.clsResultat = new DTO.Common.clsResultat();
                            vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                            vleResultat.clsResultat.SL_MESSAGE = "No items found !!!";
                            vllResultat.Add(vleResultat);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN is reported with the same GNE0280 code and message as
                        // an empty table, so callers cannot tell the two apart from the result
                        // alone.
                        clsCleaparstar vleResultat = new clsCleaparstar();
                        vleResultat.clsResultat = new DTO.Common.clsResultat();
                        vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                        vleResultat.clsResultat.SL_MESSAGE = "No items found !!!";
                        vllResultat.Add(vleResultat);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // These catch blocks add an error entry but leave OR_BOOLEEN as the last SetValue
                // set it. The flag passed to pvgTerminerTransaction therefore reflects that call,
                // not the exception.
                clsCleaparstar vleResultat = new clsCleaparstar();
                vleResultat.clsResultat = new DTO.Common.clsResultat();
                vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                vleResultat.clsResultat.SL_MESSAGE = ex.Message;
                vllResultat.Add(vleResultat);
            }
            catch (Exception ex)
            {
                clsCleaparstar vleResultat = new clsCleaparstar();
                vleResultat.clsResultat = new DTO.Common.clsResultat();
                vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                vleResultat.clsResultat.SL_MESSAGE = ex.Message;
                vllResultat.Add(vleResultat);
            }
            finally
            {
                // Passes the negation of OR_BOOLEEN, so the argument is false when the last query
                // reported success.
                clsDonnee.pvgTerminerTransaction(!vleObjetRetour.OR_BOOLEEN);
            }
            // The whole list is returned, holding any rows gathered before an exception followed
            // by the error entry.
            return vllResultat;
        }
        /// <summary>
        /// Same flow as pvgListeCommentaireStar, but it queries through
        /// pvgChargerDansDataSetPourCombo and fills only the identifier and label of each entry.
        /// </summary>
        public List<clsCleaparstar> pvgListeCommentaireStarCombo(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vleObjetRetour = new clsObjetRetour();

            clsObjetEnvoi vleObjetEnvoi = new clsObjetEnvoi()
            {
                OE_D = ConfigurationManager.AppSettings["OE_D"],
                OE_X = ConfigurationManager.AppSettings["OE_X"],
            };

            clsDonnee.vogCleCryptage = vleObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vleObjetEnvoi.OE_X;

            var vllResultat = new List<clsCleaparstar>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            foreach (var Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsCleaparstar vleResultat = new clsCleaparstar();
                    vleResultat.clsResultat = new DTO.Common.clsResultat();
                    vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vleResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vllResultat.Add(vleResultat);
                    return vllResultat;
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaparstar vleResultat = new clsCleaparstar();
                    vleResultat.clsResultat = new DTO.Common.clsResultat();
                    vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vleResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vllResultat.Add(vleResultat);
                    return vllResultat;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var Objet in Objets)
                {
                    vleObjetEnvoi = new clsObjetEnvoi();
                    clsCleaparstarWSBLL vleCleaparstarWSBLL = new clsCleaparstarWSBLL();
                    vleObjetEnvoi.OE_PARAM = Objet.OE_PARAM;
                    // Any SUCCESS entry needs the first table of this DataSet to hold the
                    // ST_IDSTATR and ST_LIBELLESTATR columns read below.
                    vleObjetRetour.SetValue(true, vleCleaparstarWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, vleObjetEnvoi), "Operation successfully completed !!!");

                    if (vleObjetRetour.OR_BOOLEEN)
                    {


                        if (vleObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow ligne in vleObjetRetour.OR_DATASET.Tables[0].Rows)
                            {

                                clsCleaparstar vleResultat = new clsCleaparstar();
                                vleResultat.clsResultat = new DTO.Common.clsResultat();
                                // ST_VALEUR is not read here, so it stays at its default in the
                                // returned entries.
                                vleResultat.ST_IDSTATR = ligne["ST_IDSTATR"].ToString();
                                vleResultat.ST_LIBELLESTATR = ligne["ST_LIBELLESTATR"].ToString();
                                vleResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vleResultat.clsResultat.SL_RESULTAT = "TRUE";
                                vleResultat.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                vllResultat.Add(vleResultat);
                            }
                        }
                        else
                        {
                            clsCleaparstar vleResultat = new clsCleaparstar();
                            vleResultat.clsResultat = new DTO.Common.clsResultat();
                            vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                            vleResultat.clsResultat.SL_MESSAGE = "No items found !!!";
                            vllResultat.Add(vleResultat);
                        }
                    }
                    else
                    {
                        clsCleaparstar vleResultat = new clsCleaparstar();
                        vleResultat.clsResultat = new DTO.Common.clsResultat();
                        vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                        vleResultat.clsResultat.SL_MESSAGE = "No items found !!!";
                        vllResultat.Add(vleResultat);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                clsCleaparstar vleResultat = new clsCleaparstar();
                vleResultat.clsResultat = new DTO.Common.clsResultat();
                vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                vleResultat.clsResultat.SL_MESSAGE = ex.Message;
                vllResultat.Add(vleResultat);
            }
            catch (Exception ex)
            {
                clsCleaparstar vleResultat = new clsCleaparstar();
                vleResultat.clsResultat = new DTO.Common.clsResultat();
                vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                vleResultat.clsResultat.SL_MESSAGE = ex.Message;
                vllResultat.Add(vleResultat);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!vleObjetRetour.OR_BOOLEEN);
            }
            return vllResultat;
        }
        /// <summary>
        /// Creates, updates or deletes comment records in one batch according to each item's
        /// TYPEOPERATION. It validates and commits the same way as pvgMajCommentaireStar and
        /// returns either the first validation error or the last entry added.
        /// </summary>
        public DrariRex.DTO.clsCleaparstarcommentaire pvgMajCommentaire(List<clsCleaparstarcommentaire> Objets)
        {
            clsObjetRetour vleObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vleObjetEnvoi = new clsObjetEnvoi()
            {
                OE_D = ConfigurationManager.AppSettings["OE_D"],
                OE_X = ConfigurationManager.AppSettings["OE_X"],
            };

            clsDonnee.vogCleCryptage = vleObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vleObjetEnvoi.OE_X;

            var vllResultat = new List<clsCleaparstarcommentaire>();
          
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // The whole list is checked before the transaction opens, so a single invalid comment
            // rejects the batch. The first failing field of the first failing item decides the
            // message.
            foreach (var Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsCleaparstarcommentaire vleResultat = new clsCleaparstarcommentaire();
                    vleResultat.clsResultat = new DTO.Common.clsResultat();
                    vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vleResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vllResultat.Add(vleResultat);
                    return vllResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaparstarcommentaire vleResultat = new clsCleaparstarcommentaire();
                    vleResultat.clsResultat = new DTO.Common.clsResultat();
                    vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vleResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vllResultat.Add(vleResultat);
                    return vllResultat[0];
                }
                // Codes "1" and "2" need CM_IDCOMMENTAIRE. Codes "0" and "1" need the linked
                // ST_IDSTATR, the comment text, the user account code and the status. An item with
                // code "2" and only CM_IDCOMMENTAIRE set therefore passes.
                if (string.IsNullOrEmpty(Objet.CM_IDCOMMENTAIRE) && (Objet.clsObjetEnvoi.TYPEOPERATION == "1" || Objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCleaparstarcommentaire vleResultat = new clsCleaparstarcommentaire();
                    vleResultat.clsResultat = new DTO.Common.clsResultat();
                    vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vleResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! CM_IDCOMMENTAIRE";
                    vllResultat.Add(vleResultat);
                    return vllResultat[0];
                }
                // For code "0" the comment identifier is not required, only the ST_IDSTATR it
                // refers to.
                if (string.IsNullOrEmpty(Objet.ST_IDSTATR) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaparstarcommentaire vleResultat = new clsCleaparstarcommentaire();
                    vleResultat.clsResultat = new DTO.Common.clsResultat();
                    vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vleResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! ST_IDSTATR";
                    vllResultat.Add(vleResultat);
                    return vllResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.CM_COMMENTAIRE) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaparstarcommentaire vleResultat = new clsCleaparstarcommentaire();
                    vleResultat.clsResultat = new DTO.Common.clsResultat();
                    vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vleResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! CM_COMMENTAIRE";
                    vllResultat.Add(vleResultat);
                    return vllResultat[0];
                }
                // The field name CU_CODECOMPTEUTULISATEUR is spelled the same way in the message,
                // the DTO and the BOJ mapping below, so a rename must change all three together.
                if (string.IsNullOrEmpty(Objet.CU_CODECOMPTEUTULISATEUR) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaparstarcommentaire vleResultat = new clsCleaparstarcommentaire();
                    vleResultat.clsResultat = new DTO.Common.clsResultat();
                    vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vleResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! CU_CODECOMPTEUTULISATEUR";
                    vllResultat.Add(vleResultat);
                    return vllResultat[0];
                }
                if (string.IsNullOrEmpty(Objet.CM_STATUT)  && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaparstarcommentaire vleResultat = new clsCleaparstarcommentaire();
                    vleResultat.clsResultat = new DTO.Common.clsResultat();
                    vleResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vleResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! CM_STATUT";
                    vllResultat.Add(vleResultat);
                    return vllResultat[0];
                }
            }
            try
            {
                // One transaction spans every comment in the list, as in pvgMajCommentaireStar.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var Objet in Objets)
                {
                    vleObjetEnvoi = new clsObjetEnvoi();
                    clsCleaparstarcommentaireWSBLL vleCleaparstarcommentaireWSBLL = new clsCleaparstarcommentaireWSBLL();
                    // All fields are copied as strings with no parsing. Unlike ST_VALEUR in
                    // pvgMajCommentaireStar, no value here can raise a format error before the
                    // WSBLL call.
                    var vleCleaparstarcommentaireParametres = new DrariRex.BOJ.clsCleaparstarcommentaire()
                    {
                        CM_IDCOMMENTAIRE = Objet.CM_IDCOMMENTAIRE,
                        ST_IDSTATR = Objet.ST_IDSTATR,
                        CM_COMMENTAIRE = Objet.CM_COMMENTAIRE,
                        CU_CODECOMPTEUTULISATEUR = Objet.CU_CODECOMPTEUTULISATEUR,
                        CM_STATUT = Objet.CM_STATUT,
                        TYPEOPERATION = Objet.clsObjetEnvoi.TYPEOPERATION,

                    };
                    // The success flag left in vleObjetRetour by this call decides whether a
                    // success entry is added. Its last value after the loop is the one the finally
                    // block negates.
                    vleObjetRetour.SetValue(true, vleCleaparstarcommentaireWSBLL.pvgMiseajour(clsDonnee, vleCleaparstarcommentaireParametres, vleObjetEnvoi), "Operation successfully completed !!!");

                    if (vleObjetRetour.OR_BOOLEEN)
                    {
                        clsCleaparstarcommentaire vleResultat = new clsCleaparstarcommentaire();
                        vleResultat.clsResultat = new DTO.Common.clsResultat();
                        vleResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        vleResultat.clsResultat.SL_RESULTAT = "TRUE";
                        vleResultat.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        vllResultat.Add(vleResultat);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Forcing OR_BOOLEEN to false makes the finally block pass true after any SQL
                // error, which covers every item processed so far in the shared transaction.
                vleObjetRetour.OR_BOOLEEN = false;
                clsCleaparstarcommentaire vleResultat = new clsCleaparstarcommentaire();
                vleResultat.clsResultat = new DTO.Common.clsResultat();
                vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                vleResultat.clsResultat.SL_MESSAGE = ex.Message;
                vllResultat.Add(vleResultat);
            }
            catch (Exception ex)
            {
                vleObjetRetour.OR_BOOLEEN = false;
                clsCleaparstarcommentaire vleResultat = new clsCleaparstarcommentaire();
                vleResultat.clsResultat = new DTO.Common.clsResultat();
                vleResultat.clsResultat.SL_RESULTAT = "FALSE";
                vleResultat.clsResultat.SL_MESSAGE = ex.Message;
                vllResultat.Add(vleResultat);
            }
            finally
            {
                // Runs whether or not an exception was caught. The argument is true after either
                // catch block and otherwise follows the last pvgMiseajour result.
                clsDonnee.pvgTerminerTransaction(!vleObjetRetour.OR_BOOLEEN);
            }
            // Returns the last entry only. After an exception it is the error entry, since the
            // catch blocks add their entry last.
            return vllResultat[vllResultat.Count - 1];
        }
    }
}
