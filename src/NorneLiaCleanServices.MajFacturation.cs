/*
 * Saves a batch of billing records, each with an optional user account and stock detail lines,
 * inside one data transaction, and sends acknowledgement mails along the way. A first pass checks
 * every item's required fields against its TYPEOPERATION and returns one error result at the first
 * gap, so nothing is written unless all items pass. A second pass runs inside the transaction for
 * each item. It may check availability, finds or creates the account (plus its agent and acteur),
 * saves the billing record and its detail lines, then mails the client and the administrators. The
 * shared clsObjetRetour OR carries each step's outcome, and its final OR_BOOLEEN decides the flag
 * given to pvgTerminerTransaction. The caller gets only the last result added to the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json;
using System.Web;
using System.Configuration;
using Newtonsoft.Json.Linq;

using System.ServiceModel;
using DrariRex.WSBLL;
using DrariRex.BOJ;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {

        public DrariRex.DTO.clsFacturation pvgMajFacturation(List<DrariRex.DTO.clsFacturation> Objets)
        {
            // OR is reused by the availability, account and billing steps and is then replaced for
            // the admin-mail query. The finally block reads whichever object it holds at that
            // point.
            var OR = new clsObjetRetour();

            // These mail fields are declared outside the loop, so a value set for one item carries
            // into the next item unless a branch overwrites it. pSenderName, for example, is set
            // only when a new account is created.
            String FromEmail = "";
            String MsgBodyPwd = "";
            String pSenderName = "";
            String VLsFacturation_CS = "";

            clsObjetEnvoi OE = new clsObjetEnvoi();
            // OE_D and OE_X come from appSettings and are copied into clsDonnee before any data
            // call, because every WSBLL call below receives clsDonnee.
            OE.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            this.clsDonnee.vogCleCryptage = OE.OE_D;
            this.clsDonnee.vogUtilisateur = OE.OE_X;

            // Collects one result per outcome: an error from validation or a catch block, or a
            // success for each saved billing. Only the last entry is returned.
            List<DrariRex.DTO.clsFacturation> VLsFacturationsR = new List<DrariRex.DTO.clsFacturation>();

            // The fr-FR culture governs every DateTime.Parse, double.Parse and int.Parse and every
            // ToShortDateString/ToShortTimeString below. It takes effect on the current thread for
            // the rest of the request. For example, "1,5" parses as 1.5, while "1.5" is rejected.
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            // Validation pass: no database call happens here. The first failing item ends the
            // whole call with a single GNE0001 result whose message names the missing field.
            foreach (var Item in Objets)
            {
                if (Item.clsObjetEnvoi == null)
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }

                // TYPEOPERATION is a string code. The checks below apply per code: "1" and "2"
                // need FA_CODEFACTURATION, and "0" and "1" need the descriptive fields.
                if (String.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }

                // For codes "1" and "2" the existing billing code must be supplied. Code "0" is
                // allowed to leave it empty.
                if (String.IsNullOrEmpty(Item.FA_CODEFACTURATION) && (Item.clsObjetEnvoi.TYPEOPERATION == "1" || Item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! FA_CODEFACTURATION";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }

                if (String.IsNullOrEmpty(Item.AN_CODEANTENNE) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! AN_CODEANTENNE";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }

                if (String.IsNullOrEmpty(Item.NF_CODENATUREFACTURATION) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! NF_CODENATUREFACTURATION";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }

                if (String.IsNullOrEmpty(Item.CU_CODECOMPTEUTULISATEURAGENT) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! CU_CODECOMPTEUTULISATEURAGENT";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }

                if (String.IsNullOrEmpty(Item.FA_LIBELLEFACTURATION) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! FA_LIBELLEFACTURATION";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }

                if (String.IsNullOrEmpty(Item.CU_CODECOMPTEUTULISATEURACTEUR) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! CU_CODECOMPTEUTULISATEURACTEUR";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }

                if (String.IsNullOrEmpty(Item.FA_DATEFACTURATION) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! FA_DATEFACTURATION";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }

                if (String.IsNullOrEmpty(Item.FA_REFERENCEFACTURE) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! FA_REFERENCEFACTURE";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }

                if (String.IsNullOrEmpty(Item.CU_CODECOMPTEUTULISATEURACTEUR) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! CU_CODECOMPTEUTULISATEURACTEUR";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }

                // For codes "0" and "1" the cancellation date must also be present, even though an
                // empty value would later map to the default date.
                if (String.IsNullOrEmpty(Item.FA_DATEANNULATIONFACTURATION) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! FA_DATEANNULATIONFACTURATION";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }

                if (String.IsNullOrEmpty(Item.FA_STATUT) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! FA_STATUT";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }

                if (String.IsNullOrEmpty(Item.PF_CODENATUREPRESTATIONFREQUENCE) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! PF_CODENATUREPRESTATIONFREQUENCE";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }

                // Room counts are checked as strings first, and the numeric check below needs both
                // to be present.
                if (String.IsNullOrEmpty(Item.FA_BATHROOMNUMBER) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! FA_BATHROOMNUMBER";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }

                if (String.IsNullOrEmpty(Item.FA_BEDROOMNUMBER) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! FA_BEDROOMNUMBER";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }

                // Both counts must not be zero. With "0" and "0" the item fails, and with "0" and
                // "2" it passes. double.Parse throws on non-numeric text, and because this runs
                // before the try block, that exception reaches the caller instead of the catch
                // blocks.
                if (((!string.IsNullOrEmpty(Item.FA_BATHROOMNUMBER) ? double.Parse(Item.FA_BATHROOMNUMBER) : 0) == 0 && (!string.IsNullOrEmpty(Item.FA_BEDROOMNUMBER) ? double.Parse(Item.FA_BEDROOMNUMBER) : 0) == 0) && (Item.clsObjetEnvoi.TYPEOPERATION == "0" || Item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var destination = new DrariRex.DTO.clsFacturation();
                    destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                    destination.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    destination.clsResultat.SL_RESULTAT = "FALSE";
                    destination.clsResultat.SL_MESSAGE = "Mandatory input !!! FA_BATHROOMNUMBER OR FA_BEDROOMNUMBER";
                    VLsFacturationsR.Add(destination);
                    return VLsFacturationsR[0];
                }
            }


            // Everything from here on runs in one transaction. The finally block always calls
            // pvgTerminerTransaction, whether the loop completes or throws.
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                // Items are processed in input order. Each one may add a success entry, so the
                // returned entry belongs to the last item that reached that point.
                foreach (var Item in Objets)
                {
                    // The availability check runs only when the first stock line has both a start
                    // and an end date. It uses the OE that still holds OE_D/OE_X and passes the
                    // dates reformatted through the fr-FR short date pattern together with the
                    // start and end hours.
                    if (Item.clsFacturationdetailstocks != null && Item.clsFacturationdetailstocks.Count > 0 && Item.clsFacturationdetailstocks[0].FS_DATEDEBUT != "" && Item.clsFacturationdetailstocks[0].FS_DATEFIN != "")
                    {
                        var VLdsFacturationdetailstock = new clsFacturationdetailstockWSBLL();
                        OE.OE_PARAM = new string[] { DateTime.Parse(Item.clsFacturationdetailstocks[0].FS_DATEDEBUT).ToShortDateString(),
                                                             DateTime.Parse(Item.clsFacturationdetailstocks[0].FS_DATEFIN).ToShortDateString(),
                                                             Item.clsFacturationdetailstocks[0].FS_HEUREDEBUT,
                                                             Item.clsFacturationdetailstocks[0].FS_HEUREFIN, "01"};
                        // The availability result is placed into OR. OR is passed to SetValue
                        // again by the account or billing update that follows.
                        OR.SetValue(true, VLdsFacturationdetailstock.pvgDisponibilite(clsDonnee, OE), "Operation successfully completed !!!");
                    }

                    if (Item.clsCompteutilisateur != null)
                    {
                        ///Recherche critique si compte utilisateur existe
                        OE = new clsObjetEnvoi();
                        clsObjetEnvoi OES2 = new clsObjetEnvoi();
                        clsCompteutilisateurWSBLL VLdsCompteutilisateur2 = new clsCompteutilisateurWSBLL();
                        clsCompteutilisateur VLsCompteutilisateur = new clsCompteutilisateur();
                        // The account lookup is keyed on the email address alone.
                        OES2.OE_PARAM = new string[] { Item.clsCompteutilisateur.CU_EMAIL };
                        VLsCompteutilisateur = VLdsCompteutilisateur2.pvgTableLibelle1(clsDonnee, OES2);

                        // An empty account code from the lookup means no account exists for this
                        // email, so a new one is built from the nested account data. Otherwise the
                        // existing account is reused.
                        if (VLsCompteutilisateur.CU_CODECOMPTEUTULISATEUR == "")
                        {
                            //Ajout
                            var VLsCompteutilisateur2 = new clsCompteutilisateur();
                            VLsCompteutilisateur2.CU_CODECOMPTEUTULISATEUR = Item.clsCompteutilisateur.CU_CODECOMPTEUTULISATEUR;
                            VLsCompteutilisateur2.AN_CODEANTENNE = Item.clsCompteutilisateur.AN_CODEANTENNE;
                            VLsCompteutilisateur2.TU_CODETYPEUTILISATEUR = Item.clsCompteutilisateur.TU_CODETYPEUTILISATEUR;
                            VLsCompteutilisateur2.CU_NUMEROUTILISATEUR = Item.clsCompteutilisateur.CU_NUMEROUTILISATEUR;
                            VLsCompteutilisateur2.PO_CODEPROFIL = Item.clsCompteutilisateur.PO_CODEPROFIL;
                            VLsCompteutilisateur2.CO_CODECOMPTE = Item.clsCompteutilisateur.CO_CODECOMPTE;

                            VLsCompteutilisateur2.CU_CODECOMPTEUTULISATEURAGENT = Item.clsCompteutilisateur.CU_CODECOMPTEUTULISATEURAGENT;

                            VLsCompteutilisateur2.CU_ADRESSEGEOGRAPHIQUEUTILISATEUR = Item.clsCompteutilisateur.CU_ADRESSEGEOGRAPHIQUEUTILISATEUR;

                            VLsCompteutilisateur2.CU_NOMUTILISATEUR = Item.clsCompteutilisateur.CU_NOMUTILISATEUR;
                            // The new account's name, email and password are kept for the welcome
                            // mail and for the plain acknowledgement mail sent after billing.
                            pSenderName = Item.clsCompteutilisateur.CU_NOMUTILISATEUR;

                            VLsCompteutilisateur2.CU_CONTACT = Item.clsCompteutilisateur.CU_CONTACT;

                            VLsCompteutilisateur2.CU_EMAIL = Item.clsCompteutilisateur.CU_EMAIL;

                            VLsCompteutilisateur2.CU_LOGIN = Item.clsCompteutilisateur.CU_LOGIN;

                            VLsCompteutilisateur2.CU_MOTDEPASSE = Item.clsCompteutilisateur.CU_MOTDEPASSE;
                            FromEmail = Item.clsCompteutilisateur.CU_EMAIL;
                            MsgBodyPwd = Item.clsCompteutilisateur.CU_MOTDEPASSE;

                            // CU_DATECREATION and CU_DATEPIECE are parsed with no empty check, so
                            // an empty or non-date value throws and is caught below as a general
                            // exception. CU_DATECLOTURE instead falls back to the year-1900
                            // default.
                            VLsCompteutilisateur2.CU_DATECREATION = DateTime.Parse(Item.clsCompteutilisateur.CU_DATECREATION);
                            VLsCompteutilisateur2.CU_DATECLOTURE = !string.IsNullOrEmpty(Item.clsCompteutilisateur.CU_DATECLOTURE) ? DateTime.Parse(Item.clsCompteutilisateur.CU_DATECLOTURE) : new DateTime(1900, 1, 1);
                            VLsCompteutilisateur2.CU_TOKEN = Item.clsCompteutilisateur.CU_TOKEN;
                            VLsCompteutilisateur2.PI_CODEPIECE = Item.clsCompteutilisateur.PI_CODEPIECE;
                            VLsCompteutilisateur2.CU_NUMEROPIECE = Item.clsCompteutilisateur.CU_NUMEROPIECE;
                            VLsCompteutilisateur2.CU_DATEPIECE = DateTime.Parse(Item.clsCompteutilisateur.CU_DATEPIECE);
                            // The account's TYPEOPERATION comes from its own clsObjetEnvoi, not
                            // the billing item's, so the nested object must be set whenever
                            // clsCompteutilisateur is sent.
                            VLsCompteutilisateur2.TYPEOPERATION = Item.clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION;
                            // The code is also kept in the class member vlpTYPEOPERATION.
                            vlpTYPEOPERATION = Item.clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION;
                            OR.SetValue(true, VLdsCompteutilisateur2.pvgMiseajour(clsDonnee, VLsCompteutilisateur2, OE),
                                        "Operation successfully completed !!!");


                            // The welcome mail and the agent/acteur rows are handled only when the
                            // account update leaves OR.OR_BOOLEEN true.
                            if (OR.OR_BOOLEEN)
                            {
                                if (FromEmail.Contains("@"))
                                {
                                    string HtmlMessage = "HtmlTemplate.html";
                                    // Uses the HtmlTemplate.html template with "O" as the message
                                    // and subject, and the submitted password in the {mp} token.
                                    SendEmail(pSenderName, "O", FromEmail, MsgBodyPwd, HtmlMessage);
                                }

                                if (Item.clsCompteutilisateur.clsAgent != null)
                                {
                                    //Ajout
                                    var VLsObjetRetour2 = new clsObjetRetour();
                                    OE = new clsObjetEnvoi();
                                    var VLdsAgent = new clsAgentWSBLL();
                                    var VLsAgent = new clsAgent();
                                    VLsAgent.AG_CODEAGENT = Item.clsCompteutilisateur.clsAgent.AG_CODEAGENT;
                                    VLsAgent.AN_CODEANTENNE = Item.clsCompteutilisateur.clsAgent.AN_CODEANTENNE;
                                    // The agent is linked to the account code that the account
                                    // update left in OR.OR_STRING.
                                    VLsAgent.CU_CODECOMPTEUTULISATEUR = OR.OR_STRING;
                                    VLsAgent.SE_CODESERVICE = Item.clsCompteutilisateur.clsAgent.SE_CODESERVICE;
                                    VLsAgent.NA_CODENATUREAGENT = Item.clsCompteutilisateur.clsAgent.NA_CODENATUREAGENT;
                                    VLsAgent.TYPEOPERATION = Item.clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION;
                                    VLsObjetRetour2.SetValue(true, VLdsAgent.pvgMiseajour(clsDonnee, VLsAgent, OE),
                                                "Operation successfully completed !!!");
                                    // The agent result is not used further, and the billing link
                                    // comes only from the acteur branch below.
                                    if (VLsObjetRetour2.OR_BOOLEEN)
                                    {

                                    }
                                }

                                if (Item.clsCompteutilisateur.clsActeur != null)
                                {
                                    //Ajout
                                    var VLsObjetRetour2 = new clsObjetRetour();
                                    OE = new clsObjetEnvoi();
                                    var VLdsActeur = new clsActeurWSBLL();
                                    var VLsActeur = new clsActeur();
                                    VLsActeur.AC_CODEACTEUR = Item.clsCompteutilisateur.clsActeur.AC_CODEACTEUR;
                                    // Like the agent, the acteur gets the new account code from
                                    // OR.OR_STRING.
                                    VLsActeur.CU_CODECOMPTEUTULISATEUR = OR.OR_STRING;
                                    VLsActeur.AN_CODEANTENNE = Item.clsCompteutilisateur.clsActeur.AN_CODEANTENNE;
                                    VLsActeur.TA_TYPEACTEUR = Item.clsCompteutilisateur.clsActeur.TA_TYPEACTEUR;
                                    VLsActeur.TYPEOPERATION = Item.clsCompteutilisateur.clsObjetEnvoi.TYPEOPERATION;
                                    VLsObjetRetour2.SetValue(true, VLdsActeur.pvgMiseajour(clsDonnee, VLsActeur, OE),
                                                "Operation successfully completed !!!");
                                    if (VLsObjetRetour2.OR_BOOLEEN)
                                    {
                                        //Recuperer le code compte utilisateur actuel
                                        Item.CU_CODECOMPTEUTULISATEURACTEUR = VLsActeur.CU_CODECOMPTEUTULISATEUR;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // For an existing account, the mail fields come from the stored row.
                            // CU_CONTACT fills both the password slot of the acknowledgement text
                            // and the sender name.
                            FromEmail = VLsCompteutilisateur.CU_EMAIL;

                            MsgBodyPwd = VLsCompteutilisateur.CU_CONTACT;

                            pSenderName = VLsCompteutilisateur.CU_CONTACT;

                            // The billing is attached to the existing account found by email.
                            Item.CU_CODECOMPTEUTULISATEURACTEUR = VLsCompteutilisateur.CU_CODECOMPTEUTULISATEUR;
                        }
                    }
                    else
                    {
                        // Without nested account data, the item's own email is used. A null
                        // becomes "" so the later Contains("@") check cannot throw and simply
                        // skips the mail.
                        FromEmail = Item.CU_EMAIL ?? "";

                        MsgBodyPwd = Item.CU_CONTACT;
                    }

                    ///Facturation
                    OE = new clsObjetEnvoi();
                    var VLdsFacturation = new clsFacturationWSBLL();
                    var VLsFacturation = new clsFacturation();
                    VLsFacturation.FA_CODEFACTURATION = Item.FA_CODEFACTURATION;
                    VLsFacturation.AN_CODEANTENNE = Item.AN_CODEANTENNE;
                    VLsFacturation.NF_CODENATUREFACTURATION = Item.NF_CODENATUREFACTURATION;
                    VLsFacturation.CU_CODECOMPTEUTULISATEURAGENT = Item.CU_CODECOMPTEUTULISATEURAGENT;
                    VLsFacturation.FA_LIBELLEFACTURATION = Item.FA_LIBELLEFACTURATION;
                    VLsFacturation.FA_REFERENCEFACTURE = Item.FA_REFERENCEFACTURE;
                    // The year-1900 default is used when FA_DATEFACTURATION is empty, which can
                    // only happen for code "2" because codes "0" and "1" were required to supply
                    // it.
                    VLsFacturation.FA_DATEFACTURATION = !string.IsNullOrEmpty(Item.FA_DATEFACTURATION) ? DateTime.Parse(Item.FA_DATEFACTURATION) : new DateTime(1900, 1, 1);
                    VLsFacturation.CU_CODECOMPTEUTULISATEURACTEUR = Item.CU_CODECOMPTEUTULISATEURACTEUR;
                    VLsFacturation.FA_DATEANNULATIONFACTURATION = !string.IsNullOrEmpty(Item.FA_DATEANNULATIONFACTURATION) ? DateTime.Parse(Item.FA_DATEANNULATIONFACTURATION) : new DateTime(1900, 1, 1);
                    VLsFacturation.FA_DATEVALIDATION = !string.IsNullOrEmpty(Item.FA_DATEVALIDATION) ? DateTime.Parse(Item.FA_DATEVALIDATION) : new DateTime(1900, 1, 1);
                    VLsFacturation.FA_DATEFINTRAITEMENT = !string.IsNullOrEmpty(Item.FA_DATEFINTRAITEMENT) ? DateTime.Parse(Item.FA_DATEFINTRAITEMENT) : new DateTime(1900, 1, 1);
                    VLsFacturation.PF_CODENATUREPRESTATIONFREQUENCE = Item.PF_CODENATUREPRESTATIONFREQUENCE;
                    // int.Parse is stricter than the earlier double.Parse: "1,5" passes validation
                    // but throws here and is caught below. For code "2" the fields are not
                    // validated, so a null value reaches int.Parse instead of the 0 branch.
                    if (Item.FA_BATHROOMNUMBER != "")
                        VLsFacturation.FA_BATHROOMNUMBER = int.Parse(Item.FA_BATHROOMNUMBER);
                    else
                        VLsFacturation.FA_BATHROOMNUMBER = 0;
                    if (Item.FA_BEDROOMNUMBER != "")
                        VLsFacturation.FA_BEDROOMNUMBER = int.Parse(Item.FA_BEDROOMNUMBER);
                    else
                        VLsFacturation.FA_BEDROOMNUMBER = 0;
                    VLsFacturation.FA_STATUT = Item.FA_STATUT;
                    // The billing update uses the item's TYPEOPERATION, which may differ from the
                    // account's.
                    VLsFacturation.TYPEOPERATION = Item.clsObjetEnvoi.TYPEOPERATION;
                    OR.SetValue(true, VLdsFacturation.pvgMiseajour(clsDonnee, VLsFacturation, OE),
                                "Operation successfully completed !!!");
                    // Detail lines, the success entry and the mails depend on this billing update
                    // succeeding. If it fails, nothing is added for this item, and the call
                    // continues with the next item.
                    if (OR.OR_BOOLEEN)
                    {
                        //Recuperer le code facturation actuel
                        VLsFacturation_CS = OR.OR_STRING;

                        if (Item.clsFacturationdetailstocks != null)
                        {
                            // Each detail line is written with its own return object, so OR and
                            // its OR_STRING stay unchanged across this loop.
                            foreach (var Item2 in Item.clsFacturationdetailstocks)
                            {
                                //Ajout
                                var VLsObjetRetour = new clsObjetRetour();
                                OE = new clsObjetEnvoi();
                                var VLdsFacturationdetailstock2 = new clsFacturationdetailstockWSBLL();
                                var VLsFacturationdetailstock = new clsFacturationdetailstock();
                                VLsFacturationdetailstock.FS_CODEFACTURATIONDETAILSTOCK = Item2.FS_CODEFACTURATIONDETAILSTOCK;
                                // Every line is attached to the billing code just saved, ignoring
                                // any FA_CODEFACTURATION on the line itself.
                                VLsFacturationdetailstock.FA_CODEFACTURATION = OR.OR_STRING;
                                VLsFacturationdetailstock.AN_CODEANTENNE = Item2.AN_CODEANTENNE;
                                VLsFacturationdetailstock.PR_CODEPRESTATION = Item2.PR_CODEPRESTATION;
                                VLsFacturationdetailstock.FS_QUANTITEENTREE = Item2.FS_QUANTITEENTREE;
                                VLsFacturationdetailstock.FS_QUANTITESORTIE = Item2.FS_QUANTITESORTIE;
                                // Unit prices are parsed with no empty check, so an empty price
                                // throws and the catch below records it.
                                VLsFacturationdetailstock.FS_PRIXUNITAIREACHAT = double.Parse(Item2.FS_PRIXUNITAIREACHAT);
                                VLsFacturationdetailstock.FS_PRIXUNITAIREAVENTE = double.Parse(Item2.FS_PRIXUNITAIREAVENTE);
                                VLsFacturationdetailstock.FS_STATUT = Item2.FS_STATUT;
                                VLsFacturationdetailstock.FS_DATESAISIE = DateTime.Parse(Item2.FS_DATESAISIE);
                                // An empty start or end date leaves that property at whatever
                                // default clsFacturationdetailstock gives it. The hours are always
                                // parsed.
                                if(Item2.FS_DATEDEBUT!="")
                                    VLsFacturationdetailstock.FS_DATEDEBUT = DateTime.Parse(Item2.FS_DATEDEBUT);
                                if (Item2.FS_DATEFIN != "")
                                    VLsFacturationdetailstock.FS_DATEFIN = DateTime.Parse(Item2.FS_DATEFIN);
                                VLsFacturationdetailstock.FS_HEUREDEBUT = DateTime.Parse(Item2.FS_HEUREDEBUT);
                                VLsFacturationdetailstock.FS_HEUREFIN = DateTime.Parse(Item2.FS_HEUREFIN);
                                // Detail lines share the billing item's TYPEOPERATION instead of
                                // carrying their own.
                                VLsFacturationdetailstock.TYPEOPERATION = Item.clsObjetEnvoi.TYPEOPERATION;
                                VLsObjetRetour.SetValue(true, VLdsFacturationdetailstock2.pvgMiseajour(clsDonnee, VLsFacturationdetailstock, OE),
                                            "Operation successfully completed !!!");
                                if (VLsObjetRetour.OR_BOOLEEN)
                                {
                                    //Enregistrement terminé
                                }
                            }
                        }

                        // A success entry is added for each saved billing. If two items both
                        // succeed, the list holds two entries and the second one is returned.
                        var VLsFacturationR = new DrariRex.DTO.clsFacturation();
                        VLsFacturationR.clsResultat = new DrariRex.DTO.Common.clsResultat();
                        VLsFacturationR.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        VLsFacturationR.clsResultat.SL_RESULTAT = "TRUE";
                        VLsFacturationR.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        VLsFacturationsR.Add(VLsFacturationR);

                        //SendEmail
                        string Email = FromEmail;
                        List<clsParams> lstparams = new List<clsParams> { };
                        // The plain-text acknowledgement repeats the email as login and MsgBodyPwd
                        // as password. For an existing account, MsgBodyPwd holds the contact value
                        // set above.
                        var MsgBody = "Your booking has been registered. You will be able to view the progress of your space. Your login details: Login: " + FromEmail + " Password:" + MsgBodyPwd;
                        var MsgSubject = "Acknowledge received";
                        // The mail is sent only when the address contains '@'. An empty address
                        // skips it silently.
                        if (Email.Contains("@"))
                        {
                            lstparams = SendEmailMessage(MsgBody, MsgSubject, Email);
                        }


                        //SendEmail Admin
                        string pEmailAdmin = "";
                        string pHtmlTemplate = "EmailAdmin.html";

                        string pMsgSubject = "Acknowledge received";
                        string pSenderNameAdmin = "";
                        string pNomUtilisateurAdmin = "";
                        string pEmailClient = "";
                        string pNomUtilisateur = "";
                        string pAdresseGeographique = "";
                        string pTelephone = "";
                        string pPrestation = "";
                        string pFrequence = "";
                        string pDateEnvoi = "";
                        // OR is replaced here, so from now on the flag read in finally is the
                        // outcome of the email-parameter query, not the billing update.
                        OR = new clsObjetRetour();
                        // Parameters are the saved billing code and the fixed "01".
                        OE.OE_PARAM = new string[] { VLsFacturation_CS, "01" };
                        var VLsFacturationdetailstock3 = new clsFacturationdetailstockWSBLL();
                        OR.SetValue(true, VLsFacturationdetailstock3.pvgChargerDansDataSetParamEmail(clsDonnee, OE),
                                    "Operation successfully completed !!!");
                        if (OR.OR_BOOLEEN)
                        {
                            if (OR.OR_DATASET.Tables[0].Rows.Count > 0)
                            {
                                // Each row overwrites the previous values, so only the last row's
                                // administrator receives a mail. With three rows, the mail uses
                                // row three.
                                foreach (DataRow row in OR.OR_DATASET.Tables[0].Rows)
                                {
                                    pHtmlTemplate = "EmailAdmin.html";
                                    // When at least one row exists the subject is empty.
                                    // "Acknowledge received" remains only when there are no rows,
                                    // and then pEmailAdmin stays "" so no mail is sent.
                                    pMsgSubject = "";
                                    pSenderNameAdmin = ".";
                                    pEmailAdmin = row["CU_EMAILADMIN"].ToString();
                                    pNomUtilisateurAdmin = row["CU_NOMUTILISATEURADMIN"].ToString();
                                    pNomUtilisateur = row["CU_NOMUTILISATEUR"].ToString();
                                    pAdresseGeographique = row["CU_ADRESSEGEOGRAPHIQUEUTILISATEUR"].ToString();
                                    pEmailClient = row["CU_EMAIL"].ToString();
                                    pTelephone = row["CU_CONTACT"].ToString();
                                    pPrestation = row["PR_LIBELLEPRESTATION"].ToString();
                                    // Under fr-FR this yields the short start date, then "
                                    // Periode: ", then the start and end times. A null or non-date
                                    // column throws and is caught below.
                                    pDateEnvoi = DateTime.Parse(row["FS_DATEDEBUT"].ToString()).ToShortDateString() + " Periode: " + DateTime.Parse(row["FS_HEUREDEBUT"].ToString()).ToShortTimeString() + " " + DateTime.Parse(row["FS_HEUREFIN"].ToString()).ToShortTimeString();
                                    pFrequence = row["PF_LIBELLEPRESTATIONFREQUENCE"].ToString();
                                }
                            }
                        }
                        // A missing or '@'-less admin address skips the booking mail without an
                        // error.
                        if (pEmailAdmin.Contains("@"))
                        {
                            SendEmailBooking(pHtmlTemplate, pMsgSubject, pSenderNameAdmin, pEmailAdmin, pNomUtilisateurAdmin, pNomUtilisateur, pAdresseGeographique, pEmailClient, pTelephone, pPrestation, pDateEnvoi, pFrequence);
                        }
                    }
                }

            }
            catch (SqlException Exception)
            {
                // Setting OR.OR_BOOLEEN to false makes the finally block pass true to
                // pvgTerminerTransaction. Mails already sent for earlier items are not affected.
                OR.OR_BOOLEEN = false;
                var destination = new DrariRex.DTO.clsFacturation();
                destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                // Unlike validation errors, catch entries carry no SL_CODEMESSAGE, only the
                // exception message.
                destination.clsResultat.SL_RESULTAT = "FALSE";
                destination.clsResultat.SL_MESSAGE = Exception.Message;
                VLsFacturationsR.Add(destination);
            }
            catch (Exception Exception)
            {
                OR.OR_BOOLEEN = false;
                var destination = new DrariRex.DTO.clsFacturation();
                destination.clsResultat = new DrariRex.DTO.Common.clsResultat();
                destination.clsResultat.SL_RESULTAT = "FALSE";
                destination.clsResultat.SL_MESSAGE = Exception.Message;
                VLsFacturationsR.Add(destination);
            }
            finally
            {
                // The argument is the negation of OR.OR_BOOLEEN as it stands at this moment. After
                // a full run that is the admin-mail query's flag, and after a catch it is false.
                clsDonnee.pvgTerminerTransaction(!OR.OR_BOOLEEN);
            }

            // The caller sees only the last entry. If Objets is empty, or no item reached the
            // success entry without an exception, the list is empty and this index is out of
            // range.
            return VLsFacturationsR[VLsFacturationsR.Count - 1];

        }

    }
}
