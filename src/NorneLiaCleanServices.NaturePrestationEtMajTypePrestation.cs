/*
 * Service operations that save and read two reference lists, service natures and service types, by
 * turning incoming DTO lists into business objects and calling the WSBLL classes on the shared
 * clsDonnee. Every operation first copies the OE_D and OE_X application settings onto clsDonnee
 * and sets the current thread to the fr-FR culture. It then checks the whole input list, and any
 * failure returns at once with code GNE0001 before a transaction is begun. Once the try block is
 * entered, the finally block calls pvgTerminerTransaction with the negation of
 * clsRetour.OR_BOOLEEN, so the last recorded outcome decides its argument. The two update methods
 * return a single result entry, the last one added, while the two list methods return every row
 * and error entry they collected.
 */
using DrariRex.DTO;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.ServiceModel;
using System.ServiceModel.Channels;
using DrariRex.WSBLL;
using DrariRex.WSTOOLS;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        /// <summary>
        /// Checks a list of nature-of-service records, then saves each through
        /// clsCleaparnatureprestationsWSBLL.pvgMiseajour inside one transaction. The result is a
        /// single clsCleaparnatureprestations that carries only a clsResultat. Each item's
        /// TYPEOPERATION string decides which fields are mandatory and is passed on to the business
        /// layer unchanged. The caller must send at least one item: with an empty list nothing is
        /// added to retour, and the final retour[retour.Count - 1] then throws
        /// ArgumentOutOfRangeException, which is outside the try.
        /// </summary>
        public clsCleaparnatureprestations pvgMajNaturePrestation(List<DTO.clsCleaparnatureprestations> Objets)
        {
            // This one clsRetour is reused for every item in the loop, so after the loop its
            // OR_BOOLEEN holds only the last outcome.
            BOJ.clsObjetRetour clsRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi clsEnvoi = new BOJ.clsObjetEnvoi();

            // The settings are stored on clsDonnee, which is instance state handed to every WSBLL
            // call below. The clsEnvoi built here is replaced by a fresh object inside the loop,
            // so the per-item call gets these values through clsDonnee and not through clsEnvoi.
            clsEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;

            List<clsCleaparnatureprestations> retour = new List<clsCleaparnatureprestations>();

            // fr-FR on the current thread changes culture-sensitive formatting and parsing for the
            // rest of the call; for example, the decimal separator becomes a comma. The previous
            // culture is not restored afterwards.
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            #region Vérifier si les données sont saisies

            // The check runs over the whole list before any database work, so a single bad item
            // rejects the batch and none of the valid items before it are saved.
            foreach (clsCleaparnatureprestations Param in Objets)
            {
                // A null clsObjetEnvoi is caught first because every later rule reads
                // TYPEOPERATION from it. This loop sits outside the try, so a
                // NullReferenceException here would reach the caller.
                if (Param.clsObjetEnvoi == null)
                {
                    clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                    retourErreur.clsResultat = new DTO.Common.clsResultat();
                    retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    retourErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    retour.Add(retourErreur);
                    // retour holds only this entry, so retour[0] is the error. Because the method
                    // returns before the try, pvgDemarrerTransaction and the finally block never
                    // run.
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Param.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                    retourErreur.clsResultat = new DTO.Common.clsResultat();
                    retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    retourErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    retour.Add(retourErreur);
                    return retour[0];
                }
                // Mandatory fields depend on TYPEOPERATION: the code is required for "1" and "2",
                // and the label and NP_ACTIF for "0" and "1". For example, an item with "2" and
                // only NP_CODENATUREPRESTATION set passes, while "0" needs a label and NP_ACTIF
                // but no code. Any other non-empty TYPEOPERATION value passes every check here.
                if (string.IsNullOrEmpty(Param.NP_CODENATUREPRESTATION) && (Param.clsObjetEnvoi.TYPEOPERATION == "1" || Param.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                    retourErreur.clsResultat = new DTO.Common.clsResultat();
                    retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    retourErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! NP_CODENATUREPRESTATION";
                    retour.Add(retourErreur);
                    return retour[0];
                }
                // The checks run in order, so an item with "1" that lacks both the label and
                // NP_ACTIF reports only the label.
                if (string.IsNullOrEmpty(Param.NP_LIBELLENATUREPRESTATION) && (Param.clsObjetEnvoi.TYPEOPERATION == "0" || Param.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                    retourErreur.clsResultat = new DTO.Common.clsResultat();
                    retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    retourErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! NP_LIBELLENATUREPRESTATION";
                    retour.Add(retourErreur);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Param.NP_ACTIF) && (Param.clsObjetEnvoi.TYPEOPERATION == "0" || Param.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                    retourErreur.clsResultat = new DTO.Common.clsResultat();
                    retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    retourErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! NP_ACTIF";
                    retour.Add(retourErreur);
                    return retour[0];
                }
            }
            #endregion
            try
            {
                // One transaction covers the whole batch. Every item's pvgMiseajour runs inside
                // it, and the single pvgTerminerTransaction in finally closes it for all of them.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsCleaparnatureprestations prestation in Objets)
                {
                    // A new clsObjetEnvoi is made for each item, so fields set on it for one
                    // pvgMiseajour call do not carry over to the next. It does not hold the OE_D
                    // or OE_X values read earlier.
                    clsEnvoi = new BOJ.clsObjetEnvoi();

                    WSBLL.clsCleaparnatureprestationsWSBLL clsWSBLLCleaparnatureprestations = new WSBLL.clsCleaparnatureprestationsWSBLL();
                    BOJ.clsCleaparnatureprestations clsBojCleaparnatureprestations = new BOJ.clsCleaparnatureprestations();

                    clsBojCleaparnatureprestations.NP_CODENATUREPRESTATION = prestation.NP_CODENATUREPRESTATION;
                    clsBojCleaparnatureprestations.NP_LIBELLENATUREPRESTATION = prestation.NP_LIBELLENATUREPRESTATION;
                    clsBojCleaparnatureprestations.NP_ACTIF = prestation.NP_ACTIF;
                    // TYPEOPERATION is copied from the DTO's clsObjetEnvoi onto the business
                    // object, because the clsEnvoi passed alongside is new and does not contain
                    // it.
                    clsBojCleaparnatureprestations.TYPEOPERATION = prestation.clsObjetEnvoi.TYPEOPERATION;

                    // The value returned by pvgMiseajour and the success message go into the
                    // shared clsRetour through SetValue, and the flag tested next is read back
                    // from it.
                    clsRetour.SetValue(true, clsWSBLLCleaparnatureprestations.pvgMiseajour(this.clsDonnee, clsBojCleaparnatureprestations, clsEnvoi), "Operation successfully completed !!!");

                    // If the flag is false and nothing is thrown, no entry is added for this item
                    // and the loop moves on to the next one.
                    if (clsRetour.OR_BOOLEEN)
                    {
                        clsCleaparnatureprestations Retourretour = new clsCleaparnatureprestations();
                        Retourretour.clsResultat = new DTO.Common.clsResultat();

                        Retourretour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        Retourretour.clsResultat.SL_RESULTAT = "TRUE";
                        Retourretour.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                        retour.Add(Retourretour);
                    }
                }



            }
            catch (SqlException sqlEx)
            {
                // Setting OR_BOOLEEN to false makes the finally block pass true. The exception
                // ends the loop, so later items are not sent. Example: with two items where the
                // second throws a SqlException, retour becomes [SUCCESS, FALSE] and the caller
                // gets the FALSE entry carrying the exception text. No SL_CODEMESSAGE is set on
                // it.
                clsRetour.OR_BOOLEEN = false;
                clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                retourErreur.clsResultat = new DTO.Common.clsResultat();
                retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                retourErreur.clsResultat.SL_MESSAGE = sqlEx.Message;
                retour.Add(retourErreur);
            }
            catch (Exception ex)
            {
                // Any other exception is handled the same way: the flag is set to false, the
                // message is copied, no message code is set, and the entry becomes the last
                // element.
                clsRetour.OR_BOOLEEN = false;
                clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                retourErreur.clsResultat = new DTO.Common.clsResultat();
                retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                retourErreur.clsResultat.SL_MESSAGE = ex.Message;
                retour.Add(retourErreur);
            }
            finally
            {

                // The argument is true when the last recorded outcome was a failure and false
                // otherwise. It depends only on the final OR_BOOLEEN, not on each item separately.
                this.clsDonnee.pvgTerminerTransaction(!clsRetour.OR_BOOLEEN);
            }

            // Only the last entry is returned, so SUCCESS entries for earlier items are dropped.
            // After an exception the caller sees the error; after a run without one, the caller
            // sees the entry of the last item that succeeded.
            return retour[retour.Count - 1];
        }

        /// <summary>
        /// Runs one load per request entry and flattens all resulting rows into one list. Each
        /// clsObjetEnvoiListe supplies an OE_PARAM that is passed to pvgChargerDansDataSet.
        /// TYPEOPERATION is checked for presence but not otherwise used. A single failed check
        /// returns a list holding one GNE0001 entry.
        /// </summary>
        public List<clsCleaparnatureprestations> pvgListeNaturePrestation(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            BOJ.clsObjetRetour clsRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi clsEnvoi = new BOJ.clsObjetEnvoi();

            clsEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;

            List<clsCleaparnatureprestations> retour = new List<clsCleaparnatureprestations>();

            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            #region Vérifier si les données sont saisies

            // Only a non-null clsObjetEnvoi and a non-empty TYPEOPERATION are required here;
            // OE_PARAM itself is not checked.
            foreach (DTO.Common.clsObjetEnvoiListe p in Objets)
            {
                if (p.clsObjetEnvoi == null)
                {
                    clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                    retourErreur.clsResultat = new DTO.Common.clsResultat();
                    retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    retourErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    retour.Add(retourErreur);
                    return retour;
                }
                if (string.IsNullOrEmpty(p.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                    retourErreur.clsResultat = new DTO.Common.clsResultat();
                    retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    retourErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    retour.Add(retourErreur);
                    return retour;
                }
            }
            #endregion

            try
            {
                // The loads for all request entries run inside this one transaction, which the
                // finally block closes.
                clsDonnee.pvgDemarrerTransaction();

                foreach (DTO.Common.clsObjetEnvoiListe p in Objets)
                {
                    clsEnvoi = new BOJ.clsObjetEnvoi();

                    WSBLL.clsCleaparnatureprestationsWSBLL clsWSBLLCleaparnatureprestation = new WSBLL.clsCleaparnatureprestationsWSBLL();
                    // The request's OE_PARAM is the only value the new clsEnvoi receives before it
                    // is passed to pvgChargerDansDataSet.
                    clsEnvoi.OE_PARAM = p.OE_PARAM;
                    clsRetour.SetValue(true, clsWSBLLCleaparnatureprestation.pvgChargerDansDataSet(this.clsDonnee, clsEnvoi), "Operation successfully completed !!!");


                    if (clsRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is read. A null DataSet or
                        // a missing table throws, and the generic catch below turns that into an
                        // error entry.
                        if (clsRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            #region Ajouter le retour si la requête a trouvé des items
                            // Each row becomes its own entry with a SUCCESS result. Two requests
                            // returning 3 and 2 rows give a list of 5 entries in request order.
                            foreach (DataRow ligne in clsRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCleaparnatureprestations retourretour = new clsCleaparnatureprestations();
                                retourretour.clsResultat = new DTO.Common.clsResultat();
                                // ToString on a DBNull column gives an empty string, so NULL
                                // columns come back as empty text. A column missing from the table
                                // throws and is caught below.
                                retourretour.NP_CODENATUREPRESTATION = ligne["NP_CODENATUREPRESTATION"].ToString();
                                retourretour.NP_LIBELLENATUREPRESTATION = ligne["NP_LIBELLENATUREPRESTATION"].ToString();
                                retourretour.NP_ACTIF = ligne["NP_ACTIF"].ToString();


                                retourretour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                retourretour.clsResultat.SL_RESULTAT = "TRUE";
                                retourretour.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                retour.Add(retourretour);
                            }
                            #endregion
                        }
                        else
                        {
                            #region Ajouter le retour si la requête n'a pas trouvé d'items
                            // An empty result does not stop the loop; a GNE0280 entry takes the
                            // place of rows. One list can therefore mix outcomes, for example
                            // [row, row, GNE0280] when the second request finds nothing.
                            clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                            retourErreur.clsResultat = new DTO.Common.clsResultat();
                            retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                            retourErreur.clsResultat.SL_MESSAGE = "No items found !!!";
                            retour.Add(retourErreur);
                            #endregion
                        }
                    }
                    else
                    {
                        #region Ajouter le retour si le processus a échoué
                        // A false flag produces the same GNE0280 code and message as an empty
                        // result, so clsResultat alone does not tell the two cases apart.
                        clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                        retourErreur.clsResultat = new DTO.Common.clsResultat();
                        retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                        retourErreur.clsResultat.SL_MESSAGE = "No items found !!!";
                        retour.Add(retourErreur);
                        #endregion
                    }
                }

            }
            catch (SqlException sqlEx)
            {
                // Unlike the update methods, these catch blocks leave OR_BOOLEEN as the last
                // SetValue set it, so the exception does not change the argument passed in
                // finally. The error entry is appended after any rows already collected, and the
                // remaining request entries are skipped.
                clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                retourErreur.clsResultat = new DTO.Common.clsResultat();
                retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                retourErreur.clsResultat.SL_MESSAGE = sqlEx.Message;
                retour.Add(retourErreur);
            }
            catch (Exception ex)
            {
                clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                retourErreur.clsResultat = new DTO.Common.clsResultat();
                retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                retourErreur.clsResultat.SL_MESSAGE = ex.Message;
                retour.Add(retourErreur);
            }
            finally
            {

                // The argument is the negation of the flag from the last SetValue, or of
                // clsRetour's starting value if no SetValue ran before an exception.
                this.clsDonnee.pvgTerminerTransaction(!clsRetour.OR_BOOLEEN);
            }

            // The whole list is returned, so callers have to check the clsResultat of each entry,
            // because row entries and error entries can appear side by side.
            return retour;
        }

        /// <summary>
        /// Same flow and checks as pvgListeNaturePrestation, but rows are loaded through
        /// pvgChargerDansDataSetPourCombo, and each entry gets only the code and label, leaving
        /// NP_ACTIF unset.
        /// </summary>
        public List<clsCleaparnatureprestations> pvgListeNaturePrestationCombo(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            BOJ.clsObjetRetour clsRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi clsEnvoi = new BOJ.clsObjetEnvoi();

            clsEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;

            List<clsCleaparnatureprestations> retour = new List<clsCleaparnatureprestations>();

            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            #region Vérifier si les données sont saisies

            foreach (DTO.Common.clsObjetEnvoiListe p in Objets)
            {
                if (p.clsObjetEnvoi == null)
                {
                    clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                    retourErreur.clsResultat = new DTO.Common.clsResultat();
                    retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    retourErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    retour.Add(retourErreur);
                    return retour;
                }
                if (string.IsNullOrEmpty(p.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                    retourErreur.clsResultat = new DTO.Common.clsResultat();
                    retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    retourErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    retour.Add(retourErreur);
                    return retour;
                }
            }
            #endregion

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (DTO.Common.clsObjetEnvoiListe p in Objets)
                {
                    clsEnvoi = new BOJ.clsObjetEnvoi();

                    WSBLL.clsCleaparnatureprestationsWSBLL clsWSBLLCleaparnatureprestation = new WSBLL.clsCleaparnatureprestationsWSBLL();
                    clsEnvoi.OE_PARAM = p.OE_PARAM;
                    // The first table from the combo loader must have NP_CODENATUREPRESTATION and
                    // NP_LIBELLENATUREPRESTATION columns; otherwise the mapping below throws, and
                    // the generic catch turns that into an error entry.
                    clsRetour.SetValue(true, clsWSBLLCleaparnatureprestation.pvgChargerDansDataSetPourCombo(this.clsDonnee, clsEnvoi), "Operation successfully completed !!!");


                    if (clsRetour.OR_BOOLEEN)
                    {
                        if (clsRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            #region Ajouter le retour si la requête a trouvé des items
                            foreach (DataRow ligne in clsRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCleaparnatureprestations retourretour = new clsCleaparnatureprestations();
                                retourretour.clsResultat = new DTO.Common.clsResultat();
                                retourretour.NP_CODENATUREPRESTATION = ligne["NP_CODENATUREPRESTATION"].ToString();
                                retourretour.NP_LIBELLENATUREPRESTATION = ligne["NP_LIBELLENATUREPRESTATION"].ToString();
                               

                                retourretour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                retourretour.clsResultat.SL_RESULTAT = "TRUE";
                                retourretour.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                retour.Add(retourretour);
                            }
                            #endregion
                        }
                        else
                        {
                            #region Ajouter le retour si la requête n'a pas trouvé d'items
                            clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                            retourErreur.clsResultat = new DTO.Common.clsResultat();
                            retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                            retourErreur.clsResultat.SL_MESSAGE = "No items found !!!";
                            retour.Add(retourErreur);
                            #endregion
                        }
                    }
                    else
                    {
                        #region Ajouter le retour si le processus a échoué
                        clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                        retourErreur.clsResultat = new DTO.Common.clsResultat();
                        retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                        retourErreur.clsResultat.SL_MESSAGE = "No items found !!!";
                        retour.Add(retourErreur);
                        #endregion
                    }
                }

            }
            catch (SqlException sqlEx)
            {
                clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                retourErreur.clsResultat = new DTO.Common.clsResultat();
                retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                retourErreur.clsResultat.SL_MESSAGE = sqlEx.Message;
                retour.Add(retourErreur);
            }
            catch (Exception ex)
            {
                clsCleaparnatureprestations retourErreur = new clsCleaparnatureprestations();
                retourErreur.clsResultat = new DTO.Common.clsResultat();
                retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                retourErreur.clsResultat.SL_MESSAGE = ex.Message;
                retour.Add(retourErreur);
            }
            finally
            {

                this.clsDonnee.pvgTerminerTransaction(!clsRetour.OR_BOOLEEN);
            }

            return retour;
        }

        /// <summary>
        /// Checks and saves a list of service-type records through
        /// clsCleapartypeprestationsWSBLL.pvgMiseajour in one transaction, following the same steps
        /// as pvgMajNaturePrestation. Each type record also carries a NP_CODENATUREPRESTATION. Only
        /// the last result entry is returned, so at least one item must be sent and at least one
        /// entry must exist when the method returns.
        /// </summary>
        public clsCleapartypeprestations pvgMajTypePrestation(List<DTO.clsCleapartypeprestations> Objets)
        {
            BOJ.clsObjetRetour clsRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi clsEnvoi = new BOJ.clsObjetEnvoi();

            clsEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;

            List<clsCleapartypeprestations> retour = new List<clsCleapartypeprestations>();

            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            #region Vérifier si les données sont saisies

            foreach (clsCleapartypeprestations Param in Objets)
            {
                if (Param.clsObjetEnvoi == null)
                {
                    clsCleapartypeprestations retourErreur = new clsCleapartypeprestations();
                    retourErreur.clsResultat = new DTO.Common.clsResultat();
                    retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    retourErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    retour.Add(retourErreur);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Param.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleapartypeprestations retourErreur = new clsCleapartypeprestations();
                    retourErreur.clsResultat = new DTO.Common.clsResultat();
                    retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    retourErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    retour.Add(retourErreur);
                    return retour[0];
                }
                // TP_CODETYPEPRESTATION is required for "1" and "2", while
                // NP_CODENATUREPRESTATION, the label and TP_ACTIF are required for "0" and "1".
                // For example, an item with "2" and only TP_CODETYPEPRESTATION passes, whereas "1"
                // needs all four fields. The first missing field in this order is the one
                // reported.
                if (string.IsNullOrEmpty(Param.TP_CODETYPEPRESTATION) && (Param.clsObjetEnvoi.TYPEOPERATION == "1" || Param.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCleapartypeprestations retourErreur = new clsCleapartypeprestations();
                    retourErreur.clsResultat = new DTO.Common.clsResultat();
                    retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    retourErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! TP_CODETYPEPRESTATION";
                    retour.Add(retourErreur);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Param.NP_CODENATUREPRESTATION) && (Param.clsObjetEnvoi.TYPEOPERATION == "0" || Param.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleapartypeprestations retourErreur = new clsCleapartypeprestations();
                    retourErreur.clsResultat = new DTO.Common.clsResultat();
                    retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    retourErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! NP_CODENATUREPRESTATION";
                    retour.Add(retourErreur);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Param.TP_LIBELLETYPEPRESTATION) && (Param.clsObjetEnvoi.TYPEOPERATION == "0" || Param.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleapartypeprestations retourErreur = new clsCleapartypeprestations();
                    retourErreur.clsResultat = new DTO.Common.clsResultat();
                    retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    retourErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! TP_LIBELLETYPEPRESTATION";
                    retour.Add(retourErreur);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Param.TP_ACTIF) && (Param.clsObjetEnvoi.TYPEOPERATION == "0" || Param.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleapartypeprestations retourErreur = new clsCleapartypeprestations();
                    retourErreur.clsResultat = new DTO.Common.clsResultat();
                    retourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    retourErreur.clsResultat.SL_MESSAGE = "Mandatory input !!! TP_ACTIF";
                    retour.Add(retourErreur);
                    return retour[0];
                }
            }
            #endregion
            try
            {
                // One transaction spans all type items, so every pvgMiseajour call below shares it
                // until the finally block.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsCleapartypeprestations prestation in Objets)
                {
                    clsEnvoi = new BOJ.clsObjetEnvoi();

                    WSBLL.clsCleapartypeprestationsWSBLL clsWSBLLCleapartypeprestations = new WSBLL.clsCleapartypeprestationsWSBLL();
                    BOJ.clsCleapartypeprestations clsBojCleapartypeprestations = new BOJ.clsCleapartypeprestations();

                    clsBojCleapartypeprestations.TP_CODETYPEPRESTATION = prestation.TP_CODETYPEPRESTATION;
                    clsBojCleapartypeprestations.NP_CODENATUREPRESTATION = prestation.NP_CODENATUREPRESTATION;
                    clsBojCleapartypeprestations.TP_LIBELLETYPEPRESTATION = prestation.TP_LIBELLETYPEPRESTATION;
                    clsBojCleapartypeprestations.TP_ACTIF = prestation.TP_ACTIF;
                    // TYPEOPERATION moves onto the business object here, since the clsEnvoi passed
                    // to pvgMiseajour was just created and carries nothing from the request.
                    clsBojCleapartypeprestations.TYPEOPERATION = prestation.clsObjetEnvoi.TYPEOPERATION;

                    clsRetour.SetValue(true, clsWSBLLCleapartypeprestations.pvgMiseajour(this.clsDonnee, clsBojCleapartypeprestations, clsEnvoi), "Operation successfully completed !!!");

                    // A false flag without an exception adds no entry for this item, so the
                    // returned entry may belong to an earlier item.
                    if (clsRetour.OR_BOOLEEN)
                    {
                        clsCleapartypeprestations Retourretour = new clsCleapartypeprestations();
                        Retourretour.clsResultat = new DTO.Common.clsResultat();

                        Retourretour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        Retourretour.clsResultat.SL_RESULTAT = "TRUE";
                        Retourretour.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                        retour.Add(Retourretour);
                    }
                }



            }
            catch (SqlException sqlEx)
            {
                // Setting the flag to false is what makes the finally block pass true. The loop
                // stops at the failing item, and this error entry becomes the one returned.
                clsRetour.OR_BOOLEEN = false;
                clsCleapartypeprestations retourErreur = new clsCleapartypeprestations();
                retourErreur.clsResultat = new DTO.Common.clsResultat();
                retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                retourErreur.clsResultat.SL_MESSAGE = sqlEx.Message;
                retour.Add(retourErreur);
            }
            catch (Exception ex)
            {
                clsRetour.OR_BOOLEEN = false;
                clsCleapartypeprestations retourErreur = new clsCleapartypeprestations();
                retourErreur.clsResultat = new DTO.Common.clsResultat();
                retourErreur.clsResultat.SL_RESULTAT = "FALSE";
                retourErreur.clsResultat.SL_MESSAGE = ex.Message;
                retour.Add(retourErreur);
            }
            finally
            {

                // Passes true only when the last recorded outcome was a failure, covering every
                // item saved in this transaction.
                this.clsDonnee.pvgTerminerTransaction(!clsRetour.OR_BOOLEEN);
            }

            // Returns the last entry: the error after an exception, otherwise the SUCCESS entry of
            // the last item whose flag was true.
            return retour[retour.Count - 1];

        }
    }
}
