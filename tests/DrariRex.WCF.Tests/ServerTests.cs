using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using Xunit;

namespace DrariRex.WCF.Tests
{
    /// <summary>Calls the running server (start.sh) as a browser or a client would.</summary>
    public class ServerTests
    {
        public const string Adresse = "http://127.0.0.1:8080/";
        public static readonly string Racine = Path.Combine(Outils.Racine, "src");

        private static HttpResponseMessage Envoyer(string vppOperation, string vppNomFichier, params string[] vppChamps)
        {
            using (HttpClient vloClient = new HttpClient())
            {
                MultipartFormDataContent vloContenu = new MultipartFormDataContent();
                for (int i = 0; i < vppChamps.Length; i += 2)
                    vloContenu.Add(new StringContent(vppChamps[i + 1]), vppChamps[i]);
                vloContenu.Add(new ByteArrayContent(new byte[] { 1, 2, 3 }), "file", vppNomFichier);
                return vloClient.PostAsync(Adresse + "NorneLiaCleanServices.svc/" + vppOperation, vloContenu).Result;
            }
        }

        [Fact]
        public void Uploads_AreSavedUnderTheNameTheCodeGives()
        {
            string vlsMarque = Guid.NewGuid().ToString("N").Substring(0, 8);
            Envoyer("pvgUPloadFile3", "p " + vlsMarque + ".png", "id_qr", "1");
            Envoyer("pvgUPloadFileDoc", "d " + vlsMarque + ".pdf", "ET_CODEWIZARE", "1", "id_qr", "1");
            Envoyer("pvgUPloadFileDoCorrection", "c " + vlsMarque + ".pdf", "ET_CODEWIZARE", "1", "id_qr", "1");
            Envoyer("pvgUPloadFileSujetReponseDoc", "my.photo.jpg", "NomRe_media", "rep " + vlsMarque);
            Envoyer("pvgUPloadFileSujetReponseCorrectionDoc", "x.y.docx", "NomRe_media", "cor'" + vlsMarque);

            Assert.True(File.Exists(Path.Combine(Racine, "FICHIERS", "p" + vlsMarque + ".png")));
            Assert.False(File.Exists(Path.Combine(Racine, "FICHIERS", "p " + vlsMarque + ".png")));
            Assert.True(File.Exists(Path.Combine(Racine, "FICHIERS", "d" + vlsMarque + ".pdf")));
            Assert.True(File.Exists(Path.Combine(Racine, "FICHIERS", "CORRECTION", "c" + vlsMarque + ".pdf")));
            Assert.True(File.Exists(Path.Combine(Racine, "SUJETELEVE", "rep_" + vlsMarque + ".jpg")));
            Assert.True(File.Exists(Path.Combine(Racine, "SUJETELEVE", "cor_" + vlsMarque + ".docx")));
        }

        [Fact]
        public void Preflight_AnswersEmpty200WithCorsHeaders()
        {
            using (HttpClient vloClient = new HttpClient())
            {
                HttpResponseMessage vloReponse = vloClient.SendAsync(new HttpRequestMessage(HttpMethod.Options, Adresse + "NorneLiaCleanServices.svc/pvgListeEtablissement")).Result;
                Assert.Equal(HttpStatusCode.OK, vloReponse.StatusCode);
                Assert.Equal("*", vloReponse.Headers.GetValues("Access-Control-Allow-Origin").Single());
                Assert.Contains("POST", vloReponse.Headers.GetValues("Access-Control-Allow-Methods").Single());
                Assert.Equal("", vloReponse.Content.ReadAsStringAsync().Result);
            }
        }
    }
}
