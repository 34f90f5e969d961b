/*
 * Web service operations for actor types and for gallery entries: two write methods check a list
 * of incoming items, then pass each one to a WSBLL business class inside one transaction, and two
 * read methods run one WSBLL query per request and turn each DataSet row into a result object.
 * Every method first copies the OE_D and OE_X application settings onto the shared clsDonnee and
 * switches the current thread to the fr-FR culture. It then checks every input before
 * clsDonnee.pvgDemarrerTransaction is called, so a rejected item stops the whole batch with a
 * GNE0001 entry and no database call. Outcomes travel in each object's clsResultat, with
 * SL_RESULTAT set to "TRUE" or "FALSE", and caught exceptions become such entries too.
 * pvgTerminerTransaction runs in a finally block with the negation of OR_BOOLEEN from the
 * rsObjetRetour shared by all iterations.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Globalization;
using System.Threading;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;
using DrariRex.WSBLL;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using System.ComponentModel.DataAnnotations;
using clsObjetRetour = DrariRex.BOJ.clsObjetRetour;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;
using clsPartypeacteur = DrariRex.DTO.clsPartypeacteur;
using clsCleaprestationsgalerie = DrariRex.DTO.clsCleaprestationsgalerie;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        #region Gestion Type d'acteur
        /// <summary>
        /// Checks every item, then sends each one to clsPartypeacteurWSBLL.pvgMiseajour within a
        /// single transaction and returns one clsPartypeacteur whose clsResultat reports the
        /// outcome. The returned object carries only clsResultat; no actor type field is copied
        /// back into it. After a failed check it is the single GNE0001 entry. Otherwise it is the
        /// last entry added during processing, which is either the last SUCCESS entry or the error
        /// entry from a caught exception.
        /// </summary>
        public clsPartypeacteur pvgMajTypeActeur(List<clsPartypeacteur> Objets)
        {
            clsObjetRetour rsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi rsObjetEnvoi = new clsObjetEnvoi();
            // Both settings are read from the application configuration on each call and copied
            // onto clsDonnee, the data object handed to the BLL, before any item is checked.
            rsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            rsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            //Attribution clé cryptage+ utilisateur
            clsDonnee.vogCleCryptage = rsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = rsObjetEnvoi.OE_X;

            List<clsPartypeacteur> rslisteObjetRetourClasse = new List<clsPartypeacteur>();

            //Attribution format date cutual France
            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            // The culture is set on the current thread and not restored afterwards, so it also
            // applies to later work on this thread. Here it decides how DateTime.Parse reads
            // TA_DATESAISIE further down: under fr-FR, a value whose day, month and year are
            // separated by slashes is read day first.
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            // This first pass only checks the input and writes nothing, so one bad item anywhere
            // in the list rejects the whole batch, including the items before it.
            foreach (clsPartypeacteur objET in Objets)
            {
                // The null check must come before the TYPEOPERATION test, because that test
                // dereferences clsObjetEnvoi.
                if (objET.clsObjetEnvoi == null)
                {
                    clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    // The list is still empty when a check fails, so index 0 is the entry that was
                    // just added.
                    return rslisteObjetRetourClasse[0];
                }

                if (String.IsNullOrEmpty(objET.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    return rslisteObjetRetourClasse[0];
                }

                // TA_TYPEACTEUR is required when TYPEOPERATION is "1" or "2", while the four
                // checks after it apply to "0" and "1". So "0" needs every field except
                // TA_TYPEACTEUR, "1" needs all five, "2" needs only TA_TYPEACTEUR, and any other
                // non-empty code passes with no field checks.
                if (String.IsNullOrEmpty(objET.TA_TYPEACTEUR) && (objET.clsObjetEnvoi.TYPEOPERATION == "1" || objET.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! TA_TYPEACTEUR";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    return rslisteObjetRetourClasse[0];
                }

                if (String.IsNullOrEmpty(objET.NA_CODENATURE) && (objET.clsObjetEnvoi.TYPEOPERATION == "0" || objET.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! NA_CODENATURE";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    return rslisteObjetRetourClasse[0];
                }

                if (String.IsNullOrEmpty(objET.TA_LIBELLETYPEACTEUR) && (objET.clsObjetEnvoi.TYPEOPERATION == "0" || objET.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! TA_LIBELLETYPEACTEUR";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    return rslisteObjetRetourClasse[0];
                }

                // Because TA_DATESAISIE is mandatory for "0" and "1", the fallback to the first of
                // January 1900 used when mapping the item can only be reached for other operation
                // codes.
                if (String.IsNullOrEmpty(objET.TA_DATESAISIE) && (objET.clsObjetEnvoi.TYPEOPERATION == "0" || objET.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! TA_DATESAISIE";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    return rslisteObjetRetourClasse[0];
                }

                if (String.IsNullOrEmpty(objET.TA_ACTIF) && (objET.clsObjetEnvoi.TYPEOPERATION == "0" || objET.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! TA_ACTIF";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    return rslisteObjetRetourClasse[0];
                }
            }

            try
            {
                // The transaction is opened only after every item has passed, so the early returns
                // above never reach pvgTerminerTransaction in the finally block.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsPartypeacteur objET in Objets)
                {
                    // A new clsObjetEnvoi is created for each item, so the OE_D and OE_X values
                    // read at the start reach the BLL only through clsDonnee, not through this
                    // argument.
                    rsObjetEnvoi = new clsObjetEnvoi();
                    WSBLL.clsPartypeacteurWSBLL clsPartypeacteurWSBLL = new WSBLL.clsPartypeacteurWSBLL();
                    // The service DTO is copied field by field onto the BOJ business object that
                    // the WSBLL layer takes; the entry date is the one field that changes type.
                    BOJ.clsPartypeacteur rsObjet = new BOJ.clsPartypeacteur();
                    rsObjet.TA_TYPEACTEUR = objET.TA_TYPEACTEUR;
                    rsObjet.NA_CODENATURE = objET.NA_CODENATURE;
                    rsObjet.TA_LIBELLETYPEACTEUR = objET.TA_LIBELLETYPEACTEUR;
                    // The text is turned into a DateTime using the fr-FR culture set above. A
                    // value that does not parse throws FormatException, which the general catch
                    // below turns into a FALSE entry.
                    rsObjet.TA_DATESAISIE = !string.IsNullOrEmpty(objET.TA_DATESAISIE) ? DateTime.Parse(objET.TA_DATESAISIE) : new DateTime(1900, 1, 1);
                    rsObjet.TA_ACTIF = objET.TA_ACTIF;
                    // The operation code travels with the business object, so pvgMiseajour
                    // receives the same TYPEOPERATION that was checked before the transaction.
                    rsObjet.TYPEOPERATION = objET.clsObjetEnvoi.TYPEOPERATION;


                    // SetValue receives the BLL result, and OR_BOOLEEN is read straight after it
                    // to decide whether this item earns a SUCCESS entry. rsObjetRetour is shared
                    // by every iteration, so after the loop it holds the state left by the last
                    // item, and that is what the finally block uses.
                    rsObjetRetour.SetValue(true, clsPartypeacteurWSBLL.pvgMiseajour(this.clsDonnee, rsObjet, rsObjetEnvoi), "Operation successfully completed !!!");
                    // When OR_BOOLEEN is false and no exception occurred, no entry is added for
                    // this item and the loop moves on to the next one.
                    if (rsObjetRetour.OR_BOOLEEN)
                    {
                        clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                        rsObjetRetour2.clsResultat = new clsResultat();
                        rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        rsObjetRetour2.clsResultat.SL_RESULTAT = "TRUE";
                        rsObjetRetour2.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    }
                }
            }
            catch (SqlException ex)
            {
                // OR_BOOLEEN is forced to false so that the finally block passes true to
                // pvgTerminerTransaction. The entry holds the exception message and no
                // SL_CODEMESSAGE. Items processed before the exception keep their SUCCESS entries
                // in the list, but only the last entry is returned.
                rsObjetRetour.OR_BOOLEEN = false;
                clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                rsObjetRetour2.clsResultat = new clsResultat();
                rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                rsObjetRetour2.clsResultat.SL_MESSAGE = ex.Message;
                rslisteObjetRetourClasse.Add(rsObjetRetour2);

            }
            catch (Exception ex)
            {
                // SqlException derives from Exception, so it must stay in the first catch. Any
                // other failure, such as an unparsable date, lands here and is handled in the same
                // way.
                rsObjetRetour.OR_BOOLEEN = false;
                clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                rsObjetRetour2.clsResultat = new clsResultat();
                rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                rsObjetRetour2.clsResultat.SL_MESSAGE = ex.Message;
                rslisteObjetRetourClasse.Add(rsObjetRetour2);
            }
            finally
            {
                // Runs after success and after either catch. The argument is the negation of the
                // shared OR_BOOLEEN, so it is false when the last item succeeded and true after a
                // caught exception.
                this.clsDonnee.pvgTerminerTransaction(!rsObjetRetour.OR_BOOLEEN);
            }
            // Example: three items that all succeed give three SUCCESS entries, and the third is
            // returned. If the second item throws, the list holds one SUCCESS entry followed by
            // the error entry, and the error entry is returned.
            return rslisteObjetRetourClasse[rslisteObjetRetourClasse.Count - 1];
        }

        /// <summary>
        /// Runs one actor type query per request item through
        /// clsPartypeacteurWSBLL.pvgChargerDansDataSet and returns every result in one flat list.
        /// Each row of the first DataTable becomes a clsPartypeacteur with all five fields and a
        /// SUCCESS result, while a query with no rows adds one GNE0280 entry instead. Results from
        /// several requests are joined in request order, so the list alone does not show which
        /// request produced which entry.
        /// </summary>
        public List<clsPartypeacteur> pvgListeTypeActeur(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour rsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi rsObjetEnvoi = new clsObjetEnvoi();

            rsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            rsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            //Attribution clé cryptage+ utilisateur
            clsDonnee.vogCleCryptage = rsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = rsObjetEnvoi.OE_X;

            List<clsPartypeacteur> rslisteObjetRetourClasse = new List<clsPartypeacteur>();

            //Attribution format date cutual France
            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            // Only clsObjetEnvoi and a non-empty TYPEOPERATION are checked. The code value is not
            // used afterwards, since the query is driven by OE_PARAM alone.
            foreach (clsObjetEnvoiListe objET in Objets)
            {
                if (objET.clsObjetEnvoi == null)
                {
                    clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    // After a failed check the list holds just that one GNE0001 entry and no query
                    // runs.
                    return rslisteObjetRetourClasse;
                }

                if (String.IsNullOrEmpty(objET.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    return rslisteObjetRetourClasse;
                }
            }

            try
            {
                // A transaction is opened around the read queries too, so the same
                // pvgTerminerTransaction call closes it in the finally block.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe objET in Objets)
                {
                    rsObjetEnvoi = new clsObjetEnvoi();
                    WSBLL.clsPartypeacteurWSBLL clsPartypeacteurWSBLL = new WSBLL.clsPartypeacteurWSBLL();

                    // OE_PARAM is the only request field handed to the query; OE_D and OE_X are
                    // not set on this fresh clsObjetEnvoi.
                    rsObjetEnvoi.OE_PARAM = objET.OE_PARAM;
                    // The code reads OR_DATASET straight after this call, so it relies on SetValue
                    // having stored the DataSet returned by pvgChargerDansDataSet. A missing
                    // Tables[0] would throw, and the exception would be caught below.
                    rsObjetRetour.SetValue(true, clsPartypeacteurWSBLL.pvgChargerDansDataSet(this.clsDonnee, rsObjetEnvoi), "Operation successfully completed !!!");
                    if (rsObjetRetour.OR_BOOLEEN)
                    {
                        if (rsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            

                            // Only the first table of the DataSet is read; any further tables are
                            // ignored.
                            foreach (DataRow dr in rsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                                rsObjetRetour2.clsResultat = new clsResultat();
                                // ToString on a DBNull value gives an empty string, so a null
                                // column becomes an empty field rather than an exception. A column
                                // name absent from the table throws ArgumentException, which is
                                // caught below.
                                rsObjetRetour2.TA_TYPEACTEUR = dr["TA_TYPEACTEUR"].ToString();
                                rsObjetRetour2.NA_CODENATURE = dr["NA_CODENATURE"].ToString();
                                rsObjetRetour2.TA_LIBELLETYPEACTEUR = dr["TA_LIBELLETYPEACTEUR"].ToString();
                                rsObjetRetour2.TA_ACTIF = dr["TA_ACTIF"].ToString();
                                // The raw date text from the row goes through pvgFormaterDate
                                // before it is returned, so the caller gets that method's format
                                // rather than the default text of the stored value.
                                rsObjetRetour2.TA_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["TA_DATESAISIE"].ToString());
                                rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                rsObjetRetour2.clsResultat.SL_RESULTAT = "TRUE";
                                rsObjetRetour2.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                rslisteObjetRetourClasse.Add(rsObjetRetour2);
                            }
                        }
                        else
                        {
                            // The empty case is reported per request. For example, two requests
                            // where the first returns two rows and the second returns none give
                            // three entries: two SUCCESS entries, then one GNE0280.
                            clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                            rsObjetRetour2.clsResultat = new clsResultat();
                            rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                            rsObjetRetour2.clsResultat.SL_MESSAGE = "No items found !!!";
                            rslisteObjetRetourClasse.Add(rsObjetRetour2);
                        }
                    }
                    else
                    {
                        // When OR_BOOLEEN is false, the caller gets the same GNE0280 entry as for
                        // an empty table, so the two cases cannot be told apart from the result.
                        clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                        rsObjetRetour2.clsResultat = new clsResultat();
                        rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                        rsObjetRetour2.clsResultat.SL_MESSAGE = "No items found !!!";
                        rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    }

                }
            }
            catch (SqlException ex)
            {
                // The error entry is added after any rows already produced by earlier requests,
                // and the remaining requests are skipped. These catch blocks leave OR_BOOLEEN as
                // it was.
                clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                rsObjetRetour2.clsResultat = new clsResultat();
                rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                rsObjetRetour2.clsResultat.SL_MESSAGE = ex.Message;
                rslisteObjetRetourClasse.Add(rsObjetRetour2);

            }
            catch (Exception ex)
            {
                clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                rsObjetRetour2.clsResultat = new clsResultat();
                rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                rsObjetRetour2.clsResultat.SL_MESSAGE = ex.Message;
                rslisteObjetRetourClasse.Add(rsObjetRetour2);
            }
            finally
            {
                // The flag is the negation of OR_BOOLEEN as the last SetValue call left it, or as
                // the new clsObjetRetour held it if no call ran.
                this.clsDonnee.pvgTerminerTransaction(!rsObjetRetour.OR_BOOLEEN);
            }
            // The whole list is returned, so the caller must check each entry's SL_RESULTAT. An
            // empty Objets list gives an empty list.
            return rslisteObjetRetourClasse;
        }

        /// <summary>
        /// Follows the same flow as pvgListeTypeActeur, but the query is
        /// pvgChargerDansDataSetPourCombo. Besides its result, each returned entry carries only
        /// TA_TYPEACTEUR and TA_LIBELLETYPEACTEUR; the other fields keep whatever a new
        /// clsPartypeacteur holds.
        /// </summary>
        public List<clsPartypeacteur> pvgListeTypeActeurCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour rsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi rsObjetEnvoi = new clsObjetEnvoi();

            rsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            rsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            //Attribution clé cryptage+ utilisateur
            clsDonnee.vogCleCryptage = rsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = rsObjetEnvoi.OE_X;

            List<clsPartypeacteur> rslisteObjetRetourClasse = new List<clsPartypeacteur>();

            //Attribution format date cutual France
            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            foreach (clsObjetEnvoiListe objET in Objets)
            {
                if (objET.clsObjetEnvoi == null)
                {
                    clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    return rslisteObjetRetourClasse;
                }

                if (String.IsNullOrEmpty(objET.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    return rslisteObjetRetourClasse;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe objET in Objets)
                {
                    rsObjetEnvoi = new clsObjetEnvoi();
                    WSBLL.clsPartypeacteurWSBLL clsPartypeacteurWSBLL = new WSBLL.clsPartypeacteurWSBLL();

                    rsObjetEnvoi.OE_PARAM = objET.OE_PARAM;
                    // The code expects this query's first table to hold the TA_TYPEACTEUR and
                    // TA_LIBELLETYPEACTEUR columns; no other column is read.
                    rsObjetRetour.SetValue(true, clsPartypeacteurWSBLL.pvgChargerDansDataSetPourCombo(this.clsDonnee, rsObjetEnvoi), "Operation successfully completed !!!");
                    if (rsObjetRetour.OR_BOOLEEN)
                    {
                        if (rsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in rsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                                rsObjetRetour2.clsResultat = new clsResultat();
                                rsObjetRetour2.TA_TYPEACTEUR = dr["TA_TYPEACTEUR"].ToString();

                                rsObjetRetour2.TA_LIBELLETYPEACTEUR = dr["TA_LIBELLETYPEACTEUR"].ToString();
                                rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                rsObjetRetour2.clsResultat.SL_RESULTAT = "TRUE";
                                rsObjetRetour2.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                rslisteObjetRetourClasse.Add(rsObjetRetour2);
                            }
                        }
                        else
                        {
                            // A request with no rows adds one GNE0280 entry, as in
                            // pvgListeTypeActeur.
                            clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                            rsObjetRetour2.clsResultat = new clsResultat();
                            rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                            rsObjetRetour2.clsResultat.SL_MESSAGE = "No items found !!!";
                            rslisteObjetRetourClasse.Add(rsObjetRetour2);
                        }
                    }
                    else
                    {
                        clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                        rsObjetRetour2.clsResultat = new clsResultat();
                        rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                        rsObjetRetour2.clsResultat.SL_MESSAGE = "No items found !!!";
                        rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    }

                }
            }
            catch (SqlException ex)
            {
                // The exception message is added after any entries already built, the remaining
                // requests are skipped, and OR_BOOLEEN is left as it was.
                clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                rsObjetRetour2.clsResultat = new clsResultat();
                rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                rsObjetRetour2.clsResultat.SL_MESSAGE = ex.Message;
                rslisteObjetRetourClasse.Add(rsObjetRetour2);

            }
            catch (Exception ex)
            {
                clsPartypeacteur rsObjetRetour2 = new clsPartypeacteur();
                rsObjetRetour2.clsResultat = new clsResultat();
                rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                rsObjetRetour2.clsResultat.SL_MESSAGE = ex.Message;
                rslisteObjetRetourClasse.Add(rsObjetRetour2);
            }
            finally
            {
                // Closes the transaction opened after the input checks, passing the negation of
                // OR_BOOLEEN.
                this.clsDonnee.pvgTerminerTransaction(!rsObjetRetour.OR_BOOLEEN);
            }
            return rslisteObjetRetourClasse;
        }
        #endregion


        #region Gestion Galerie
        /// <summary>
        /// Applies the pvgMajTypeActeur pattern to gallery entries: it checks every item, calls
        /// clsCleaprestationsgalerieWSBLL.pvgMiseajour for each one inside one transaction, and
        /// returns a single result object. GA_CODEGALERIE is required for TYPEOPERATION "1" and
        /// "2"; PR_CODEPRESTATION, TI_CODETYPEIMAGE, GA_URLIMAGE and GA_URLIMAGEAPRES are required
        /// for "0" and "1".
        /// </summary>
        public clsCleaprestationsgalerie pvgMajGalerie(List<clsCleaprestationsgalerie> Objets)
        {
            clsObjetRetour rsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi rsObjetEnvoi = new clsObjetEnvoi();
            rsObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            rsObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            //Attribution clé cryptage+ utilisateur
            clsDonnee.vogCleCryptage = rsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = rsObjetEnvoi.OE_X;

            List<clsCleaprestationsgalerie> rslisteObjetRetourClasse = new List<clsCleaprestationsgalerie>();

            //Attribution format date cutual France
            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            // No value in this method is parsed, so the culture change has no visible effect
            // within the method itself; it stays in force on the thread afterwards.
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            // As in the actor type method, every item is checked before the transaction opens, and
            // the first failure returns a single GNE0001 entry.
            foreach (clsCleaprestationsgalerie objET in Objets)
            {
                if (objET.clsObjetEnvoi == null)
                {
                    clsCleaprestationsgalerie rsObjetRetour2 = new clsCleaprestationsgalerie();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    return rslisteObjetRetourClasse[0];
                }

                if (String.IsNullOrEmpty(objET.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaprestationsgalerie rsObjetRetour2 = new clsCleaprestationsgalerie();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    return rslisteObjetRetourClasse[0];
                }

                // Example: an item with TYPEOPERATION "2" and a GA_CODEGALERIE passes even with no
                // URLs. An item with "0" passes without GA_CODEGALERIE but needs the prestation
                // code, the image type and both image URLs.
                if (String.IsNullOrEmpty(objET.GA_CODEGALERIE) && (objET.clsObjetEnvoi.TYPEOPERATION == "1" || objET.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCleaprestationsgalerie rsObjetRetour2 = new clsCleaprestationsgalerie();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! GA_CODEGALERIE";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    return rslisteObjetRetourClasse[0];
                }

                if (String.IsNullOrEmpty(objET.PR_CODEPRESTATION) && (objET.clsObjetEnvoi.TYPEOPERATION == "0" || objET.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaprestationsgalerie rsObjetRetour2 = new clsCleaprestationsgalerie();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! PR_CODEPRESTATION";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    return rslisteObjetRetourClasse[0];
                }

                if (String.IsNullOrEmpty(objET.TI_CODETYPEIMAGE) && (objET.clsObjetEnvoi.TYPEOPERATION == "0" || objET.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaprestationsgalerie rsObjetRetour2 = new clsCleaprestationsgalerie();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! TI_CODETYPEIMAGE";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    return rslisteObjetRetourClasse[0];
                }

                if (String.IsNullOrEmpty(objET.GA_URLIMAGE) && (objET.clsObjetEnvoi.TYPEOPERATION == "0" || objET.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaprestationsgalerie rsObjetRetour2 = new clsCleaprestationsgalerie();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! GA_URLIMAGE";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    return rslisteObjetRetourClasse[0];
                }

                if (String.IsNullOrEmpty(objET.GA_URLIMAGEAPRES) && (objET.clsObjetEnvoi.TYPEOPERATION == "0" || objET.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaprestationsgalerie rsObjetRetour2 = new clsCleaprestationsgalerie();
                    rsObjetRetour2.clsResultat = new clsResultat();
                    rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    rsObjetRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! GA_URLIMAGEAPRES";
                    rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    return rslisteObjetRetourClasse[0];
                }
            }

            try
            {
                // Opened only after every gallery item has passed the checks.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsCleaprestationsgalerie objET in Objets)
                {
                    rsObjetEnvoi = new clsObjetEnvoi();
                    WSBLL.clsCleaprestationsgalerieWSBLL clsCleaprestationsgalerieWSBLL = new WSBLL.clsCleaprestationsgalerieWSBLL();
                    // Every field is copied as text with no conversion, together with the
                    // operation code that pvgMiseajour receives.
                    BOJ.clsCleaprestationsgalerie rsObjet = new BOJ.clsCleaprestationsgalerie();
                    rsObjet.GA_CODEGALERIE = objET.GA_CODEGALERIE;
                    rsObjet.PR_CODEPRESTATION = objET.PR_CODEPRESTATION;
                    rsObjet.TI_CODETYPEIMAGE = objET.TI_CODETYPEIMAGE;
                    rsObjet.GA_URLIMAGE = objET.GA_URLIMAGE;
                    rsObjet.GA_URLIMAGEAPRES = objET.GA_URLIMAGEAPRES;
                    rsObjet.TYPEOPERATION = objET.clsObjetEnvoi.TYPEOPERATION;


                    // Each item's BLL result goes into the shared rsObjetRetour, and a SUCCESS
                    // entry is added only when OR_BOOLEEN is true.
                    rsObjetRetour.SetValue(true, clsCleaprestationsgalerieWSBLL.pvgMiseajour(this.clsDonnee, rsObjet, rsObjetEnvoi), "Operation successfully completed !!!");
                    if (rsObjetRetour.OR_BOOLEEN)
                    {
                        clsCleaprestationsgalerie rsObjetRetour2 = new clsCleaprestationsgalerie();
                        rsObjetRetour2.clsResultat = new clsResultat();
                        rsObjetRetour2.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        rsObjetRetour2.clsResultat.SL_RESULTAT = "TRUE";
                        rsObjetRetour2.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        rslisteObjetRetourClasse.Add(rsObjetRetour2);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Forcing OR_BOOLEEN to false makes the finally block pass true. The entry holds
                // the exception message and no SL_CODEMESSAGE, and the later items are not
                // processed.
                rsObjetRetour.OR_BOOLEEN = false;
                clsCleaprestationsgalerie rsObjetRetour2 = new clsCleaprestationsgalerie();
                rsObjetRetour2.clsResultat = new clsResultat();
                rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                rsObjetRetour2.clsResultat.SL_MESSAGE = ex.Message;
                rslisteObjetRetourClasse.Add(rsObjetRetour2);

            }
            catch (Exception ex)
            {
                rsObjetRetour.OR_BOOLEEN = false;
                clsCleaprestationsgalerie rsObjetRetour2 = new clsCleaprestationsgalerie();
                rsObjetRetour2.clsResultat = new clsResultat();
                rsObjetRetour2.clsResultat.SL_RESULTAT = "FALSE";
                rsObjetRetour2.clsResultat.SL_MESSAGE = ex.Message;
                rslisteObjetRetourClasse.Add(rsObjetRetour2);
            }
            finally
            {
                // Closes the transaction on every path that reached the try block.
                this.clsDonnee.pvgTerminerTransaction(!rsObjetRetour.OR_BOOLEEN);
            }
            // The last added entry is returned: the last SUCCESS entry when no exception occurred,
            // or the error entry after a caught one.
            return rslisteObjetRetourClasse[rslisteObjetRetourClasse.Count - 1];
        }

        #endregion

    }
}
