/*
 * Provides a second account lookup and the update, list and selection-list operations for
 * prestation options, each turning business-layer results into DTOs that carry their own
 * clsResultat. Every method first copies the OE_D and OE_X settings onto the shared clsDonnee and
 * sets the thread culture to fr-FR. It then validates the whole batch, returning a single GNE0001
 * entry on the first bad item before any transaction exists. After validation it opens a
 * transaction on clsDonnee, processes items in order, and ends the transaction in finally with the
 * negation of the last OR_BOOLEEN. pvgMajOptionPrestation differs by returning one entry instead
 * of a list and by forcing OR_BOOLEEN to false when an exception is caught.
 */
using DrariRex.BOJ;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using DrariRex.WSBLL;
using DrariRex.WSTOOLS;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using clsCleaoptionprestation = DrariRex.DTO.clsCleaoptionprestation;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;
using clsObjetRetour = DrariRex.BOJ.clsObjetRetour;
using clsCompteutilisateur = DrariRex.DTO.clsCompteutilisateur;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {

        #region CLSCOMPTEUTILISATEUR

        /// <summary>
        /// Looks up accounts through the business-layer pvgLoginID and maps the same columns as
        /// pvgLogin, again blanking the password. The date columns are passed through as their raw
        /// ToString form without ClasseDate.pvgFormaterDate. If such a column holds a DateTime, it
        /// comes back in the fr-FR day-first format with its time part.
        /// </summary>
        public List<clsCompteutilisateur> pvgLoginID(List<clsObjetEnvoiListe> Objets)
        {
            // loObjRetour is reused across items, and the flag it holds after the last loader call
            // is what the finally block uses.
            clsObjetRetour loObjRetour = new clsObjetRetour();
            clsObjetEnvoi loObjEnvoi = new clsObjetEnvoi();
            loObjEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjEnvoi.OE_D;
            // The keys are placed on clsDonnee because loObjEnvoi is replaced per item below and
            // receives only OE_PARAM. Each call overwrites the values a previous call left.
            clsDonnee.vogUtilisateur = loObjEnvoi.OE_X;
            List<clsCompteutilisateur> loRetour = new List<clsCompteutilisateur>();
            CultureInfo custom = new CultureInfo("fr-FR");
            // The culture stays set on the thread after the method returns, and it governs the
            // ToString conversions of the mapped columns, the dates above all.
            Thread.CurrentThread.CurrentCulture = custom;

            // Every item is checked before the transaction starts. The first failure returns a
            // one-entry list, and nothing is loaded for any item.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsCompteutilisateur _loretour = new clsCompteutilisateur();
                    _loretour.clsResultat = new clsResultat();
                    _loretour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _loretour.clsResultat.SL_RESULTAT = "FALSE";
                    _loretour.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    loRetour.Add(_loretour);
                    return loRetour;
                }

                // Only the presence of TYPEOPERATION is checked. Its value is not sent to the
                // business layer.
                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCompteutilisateur _loretour = new clsCompteutilisateur();
                    _loretour.clsResultat = new clsResultat();
                    _loretour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _loretour.clsResultat.SL_RESULTAT = "FALSE";
                    _loretour.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    loRetour.Add(_loretour);
                    return loRetour;
                }
            }

            try
            {
                // All loader calls of the batch share this one transaction on clsDonnee.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    // A new request object per item carries only that item's OE_PARAM.
                    loObjEnvoi = new clsObjetEnvoi();
                    clsCompteutilisateurWSBLL loBllCompteutilisateur = new clsCompteutilisateurWSBLL();
                    loObjEnvoi.OE_PARAM = item.OE_PARAM;

                    // An exception thrown by pvgLoginID jumps to the catch blocks, so later items
                    // get no entry at all.
                    loObjRetour.SetValue(true, loBllCompteutilisateur.pvgLoginID(clsDonnee, loObjEnvoi), "Operation successfully completed !!!");

                    if (loObjRetour.OR_BOOLEEN)
                    {
                        // Only the first table is read. When it has rows, each becomes a SUCCESS
                        // entry; when it has none, one GNE0280 entry is added.
                        if (loObjRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow row in loObjRetour.OR_DATASET.Tables[0].Rows)
                            {
                                //RETOUR
                                clsCompteutilisateur _loRetour = new clsCompteutilisateur();
                                _loRetour.clsResultat = new clsResultat();

                                // DBNull columns become empty strings through ToString.
                                _loRetour.CU_CODECOMPTEUTULISATEUR = row["CU_CODECOMPTEUTULISATEUR"].ToString();
                                _loRetour.AN_CODEANTENNE = row["AN_CODEANTENNE"].ToString();
                                _loRetour.TU_CODETYPEUTILISATEUR = row["TU_CODETYPEUTILISATEUR"].ToString();
                                _loRetour.CU_NUMEROUTILISATEUR = row["CU_NUMEROUTILISATEUR"].ToString();
                                _loRetour.PO_CODEPROFIL = row["PO_CODEPROFIL"].ToString();
                                _loRetour.CO_CODECOMPTE = row["CO_CODECOMPTE"].ToString();
                                _loRetour.CU_CODECOMPTEUTULISATEURAGENT = row["CU_CODECOMPTEUTULISATEURAGENT"].ToString();
                                _loRetour.CU_ADRESSEGEOGRAPHIQUEUTILISATEUR = row["CU_ADRESSEGEOGRAPHIQUEUTILISATEUR"].ToString();
                                _loRetour.CU_NOMUTILISATEUR = row["CU_NOMUTILISATEUR"].ToString();
                                _loRetour.CU_CONTACT = row["CU_CONTACT"].ToString();
                                _loRetour.CU_EMAIL = row["CU_EMAIL"].ToString();
                                _loRetour.CU_LOGIN = row["CU_LOGIN"].ToString();
                                // The password is blanked on every returned entry, so no stored
                                // value leaves this method.
                                _loRetour.CU_MOTDEPASSE = "";
                                // Unlike pvgLogin, these dates are not reformatted, so callers of
                                // the two login methods receive date strings in different shapes.
                                _loRetour.CU_DATECREATION = row["CU_DATECREATION"].ToString();
                                _loRetour.CU_DATECLOTURE = row["CU_DATECLOTURE"].ToString();
                                _loRetour.CU_TOKEN = row["CU_TOKEN"].ToString();
                                _loRetour.PI_CODEPIECE = row["PI_CODEPIECE"].ToString();
                                _loRetour.CU_NUMEROPIECE = row["CU_NUMEROPIECE"].ToString();
                                _loRetour.CU_DATEPIECE = row["CU_DATEPIECE"].ToString();
                                _loRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                _loRetour.clsResultat.SL_RESULTAT = "TRUE";
                                _loRetour.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                loRetour.Add(_loRetour);
                            }
                        }
                        else
                        {
                            // No rows means no account matched this item's OE_PARAM, which is
                            // reported under GNE0280 with the login message.
                            clsCompteutilisateur _loRetour = new clsCompteutilisateur();
                            _loRetour.clsResultat = new clsResultat();
                            _loRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            _loRetour.clsResultat.SL_RESULTAT = "FALSE";
                            _loRetour.clsResultat.SL_MESSAGE = "Invalid login or password !!!";
                            loRetour.Add(_loRetour);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN is reported as "No items found", not as an invalid
                        // login.
                        clsCompteutilisateur _loRetour = new clsCompteutilisateur();
                        _loRetour.clsResultat = new clsResultat();
                        _loRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        _loRetour.clsResultat.SL_RESULTAT = "FALSE";
                        _loRetour.clsResultat.SL_MESSAGE = "No items found !!!";
                        loRetour.Add(_loRetour);
                    }
                }
            }
            catch (SqlException se)
            {
                // Error entries set SL_RESULTAT and SL_MESSAGE but no SL_CODEMESSAGE, and they
                // follow any entries added before the error.
                clsCompteutilisateur item = new clsCompteutilisateur();
                //RETOUR
                item.clsResultat = new clsResultat();
                item.clsResultat.SL_RESULTAT = "FALSE";
                item.clsResultat.SL_MESSAGE = se.Message;
                loRetour.Add(item);
            }
            catch (Exception e)
            {
                clsCompteutilisateur item = new clsCompteutilisateur();
                //RETOUR
                item.clsResultat = new clsResultat();
                item.clsResultat.SL_RESULTAT = "FALSE";
                item.clsResultat.SL_MESSAGE = e.Message;
                loRetour.Add(item);
            }
            finally
            {
                // The catch blocks here leave OR_BOOLEEN as last stored, so the argument after an
                // exception depends on the last completed call.
                clsDonnee.pvgTerminerTransaction(!loObjRetour.OR_BOOLEEN);
            }

            // An empty Objets list gives an empty result.
            return loRetour;
        }

        #endregion

        #region CLEAOPTIONPRESTATION
        /// <summary>
        /// Applies option changes item by item through clsCleaoptionprestationWSBLL.pvgMiseajour
        /// and returns a single clsCleaoptionprestation rather than the list it builds. The value
        /// returned is either the first validation failure or the last entry appended during
        /// processing.
        /// </summary>
        public clsCleaoptionprestation pvgMajOptionPrestation(List<clsCleaoptionprestation> Objets)
        {
            // The OR_BOOLEEN held here drives the finally block, and the catch blocks force it to
            // false.
            clsObjetRetour loObjRetour = new clsObjetRetour();
            clsObjetEnvoi loObjEnvoi = new clsObjetEnvoi();
            loObjEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjEnvoi.OE_X;
            List<clsCleaoptionprestation> loRetour = new List<clsCleaoptionprestation>();
            CultureInfo custom = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = custom;

            // Field rules depend on TYPEOPERATION. OP_CODEOPTION is required for "1" and "2",
            // while OP_LIBELLEOPTION and OP_ACTIF are required for "0" and "1". For example, "2"
            // with only a code passes, and "0" with no code but a label and an active flag passes.
            // Any other non-empty value, such as "3", skips all three field checks.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsCleaoptionprestation _loretour = new clsCleaoptionprestation();
                    _loretour.clsResultat = new clsResultat();
                    _loretour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _loretour.clsResultat.SL_RESULTAT = "FALSE";
                    _loretour.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    loRetour.Add(_loretour);
                    // Nothing has been added to loRetour before validation, so index 0 is always
                    // this error entry.
                    return loRetour[0];
                }

                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaoptionprestation _loretour = new clsCleaoptionprestation();
                    _loretour.clsResultat = new clsResultat();
                    _loretour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _loretour.clsResultat.SL_RESULTAT = "FALSE";
                    _loretour.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    loRetour.Add(_loretour);
                    return loRetour[0];
                }

                // Checks run in a fixed order, so an item missing several fields reports only the
                // first one: code, then label, then active flag.
                if (string.IsNullOrEmpty(item.OP_CODEOPTION) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCleaoptionprestation _loretour = new clsCleaoptionprestation();
                    _loretour.clsResultat = new clsResultat();
                    _loretour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _loretour.clsResultat.SL_RESULTAT = "FALSE";
                    _loretour.clsResultat.SL_MESSAGE = "Mandatory input !!! OP_CODEOPTION";
                    loRetour.Add(_loretour);
                    return loRetour[0];
                }

                if (string.IsNullOrEmpty(item.OP_LIBELLEOPTION) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaoptionprestation _loretour = new clsCleaoptionprestation();
                    _loretour.clsResultat = new clsResultat();
                    _loretour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _loretour.clsResultat.SL_RESULTAT = "FALSE";
                    _loretour.clsResultat.SL_MESSAGE = "Mandatory input !!! OP_LIBELLEOPTION";
                    loRetour.Add(_loretour);
                    return loRetour[0];
                }

                // For "1", all three fields must be present, since this check and the two above
                // all apply.
                if (string.IsNullOrEmpty(item.OP_ACTIF) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaoptionprestation _loretour = new clsCleaoptionprestation();
                    _loretour.clsResultat = new clsResultat();
                    _loretour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _loretour.clsResultat.SL_RESULTAT = "FALSE";
                    _loretour.clsResultat.SL_MESSAGE = "Mandatory input !!! OP_ACTIF";
                    loRetour.Add(_loretour);
                    return loRetour[0];
                }
            }

            try
            {
                // All pvgMiseajour calls of the batch run inside this one transaction.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    // No OE_PARAM is set on this request object; the item's data travels in the
                    // BOJ entity built below.
                    loObjEnvoi = new clsObjetEnvoi();
                    clsCleaoptionprestationWSBLL loBllOptionPrestation = new clsCleaoptionprestationWSBLL();

                    // The full namespace is needed because the alias at the top of the file binds
                    // clsCleaoptionprestation to the DTO type, while the BOJ entity is what gets
                    // passed to pvgMiseajour.
                    DrariRex.BOJ.clsCleaoptionprestation locleaoptionprestation = new DrariRex.BOJ.clsCleaoptionprestation();
                    locleaoptionprestation.OP_CODEOPTION = item.OP_CODEOPTION;
                    locleaoptionprestation.OP_LIBELLEOPTION = item.OP_LIBELLEOPTION;
                    locleaoptionprestation.OP_ACTIF = item.OP_ACTIF;
                    // TYPEOPERATION is copied onto the entity, so the business layer receives it
                    // together with the three option fields.
                    locleaoptionprestation.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;

                    // The value returned by pvgMiseajour is stored in loObjRetour, and the flag
                    // read just below comes from there.
                    loObjRetour.SetValue(true, loBllOptionPrestation.pvgMiseajour(clsDonnee, locleaoptionprestation, loObjEnvoi), "Operation successfully completed !!!");

                    // An entry is appended only when OR_BOOLEEN is true; a false flag adds nothing
                    // for that item.
                    if (loObjRetour.OR_BOOLEEN)
                    {
                        //RETOUR
                        clsCleaoptionprestation _loRetour = new clsCleaoptionprestation();
                        _loRetour.clsResultat = new clsResultat();
                        _loRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        _loRetour.clsResultat.SL_RESULTAT = "TRUE";
                        _loRetour.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                        loRetour.Add(_loRetour);
                    }
                }
            }
            catch (SqlException se)
            {
                // Setting OR_BOOLEEN to false makes finally pass true to pvgTerminerTransaction
                // after any exception, whatever the last successful item left. The error entry
                // becomes the last one and so is what the method returns.
                loObjRetour.OR_BOOLEEN = false;
                clsCleaoptionprestation item = new clsCleaoptionprestation();
                //RETOUR
                item.clsResultat = new clsResultat();
                item.clsResultat.SL_RESULTAT = "FALSE";
                item.clsResultat.SL_MESSAGE = se.Message;
                loRetour.Add(item);
            }
            catch (Exception e)
            {
                // Non-SQL exceptions get the same handling, including the forced false flag.
                loObjRetour.OR_BOOLEEN = false;
                clsCleaoptionprestation item = new clsCleaoptionprestation();
                //RETOUR
                item.clsResultat = new clsResultat();
                item.clsResultat.SL_RESULTAT = "FALSE";
                item.clsResultat.SL_MESSAGE = e.Message;
                loRetour.Add(item);
            }
            finally
            {
                // On the normal path this receives the negation of the flag stored after the last
                // pvgMiseajour call.
                clsDonnee.pvgTerminerTransaction(!loObjRetour.OR_BOOLEEN);
            }

            // The last entry is returned. With two items that both succeed, two SUCCESS entries
            // are added and the second is returned; after an exception on the second item, the
            // error entry is returned instead.
            return loRetour[loRetour.Count - 1];
        }

        /// <summary>
        /// Lists options per item through pvgChargerDansDataSet, mapping code, label and active
        /// flag from each row of the first table. Empty results and exceptions produce the same
        /// entries as in the account lists.
        /// </summary>
        public List<clsCleaoptionprestation> pvgListeOptionPrestation(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loObjRetour = new clsObjetRetour();
            clsObjetEnvoi loObjEnvoi = new clsObjetEnvoi();
            loObjEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjEnvoi.OE_X;
            List<clsCleaoptionprestation> loRetour = new List<clsCleaoptionprestation>();
            CultureInfo custom = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = custom;

            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsCleaoptionprestation _loretour = new clsCleaoptionprestation();
                    _loretour.clsResultat = new clsResultat();
                    _loretour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _loretour.clsResultat.SL_RESULTAT = "FALSE";
                    _loretour.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    loRetour.Add(_loretour);
                    return loRetour;
                }

                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaoptionprestation _loretour = new clsCleaoptionprestation();
                    _loretour.clsResultat = new clsResultat();
                    _loretour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _loretour.clsResultat.SL_RESULTAT = "FALSE";
                    _loretour.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    loRetour.Add(_loretour);
                    return loRetour;
                }
            }

            try
            {
                // The loads for all items share this transaction on clsDonnee.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    loObjEnvoi = new clsObjetEnvoi();
                    clsCleaoptionprestationWSBLL loBllOptionPrestation = new clsCleaoptionprestationWSBLL();
                    loObjEnvoi.OE_PARAM = item.OE_PARAM;

                    // Only the item's OE_PARAM reaches the loader.
                    loObjRetour.SetValue(true, loBllOptionPrestation.pvgChargerDansDataSet(clsDonnee, loObjEnvoi), "Operation successfully completed !!!");

                    if (loObjRetour.OR_BOOLEEN)
                    {
                        if (loObjRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow row in loObjRetour.OR_DATASET.Tables[0].Rows)
                            {
                                //RETOUR
                                clsCleaoptionprestation _loRetour = new clsCleaoptionprestation();
                                _loRetour.clsResultat = new clsResultat();
                                // DBNull values turn into empty strings, so an option without a
                                // label or flag has "" in those fields.
                                _loRetour.OP_CODEOPTION          = row["OP_CODEOPTION"].ToString();
                                _loRetour.OP_LIBELLEOPTION       = row["OP_LIBELLEOPTION"].ToString();
                                _loRetour.OP_ACTIF               = row["OP_ACTIF"].ToString();
                                _loRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                _loRetour.clsResultat.SL_RESULTAT = "TRUE";
                                _loRetour.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                loRetour.Add(_loRetour);
                            }
                        }
                        else
                        {
                            // An empty first table adds one GNE0280 entry, and the loop moves on
                            // to the next item.
                            clsCleaoptionprestation _loRetour = new clsCleaoptionprestation();
                            _loRetour.clsResultat = new clsResultat();
                            _loRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            _loRetour.clsResultat.SL_RESULTAT = "FALSE";
                            _loRetour.clsResultat.SL_MESSAGE = "No items found !!!";
                            loRetour.Add(_loRetour);
                        }
                    }
                    else
                    {
                        clsCleaoptionprestation _loRetour = new clsCleaoptionprestation();
                        _loRetour.clsResultat = new clsResultat();
                        _loRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        _loRetour.clsResultat.SL_RESULTAT = "FALSE";
                        _loRetour.clsResultat.SL_MESSAGE = "No items found !!!";
                        loRetour.Add(_loRetour);
                    }
                }
            }
            catch (SqlException se)
            {
                // Error entries carry no SL_CODEMESSAGE, and they end the loop.
                clsCleaoptionprestation item = new clsCleaoptionprestation();
                //RETOUR
                item.clsResultat = new clsResultat();
                item.clsResultat.SL_RESULTAT = "FALSE";
                item.clsResultat.SL_MESSAGE = se.Message;
                loRetour.Add(item);
            }
            catch (Exception e)
            {
                clsCleaoptionprestation item = new clsCleaoptionprestation();
                //RETOUR
                item.clsResultat = new clsResultat();
                item.clsResultat.SL_RESULTAT = "FALSE";
                item.clsResultat.SL_MESSAGE = e.Message;
                loRetour.Add(item);
            }
            finally
            {
                // The catch blocks here do not reset OR_BOOLEEN, unlike pvgMajOptionPrestation.
                clsDonnee.pvgTerminerTransaction(!loObjRetour.OR_BOOLEEN);
            }

            return loRetour;
        }

        /// <summary>
        /// Selection-list variant in which only OP_CODEOPTION and OP_LIBELLEOPTION are mapped, so
        /// OP_ACTIF is left unset on each entry.
        /// </summary>
        public List<clsCleaoptionprestation> pvgListeOptionPrestationCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loObjRetour = new clsObjetRetour();
            clsObjetEnvoi loObjEnvoi = new clsObjetEnvoi();
            loObjEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjEnvoi.OE_X;
            List<clsCleaoptionprestation> loRetour = new List<clsCleaoptionprestation>();
            CultureInfo custom = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = custom;

            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsCleaoptionprestation _loretour = new clsCleaoptionprestation();
                    _loretour.clsResultat = new clsResultat();
                    _loretour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _loretour.clsResultat.SL_RESULTAT = "FALSE";
                    _loretour.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    loRetour.Add(_loretour);
                    return loRetour;
                }

                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaoptionprestation _loretour = new clsCleaoptionprestation();
                    _loretour.clsResultat = new clsResultat();
                    _loretour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _loretour.clsResultat.SL_RESULTAT = "FALSE";
                    _loretour.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    loRetour.Add(_loretour);
                    return loRetour;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    loObjEnvoi = new clsObjetEnvoi();
                    clsCleaoptionprestationWSBLL loBllOptionPrestation = new clsCleaoptionprestationWSBLL();
                    loObjEnvoi.OE_PARAM = item.OE_PARAM;

                    // pvgChargerDansDataSetPourCombo supplies the rows, and its table needs only
                    // the two columns read below.
                    loObjRetour.SetValue(true, loBllOptionPrestation.pvgChargerDansDataSetPourCombo(clsDonnee, loObjEnvoi), "Operation successfully completed !!!");

                    if (loObjRetour.OR_BOOLEEN)
                    {
                        if (loObjRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow row in loObjRetour.OR_DATASET.Tables[0].Rows)
                            {
                                //RETOUR
                                clsCleaoptionprestation _loRetour = new clsCleaoptionprestation();
                                _loRetour.clsResultat = new clsResultat();
                                // Code and label are the only values read from each row.
                                _loRetour.OP_CODEOPTION = row["OP_CODEOPTION"].ToString();
                                _loRetour.OP_LIBELLEOPTION =  row["OP_LIBELLEOPTION"].ToString();
                                _loRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                _loRetour.clsResultat.SL_RESULTAT = "TRUE";
                                _loRetour.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";

                                loRetour.Add(_loRetour);
                            }
                        }
                        else
                        {
                            // An empty result still yields one GNE0280 entry, so a selection list
                            // built from this must skip FALSE entries.
                            clsCleaoptionprestation _loRetour = new clsCleaoptionprestation();
                            _loRetour.clsResultat = new clsResultat();
                            _loRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            _loRetour.clsResultat.SL_RESULTAT = "FALSE";
                            _loRetour.clsResultat.SL_MESSAGE = "No items found !!!";
                            loRetour.Add(_loRetour);
                        }
                    }
                    else
                    {
                        clsCleaoptionprestation _loRetour = new clsCleaoptionprestation();
                        _loRetour.clsResultat = new clsResultat();
                        _loRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        _loRetour.clsResultat.SL_RESULTAT = "FALSE";
                        _loRetour.clsResultat.SL_MESSAGE = "No items found !!!";
                        loRetour.Add(_loRetour);
                    }
                }
            }
            catch (SqlException se)
            {
                clsCleaoptionprestation item = new clsCleaoptionprestation();
                //RETOUR
                item.clsResultat = new clsResultat();
                item.clsResultat.SL_RESULTAT = "FALSE";
                item.clsResultat.SL_MESSAGE = se.Message;
                loRetour.Add(item);
            }
            catch (Exception e)
            {
                clsCleaoptionprestation item = new clsCleaoptionprestation();
                //RETOUR
                item.clsResultat = new clsResultat();
                item.clsResultat.SL_RESULTAT = "FALSE";
                item.clsResultat.SL_MESSAGE = e.Message;
                loRetour.Add(item);
            }
            finally
            {
                // The transaction is ended with the negation of the last stored OR_BOOLEEN.
                clsDonnee.pvgTerminerTransaction(!loObjRetour.OR_BOOLEEN);
            }

            // An empty Objets list gives an empty result, since neither loop adds anything.
            return loRetour;
        }

        #endregion

    }
}
