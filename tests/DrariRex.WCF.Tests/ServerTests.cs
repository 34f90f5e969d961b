/*
 * Exercises the server over HTTP at a fixed local address, posting multipart uploads, an OPTIONS
 * preflight and JSON calls to the service endpoint. Upload tests then look on disk under the
 * server's src folder to see which file names the server chose, so the tests and the server must
 * share that folder. The JSON test saves, lists and removes one record and then sends a mail whose
 * arrival Outils.MailRecu confirms.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DrariRex.WCF.Tests
{
    /// <summary>Calls the running server (start.sh) as a browser or a client would.</summary>
    public class ServerTests
    {
        /// <summary>
        /// The server must already be listening here; every request URL is built from it.
        /// </summary>
        public const string Adresse = "http://127.0.0.1:8080/";
        /// <summary>
        /// Uploaded files are looked for below this folder, in FICHIERS and SUJETELEVE.
        /// </summary>
        public static readonly string Racine = Path.Combine(Outils.Racine, "src");

        /// <summary>
        /// vppChamps alternates name then value, so an odd count throws when i + 1 runs past the
        /// end; the file part is named file and holds three bytes, and is left out when
        /// vppNomFichier is null.
        /// </summary>
        private static HttpResponseMessage Envoyer(string vppOperation, string vppNomFichier, params string[] vppChamps)
        {
            using (HttpClient vloClient = new HttpClient())
            {
                MultipartFormDataContent vloContenu = new MultipartFormDataContent();
                for (int i = 0; i < vppChamps.Length; i += 2)
                    vloContenu.Add(new StringContent(vppChamps[i + 1]), vppChamps[i]);
                if (vppNomFichier != null)
                    vloContenu.Add(new ByteArrayContent(new byte[] { 1, 2, 3 }), "file", vppNomFichier);
                return vloClient.PostAsync(Adresse + "NorneLiaCleanServices.svc/" + vppOperation, vloContenu).Result;
            }
        }

        [Fact]
        public void Uploads_AreSavedUnderTheNameTheCodeGives()
        {
            // Eight hex characters from a new GUID keep this run's file names apart from earlier
            // ones.
            string vlsMarque = Guid.NewGuid().ToString("N").Substring(0, 8);
            Envoyer("pvgUPloadFile3", "p " + vlsMarque + ".png", "id_qr", "1");
            Envoyer("pvgUPloadFileDoc", "d " + vlsMarque + ".pdf", "ET_CODEWIZARE", "1", "id_qr", "1");
            Envoyer("pvgUPloadFileDoCorrection", "c " + vlsMarque + ".pdf", "ET_CODEWIZARE", "1", "id_qr", "1");
            // For these two operations the saved name is NomRe_media plus only the last extension
            // of the uploaded name, e.g. rep plus mark with my.photo.jpg gives rep_ plus mark plus
            // .jpg; the space and the apostrophe both become an underscore.
            Envoyer("pvgUPloadFileSujetReponseDoc", "my.photo.jpg", "NomRe_media", "rep " + vlsMarque);
            Envoyer("pvgUPloadFileSujetReponseCorrectionDoc", "x.y.docx", "NomRe_media", "cor'" + vlsMarque);

            // Spaces are dropped from the uploaded name: p, space, mark, .png is saved as p plus
            // mark plus .png, and the spaced name must not exist.
            Assert.True(File.Exists(Path.Combine(Racine, "FICHIERS", "p" + vlsMarque + ".png")));
            Assert.False(File.Exists(Path.Combine(Racine, "FICHIERS", "p " + vlsMarque + ".png")));
            Assert.True(File.Exists(Path.Combine(Racine, "FICHIERS", "d" + vlsMarque + ".pdf")));
            // The correction upload goes to a CORRECTION subfolder of FICHIERS.
            Assert.True(File.Exists(Path.Combine(Racine, "FICHIERS", "CORRECTION", "c" + vlsMarque + ".pdf")));
            Assert.True(File.Exists(Path.Combine(Racine, "SUJETELEVE", "rep_" + vlsMarque + ".jpg")));
            Assert.True(File.Exists(Path.Combine(Racine, "SUJETELEVE", "cor_" + vlsMarque + ".docx")));
        }

        [Fact]
        public void Uploads_KeepOnlyTheFileNameAndSaveNothingWithoutAFile()
        {
            string vlsMarque = Guid.NewGuid().ToString("N").Substring(0, 8);
            string vlsFichier = Path.Combine(Racine, "FICHIERS", "w" + vlsMarque + ".png");
            // The directory parts are stripped: photos/w, space, mark, .png lands as w plus mark
            // plus .png, and the backslash path in NomRe_media is reduced to r plus mark.
            Envoyer("pvgUPloadFile3", "photos/w " + vlsMarque + ".png", "id_qr", "1");
            Envoyer("pvgUPloadFileSujetReponseDoc", "a.jpg", "NomRe_media", "answers\\r" + vlsMarque);
            Assert.True(File.Exists(vlsFichier));
            Assert.True(File.Exists(Path.Combine(Racine, "SUJETELEVE", "r" + vlsMarque + ".jpg")));

            // The file is removed first so that any file written by the next, file-less call would
            // show up.
            File.Delete(vlsFichier);
            // A post with fields but no file part must not give a server error and must write
            // nothing.
            Assert.NotEqual(HttpStatusCode.InternalServerError, Envoyer("pvgUPloadFile3", null, "id_qr", "1").StatusCode);
            Assert.False(File.Exists(vlsFichier));
        }

        [Fact]
        public void Preflight_AnswersEmpty200WithCorsHeaders()
        {
            using (HttpClient vloClient = new HttpClient())
            {
                // An OPTIONS request with no body stands for a browser's preflight before a
                // cross-origin POST.
                HttpResponseMessage vloReponse = vloClient.SendAsync(new HttpRequestMessage(HttpMethod.Options, Adresse + "NorneLiaCleanServices.svc/pvgListeEtablissement")).Result;
                Assert.Equal(HttpStatusCode.OK, vloReponse.StatusCode);
                Assert.Equal("*", vloReponse.Headers.GetValues("Access-Control-Allow-Origin").Single());
                Assert.Contains("POST", vloReponse.Headers.GetValues("Access-Control-Allow-Methods").Single());
                Assert.Equal("", vloReponse.Content.ReadAsStringAsync().Result);
            }
        }

        /// <summary>
        /// Posts vppCorps as JSON, requires status 200, and returns the property named after the
        /// operation plus Result, e.g. pvgListePaysResult for pvgListePays.
        /// </summary>
        private static JToken Appeler(string vppOperation, string vppCorps)
        {
            using (HttpClient vloClient = new HttpClient())
            {
                HttpResponseMessage vloReponse = vloClient.PostAsync(Adresse + "NorneLiaCleanServices.svc/" + vppOperation, new StringContent(vppCorps, Encoding.UTF8, "application/json")).Result;
                Assert.Equal(HttpStatusCode.OK, vloReponse.StatusCode);
                return JObject.Parse(vloReponse.Content.ReadAsStringAsync().Result)[vppOperation + "Result"];
            }
        }

        [Fact]
        public void Services_AnswerJsonForEachKindOfOperation()
        {
            string vlsId = Outils.Unique("PA");
            // The # stands in for TYPEOPERATION and is replaced before each call; the list body
            // passes the key through OE_PARAM.
            string vlsPays = "{\"Objets\":[{\"clsObjetEnvoi\":{\"TYPEOPERATION\":\"#\"},\"id_pays1\":\"" + vlsId + "\",\"code_pays1\":\"CI\",\"nom_pays1\":\"Land\",\"top_actif\":\"1\",\"code_iso\":\"CIV\",\"devise_monetaire\":\"XOF\"}]}";
            string vlsListe = "{\"Objets\":[{\"clsObjetEnvoi\":{\"TYPEOPERATION\":\"0\"},\"OE_PARAM\":[\"" + vlsId + "\"]}]}";
            // The full JSON answer is given as the assertion message so a failure shows what the
            // server said.
            JToken m = Appeler("pvgMajPays", vlsPays.Replace("#", "0")); Assert.True("SUCCESS" == (string)m["clsResultat"]["SL_CODEMESSAGE"], m.ToString());
            JToken t = Appeler("pvgListePays", vlsListe); Assert.True("CIV" == (string)t[0]["code_iso"], t.ToString());
            Assert.Equal("Land", (string)Appeler("pvgListePaysCombo", vlsListe)[0]["nom_pays1"]);
            // After a save with TYPEOPERATION 2 the record is no longer listed, so the next list
            // answers GNE0280.
            Assert.Equal("SUCCESS", (string)Appeler("pvgMajPays", vlsPays.Replace("#", "2"))["clsResultat"]["SL_CODEMESSAGE"]);
            Assert.Equal("GNE0280", (string)Appeler("pvgListePays", vlsListe)[0]["clsResultat"]["SL_CODEMESSAGE"]);

            string vlsAdresse = Outils.Unique("to") + "@example.com";
            // The answer is not checked; only delivery to the address just built is asserted.
            Appeler("SendEmail", "{\"txt_name\":\"Awa\",\"txt_message\":\"Welcome\",\"txt_email\":\"" + vlsAdresse + "\",\"mp\":\"pw\",\"Template\":\"HtmlTemplate.html\"}");
            Assert.True(Outils.MailRecu(vlsAdresse));
        }
    }
}
