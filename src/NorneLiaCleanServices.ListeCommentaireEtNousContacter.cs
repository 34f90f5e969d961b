/*
 * Provides four list operations and one update operation, each taking a batch of request entries
 * and answering with result objects whose clsResultat holds a code, a TRUE/FALSE flag and a
 * message. Every method follows the same path. It copies the OE_D and OE_X application settings
 * into the shared clsDonnee and switches the thread culture to fr-FR. It checks every entry before
 * touching the database, then opens one transaction and calls a WSBLL class once per entry,
 * turning each returned row into a DTO. Validation failures return at once with a single GNE0001
 * entry and open no transaction. Exceptions become an entry holding the exception message, and the
 * finally block ends the transaction with the negation of the last OR_BOOLEEN.
 */
using DrariRex.BOJ;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using DrariRex.WSBLL;
using DrariRex.WSTOOLS;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using System.Web;
using WEB.WSTOOLS.clsDate;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;
using clsObjetRetour = DrariRex.BOJ.clsObjetRetour;
using clsNouscontacter = DrariRex.DTO.clsNouscontacter;
using clsCleaparstarcommentaire = DrariRex.DTO.clsCleaparstarcommentaire;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        #region Modulegu100Commentaire
        /// <summary>
        /// Returns one flat list for the whole batch: one SUCCESS entry per row found, plus one
        /// GNE0280 entry for each request entry that found nothing. For example, two entries where
        /// the first yields three rows and the second yields none give four results: three SUCCESS
        /// entries, then one GNE0280. Callers therefore cannot rely on one result per request
        /// entry.
        /// </summary>
        public List<clsCleaparstarcommentaire> pvgListeCommentaire(List<clsObjetEnvoiListe> Objets)
        {
            // This single return object is reused for every entry in the batch, so after the loop
            // OR_BOOLEEN reflects only the last entry processed, and that value is what the
            // finally block hands to pvgTerminerTransaction.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            // The settings are read from the application configuration on every call and pushed
            // into clsDonnee, which the transaction calls below also use. This first clsObjetEnvoi
            // is replaced inside the loop, so the settings reach the data layer only through
            // clsDonnee.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsCleaparstarcommentaire> Reflistexc = new List<clsCleaparstarcommentaire>();

            // The culture is set on the current thread before any row is read, because the
            // ToString calls below render date and numeric columns using it (day/month/year order,
            // comma as decimal separator). The culture is not reset before returning.
            System.Globalization.CultureInfo vlCulture = new System.Globalization.CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = vlCulture;

            // This validation pass runs over the whole batch before any database work. One bad
            // entry rejects the whole request, even if other entries are valid. If Objets itself
            // is null, the foreach throws before the try block, so no error entry is built.
            foreach (clsObjetEnvoiListe item in Objets)
            {
                // The early return happens before pvgDemarrerTransaction, so the finally block
                // below never runs and no transaction has to be ended.
                if (item.clsObjetEnvoi == null)
                {
                    clsCleaparstarcommentaire objret_ = new clsCleaparstarcommentaire();
                    objret_.clsResultat = new clsResultat();
                    objret_.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objret_.clsResultat.SL_RESULTAT = "FALSE";
                    objret_.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    Reflistexc.Add(objret_);

                    return Reflistexc;
                }

                // IsNullOrEmpty rejects both null and "" but accepts whitespace such as " ". The
                // value is only checked here and is not passed on to the data layer in this
                // method.
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaparstarcommentaire objret_ = new clsCleaparstarcommentaire();
                    objret_.clsResultat = new clsResultat();
                    objret_.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objret_.clsResultat.SL_RESULTAT = "FALSE";
                    objret_.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    Reflistexc.Add(objret_);

                    return Reflistexc;
                }
            }

            // Everything from starting the transaction onward is inside the try, so a failure in
            // pvgDemarrerTransaction is also turned into an error entry. The finally block still
            // calls pvgTerminerTransaction in that case.
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                // An empty Objets list passes validation and reaches here. The loop then adds
                // nothing, and the method returns an empty list after ending the transaction with
                // whatever OR_BOOLEEN holds on the freshly built return object.
                foreach (clsObjetEnvoiListe item in Objets)
                {
                    // A fresh request object is built per entry, carrying only the entry's
                    // OE_PARAM. Fields set on earlier instances, including OE_D and OE_X, are not
                    // carried over.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsCleaparstarcommentaireWSBLL clscleaparstarcommentaireWSBLL = new clsCleaparstarcommentaireWSBLL();

                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;

                    // The checks that follow read OR_BOOLEEN and OR_DATASET from clsObjetRetour
                    // after this call. If OR_DATASET is null or has no tables, the Tables[0]
                    // access throws and lands in the general catch below.
                    clsObjetRetour.SetValue(true, clscleaparstarcommentaireWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");

                    // A false flag and an empty first table give the same GNE0280 "No items found"
                    // entry, so the caller cannot tell the two cases apart from the result.
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCleaparstarcommentaire objret = new clsCleaparstarcommentaire();
                                objret.clsResultat = new clsResultat();

                                // DataRow values are turned into strings with ToString, so a
                                // DBNull column becomes an empty string rather than null. A
                                // missing column name throws and ends the batch through the catch
                                // blocks.
                                objret.CM_IDCOMMENTAIRE = dr["CM_IDCOMMENTAIRE"].ToString();
                                objret.ST_IDSTATR = dr["ST_IDSTATR"].ToString();
                                objret.CM_COMMENTAIRE = dr["CM_COMMENTAIRE"].ToString();
                                objret.CU_CODECOMPTEUTULISATEUR = dr["CU_CODECOMPTEUTULISATEUR"].ToString();
                                objret.CU_NUMEROUTILISATEUR = dr["CU_NUMEROUTILISATEUR"].ToString();
                                objret.CU_NOMUTILISATEUR = dr["CU_NOMUTILISATEUR"].ToString();
                                // The date column is first rendered as text under the fr-FR
                                // culture set above, and that text is what
                                // ClasseDate.pvgFormaterDate receives.
                                objret.CM_DATESAISIE = ClasseDate.pvgFormaterDate(dr["CM_DATESAISIE"].ToString());
                                objret.CM_STATUT = dr["CM_STATUT"].ToString();

                                // Every mapped row carries its own SUCCESS result, so a caller
                                // inspects each element rather than a single status.
                                objret.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objret.clsResultat.SL_RESULTAT = "TRUE";
                                objret.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                Reflistexc.Add(objret);
                            }
                        }
                        else
                        {
                            // Only the first table of the data set is examined; this entry stands
                            // for the whole request entry that produced no rows.
                            clsCleaparstarcommentaire objret_ = new clsCleaparstarcommentaire();
                            objret_.clsResultat = new clsResultat();
                            objret_.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objret_.clsResultat.SL_RESULTAT = "FALSE";
                            objret_.clsResultat.SL_MESSAGE = "No items found !!!";
                            Reflistexc.Add(objret_);
                        }
                    }
                    else
                    {
                        clsCleaparstarcommentaire objret_ = new clsCleaparstarcommentaire();
                        objret_.clsResultat = new clsResultat();
                        objret_.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objret_.clsResultat.SL_RESULTAT = "FALSE";
                        objret_.clsResultat.SL_MESSAGE = "No items found !!!";
                        Reflistexc.Add(objret_);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The SqlException entry sets no SL_CODEMESSAGE, unlike the validation and
                // not-found entries. Entries already added for earlier request entries stay in the
                // list, and the remaining entries are not processed.
                clsCleaparstarcommentaire objret_ = new clsCleaparstarcommentaire();
                objret_.clsResultat = new clsResultat();
                objret_.clsResultat.SL_RESULTAT = "FALSE";

                objret_.clsResultat.SL_MESSAGE = ex.Message;
                Reflistexc.Add(objret_);
            }
            catch (Exception ex)
            {
                // This handler catches everything that is not a SqlException, including a failed
                // Tables[0] access or a missing column. It builds the same shape of entry as the
                // SQL handler.
                clsCleaparstarcommentaire objret_ = new clsCleaparstarcommentaire();
                objret_.clsResultat = new clsResultat();
                objret_.clsResultat.SL_RESULTAT = "FALSE";

                objret_.clsResultat.SL_MESSAGE = ex.Message;
                Reflistexc.Add(objret_);
            }
            finally
            {
                // The argument is the negation of the last OR_BOOLEEN. In this method's catch
                // blocks the flag is left as it was, so after an exception it still holds the
                // value from the last entry that completed SetValue.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // Reached after any exception as well, so the returned list may contain SUCCESS
            // entries followed by a single FALSE entry carrying the exception message.
            return Reflistexc;
        }

        /// <summary>
        /// Same flow as pvgListeCommentaire but calls the combo loader and fills only
        /// CM_IDCOMMENTAIRE and CM_COMMENTAIRE. The other DTO fields are left at their defaults.
        /// </summary>
        public List<clsCleaparstarcommentaire> pvgListeCommentaireCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsCleaparstarcommentaire> Reflistexc = new List<clsCleaparstarcommentaire>();

            System.Globalization.CultureInfo vlCulture = new System.Globalization.CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = vlCulture;

            foreach (clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsCleaparstarcommentaire objret_ = new clsCleaparstarcommentaire();
                    objret_.clsResultat = new clsResultat();
                    objret_.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objret_.clsResultat.SL_RESULTAT = "FALSE";
                    objret_.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    Reflistexc.Add(objret_);

                    return Reflistexc;
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaparstarcommentaire objret_ = new clsCleaparstarcommentaire();
                    objret_.clsResultat = new clsResultat();
                    objret_.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objret_.clsResultat.SL_RESULTAT = "FALSE";
                    objret_.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    Reflistexc.Add(objret_);

                    return Reflistexc;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe item in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsCleaparstarcommentaireWSBLL clscleaparstarcommentaireWSBLL = new clsCleaparstarcommentaireWSBLL();

                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;

                    // The only difference in the data path from pvgListeCommentaire is this loader
                    // method. OR_BOOLEEN and OR_DATASET are read the same way afterwards.
                    clsObjetRetour.SetValue(true, clscleaparstarcommentaireWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");

                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCleaparstarcommentaire objret = new clsCleaparstarcommentaire();
                                objret.clsResultat = new clsResultat();

                                // The combo data set must contain these two columns; any other
                                // column it returns is ignored.
                                objret.CM_IDCOMMENTAIRE = dr["CM_IDCOMMENTAIRE"].ToString();
                                objret.CM_COMMENTAIRE = dr["CM_COMMENTAIRE"].ToString();

                                objret.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objret.clsResultat.SL_RESULTAT = "TRUE";
                                objret.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                Reflistexc.Add(objret);
                            }
                        }
                        else
                        {
                            clsCleaparstarcommentaire objret_ = new clsCleaparstarcommentaire();
                            objret_.clsResultat = new clsResultat();
                            objret_.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objret_.clsResultat.SL_RESULTAT = "FALSE";
                            objret_.clsResultat.SL_MESSAGE = "No items found !!!";
                            Reflistexc.Add(objret_);
                        }
                    }
                    else
                    {
                        clsCleaparstarcommentaire objret_ = new clsCleaparstarcommentaire();
                        objret_.clsResultat = new clsResultat();
                        objret_.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objret_.clsResultat.SL_RESULTAT = "FALSE";
                        objret_.clsResultat.SL_MESSAGE = "No items found !!!";
                        Reflistexc.Add(objret_);
                    }
                }
            }
            catch (SqlException ex)
            {
                clsCleaparstarcommentaire objret_ = new clsCleaparstarcommentaire();
                objret_.clsResultat = new clsResultat();
                objret_.clsResultat.SL_RESULTAT = "FALSE";

                objret_.clsResultat.SL_MESSAGE = ex.Message;
                Reflistexc.Add(objret_);
            }
            catch (Exception ex)
            {
                clsCleaparstarcommentaire objret_ = new clsCleaparstarcommentaire();
                objret_.clsResultat = new clsResultat();
                objret_.clsResultat.SL_RESULTAT = "FALSE";

                objret_.clsResultat.SL_MESSAGE = ex.Message;
                Reflistexc.Add(objret_);
            }
            finally
            {
                // As in pvgListeCommentaire, an exception does not change OR_BOOLEEN before this
                // call.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return Reflistexc;
        }
        #endregion

        #region Modulegu000NousContacter
        /// <summary>
        /// Takes a batch of contact entries but returns one object: the last entry added to the
        /// internal list. The required fields depend on TYPEOPERATION. "0" needs CT_NOMS, CT_EMAIL
        /// and CT_MESSAGE but not CT_CODECONTACT. "1" needs all four. "2" needs only
        /// CT_CODECONTACT. Any other non-empty value needs nothing beyond TYPEOPERATION itself.
        /// </summary>
        public clsNouscontacter pvgMajNousContacter(List<clsNouscontacter> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            // The list is used internally only; callers receive a single element from it.
            List<clsNouscontacter> Reflistexc = new List<clsNouscontacter>();

            System.Globalization.CultureInfo vlCulture = new System.Globalization.CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = vlCulture;

            // As in the list methods, the whole batch is checked before the transaction. The
            // checks run in a fixed order, so an entry with TYPEOPERATION "1" and every field
            // empty is reported as missing CT_CODECONTACT.
            foreach (clsNouscontacter item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsNouscontacter objret_ = new clsNouscontacter();
                    objret_.clsResultat = new clsResultat();
                    objret_.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objret_.clsResultat.SL_RESULTAT = "FALSE";
                    objret_.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    Reflistexc.Add(objret_);

                    // The list was empty before this Add, so index 0 is the error entry just
                    // built.
                    return Reflistexc[0];
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsNouscontacter objret_ = new clsNouscontacter();
                    objret_.clsResultat = new clsResultat();
                    objret_.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objret_.clsResultat.SL_RESULTAT = "FALSE";
                    objret_.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    Reflistexc.Add(objret_);

                    return Reflistexc[0];
                }

                // TYPEOPERATION is compared as an exact string. A value such as " 1" or "01"
                // matches none of these cases and skips every field check.
                if (string.IsNullOrEmpty(item.CT_CODECONTACT) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsNouscontacter objret_ = new clsNouscontacter();
                    objret_.clsResultat = new clsResultat();
                    objret_.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objret_.clsResultat.SL_RESULTAT = "FALSE";
                    objret_.clsResultat.SL_MESSAGE = "Mandatory input !!! CT_CODECONTACT";
                    Reflistexc.Add(objret_);

                    return Reflistexc[0];
                }
                // CT_NOMS, CT_EMAIL and CT_MESSAGE share the same condition and are required only
                // for TYPEOPERATION "0" or "1".
                if (string.IsNullOrEmpty(item.CT_NOMS) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsNouscontacter objret_ = new clsNouscontacter();
                    objret_.clsResultat = new clsResultat();
                    objret_.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objret_.clsResultat.SL_RESULTAT = "FALSE";
                    objret_.clsResultat.SL_MESSAGE = "Mandatory input !!! CT_NOMS";
                    Reflistexc.Add(objret_);

                    return Reflistexc[0];
                }
                if (string.IsNullOrEmpty(item.CT_EMAIL) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsNouscontacter objret_ = new clsNouscontacter();
                    objret_.clsResultat = new clsResultat();
                    objret_.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objret_.clsResultat.SL_RESULTAT = "FALSE";
                    objret_.clsResultat.SL_MESSAGE = "Mandatory input !!! CT_EMAIL";
                    Reflistexc.Add(objret_);

                    return Reflistexc[0];
                }
                if (string.IsNullOrEmpty(item.CT_MESSAGE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsNouscontacter objret_ = new clsNouscontacter();
                    objret_.clsResultat = new clsResultat();
                    objret_.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objret_.clsResultat.SL_RESULTAT = "FALSE";
                    objret_.clsResultat.SL_MESSAGE = "Mandatory input !!! CT_MESSAGE";
                    Reflistexc.Add(objret_);

                    return Reflistexc[0];
                }
            }

            // One transaction covers the whole batch. An exception on a later entry leaves the
            // earlier entries' calls inside the same transaction that the finally block ends.
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsNouscontacter item in Objets)
                {
                    // The clsObjetEnvoi handed to pvgMiseajour is a fresh, empty instance. The
                    // operation type travels on Objet.TYPEOPERATION instead.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsNouscontacterWSBLL clsnouscontacterWSBLL = new clsNouscontacterWSBLL();
                    // The DTO entry is copied field by field into the
                    // DrariRex.BOJ.clsNouscontacter type that the WSBLL layer takes. Fields not
                    // listed here are not copied.
                    DrariRex.BOJ.clsNouscontacter Objet = new DrariRex.BOJ.clsNouscontacter();

                    Objet.CT_CODECONTACT = item.CT_CODECONTACT;
                    Objet.CT_NOMS = item.CT_NOMS;
                    Objet.CT_EMAIL = item.CT_EMAIL;
                    Objet.CT_MESSAGE = item.CT_MESSAGE;

                    Objet.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;

                    // The success flag read afterwards comes from clsObjetRetour after this call.
                    clsObjetRetour.SetValue(true, clsnouscontacterWSBLL.pvgMiseajour(clsDonnee, Objet, clsObjetEnvoi), "Operation successfully completed !!!");

                    // No entry is added when the flag is false. The returned object then comes
                    // from an earlier entry; if the batch yields no entry at all, the final index
                    // is -1 and the List indexer throws ArgumentOutOfRangeException after the
                    // finally block.
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        clsNouscontacter objret = new clsNouscontacter();
                        objret.clsResultat = new clsResultat();

                        objret.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        objret.clsResultat.SL_RESULTAT = "TRUE";
                        objret.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                        Reflistexc.Add(objret);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The flag is forced to false here, unlike in the list methods, so
                // pvgTerminerTransaction below receives true after any exception in this method.
                clsObjetRetour.OR_BOOLEEN = false;
                clsNouscontacter objret_ = new clsNouscontacter();
                objret_.clsResultat = new clsResultat();
                objret_.clsResultat.SL_RESULTAT = "FALSE";

                objret_.clsResultat.SL_MESSAGE = ex.Message;
                Reflistexc.Add(objret_);
            }
            catch (Exception ex)
            {
                // Same handling as the SQL case: the flag is cleared and an entry carrying the
                // exception message is appended last, so it becomes the returned object.
                clsObjetRetour.OR_BOOLEEN = false;
                clsNouscontacter objret_ = new clsNouscontacter();
                objret_.clsResultat = new clsResultat();
                objret_.clsResultat.SL_RESULTAT = "FALSE";

                objret_.clsResultat.SL_MESSAGE = ex.Message;
                Reflistexc.Add(objret_);
            }
            finally
            {
                // With three entries that all succeed, the flag is true and the argument is false.
                // If the second entry throws, the catch clears the flag and the argument becomes
                // true.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            // Returns the last appended entry. For example, SUCCESS, SUCCESS, then an exception
            // message returns the exception entry; three successes return the third SUCCESS entry.
            return Reflistexc[Reflistexc.Count - 1];
        }

        /// <summary>
        /// Same flow as pvgListeCommentaire, using the contact loader and mapping four contact
        /// columns per row into clsNouscontacter results.
        /// </summary>
        public List<clsNouscontacter> pvgListeNousContacter(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsNouscontacter> Reflistexc = new List<clsNouscontacter>();

            System.Globalization.CultureInfo vlCulture = new System.Globalization.CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = vlCulture;

            foreach (clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsNouscontacter objret_ = new clsNouscontacter();
                    objret_.clsResultat = new clsResultat();
                    objret_.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objret_.clsResultat.SL_RESULTAT = "FALSE";
                    objret_.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    Reflistexc.Add(objret_);

                    return Reflistexc;
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsNouscontacter objret_ = new clsNouscontacter();
                    objret_.clsResultat = new clsResultat();
                    objret_.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objret_.clsResultat.SL_RESULTAT = "FALSE";
                    objret_.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    Reflistexc.Add(objret_);

                    return Reflistexc;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe item in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsNouscontacterWSBLL clsnouscontacterWSBLL = new clsNouscontacterWSBLL();

                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;

                    clsObjetRetour.SetValue(true, clsnouscontacterWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");

                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsNouscontacter objret = new clsNouscontacter();
                                objret.clsResultat = new clsResultat();

                                // Column values go through ToString, so DBNull fields arrive as
                                // empty strings. A missing column throws into the general catch.
                                objret.CT_CODECONTACT = dr["CT_CODECONTACT"].ToString();
                                objret.CT_NOMS = dr["CT_NOMS"].ToString();
                                objret.CT_EMAIL = dr["CT_EMAIL"].ToString();
                                objret.CT_MESSAGE = dr["CT_MESSAGE"].ToString();

                                objret.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objret.clsResultat.SL_RESULTAT = "TRUE";
                                objret.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                Reflistexc.Add(objret);
                            }
                        }
                        else
                        {
                            clsNouscontacter objret_ = new clsNouscontacter();
                            objret_.clsResultat = new clsResultat();
                            objret_.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objret_.clsResultat.SL_RESULTAT = "FALSE";
                            objret_.clsResultat.SL_MESSAGE = "No items found !!!";
                            Reflistexc.Add(objret_);
                        }
                    }
                    else
                    {
                        clsNouscontacter objret_ = new clsNouscontacter();
                        objret_.clsResultat = new clsResultat();
                        objret_.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objret_.clsResultat.SL_RESULTAT = "FALSE";
                        objret_.clsResultat.SL_MESSAGE = "No items found !!!";
                        Reflistexc.Add(objret_);
                    }
                }
            }
            catch (SqlException ex)
            {
                // As in the comment list methods, the catch leaves OR_BOOLEEN unchanged and sets
                // no SL_CODEMESSAGE.
                clsNouscontacter objret_ = new clsNouscontacter();
                objret_.clsResultat = new clsResultat();
                objret_.clsResultat.SL_RESULTAT = "FALSE";

                objret_.clsResultat.SL_MESSAGE = ex.Message;
                Reflistexc.Add(objret_);
            }
            catch (Exception ex)
            {
                clsNouscontacter objret_ = new clsNouscontacter();
                objret_.clsResultat = new clsResultat();
                objret_.clsResultat.SL_RESULTAT = "FALSE";

                objret_.clsResultat.SL_MESSAGE = ex.Message;
                Reflistexc.Add(objret_);
            }
            finally
            {
                // The argument depends only on the last entry's OR_BOOLEEN, not on whether an
                // exception occurred.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return Reflistexc;
        }

        /// <summary>
        /// Combo variant of pvgListeNousContacter. It calls pvgChargerDansDataSetPourCombo and maps
        /// only CT_CODECONTACT and CT_NOMS, leaving CT_EMAIL and CT_MESSAGE unset.
        /// </summary>
        public List<clsNouscontacter> pvgListeNousContacterCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsNouscontacter> Reflistexc = new List<clsNouscontacter>();

            System.Globalization.CultureInfo vlCulture = new System.Globalization.CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = vlCulture;

            foreach (clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsNouscontacter objret_ = new clsNouscontacter();
                    objret_.clsResultat = new clsResultat();
                    objret_.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objret_.clsResultat.SL_RESULTAT = "FALSE";
                    objret_.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    Reflistexc.Add(objret_);

                    return Reflistexc;
                }

                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsNouscontacter objret_ = new clsNouscontacter();
                    objret_.clsResultat = new clsResultat();
                    objret_.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objret_.clsResultat.SL_RESULTAT = "FALSE";
                    objret_.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    Reflistexc.Add(objret_);

                    return Reflistexc;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe item in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsNouscontacterWSBLL clsnouscontacterWSBLL = new clsNouscontacterWSBLL();

                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;

                    clsObjetRetour.SetValue(true, clsnouscontacterWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");

                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsNouscontacter objret = new clsNouscontacter();
                                objret.clsResultat = new clsResultat();

                                // Only these two columns are required in the combo result.
                                objret.CT_CODECONTACT = dr["CT_CODECONTACT"].ToString();
                                objret.CT_NOMS = dr["CT_NOMS"].ToString();

                                objret.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objret.clsResultat.SL_RESULTAT = "TRUE";
                                objret.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                Reflistexc.Add(objret);
                            }
                        }
                        else
                        {
                            clsNouscontacter objret_ = new clsNouscontacter();
                            objret_.clsResultat = new clsResultat();
                            objret_.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objret_.clsResultat.SL_RESULTAT = "FALSE";
                            objret_.clsResultat.SL_MESSAGE = "No items found !!!";
                            Reflistexc.Add(objret_);
                        }
                    }
                    else
                    {
                        clsNouscontacter objret_ = new clsNouscontacter();
                        objret_.clsResultat = new clsResultat();
                        objret_.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objret_.clsResultat.SL_RESULTAT = "FALSE";
                        objret_.clsResultat.SL_MESSAGE = "No items found !!!";
                        Reflistexc.Add(objret_);
                    }
                }
            }
            catch (SqlException ex)
            {
                clsNouscontacter objret_ = new clsNouscontacter();
                objret_.clsResultat = new clsResultat();
                objret_.clsResultat.SL_RESULTAT = "FALSE";

                objret_.clsResultat.SL_MESSAGE = ex.Message;
                Reflistexc.Add(objret_);
            }
            catch (Exception ex)
            {
                clsNouscontacter objret_ = new clsNouscontacter();
                objret_.clsResultat = new clsResultat();
                objret_.clsResultat.SL_RESULTAT = "FALSE";

                objret_.clsResultat.SL_MESSAGE = ex.Message;
                Reflistexc.Add(objret_);
            }
            finally
            {
                // Ends the single transaction opened before the loop, whether the loop finished,
                // returned nothing, or threw.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // The result may mix SUCCESS rows, GNE0280 entries and at most one trailing exception
            // entry, in the order the request entries were processed.
            return Reflistexc;
        }
        #endregion
    }
}
