/*
 * Holds static fields for an uploaded file, its name, parallel string arrays and path settings.
 * Fields marked ThreadStatic keep a separate value per thread, while the rest are shared by all
 * threads.
 */
using System.Web;
namespace DrariRex.WCF
{
    public class clsDeclaration
    {
        [System.ThreadStatic] public static HttpPostedFile DOCUMENT_FICHIER = null;
        /// <summary>
        /// ThreadStatic initializers run only on the thread that first initializes the class. Other
        /// threads start with null here, not an empty string.
        /// </summary>
        [System.ThreadStatic] public static string DOCUMENT_NOMFICHIER = "";
        /// <summary>
        /// Not ThreadStatic, so every thread and request reads and overwrites this same array.
        /// </summary>
        public static string[] DOCUMENT_EXTENTIONFICHIER = null;
        [System.ThreadStatic] public static string[] ET_CODEWIZARE = null;
        [System.ThreadStatic] public static string[] id_qr = null;
        public static string[] ED_MONTANT = null;
        public static string[] ED_AVIS = null;
        public static string[] ED_DATESAISIE = null;
        public static string[] AG_CODEAGENT = null;
        public static string DOCUMENT_FilePathold = "";
        public static string DOCUMENT_FilePathnew = "";
        [System.ThreadStatic] public static string[] Re_Idreponse = null;
        [System.ThreadStatic] public static string[] id_sujet = null;
        [System.ThreadStatic] public static string[] id_utilisateur = null;
        public static string[] Re_media = null;
        [System.ThreadStatic] public static string[] id_utilisateurCorrecteur = null;
        [System.ThreadStatic] public static string[] Re_date = null;
        [System.ThreadStatic] public static string[] Re_Note = null;
        [System.ThreadStatic] public static string[] NomRe_media = null;
        [System.ThreadStatic] public static string[] id_mention = null;
        public static string PATHLOGGER = "";
        public static string PATHhtmlTemplate = "";
    }
}
