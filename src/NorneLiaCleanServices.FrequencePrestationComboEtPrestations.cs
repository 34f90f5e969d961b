/*
 * Provides a combo list of prestation frequencies, plus create/update, full list and combo list
 * operations for prestations. Each is built the same way: read OE_D and OE_X onto the class's
 * clsDonnee member, set the thread culture to fr-FR, check mandatory inputs across the whole
 * batch, then run every element inside one transaction opened by pvgDemarrerTransaction and closed
 * in finally by pvgTerminerTransaction. Reads go through a WSBLL loader that returns a dataset
 * inside a clsObjetRetour, and its first table is mapped row by row into DTOs. The write maps each
 * DTO onto the BOJ type and calls pvgMiseajour. Outcomes travel back as DTOs carrying a
 * clsResultat with SUCCESS, GNE0001, GNE0280 or a caught exception's message.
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
using clsCleaprestations = DrariRex.DTO.clsCleaprestations;
using clsCleaprestationfrequence = DrariRex.DTO.clsCleaprestationfrequence;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;
namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        #region GESTION FREQUENCE PRESTATIONS

        /// <summary>
        /// For each request element, passes its OE_PARAM to
        /// clsCleaprestationfrequenceWSBLL.pvgChargerDansDataSetPourCombo and maps the returned
        /// code and label pairs. The results of all elements are returned together in one list.
        /// </summary>
        public List<clsCleaprestationfrequence> pvgListeFrequencePrestationCombo(List<clsObjetEnvoiListe> Objets)
        {
            // The locals clsObjetRetour and clsObjetEnvoi reuse their type names. After new, the
            // name still denotes the type, and through the alias clsObjetEnvoi is the BOJ one.
            var clsObjetRetour = new clsObjetRetour();
            var clsObjetEnvoi = new clsObjetEnvoi();
            // The settings are stored on clsDonnee before the transaction is opened, as in the
            // other operations of this class.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            // One list gathers the rows of every element plus any GNE0280 markers and at most one
            // exception entry.
            var retour = new List<clsCleaprestationfrequence>();
            // fr-FR is set on the current thread and is not restored afterwards. This method
            // parses no dates, but later code on the same thread sees this culture.
            CultureInfo uiCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = uiCulture;

            #region CHAMPS OBLIGATOIRES

            // All elements are checked before the transaction starts. The first element with a
            // null envelope or an empty TYPEOPERATION ends the call with a single GNE0001 entry,
            // and nothing is loaded.
            foreach (var objet in Objets)
            {
                if (objet.clsObjetEnvoi == null)
                {
                    var erreur = new clsCleaprestationfrequence();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";
                    erreur.clsResultat.SL_MESSAGE = $"Mandatory input !!! clsObjetEnvoi";
                    retour.Add(erreur);
                    return retour;
                }
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var erreur = new clsCleaprestationfrequence();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";
                    erreur.clsResultat.SL_MESSAGE = $"Mandatory input !!! TYPEOPERATION";
                    retour.Add(erreur);
                    return retour;
                }
            }
            #endregion

            try
            {
                // Opened once for the whole batch; finally closes it exactly once, including when
                // an element throws.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var objet in Objets)
                {
                    //initialiser l'objet Envoi
                    clsObjetEnvoi = new clsObjetEnvoi();
                    var clsCleaprestationfrequenceWSBLL = new clsCleaprestationfrequenceWSBLL();
                    // Only the fresh per-element send object is given to the BLL. It carries the
                    // caller's OE_PARAM unchanged, but not the OE_D and OE_X values set on the
                    // first object.
                    clsObjetEnvoi.OE_PARAM = objet.OE_PARAM;

                    // SetValue stores the BLL outcome in clsObjetRetour. OR_BOOLEEN and OR_DATASET
                    // are read from it next, and only Tables[0] is used.
                    clsObjetRetour.SetValue(true, clsCleaprestationfrequenceWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // An empty first table and a false outcome add the same GNE0280 entry for
                        // this element, then the loop continues with the next element.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow item in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var objFrequencePrestation = new clsCleaprestationfrequence();
                                objFrequencePrestation.clsResultat = new clsResultat();
                                // Only the code and label columns are read. A DBNull value becomes
                                // an empty string through ToString.
                                objFrequencePrestation.PF_CODENATUREPRESTATIONFREQUENCE = item["PF_CODENATUREPRESTATIONFREQUENCE"].ToString();
                                objFrequencePrestation.PF_LIBELLEPRESTATIONFREQUENCE = item["PF_LIBELLEPRESTATIONFREQUENCE"].ToString();
                                objFrequencePrestation.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objFrequencePrestation.clsResultat.SL_RESULTAT = "TRUE";
                                objFrequencePrestation.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                retour.Add(objFrequencePrestation);
                            }
                        }
                        else
                        {
                            var erreur = new clsCleaprestationfrequence();
                            erreur.clsResultat = new clsResultat();
                            erreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            erreur.clsResultat.SL_RESULTAT = "FALSE";
                            erreur.clsResultat.SL_MESSAGE = "No items found !!!";
                            retour.Add(erreur);
                        }
                    }
                    else
                    {
                        var erreur = new clsCleaprestationfrequence();
                        erreur.clsResultat = new clsResultat();
                        erreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        erreur.clsResultat.SL_RESULTAT = "FALSE";
                        erreur.clsResultat.SL_MESSAGE = "No items found !!!";
                        retour.Add(erreur);
                    }
                }

            }
            catch (SqlException ex)
            {
                // An exception leaves the loop, so later elements are skipped. Earlier entries
                // stay ahead of this error entry, which has no SL_CODEMESSAGE.
                var erreur = new clsCleaprestationfrequence();
                erreur.clsResultat = new clsResultat();
                erreur.clsResultat.SL_RESULTAT = "FALSE";
                erreur.clsResultat.SL_MESSAGE = ex.Message;
                retour.Add(erreur);
            }
            catch (Exception ex)
            {
                var erreur = new clsCleaprestationfrequence();
                erreur.clsResultat = new clsResultat();
                erreur.clsResultat.SL_RESULTAT = "FALSE";
                erreur.clsResultat.SL_MESSAGE = ex.Message;
                retour.Add(erreur);
            }
            finally
            {
                // The flag is the negation of the last OR_BOOLEEN. The catch blocks in this method
                // do not change it, so it follows the last SetValue.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return retour;
        }

        #endregion

        #region GESTION PRESTATIONS
        /// <summary>
        /// Writes a batch of prestations through clsCleaprestationsWSBLL.pvgMiseajour inside one
        /// transaction. It returns a single DTO: the first validation error found, or else the last
        /// entry added while processing.
        /// </summary>
        public clsCleaprestations pvgMajPrestations(List<clsCleaprestations> Objets)
        {
            var clsObjetRetour = new clsObjetRetour();
            var clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            // retour can hold one success DTO per element that reports true, plus at most one
            // exception entry; only one of them is returned.
            var retour = new List<clsCleaprestations>();
            CultureInfo uiCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = uiCulture;

            #region CHAMPS OBLIGATOIRES

            // Validation covers the whole batch before any write, so a single invalid element
            // stops every element from being written.
            foreach (var objet in Objets)
            {
                if (objet.clsObjetEnvoi == null)
                {
                    var erreur = new clsCleaprestations();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";
                    erreur.clsResultat.SL_MESSAGE = $"Mandatory input !!! clsObjetEnvoi";
                    retour.Add(erreur);
                    // The list is empty before this point, so index 0 is the error just added.
                    return retour[0];
                }
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var erreur = new clsCleaprestations();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";
                    erreur.clsResultat.SL_MESSAGE = $"Mandatory input !!! TYPEOPERATION";
                    retour.Add(erreur);
                    return retour[0];
                }
                // PR_CODEPRESTATION is required for "1" and "2" but not for "0", where it may be
                // empty and is passed on as it is.
                if (string.IsNullOrEmpty(objet.PR_CODEPRESTATION)
                    && (objet.clsObjetEnvoi.TYPEOPERATION == "1" || objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var erreur = new clsCleaprestations();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";
                    erreur.clsResultat.SL_MESSAGE = $"Mandatory input !!! PR_CODEPRESTATION";
                    retour.Add(erreur);
                    return retour[0];
                }
                // The remaining checks apply only to "0" and "1". With "2", only the envelope,
                // TYPEOPERATION and PR_CODEPRESTATION are checked, and any other TYPEOPERATION
                // value needs nothing beyond itself.
                if (string.IsNullOrEmpty(objet.TP_CODETYPEPRESTATION)
                    && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var erreur = new clsCleaprestations();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";
                    erreur.clsResultat.SL_MESSAGE = $"Mandatory input !!! TP_CODETYPEPRESTATION";
                    retour.Add(erreur);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(objet.PR_LIBELLEPRESTATION)
                    && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var erreur = new clsCleaprestations();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";
                    erreur.clsResultat.SL_MESSAGE = $"Mandatory input !!! PR_LIBELLEPRESTATION";
                    retour.Add(erreur);
                    return retour[0];
                }
                // The field name is checked exactly as it is spelled on the DTO, and the error
                // message repeats that spelling.
                if (string.IsNullOrEmpty(objet.CU_CODECOMPTEUTULISATEURAGENT)
                    && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var erreur = new clsCleaprestations();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";
                    erreur.clsResultat.SL_MESSAGE = $"Mandatory input !!! CU_CODECOMPTEUTULISATEURAGENT";
                    retour.Add(erreur);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(objet.PR_DESCRIPTION)
                    && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var erreur = new clsCleaprestations();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";
                    erreur.clsResultat.SL_MESSAGE = $"Mandatory input !!! PR_DESCRIPTION";
                    retour.Add(erreur);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(objet.PR_URLIMAGE)
                    && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var erreur = new clsCleaprestations();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";
                    erreur.clsResultat.SL_MESSAGE = $"Mandatory input !!! PR_URLIMAGE";
                    retour.Add(erreur);
                    return retour[0];
                }
                // Date strings are only checked for presence here. Their format is first tested
                // when DateTime.Parse runs inside the try block.
                if (string.IsNullOrEmpty(objet.PR_DATESAISIE)
                    && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var erreur = new clsCleaprestations();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";
                    erreur.clsResultat.SL_MESSAGE = $"Mandatory input !!! PR_DATESAISIE";
                    retour.Add(erreur);
                    return retour[0];
                }
                // PR_DATECLOTURE is mandatory for "0" and "1" like the other fields. For "2" an
                // empty value is allowed and becomes 1900-01-01 in the mapping.
                if (string.IsNullOrEmpty(objet.PR_DATECLOTURE)
                    && (objet.clsObjetEnvoi.TYPEOPERATION == "0" || objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var erreur = new clsCleaprestations();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";
                    erreur.clsResultat.SL_MESSAGE = $"Mandatory input !!! PR_DATECLOTURE";
                    retour.Add(erreur);
                    return retour[0];
                }
            }
            #endregion

            try
            {
                // One transaction covers every write in the batch, and finally closes it once.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var objet in Objets)
                {
                    //initialiser l'objet Envoi
                    clsObjetEnvoi = new clsObjetEnvoi();
                    // The send object passed to pvgMiseajour is new for each element and gets no
                    // OE_PARAM. All element data reaches the BLL through the BOJ object.
                    var clsCleaprestationsWSBLL = new clsCleaprestationsWSBLL();
                    // The BOJ type is written in full because the alias at the top binds the bare
                    // name clsCleaprestations to the DTO type, which retour and retour2 use.
                    var clsCleaprestations = new DrariRex.BOJ.clsCleaprestations();

                    clsCleaprestations.PR_CODEPRESTATION = objet.PR_CODEPRESTATION;
                    clsCleaprestations.TP_CODETYPEPRESTATION = objet.TP_CODETYPEPRESTATION;
                    clsCleaprestations.PR_LIBELLEPRESTATION = objet.PR_LIBELLEPRESTATION;
                    clsCleaprestations.CU_CODECOMPTEUTULISATEURAGENT = objet.CU_CODECOMPTEUTULISATEURAGENT;
                    clsCleaprestations.PR_DESCRIPTION = objet.PR_DESCRIPTION;
                    clsCleaprestations.PR_URLIMAGE = objet.PR_URLIMAGE;
                    // An empty date becomes 1900-01-01. Any other value is parsed under fr-FR in
                    // day-month-year order, and an unreadable one throws FormatException, which is
                    // caught below as a FALSE result that ends the batch.
                    clsCleaprestations.PR_DATECLOTURE = !string.IsNullOrEmpty(objet.PR_DATECLOTURE) ? DateTime.Parse(objet.PR_DATECLOTURE) : new DateTime(1900, 1, 1);
                    clsCleaprestations.PR_DATESAISIE = !string.IsNullOrEmpty(objet.PR_DATESAISIE) ? DateTime.Parse(objet.PR_DATESAISIE) : new DateTime(1900, 1, 1);
                    // TYPEOPERATION goes from the envelope onto the BOJ object, where it tells
                    // pvgMiseajour which operation to run.
                    clsCleaprestations.TYPEOPERATION = objet.clsObjetEnvoi.TYPEOPERATION;
                    //1)Mise à jour de la base de données
                    clsObjetRetour.SetValue(true, clsCleaprestationsWSBLL.pvgMiseajour(clsDonnee, clsCleaprestations, clsObjetEnvoi), "Operation successfully completed !!!");

                    // A false outcome adds no entry, and the loop goes on with the next element.
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        var retour2 = new clsCleaprestations();
                        retour2.clsResultat = new clsResultat();
                        retour2.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        retour2.clsResultat.SL_RESULTAT = "TRUE";
                        retour2.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        retour.Add(retour2);
                    }

                }
            }
            catch (SqlException ex)
            {
                // Forcing OR_BOOLEEN to false makes finally pass true to pvgTerminerTransaction
                // after any exception, whatever the earlier elements reported.
                clsObjetRetour.OR_BOOLEEN = false;
                var erreur = new clsCleaprestations();
                erreur.clsResultat = new clsResultat();
                erreur.clsResultat.SL_RESULTAT = "FALSE";
                erreur.clsResultat.SL_MESSAGE = ex.Message;
                retour.Add(erreur);
            }
            catch (Exception ex)
            {
                // Same handling for any other exception, including a FormatException from the date
                // parsing above.
                clsObjetRetour.OR_BOOLEEN = false;
                var erreur = new clsCleaprestations();
                erreur.clsResultat = new clsResultat();
                erreur.clsResultat.SL_RESULTAT = "FALSE";
                erreur.clsResultat.SL_MESSAGE = ex.Message;
                retour.Add(erreur);
            }
            finally
            {
                // The flag passed is the negation of the last outcome. It is true after a caught
                // exception and false when the last pvgMiseajour reported true.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // Returns the last entry: the exception DTO if one was caught, otherwise the success
            // DTO of the last element that reported true.
            return retour[retour.Count - 1];
        }

        /// <summary>
        /// For each element, loads prestations through pvgChargerDansDataSet with the caller's
        /// OE_PARAM and maps all eight columns of each row. The results of every element are
        /// concatenated into one list.
        /// </summary>
        public List<clsCleaprestations> pvgListePrestations(List<clsObjetEnvoiListe> Objets)
        {
            var clsObjetRetour = new clsObjetRetour();
            var clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            var retour = new List<clsCleaprestations>();
            CultureInfo uiCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = uiCulture;

            #region CHAMPS OBLIGATOIRES

            // Only the envelope and TYPEOPERATION are required here. OE_PARAM is passed to the BLL
            // without any check.
            foreach (var objet in Objets)
            {
                if (objet.clsObjetEnvoi == null)
                {
                    var erreur = new clsCleaprestations();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";
                    erreur.clsResultat.SL_MESSAGE = $"Mandatory input !!! clsObjetEnvoi";
                    retour.Add(erreur);
                    return retour;
                }
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var erreur = new clsCleaprestations();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";
                    erreur.clsResultat.SL_MESSAGE = $"Mandatory input !!! TYPEOPERATION";
                    retour.Add(erreur);
                    return retour;
                }
            }
            #endregion

            try
            {
                // A single transaction covers the loads of all elements and is closed in finally.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var objet in Objets)
                {
                    //initialiser l'objet Envoi
                    clsObjetEnvoi = new clsObjetEnvoi();
                    var clsCleaprestationsWSBLL = new clsCleaprestationsWSBLL();
                    clsObjetEnvoi.OE_PARAM = objet.OE_PARAM;

                    // The dataset comes back inside clsObjetRetour, and only its first table is
                    // mapped below.
                    clsObjetRetour.SetValue(true, clsCleaprestationsWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Zero rows and a false outcome add the same GNE0280 entry, so the result
                        // alone does not show which case occurred.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow item in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var objPrestation = new clsCleaprestations();
                                objPrestation.clsResultat = new clsResultat();
                                // Text columns are taken through ToString, so a DBNull value
                                // arrives as an empty string rather than null.
                                objPrestation.PR_CODEPRESTATION = item["PR_CODEPRESTATION"].ToString();
                                objPrestation.TP_CODETYPEPRESTATION = item["TP_CODETYPEPRESTATION"].ToString();
                                objPrestation.PR_LIBELLEPRESTATION = item["PR_LIBELLEPRESTATION"].ToString();
                                objPrestation.CU_CODECOMPTEUTULISATEURAGENT = item["CU_CODECOMPTEUTULISATEURAGENT"].ToString();
                                objPrestation.PR_DESCRIPTION = item["PR_DESCRIPTION"].ToString();
                                objPrestation.PR_URLIMAGE = item["PR_URLIMAGE"].ToString();
                                // Only PR_DATECLOTURE and PR_DATESAISIE pass through
                                // pvgFormaterDate. The other columns keep their plain text form.
                                objPrestation.PR_DATECLOTURE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(item["PR_DATECLOTURE"].ToString());
                                objPrestation.PR_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(item["PR_DATESAISIE"].ToString());

                                objPrestation.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objPrestation.clsResultat.SL_RESULTAT = "TRUE";
                                objPrestation.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                retour.Add(objPrestation);
                            }
                        }
                        else
                        {
                            var erreur = new clsCleaprestations();
                            erreur.clsResultat = new clsResultat();
                            erreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            erreur.clsResultat.SL_RESULTAT = "FALSE";
                            erreur.clsResultat.SL_MESSAGE = "No items found !!!";
                            retour.Add(erreur);
                        }
                    }
                    else
                    {
                        var erreur = new clsCleaprestations();
                        erreur.clsResultat = new clsResultat();
                        erreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        erreur.clsResultat.SL_RESULTAT = "FALSE";
                        erreur.clsResultat.SL_MESSAGE = "No items found !!!";
                        retour.Add(erreur);
                    }
                }

            }
            catch (SqlException ex)
            {
                // The loop ends at the first exception. Rows already mapped stay in the list ahead
                // of this entry, which has no SL_CODEMESSAGE.
                var erreur = new clsCleaprestations();
                erreur.clsResultat = new clsResultat();
                erreur.clsResultat.SL_RESULTAT = "FALSE";
                erreur.clsResultat.SL_MESSAGE = ex.Message;
                retour.Add(erreur);
            }
            catch (Exception ex)
            {
                var erreur = new clsCleaprestations();
                erreur.clsResultat = new clsResultat();
                erreur.clsResultat.SL_RESULTAT = "FALSE";
                erreur.clsResultat.SL_MESSAGE = ex.Message;
                retour.Add(erreur);
            }
            finally
            {
                // The flag follows the last SetValue, since neither catch block changes OR_BOOLEEN
                // in this method.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // Returns the whole list. It is empty only when Objets is empty.
            return retour;
        }

        /// <summary>
        /// Same flow as pvgListePrestations, but loads through pvgChargerDansDataSetPourCombo and
        /// reads only PR_CODEPRESTATION and PR_LIBELLEPRESTATION from each row.
        /// </summary>
        public List<clsCleaprestations> pvgListePrestationsCombo(List<clsObjetEnvoiListe> Objets)
        {
            var clsObjetRetour = new clsObjetRetour();
            var clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            var retour = new List<clsCleaprestations>();
            CultureInfo uiCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = uiCulture;

            #region CHAMPS OBLIGATOIRES

            // The first element with a null envelope or an empty TYPEOPERATION returns a one-entry
            // GNE0001 list, before any transaction is opened.
            foreach (var objet in Objets)
            {
                if (objet.clsObjetEnvoi == null)
                {
                    var erreur = new clsCleaprestations();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";
                    erreur.clsResultat.SL_MESSAGE = $"Mandatory input !!! clsObjetEnvoi";
                    retour.Add(erreur);
                    return retour;
                }
                if (string.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var erreur = new clsCleaprestations();
                    erreur.clsResultat = new clsResultat();
                    erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    erreur.clsResultat.SL_RESULTAT = "FALSE";
                    erreur.clsResultat.SL_MESSAGE = $"Mandatory input !!! TYPEOPERATION";
                    retour.Add(erreur);
                    return retour;
                }
            }
            #endregion

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var objet in Objets)
                {
                    //initialiser l'objet Envoi
                    clsObjetEnvoi = new clsObjetEnvoi();
                    var clsCleaprestationsWSBLL = new clsCleaprestationsWSBLL();
                    // The caller's OE_PARAM is passed through unchanged as the filter for the
                    // combo loader.
                    clsObjetEnvoi.OE_PARAM = objet.OE_PARAM;

                    clsObjetRetour.SetValue(true, clsCleaprestationsWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // An empty first table and a false outcome both add a GNE0280 entry for
                        // this element.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow item in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var objPrestation = new clsCleaprestations();
                                objPrestation.clsResultat = new clsResultat();
                                // Only the code and label are mapped. A DBNull value becomes an
                                // empty string.
                                objPrestation.PR_CODEPRESTATION = item["PR_CODEPRESTATION"].ToString();
                                objPrestation.PR_LIBELLEPRESTATION = item["PR_LIBELLEPRESTATION"].ToString();
                                objPrestation.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objPrestation.clsResultat.SL_RESULTAT = "TRUE";
                                objPrestation.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                retour.Add(objPrestation);
                            }
                        }
                        else
                        {
                            var erreur = new clsCleaprestations();
                            erreur.clsResultat = new clsResultat();
                            erreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            erreur.clsResultat.SL_RESULTAT = "FALSE";
                            erreur.clsResultat.SL_MESSAGE = "No items found !!!";
                            retour.Add(erreur);
                        }
                    }
                    else
                    {
                        var erreur = new clsCleaprestations();
                        erreur.clsResultat = new clsResultat();
                        erreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        erreur.clsResultat.SL_RESULTAT = "FALSE";
                        erreur.clsResultat.SL_MESSAGE = "No items found !!!";
                        retour.Add(erreur);
                    }
                }

            }
            catch (SqlException ex)
            {
                // An exception stops the remaining elements. Its message becomes the last entry of
                // the list, with no SL_CODEMESSAGE.
                var erreur = new clsCleaprestations();
                erreur.clsResultat = new clsResultat();
                erreur.clsResultat.SL_RESULTAT = "FALSE";
                erreur.clsResultat.SL_MESSAGE = ex.Message;
                retour.Add(erreur);
            }
            catch (Exception ex)
            {
                var erreur = new clsCleaprestations();
                erreur.clsResultat = new clsResultat();
                erreur.clsResultat.SL_RESULTAT = "FALSE";
                erreur.clsResultat.SL_MESSAGE = ex.Message;
                retour.Add(erreur);
            }
            finally
            {
                // Passes the negation of the last recorded OR_BOOLEEN, which the catch blocks
                // leave as it was.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return retour;
        }
        

        #endregion

    }
}
