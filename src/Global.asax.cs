/*
 * Runs per request before routing: on a POST to any of five upload service paths it logs request
 * details, copies the first posted file and named form fields into static fields of
 * clsDeclaration, and saves the file under the site root. The saved path and a second target path
 * then go to RenameFile.Main. Because the fields are static, every request reads and writes the
 * same values, and code that reads them later depends on this handler having filled them for the
 * current request. After the upload branches, every request gets CORS headers, and OPTIONS
 * requests are answered and ended here. Application_Start runs once and registers Web API routes
 * and MVC global filters.
 */
using System;
using System.Web;
using System.Web.Http;

using System.IO;
using System.Diagnostics;
using DrariRex.WSTOOLS;
using System.Web.Http.Routing;
using DrariRex.WCF.Controllers;
using System.Timers;
using DrariRex.WCF.Utilities;
using System.Web.Optimization;

namespace DrariRex.WCF
{
    /// <summary>
    /// Application class whose Application_Start runs once at startup and whose
    /// Application_BeginRequest runs at the start of every request, before any controller.
    /// </summary>
    public class WebApiApplication : System.Web.HttpApplication
    {
        /// <summary>
        /// Web API routes must be registered through GlobalConfiguration.Configure here so they
        /// exist before the first request is dispatched.
        /// </summary>
        protected void Application_Start()
        {

            GlobalConfiguration.Configure(WebApiConfig.Register);
            // Filters go into the MVC global collection, which applies them to MVC controllers,
            // not to the Web API configuration above.
            FilterConfig.RegisterGlobalFilters(System.Web.Mvc.GlobalFilters.Filters);
        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {

            // Both folder paths are set on every request, whatever the method, so any later reader
            // of these static fields gets physical paths under the site root.
            clsDeclaration.PATHLOGGER = Server.MapPath("~/Loggers/");
            clsDeclaration.PATHhtmlTemplate = Server.MapPath("~/HtmlTemplate/");
            // A new logger is made per request; ctx is the same object as HttpContext.Current and
            // is used only to read the posted files.
            LogController loger = new LogController();
            HttpContext ctx = HttpContext.Current;

            /**************************************************************/

            if (HttpContext.Current.Request.HttpMethod == "POST")
            {
                // Clearing the file on every POST stops a file from an earlier request from being
                // saved again when this one carries none. The other clsDeclaration fields are not
                // cleared here; they change only when a matching branch reads them, and then
                // become null if the form lacks the key.
                clsDeclaration.DOCUMENT_FICHIER = null;
                // Matching is an ordinal, case-sensitive substring test on the full URL. The
                // branches are separate ifs, but no path name contains another:
                // ".../pvgUPloadFileDoCorrection" does not match "pvgUPloadFileDoc" because of the
                // capital C.
                string requestUrl = HttpContext.Current.Request.Url.ToString();

                if (requestUrl.Contains("/NorneLiaCleanServices.svc/pvgUPloadFile3"))
                {
                    string strError = "";
                    loger.EcrireDansFichierLog("pvgUPloadFile31", "======================================== current Timestamp" + HttpContext.Current.Timestamp);
                    strError = "Request URL" + HttpContext.Current.Request.Url + "\n--current Timestamp" + HttpContext.Current.Timestamp + "\n-Object in Application level " + HttpContext.Current.Application.Count + "\n-Is Debug Enable in current Mode?" + HttpContext.Current.IsDebuggingEnabled.ToString();
                    loger.EcrireDansFichierLog("pvgUPloadFile31", strError);
                    loger.EcrireDansFichierLog("pvgUPloadFile31", "========================================pvgUPloadFile3 b current Timestamp" + HttpContext.Current.Timestamp);
                    // Only Files[0] is taken and any further files are ignored. If none was
                    // posted, DOCUMENT_FICHIER stays null and the save step below is skipped. The
                    // stored name only drops spaces and keeps any client path: "my doc.pdf"
                    // becomes "mydoc.pdf".
                    if (ctx.Request.Files.Count > 0)
                    {
                        loger.EcrireDansFichierLog("pvgUPloadFile31", "========================================m current Timestampyyyyyyy" + HttpContext.Current.Timestamp);
                        clsDeclaration.DOCUMENT_FICHIER = ctx.Request.Files[0];
                        clsDeclaration.DOCUMENT_NOMFICHIER = ctx.Request.Files[0].FileName.Replace(" ", "");
                    }

                    // GetValues returns every value posted under the key as a string array, or
                    // null when the key is absent, so readers must index and null-check it.
                    clsDeclaration.id_qr = HttpContext.Current.Request.Form.GetValues("id_qr");


                    // The folder is created on first use, so SaveAs does not fail on a fresh
                    // deployment.
                    string pathServer = Server.MapPath("~/FICHIERS/");
                    DirectoryInfo info = new DirectoryInfo(pathServer);

                    if (!info.Exists)
                    {
                        info.Create();
                    }

                    if (clsDeclaration.DOCUMENT_FICHIER != null)
                    {
                        // FileNameOnly strips any client-side folders first. Then "my doc.pdf"
                        // gives ".../FICHIERS/my doc.pdf" for the save and
                        // ".../FICHIERS/mydoc.pdf" as the space-free second path.
                        string filepath = Path.Combine(pathServer, FileNameOnly(clsDeclaration.DOCUMENT_FICHIER.FileName));
                        string filepathWT = Path.Combine(pathServer, FileNameOnly(clsDeclaration.DOCUMENT_FICHIER.FileName).Replace(" ", ""));


                        // The file must be written before RenameFile.Main, because that call
                        // receives the path just written together with the space-free path.
                        clsDeclaration.DOCUMENT_FICHIER.SaveAs(filepath);
                        RenameFile.Main(filepath, filepathWT);
                    }
                }

                // Same steps as the previous branch and the same FICHIERS folder, but it also
                // reads ET_CODEWIZARE from the form.
                if (requestUrl.Contains("/NorneLiaCleanServices.svc/pvgUPloadFileDoc"))
                {
                    string strError = "";
                    loger.EcrireDansFichierLog("pvgUPloadFileDoc", "======================================== current Timestamp" + HttpContext.Current.Timestamp);
                    strError = "Request URL" + HttpContext.Current.Request.Url + "\n--current Timestamp" + HttpContext.Current.Timestamp + "\n-Object in Application level " + HttpContext.Current.Application.Count + "\n-Is Debug Enable in current Mode?" + HttpContext.Current.IsDebuggingEnabled.ToString();
                    loger.EcrireDansFichierLog("pvgUPloadFileDoc", strError);
                    loger.EcrireDansFichierLog("pvgUPloadFileDoc", "========================================pvgUPloadFileDoc b current Timestamp" + HttpContext.Current.Timestamp);
                    if (ctx.Request.Files.Count > 0)
                    {
                        loger.EcrireDansFichierLog("pvgUPloadFileDoc", "========================================m current Timestampyyyyyyy" + HttpContext.Current.Timestamp);
                        clsDeclaration.DOCUMENT_FICHIER = ctx.Request.Files[0];
                        clsDeclaration.DOCUMENT_NOMFICHIER = ctx.Request.Files[0].FileName.Replace(" ", "");
                    }

                    clsDeclaration.ET_CODEWIZARE = HttpContext.Current.Request.Form.GetValues("ET_CODEWIZARE");
                    clsDeclaration.id_qr = HttpContext.Current.Request.Form.GetValues("id_qr");


                    string pathServer = Server.MapPath("~/FICHIERS/");
                    DirectoryInfo info = new DirectoryInfo(pathServer);

                    if (!info.Exists)
                    {
                        info.Create();
                    }

                    if (clsDeclaration.DOCUMENT_FICHIER != null)
                    {
                        string filepath = Path.Combine(pathServer, FileNameOnly(clsDeclaration.DOCUMENT_FICHIER.FileName));
                        string filepathWT = Path.Combine(pathServer, FileNameOnly(clsDeclaration.DOCUMENT_FICHIER.FileName).Replace(" ", ""));


                        clsDeclaration.DOCUMENT_FICHIER.SaveAs(filepath);
                        RenameFile.Main(filepath, filepathWT);
                    }
                }

                // Same steps as the Doc branch, but the file goes to the CORRECTION subfolder of
                // FICHIERS.
                if (requestUrl.Contains("/NorneLiaCleanServices.svc/pvgUPloadFileDoCorrection"))
                {
                    string strError = "";
                    loger.EcrireDansFichierLog("pvgUPloadFileDoCorrection", "======================================== current Timestamp" + HttpContext.Current.Timestamp);
                    strError = "Request URL" + HttpContext.Current.Request.Url + "\n--current Timestamp" + HttpContext.Current.Timestamp + "\n-Object in Application level " + HttpContext.Current.Application.Count + "\n-Is Debug Enable in current Mode?" + HttpContext.Current.IsDebuggingEnabled.ToString();
                    loger.EcrireDansFichierLog("pvgUPloadFileDoCorrection", strError);
                    loger.EcrireDansFichierLog("pvgUPloadFileDoCorrection", "========================================pvgUPloadFileDoc b current Timestamp" + HttpContext.Current.Timestamp);
                    if (ctx.Request.Files.Count > 0)
                    {
                        loger.EcrireDansFichierLog("pvgUPloadFileDoCorrection", "========================================m current Timestampyyyyyyy" + HttpContext.Current.Timestamp);
                        clsDeclaration.DOCUMENT_FICHIER = ctx.Request.Files[0];
                        clsDeclaration.DOCUMENT_NOMFICHIER = ctx.Request.Files[0].FileName.Replace(" ", "");
                    }

                    clsDeclaration.ET_CODEWIZARE = HttpContext.Current.Request.Form.GetValues("ET_CODEWIZARE");
                    clsDeclaration.id_qr = HttpContext.Current.Request.Form.GetValues("id_qr");


                    string pathServer = Server.MapPath("~/FICHIERS/CORRECTION/");
                    DirectoryInfo info = new DirectoryInfo(pathServer);

                    if (!info.Exists)
                    {
                        info.Create();
                    }

                    if (clsDeclaration.DOCUMENT_FICHIER != null)
                    {
                        string filepath = Path.Combine(pathServer, FileNameOnly(clsDeclaration.DOCUMENT_FICHIER.FileName));
                        string filepathWT = Path.Combine(pathServer, FileNameOnly(clsDeclaration.DOCUMENT_FICHIER.FileName).Replace(" ", ""));


                        clsDeclaration.DOCUMENT_FICHIER.SaveAs(filepath);
                        RenameFile.Main(filepath, filepathWT);
                    }
                }
       
                // Reads the full set of form fields for a response, saves it under SUJETELEVE, and
                // builds the second path from the NomRe_media form value instead of the uploaded
                // name.
                if (requestUrl.Contains("/NorneLiaCleanServices.svc/pvgUPloadFileSujetReponseDoc"))
                {
                    string strError = "";
                    loger.EcrireDansFichierLog("pvgUPloadFileSujetReponseDoc", "======================================== current Timestamp" + HttpContext.Current.Timestamp);
                    strError = "Request URL" + HttpContext.Current.Request.Url + "\n--current Timestamp" + HttpContext.Current.Timestamp + "\n-Object in Application level " + HttpContext.Current.Application.Count + "\n-Is Debug Enable in current Mode?" + HttpContext.Current.IsDebuggingEnabled.ToString();
                    loger.EcrireDansFichierLog("pvgUPloadFileSujetReponseDoc", strError);
                    loger.EcrireDansFichierLog("pvgUPloadFileSujetReponseDoc", "========================================pvgUPloadFileDoc b current Timestamp" + HttpContext.Current.Timestamp);
                    if (ctx.Request.Files.Count > 0)
                    {
                        loger.EcrireDansFichierLog("pvgUPloadFileSujetReponseDoc", "========================================m current Timestampyyyyyyy" + HttpContext.Current.Timestamp);
                        clsDeclaration.DOCUMENT_FICHIER = ctx.Request.Files[0];
                        clsDeclaration.DOCUMENT_NOMFICHIER = ctx.Request.Files[0].FileName.Replace(" ", "");
                    }

                    clsDeclaration.ET_CODEWIZARE = HttpContext.Current.Request.Form.GetValues("ET_CODEWIZARE");
                    clsDeclaration.id_qr = HttpContext.Current.Request.Form.GetValues("id_qr");
              
                    clsDeclaration.Re_Idreponse = HttpContext.Current.Request.Form.GetValues("Re_Idreponse");
                    clsDeclaration.id_sujet = HttpContext.Current.Request.Form.GetValues("id_sujet");
                    clsDeclaration.id_utilisateur = HttpContext.Current.Request.Form.GetValues("id_utilisateur");
                    clsDeclaration.id_utilisateurCorrecteur = HttpContext.Current.Request.Form.GetValues("id_utilisateurCorrecteur");
                    clsDeclaration.Re_date = HttpContext.Current.Request.Form.GetValues("Re_date");
                    clsDeclaration.Re_Note = HttpContext.Current.Request.Form.GetValues("Re_Note");
                    clsDeclaration.NomRe_media = HttpContext.Current.Request.Form.GetValues("NomRe_media");

                    string pathServer = Server.MapPath("~/SUJETELEVE/");
                    DirectoryInfo info = new DirectoryInfo(pathServer);

                    if (!info.Exists)
                    {
                        info.Create();
                    }

                    // An empty filepath stands for "no file posted" and gates both the name
                    // building and the save below.
                    string filepath = clsDeclaration.DOCUMENT_FICHIER != null ? Path.Combine(pathServer, FileNameOnly(clsDeclaration.DOCUMENT_FICHIER.FileName)) : "";
                    string filepathWT = "";
                    // The target name is the first NomRe_media value plus the text after the last
                    // dot of the uploaded name. For example, "devoir final" with "copie.v2.PDF"
                    // splits into ["copie","v2","PDF"] and gives "devoir_final.PDF". An upload
                    // named "scan" with no dot gives "devoir_final.scan".
                    if (clsDeclaration.NomRe_media != null && filepath != "")
                    {
                        string[] extention = clsDeclaration.DOCUMENT_FICHIER.FileName.Split('.');
                        filepathWT = FileNameOnly(clsDeclaration.NomRe_media[0] + "." + extention[extention.Length - 1]);
                        filepathWT = filepathWT.Replace(" ", "_");
                        filepathWT = filepathWT.Replace("'", "_");
                        // Writing the cleaned name back into the stored array means later readers
                        // of NomRe_media[0] see the name the file was given, not what the client
                        // sent.
                        clsDeclaration.NomRe_media[0] = filepathWT;
                        filepathWT = Path.Combine(pathServer, filepathWT);
                    }
                    // When NomRe_media is absent, filepathWT is still "" at this point and
                    // RenameFile.Main receives an empty second path.
                    if (filepath != "")
                    {
                        clsDeclaration.DOCUMENT_FICHIER.SaveAs(filepath);
                        RenameFile.Main(filepath, filepathWT);
                    }
                    
                }

                // Same steps and SUJETELEVE folder as the response branch above, and it also reads
                // id_mention.
                if (requestUrl.Contains("/NorneLiaCleanServices.svc/pvgUPloadFileSujetReponseCorrectionDoc"))
                {
                    string strError = "";
                    // Three of this branch's four log calls use the name of the plain-response
                    // branch, so their entries appear under that name.
                    loger.EcrireDansFichierLog("pvgUPloadFileSujetReponseDoc", "======================================== current Timestamp" + HttpContext.Current.Timestamp);
                    strError = "Request URL" + HttpContext.Current.Request.Url + "\n--current Timestamp" + HttpContext.Current.Timestamp + "\n-Object in Application level " + HttpContext.Current.Application.Count + "\n-Is Debug Enable in current Mode?" + HttpContext.Current.IsDebuggingEnabled.ToString();
                    loger.EcrireDansFichierLog("pvgUPloadFileSujetReponseDoc", strError);
                    loger.EcrireDansFichierLog("pvgUPloadFileSujetReponseDoc", "========================================pvgUPloadFileDoc b current Timestamp" + HttpContext.Current.Timestamp);
                    if (ctx.Request.Files.Count > 0)
                    {
                        loger.EcrireDansFichierLog("pvgUPloadFileSujetReponseCorrectionDoc", "========================================m current Timestampyyyyyyy" + HttpContext.Current.Timestamp);
                        clsDeclaration.DOCUMENT_FICHIER = ctx.Request.Files[0];
                        clsDeclaration.DOCUMENT_NOMFICHIER = ctx.Request.Files[0].FileName.Replace(" ", "");
                    }

                    clsDeclaration.ET_CODEWIZARE = HttpContext.Current.Request.Form.GetValues("ET_CODEWIZARE");
                    clsDeclaration.id_qr = HttpContext.Current.Request.Form.GetValues("id_qr");

                    clsDeclaration.Re_Idreponse = HttpContext.Current.Request.Form.GetValues("Re_Idreponse");
                    clsDeclaration.id_sujet = HttpContext.Current.Request.Form.GetValues("id_sujet");
                    clsDeclaration.id_utilisateur = HttpContext.Current.Request.Form.GetValues("id_utilisateur");
                    clsDeclaration.id_utilisateurCorrecteur = HttpContext.Current.Request.Form.GetValues("id_utilisateurCorrecteur");
                    clsDeclaration.Re_date = HttpContext.Current.Request.Form.GetValues("Re_date");
                    clsDeclaration.Re_Note = HttpContext.Current.Request.Form.GetValues("Re_Note");
                    clsDeclaration.NomRe_media = HttpContext.Current.Request.Form.GetValues("NomRe_media");
                    // id_mention is read only in this branch.
                    clsDeclaration.id_mention = HttpContext.Current.Request.Form.GetValues("id_mention");



                    string pathServer = Server.MapPath("~/SUJETELEVE/");
                    DirectoryInfo info = new DirectoryInfo(pathServer);

                    if (!info.Exists)
                    {
                        info.Create();
                    }

                    // Uses the same "" sentinel as the response branch: no posted file means no
                    // save, and no NomRe_media means an empty second path.
                    string filepath = clsDeclaration.DOCUMENT_FICHIER != null ? Path.Combine(pathServer, FileNameOnly(clsDeclaration.DOCUMENT_FICHIER.FileName)) : "";
                    string filepathWT = "";
                    if (clsDeclaration.NomRe_media != null && filepath != "")
                    {
                        string[] extention = clsDeclaration.DOCUMENT_FICHIER.FileName.Split('.');
                        filepathWT = FileNameOnly(clsDeclaration.NomRe_media[0] + "." + extention[extention.Length - 1]);
                        filepathWT = filepathWT.Replace(" ", "_");
                        filepathWT = filepathWT.Replace("'", "_");
                        clsDeclaration.NomRe_media[0] = filepathWT;
                        filepathWT = Path.Combine(pathServer, filepathWT);
                    }
                    if (filepath != "")
                    {
                        clsDeclaration.DOCUMENT_FICHIER.SaveAs(filepath);
                        RenameFile.Main(filepath, filepathWT);
                    }

                }
               
            }
            /**************************************************************/
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Origin", "*");
            // AddHeader appends rather than replaces, so the response carries
            // Access-Control-Allow-Headers twice, as "*" and as "Content-Type, Accept". These
            // headers are added to every request before the OPTIONS check, so preflight replies
            // carry them too.
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "*");
            HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Accept");
            // Response.End stops the pipeline, so a preflight OPTIONS request never reaches a
            // controller. A Max-Age of 1728000 seconds is 20 days (1728000 / 86400).
            if (HttpContext.Current.Request.HttpMethod == "OPTIONS")
            {
                //These headers are handling the "pre-flight" OPTIONS call sent by the browser
                HttpContext.Current.Response.AddHeader("Access-Control-Allow-Methods", "POST, PUT, DELETE,OPTIONS");
                HttpContext.Current.Response.AddHeader("Access-Control-Allow-Headers", "Content-Type, Accept");
                HttpContext.Current.Response.AddHeader("Access-Control-Max-Age", "1728000");
                HttpContext.Current.Response.End();
            }


        }

        /// <summary>
        /// The last part of a name that a client sent, whichever separator it used, so that the file stays in its folder
        /// </summary>
        private static string FileNameOnly(string fileName)
        {
            // Backslashes become slashes so GetFileName splits both styles: "C:\Users\a\x.pdf"
            // gives "x.pdf" and "../../x.pdf" gives "x.pdf".
            return Path.GetFileName(fileName.Replace('\\', '/'));
        }

        /// <summary>
        /// Check that the file exists and is not empty
        /// </summary>
        private bool CheckFileNotEmpty(string filePath)
        {
            // Returns true only when the file exists and its length is above zero, so a missing
            // file and a zero-byte file both give false.
            if (File.Exists(filePath) && new FileInfo(filePath).Length > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
