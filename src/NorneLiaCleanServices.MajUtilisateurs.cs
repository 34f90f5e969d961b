/*
 * Creates, updates or otherwise processes user accounts in two passes over the submitted list, and
 * returns one result object. The first pass only validates: the first missing mandatory value ends
 * the call at once with a failure result, before any database work starts. The second pass runs
 * inside one transaction opened on the shared clsDonnee object. For each item it saves the
 * account, then any attached agent and actor, linking them to the code the account save returned.
 * Catch blocks turn exceptions into failure entries, and the finally block closes the transaction
 * according to the shared success flag.
 */
using DrariRex.DTO;
using DrariRex.DTO.Common;
using DrariRex.WSBLL;
using DrariRex.WSTOOLS;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Threading;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        /// <summary>
        /// Which fields are required depends on clsObjetEnvoi.TYPEOPERATION. "0" and "1" need the
        /// full set of account fields, and "1" and "2" need CU_CODECOMPTEUTULISATEUR. Any other
        /// non-empty value passes with only clsObjetEnvoi and TYPEOPERATION present. The value
        /// returned is always the last entry added to ListeObjetRetour, so a batch reports only its
        /// final outcome.
        /// </summary>
        public clsCompteutilisateur pvgMajUtilisateurs(List<clsCompteutilisateur> Objets)
        {
            #region Code à personnaliser

            #region Sécurité 

            // Single return object shared by every item of the save pass. Its OR_BOOLEEN is
            // overwritten by each account save, and the finally block reads its last value.
            DrariRex.BOJ.clsObjetRetour clsObjetRetour = new DrariRex.BOJ.clsObjetRetour();
            // The configuration values read into this object reach the data layer only through
            // clsDonnee. The save pass replaces this variable with fresh, empty instances before
            // each call.
            DrariRex.BOJ.clsObjetEnvoi clsObjetEnvoi = new DrariRex.BOJ.clsObjetEnvoi();
            // Both settings are copied onto clsDonnee, the connection object every business-layer
            // call below receives. It must therefore be set before the transaction is opened.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            // Collects result entries. Validation failures add exactly one entry and return it at
            // index 0. The save pass adds one success entry per saved account, plus one error
            // entry if an exception is caught.
            List<clsCompteutilisateur> ListeObjetRetour = new List<clsCompteutilisateur>();
            //La virgule des decimals
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            // French culture makes DateTime.Parse below read day before month and expect a comma
            // as the decimal separator. Nothing in this method restores the previous culture, so
            // the setting stays on the thread after the call.
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            // Validation pass. Every item is checked before the transaction is opened, so one
            // invalid item in position three stops the whole batch, and items one and two are
            // never saved.
            foreach (var clsCompteutilisateur in Objets)
            {
                #region Methode  : SetUpdateFeed

                #region clsObjetEnvoi

                // clsObjetEnvoi carries TYPEOPERATION. Every later check dereferences it, so a
                // missing object must be rejected first.
                if (clsCompteutilisateur.clsObjetEnvoi == null)
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    // GNE0001 is the code every missing-field failure in this pass uses. Only
                    // SL_MESSAGE tells the caller which field was absent.
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "clsObjetEnvoi";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    // The list is still empty when validation fails, so index 0 is the entry just
                    // added. Returning here skips the transaction entirely.
                    return ListeObjetRetour[0];
                }

                #endregion

                #region TYPEOPERATION

                // An empty TYPEOPERATION cannot match any of the operation codes tested below. It
                // is rejected explicitly so it cannot slip through every conditional check.
                if (String.IsNullOrEmpty(clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "TYPEOPERATION";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }

                #endregion

                #region CU_CODECOMPTEUTULISATEUR

                // The account code is required only for operations "1" and "2". For "0" it may be
                // empty, which fits the save step using the code the account save returns, rather
                // than this input, to link the agent and the actor.
                if ((String.IsNullOrEmpty(clsCompteutilisateur.CU_CODECOMPTEUTULISATEUR) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "2")))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "CU_CODECOMPTEUTULISATEUR";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }

                #endregion

                #region CU_NUMEROUTILISATEUR
                // From here on, each account field is required only when TYPEOPERATION is "0" or
                // "1". With "2" all of them may be empty. For example, a request with
                // TYPEOPERATION "2" and only CU_CODECOMPTEUTULISATEUR set passes validation.
                if ((String.IsNullOrEmpty(clsCompteutilisateur.CU_NUMEROUTILISATEUR) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "CU_NUMEROUTILISATEUR ou top_secondaire ou top_superieur";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }
                #endregion

                #region CU_NOMUTILISATEUR
                if ((String.IsNullOrEmpty(clsCompteutilisateur.CU_NOMUTILISATEUR) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "CU_NOMUTILISATEUR";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }
                #endregion

                #region CU_DATECREATION
                // CU_DATECREATION is only checked for emptiness here. Its format is first tested
                // when DateTime.Parse runs inside the transaction, so a malformed date surfaces as
                // a caught exception, not as GNE0001.
                if ((String.IsNullOrEmpty(clsCompteutilisateur.CU_DATECREATION) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "CU_DATECREATION";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }
                #endregion

                #region AN_CODEANTENNE
                if ((String.IsNullOrEmpty(clsCompteutilisateur.AN_CODEANTENNE) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "AN_CODEANTENNE";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }
                #endregion

                #region TU_CODETYPEUTILISATEUR
                if ((String.IsNullOrEmpty(clsCompteutilisateur.TU_CODETYPEUTILISATEUR) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "TU_CODETYPEUTILISATEUR";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }
                #endregion

                #region PO_CODEPROFIL
                if ((String.IsNullOrEmpty(clsCompteutilisateur.PO_CODEPROFIL) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "PO_CODEPROFIL";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }
                #endregion

                #region CO_CODECOMPTE
                if ((String.IsNullOrEmpty(clsCompteutilisateur.CO_CODECOMPTE) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "CO_CODECOMPTE";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }

                #endregion

                #region CU_CODECOMPTEUTULISATEURAGENT
                if ((String.IsNullOrEmpty(clsCompteutilisateur.CU_CODECOMPTEUTULISATEURAGENT) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "CU_CODECOMPTEUTULISATEURAGENT";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }
                #endregion

                #region CU_ADRESSEGEOGRAPHIQUEUTILISATEUR
                if ((String.IsNullOrEmpty(clsCompteutilisateur.CU_ADRESSEGEOGRAPHIQUEUTILISATEUR) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "CU_ADRESSEGEOGRAPHIQUEUTILISATEUR";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }
                #endregion

                #region CU_CONTACT
                if ((String.IsNullOrEmpty(clsCompteutilisateur.CU_CONTACT) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "CU_CONTACT";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }
                #endregion

                #region CU_LOGIN
                // CU_LOGIN and CU_MOTDEPASSE are both required for "0" and "1". The password is
                // later passed unchanged to the data layer and, for operation "0", to SendEmail.
                if ((String.IsNullOrEmpty(clsCompteutilisateur.CU_LOGIN) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "CU_LOGIN";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }
                #endregion

                #region CU_MOTDEPASSE
                if ((String.IsNullOrEmpty(clsCompteutilisateur.CU_MOTDEPASSE) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "CU_MOTDEPASSE";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }
                #endregion

                #region CU_EMAIL
                // For operation "0" this check guarantees CU_EMAIL is non-empty. The save pass
                // relies on that when it calls Contains on the address.
                if ((String.IsNullOrEmpty(clsCompteutilisateur.CU_EMAIL) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "CU_EMAIL";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }
                #endregion

                #region CU_DATEPIECE
                // CU_DATEPIECE is mandatory for "0" and "1". When it is empty under another
                // operation, the save step substitutes its fixed fallback date.
                if ((String.IsNullOrEmpty(clsCompteutilisateur.CU_DATEPIECE) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "CU_DATEPIECE";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }
                #endregion

                #region CU_NUMEROPIECE
                if ((String.IsNullOrEmpty(clsCompteutilisateur.CU_NUMEROPIECE) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                    TempObjectRetour2.clsResultat = new clsResultat();
                    TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                    TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "CU_NUMEROPIECE";
                    ListeObjetRetour.Add(TempObjectRetour2);
                    return ListeObjetRetour[0];
                }
                #endregion

                #region clsActeur
                // clsActeur
                #region clsObjetEnvoi
                if (clsCompteutilisateur.clsActeur != null)
                {
                    // An attached actor must carry its own clsObjetEnvoi, but only that object's
                    // presence is checked. The actor's fields below are tested against the parent
                    // account's TYPEOPERATION.
                    if (clsCompteutilisateur.clsActeur.clsObjetEnvoi == null)
                    {
                        clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                        TempObjectRetour2.clsResultat = new clsResultat();
                        TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                        TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "clsObjetEnvoi";
                        ListeObjetRetour.Add(TempObjectRetour2);
                        return ListeObjetRetour[0];
                    }

                    #region AC_CODEACTEUR

                    // Actor fields follow the same "0"/"1" rule as the account, driven by the
                    // account's operation code.
                    if ((String.IsNullOrEmpty(clsCompteutilisateur.clsActeur.AC_CODEACTEUR) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                    {
                        clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                        TempObjectRetour2.clsResultat = new clsResultat();
                        TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                        TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "AC_CODEACTEUR";
                        ListeObjetRetour.Add(TempObjectRetour2);
                        return ListeObjetRetour[0];
                    }
                    #endregion

                    #region CU_CODECOMPTEUTULISATEUR

                    // This submitted actor account code is only validated. When the actor is
                    // saved, its CU_CODECOMPTEUTULISATEUR is replaced by the code the account save
                    // returned.
                    if ((String.IsNullOrEmpty(clsCompteutilisateur.clsActeur.CU_CODECOMPTEUTULISATEUR) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                    {
                        clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                        TempObjectRetour2.clsResultat = new clsResultat();
                        TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                        TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "CU_CODECOMPTEUTULISATEUR";
                        ListeObjetRetour.Add(TempObjectRetour2);
                        return ListeObjetRetour[0];
                    }

                    #endregion

                    #region AN_CODEANTENNE

                    if ((String.IsNullOrEmpty(clsCompteutilisateur.clsActeur.AN_CODEANTENNE) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                    {
                        clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                        TempObjectRetour2.clsResultat = new clsResultat();
                        TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                        TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "AN_CODEANTENNE";
                        ListeObjetRetour.Add(TempObjectRetour2);
                        return ListeObjetRetour[0];
                    }
                    #endregion

                    #region AN_CODEANTENNE

                    if ((String.IsNullOrEmpty(clsCompteutilisateur.clsActeur.AN_CODEANTENNE) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                    {
                        clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                        TempObjectRetour2.clsResultat = new clsResultat();
                        TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                        TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "AN_CODEANTENNE";
                        ListeObjetRetour.Add(TempObjectRetour2);
                        return ListeObjetRetour[0];
                    }
                    #endregion

                    #region TA_TYPEACTEUR

                    // TA_TYPEACTEUR is the last actor check. After it, an item with an actor has
                    // passed every actor requirement for its operation.
                    if ((String.IsNullOrEmpty(clsCompteutilisateur.clsActeur.TA_TYPEACTEUR) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                    {
                        clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                        TempObjectRetour2.clsResultat = new clsResultat();
                        TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                        TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "TA_TYPEACTEUR";
                        ListeObjetRetour.Add(TempObjectRetour2);
                        return ListeObjetRetour[0];
                    }
                    #endregion

                }
                #endregion

                #endregion

                #region clsAgent
                // clsAgent
                #region clsObjetEnvoi
                if (clsCompteutilisateur.clsAgent != null)
                {
                    // Same pattern as for the actor: a non-null clsAgent needs its own
                    // clsObjetEnvoi, and its fields are gated by the account's TYPEOPERATION.
                    if (clsCompteutilisateur.clsAgent.clsObjetEnvoi == null)
                    {
                        clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                        TempObjectRetour2.clsResultat = new clsResultat();
                        TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                        TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "clsObjetEnvoi";
                        ListeObjetRetour.Add(TempObjectRetour2);
                        return ListeObjetRetour[0];
                    }

                    #region AG_CODEAGENT

                    // AG_CODEAGENT is required for operations "0" and "1" and is copied unchanged
                    // into the agent saved later.
                    if ((String.IsNullOrEmpty(clsCompteutilisateur.clsAgent.AG_CODEAGENT) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                    {
                        clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                        TempObjectRetour2.clsResultat = new clsResultat();
                        TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                        TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "AG_CODEAGENT";
                        ListeObjetRetour.Add(TempObjectRetour2);
                        return ListeObjetRetour[0];
                    }
                    #endregion

                    #region AN_CODEANTENNE

                    if ((String.IsNullOrEmpty(clsCompteutilisateur.clsAgent.AN_CODEANTENNE) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                    {
                        clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                        TempObjectRetour2.clsResultat = new clsResultat();
                        TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                        TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "AN_CODEANTENNE";
                        ListeObjetRetour.Add(TempObjectRetour2);
                        return ListeObjetRetour[0];
                    }
                    #endregion

                    #region AN_CODEANTENNE

                    if ((String.IsNullOrEmpty(clsCompteutilisateur.clsAgent.AN_CODEANTENNE) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                    {
                        clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                        TempObjectRetour2.clsResultat = new clsResultat();
                        TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                        TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "AN_CODEANTENNE";
                        ListeObjetRetour.Add(TempObjectRetour2);
                        return ListeObjetRetour[0];
                    }
                    #endregion

                    #region CU_CODECOMPTEUTULISATEUR

                    // As with the actor, this value is checked but not saved. The agent is linked
                    // using OR_STRING from the account save.
                    if ((String.IsNullOrEmpty(clsCompteutilisateur.clsAgent.CU_CODECOMPTEUTULISATEUR) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                    {
                        clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                        TempObjectRetour2.clsResultat = new clsResultat();
                        TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                        TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "CU_CODECOMPTEUTULISATEUR";
                        ListeObjetRetour.Add(TempObjectRetour2);
                        return ListeObjetRetour[0];
                    }

                    #endregion

                    #region SE_CODESERVICE

                    // SE_CODESERVICE and NA_CODENATUREAGENT complete the agent's required set and
                    // are passed unchanged to the agent save.
                    if ((String.IsNullOrEmpty(clsCompteutilisateur.clsAgent.SE_CODESERVICE) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                    {
                        clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                        TempObjectRetour2.clsResultat = new clsResultat();
                        TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                        TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "SE_CODESERVICE";
                        ListeObjetRetour.Add(TempObjectRetour2);
                        return ListeObjetRetour[0];
                    }
                    #endregion

                    #region NA_CODENATUREAGENT

                    if ((String.IsNullOrEmpty(clsCompteutilisateur.clsAgent.NA_CODENATUREAGENT) && (clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "0" || clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION == "1")))
                    {
                        clsCompteutilisateur TempObjectRetour2 = new clsCompteutilisateur();
                        TempObjectRetour2.clsResultat = new clsResultat();
                        TempObjectRetour2.clsResultat.SL_CODEMESSAGE = "GNE0001";
                        TempObjectRetour2.clsResultat.SL_RESULTAT = "FALSE";
                        TempObjectRetour2.clsResultat.SL_MESSAGE = "Mandatory input !!! " + "NA_CODENATUREAGENT";
                        ListeObjetRetour.Add(TempObjectRetour2);
                        return ListeObjetRetour[0];
                    }
                    #endregion

                }
                #endregion

                #endregion


                #endregion
            }
            #endregion

            #endregion

            #region Personnalisation du code

            // Save pass. It starts only after every item has passed validation. All items share
            // one transaction, so an exception on any item reaches the catch blocks, and the
            // finally block ends the transaction for the whole batch.
            try
            {
                //Begin Transaction
                clsDonnee.pvgDemarrerTransaction();

                // Items are processed in list order. Earlier items' database work and emails
                // happen before a later item can fail.
                foreach (var clsCompteutilisateur in Objets)
                {
                    #region clsObjetEnvoi
                    // Each business-layer call receives a freshly created clsObjetEnvoi. The
                    // configuration values set earlier are carried only by clsDonnee.
                    clsObjetEnvoi = new DrariRex.BOJ.clsObjetEnvoi();
                    #endregion

                    #region Instance BLL
                    clsCompteutilisateurWSBLL clsCompteutilisateurWSBLL = new clsCompteutilisateurWSBLL();
                    #endregion

                    #region Instance BOJ
                    // Copies the transport DTO into the business object. String fields pass
                    // through unchanged, and the three date fields are parsed from text.
                    DrariRex.BOJ.clsCompteutilisateur clsBJCompteutilisateur = new DrariRex.BOJ.clsCompteutilisateur();
                    clsBJCompteutilisateur.CU_CODECOMPTEUTULISATEUR = clsCompteutilisateur.CU_CODECOMPTEUTULISATEUR;
                    clsBJCompteutilisateur.AN_CODEANTENNE = clsCompteutilisateur.AN_CODEANTENNE;
                    clsBJCompteutilisateur.TU_CODETYPEUTILISATEUR = clsCompteutilisateur.TU_CODETYPEUTILISATEUR;
                    clsBJCompteutilisateur.CU_NUMEROUTILISATEUR = clsCompteutilisateur.CU_NUMEROUTILISATEUR;
                    clsBJCompteutilisateur.PO_CODEPROFIL = clsCompteutilisateur.PO_CODEPROFIL;
                    clsBJCompteutilisateur.CO_CODECOMPTE = clsCompteutilisateur.CO_CODECOMPTE;
                    clsBJCompteutilisateur.CU_CODECOMPTEUTULISATEURAGENT = clsCompteutilisateur.CU_CODECOMPTEUTULISATEURAGENT;
                    clsBJCompteutilisateur.CU_ADRESSEGEOGRAPHIQUEUTILISATEUR = clsCompteutilisateur.CU_ADRESSEGEOGRAPHIQUEUTILISATEUR;
                    clsBJCompteutilisateur.CU_NOMUTILISATEUR = clsCompteutilisateur.CU_NOMUTILISATEUR;
                    clsBJCompteutilisateur.CU_CONTACT = clsCompteutilisateur.CU_CONTACT;
                    clsBJCompteutilisateur.CU_EMAIL = clsCompteutilisateur.CU_EMAIL;
                    clsBJCompteutilisateur.CU_LOGIN = clsCompteutilisateur.CU_LOGIN;
                    clsBJCompteutilisateur.CU_MOTDEPASSE = clsCompteutilisateur.CU_MOTDEPASSE;
                    // An empty date string becomes a fixed fallback value instead of being parsed.
                    // A non-empty string is parsed with the fr-FR culture set earlier, and a
                    // string it cannot read throws FormatException into the generic catch block.
                    clsBJCompteutilisateur.CU_DATECREATION = !string.IsNullOrEmpty(clsCompteutilisateur.CU_DATECREATION) ? DateTime.Parse(clsCompteutilisateur.CU_DATECREATION) : new DateTime(1900, 1, 1);
                    clsBJCompteutilisateur.CU_DATECLOTURE = !string.IsNullOrEmpty(clsCompteutilisateur.CU_DATECLOTURE) ? DateTime.Parse(clsCompteutilisateur.CU_DATECLOTURE) : new DateTime(1900, 1, 1);
                    clsBJCompteutilisateur.CU_TOKEN = clsCompteutilisateur.CU_TOKEN;
                    clsBJCompteutilisateur.PI_CODEPIECE = clsCompteutilisateur.PI_CODEPIECE;
                    clsBJCompteutilisateur.CU_NUMEROPIECE = clsCompteutilisateur.CU_NUMEROPIECE;
                    clsBJCompteutilisateur.CU_DATEPIECE = !string.IsNullOrEmpty(clsCompteutilisateur.CU_DATEPIECE) ? DateTime.Parse(clsCompteutilisateur.CU_DATEPIECE) : new DateTime(1900, 1, 1);

                    // The operation code travels on the business object itself. pvgMiseajour
                    // receives it there, not through clsObjetEnvoi.
                    clsBJCompteutilisateur.TYPEOPERATION = clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION;
                    // vlpTYPEOPERATION is a member of the class, not a local, and holds the code
                    // of the item currently being saved. The email check and the SqlException
                    // handler both read it, so an exception reports the operation of the item that
                    // failed.
                    vlpTYPEOPERATION = clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION;

                    #endregion

                    #region Methode 

                    #region SetUpdateFeed

                    // The account is saved first because the agent and the actor need its code.
                    // After SetValue, the code reads OR_STRING as that code and OR_BOOLEEN to
                    // decide whether to continue with this item.
                    clsObjetRetour.SetValue(true, clsCompteutilisateurWSBLL.pvgMiseajour(clsDonnee, clsBJCompteutilisateur, clsObjetEnvoi), "Operation successfully completed !!!");
                    
                    // When OR_BOOLEEN is false after the account save, this item adds no entry and
                    // the loop moves to the next item. The finally block then receives the negated
                    // flag unless a later item sets it back.
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // The agent is saved only when one was submitted. It is always saved after
                        // the account, within the same transaction.
                        if (clsCompteutilisateur.clsAgent != null)
                        {
                            DrariRex.BOJ.clsObjetRetour TempObjectRetour3 = new DrariRex.BOJ.clsObjetRetour();
                            clsObjetEnvoi = new DrariRex.BOJ.clsObjetEnvoi();
                            #region Instance BLL
                            clsAgentWSBLL clsAgentWSBLL = new clsAgentWSBLL();
                            #endregion
                            #region Instance BOJ
                            DrariRex.BOJ.clsAgent clsBSAgent = new DrariRex.BOJ.clsAgent();
                            clsBSAgent.AG_CODEAGENT = clsCompteutilisateur.clsAgent.AG_CODEAGENT;
                            clsBSAgent.AN_CODEANTENNE = clsCompteutilisateur.clsAgent.AN_CODEANTENNE;
                            // Links the agent to the account code just returned by the account
                            // save, not to the validated input code. This lets operation "0"
                            // attach an agent to an account whose code did not exist before.
                            clsBSAgent.CU_CODECOMPTEUTULISATEUR = clsObjetRetour.OR_STRING;
                            clsBSAgent.SE_CODESERVICE = clsCompteutilisateur.clsAgent.SE_CODESERVICE;
                            clsBSAgent.NA_CODENATUREAGENT = clsCompteutilisateur.clsAgent.NA_CODENATUREAGENT;
                            // The agent takes the account's operation code, so creating an account
                            // also creates its agent, and updating an account also updates its
                            // agent.
                            clsBSAgent.TYPEOPERATION = clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION;
                            #endregion
                            #region SetUpdateFeed
                            // TempObjectRetour3 is not read afterwards, so the agent save changes
                            // the outcome only by throwing. A throw reaches the catch blocks, and
                            // no success entry is added for this item.
                            TempObjectRetour3.SetValue(true, clsAgentWSBLL.pvgMiseajour(clsDonnee, clsBSAgent, clsObjetEnvoi), "Operation successfully completed !!!");
                            #endregion
                        }
                        // Actor handling mirrors the agent: it is optional, saved after the
                        // account and the agent, and linked through OR_STRING.
                        if (clsCompteutilisateur.clsActeur != null)
                        {
                            DrariRex.BOJ.clsObjetRetour TempObjectRetour3 = new DrariRex.BOJ.clsObjetRetour();
                            clsObjetEnvoi = new DrariRex.BOJ.clsObjetEnvoi();
                            #region Instance BLL
                            clsActeurWSBLL clsActeurWSBLL = new clsActeurWSBLL();
                            #endregion
                            #region Instance BOJ
                            DrariRex.BOJ.clsActeur clsActeur = new DrariRex.BOJ.clsActeur();
                            clsActeur.AC_CODEACTEUR = clsCompteutilisateur.clsActeur.AC_CODEACTEUR;
                            // Same linking rule as the agent: the actor's account code comes from
                            // the account save's OR_STRING.
                            clsActeur.CU_CODECOMPTEUTULISATEUR = clsObjetRetour.OR_STRING;
                            clsActeur.AN_CODEANTENNE = clsCompteutilisateur.clsActeur.AN_CODEANTENNE;
                            clsActeur.TA_TYPEACTEUR = clsCompteutilisateur.clsActeur.TA_TYPEACTEUR;
                            clsActeur.TYPEOPERATION = clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION;
                            #endregion
                            #region SetUpdateFeed
                            // As with the agent, only an exception from this save affects the
                            // result. The returned value in TempObjectRetour3 is discarded.
                            TempObjectRetour3.SetValue(true, clsActeurWSBLL.pvgMiseajour(clsDonnee, clsActeur, clsObjetEnvoi), "Operation successfully completed !!!");
                            #endregion
                        }
                        // One success entry per saved account. With three successful items the
                        // list holds three identical entries, and the method returns the third.
                        clsCompteutilisateur TempObjectRetour1 = new clsCompteutilisateur();
                        TempObjectRetour1.clsResultat = new clsResultat();
                        TempObjectRetour1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        TempObjectRetour1.clsResultat.SL_RESULTAT = "TRUE";
                        TempObjectRetour1.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        ListeObjetRetour.Add(TempObjectRetour1);

                        // emailMessage is a fixed text. It is passed to SendEmail together with
                        // the account's name, address and password.
                        String emailMessage = "Acknowledge received";
                        String emailDestination = clsCompteutilisateur.CU_EMAIL;

                        // The email is sent only when an account is created (operation "0") and
                        // the address contains "@". Because "0" makes CU_EMAIL mandatory, this
                        // call never sees an empty address. An address without "@" is skipped
                        // silently and does not fail the item.
                        if (vlpTYPEOPERATION == "0" && emailDestination.Contains("@"))
                        {
                            string templatePath = "HtmlTemplate.html";
                            // SendEmail runs before the transaction is ended. An email already
                            // sent for an earlier item stays sent even if a later item throws.
                            SendEmail(clsCompteutilisateur.CU_NOMUTILISATEUR, emailMessage, emailDestination, clsCompteutilisateur.CU_MOTDEPASSE, templatePath);
                        }
                    }
                    #endregion

                    #endregion
                }
            }
            catch (SqlException ex)
            {
                // Clearing the flag makes the finally block pass true to pvgTerminerTransaction,
                // whatever earlier items returned.
                clsObjetRetour.OR_BOOLEEN = false;
                clsCompteutilisateur TempObjectRetour = new clsCompteutilisateur();
                TempObjectRetour.clsResultat = new clsResultat();
                // With operation "2", a SqlException whose ErrorCode equals this constant gets the
                // fixed "Data in use !!!" text. Every other SqlException passes its own message to
                // the caller.
                if (ex.ErrorCode == -2146232060 && vlpTYPEOPERATION == "2")
                    TempObjectRetour.clsResultat.SL_MESSAGE = "Data in use !!!";
                else
                    TempObjectRetour.clsResultat.SL_MESSAGE = ex.Message;
                // The error entries built in the catch blocks set no SL_CODEMESSAGE. Callers can
                // only use SL_RESULTAT and SL_MESSAGE to tell them apart.
                TempObjectRetour.clsResultat.SL_RESULTAT = "FALSE";
                // Appended after any success entries from earlier items, so the method's final
                // return reports this error rather than those successes.
                ListeObjetRetour.Add(TempObjectRetour);
            }
            catch (Exception ex)
            {
                // Generic handler for everything else: parse failures of dates, errors from the
                // business layer or from SendEmail. It clears the same flag as the SQL branch.
                clsObjetRetour.OR_BOOLEEN = false;
                clsCompteutilisateur TempObjectRetour = new clsCompteutilisateur();
                TempObjectRetour.clsResultat = new clsResultat();
                TempObjectRetour.clsResultat.SL_RESULTAT = "FALSE";
                TempObjectRetour.clsResultat.SL_MESSAGE = ex.Message;
                ListeObjetRetour.Add(TempObjectRetour);
            }
            finally
            {
                // The argument is the negation of the last OR_BOOLEEN value. It comes either from
                // the last account save or from a catch block, so a single flag decides how the
                // whole batch's transaction is ended.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }


            #endregion

            // Returns the most recently added entry: the final success entry, or the error entry
            // added by a catch block.
            return ListeObjetRetour[ListeObjetRetour.Count - 1];
        }
    }
}
