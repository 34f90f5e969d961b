/*
 * Builds and sends outgoing mails. SendEmail and SendEmailBooking load an HTML template from
 * clsDeclaration.PATHhtmlTemplate and swap each {token} for its argument. SendEmailMessage sends a
 * plain-text body as given. All three pass the finished message to pvpEnvoyerEmail, which reads
 * the SMTP settings on every call and sends to one recipient.
 */
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Mail;
using DrariRex.BOJ;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices
    {
        /// <summary>Sends the welcome mail: the template (under clsDeclaration.PATHhtmlTemplate) filled with the name, message, login and password.</summary>
        public void SendEmail(string txt_name, string txt_message, string txt_email, string mp, string Template)
        {
            // Each Replace swaps every occurrence of its token and inserts the value as given, so
            // a template token that has no matching argument stays in the mail unchanged.
            string vlsCorps = File.ReadAllText(Path.Combine(clsDeclaration.PATHhtmlTemplate, Template))
                .Replace("{txt_name}", txt_name).Replace("{txt_message}", txt_message)
                .Replace("{txt_email}", txt_email).Replace("{mp}", mp);
            // txt_message is passed as the subject, and txt_name becomes the sender's display
            // name, not the recipient's.
            pvpEnvoyerEmail(txt_email, txt_name, txt_message, vlsCorps, true);
        }

        private List<clsParams> SendEmailMessage(string MsgBody, string MsgSubject, string Email)
        {
            // The sender display name is empty and the body is sent as plain text.
            pvpEnvoyerEmail(Email, "", MsgSubject, MsgBody, false);
            // The returned list is always new and empty, so callers get nothing back from the
            // send.
            return new List<clsParams>();
        }

        /// <summary>Sends the booking mail to the administrator at pEmailAdmin, from the template pHtmlTemplate.</summary>
        private void SendEmailBooking(string pHtmlTemplate, string pMsgSubject, string pSenderNameAdmin, string pEmailAdmin, string pNomUtilisateurAdmin, string pNomUtilisateur, string pAdresseGeographique, string pEmailClient, string pTelephone, string pPrestation, string pDateEnvoi, string pFrequence)
        {
            string vlsCorps = File.ReadAllText(Path.Combine(clsDeclaration.PATHhtmlTemplate, pHtmlTemplate))
                .Replace("{pNomUtilisateurAdmin}", pNomUtilisateurAdmin).Replace("{pNomUtilisateur}", pNomUtilisateur)
                .Replace("{pAdresseGeographique}", pAdresseGeographique).Replace("{pEmailClient}", pEmailClient)
                .Replace("{pTelephone}", pTelephone).Replace("{pPrestation}", pPrestation)
                .Replace("{pDateEnvoi}", pDateEnvoi).Replace("{pFrequence}", pFrequence);
            pvpEnvoyerEmail(pEmailAdmin, pSenderNameAdmin, pMsgSubject, vlsCorps, true);
        }

        /// <summary>Sends one mail through the SMTP server named in appSettings (SMTP_HOST, SMTP_PORT, SMTP_FROM).</summary>
        private static void pvpEnvoyerEmail(string vppDestinataire, string vppNomExpediteur, string vppObjet, string vppCorps, bool vppHtml)
        {
            // Both objects are disposed after Send. int.Parse throws if SMTP_PORT is missing or
            // not a number, and that happens before any message is built.
            using (MailMessage vloMessage = new MailMessage())
            using (SmtpClient vloClient = new SmtpClient(ConfigurationManager.AppSettings["SMTP_HOST"], int.Parse(ConfigurationManager.AppSettings["SMTP_PORT"])))
            {
                vloMessage.From = new MailAddress(ConfigurationManager.AppSettings["SMTP_FROM"], vppNomExpediteur);
                // MailAddressCollection.Add throws on an empty or malformed address, so callers
                // check for '@' before they get here.
                vloMessage.To.Add(vppDestinataire);
                vloMessage.Subject = vppObjet;
                vloMessage.Body = vppCorps;
                vloMessage.IsBodyHtml = vppHtml;
                vloClient.Send(vloMessage);
            }
        }
    }
}
