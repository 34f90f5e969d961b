/*
 * User account record whose fields are all strings, including dates, login, password and token. It
 * links to an antenna, user type, profile, account, agent and actor through code fields, and
 * carries clsObjetEnvoi and clsResultat for request and result status. Nothing in the type
 * converts or checks these values.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsCompteutilisateur
    {
        public string CU_CODECOMPTEUTULISATEUR { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string TU_CODETYPEUTILISATEUR { get; set; }
        public string CU_NUMEROUTILISATEUR { get; set; }
        public string PO_CODEPROFIL { get; set; }
        public string CO_CODECOMPTE { get; set; }
        public string CU_CODECOMPTEUTULISATEURAGENT { get; set; }
        public string CU_ADRESSEGEOGRAPHIQUEUTILISATEUR { get; set; }
        public string CU_NOMUTILISATEUR { get; set; }
        public string CU_CONTACT { get; set; }
        public string CU_EMAIL { get; set; }
        public string CU_LOGIN { get; set; }
        public string CU_MOTDEPASSE { get; set; }
        public string CU_DATECREATION { get; set; }
        public string CU_DATECLOTURE { get; set; }
        public string CU_TOKEN { get; set; }
        public string PI_CODEPIECE { get; set; }
        public string CU_NUMEROPIECE { get; set; }
        public string CU_DATEPIECE { get; set; }
        public string AC_CODEACTEUR { get; set; }
        public string TA_TYPEACTEUR { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string SE_CODESERVICE { get; set; }
        public string NA_CODENATUREAGENT { get; set; }
        /// <summary>
        /// Nested clsAgent and clsActeur objects sit beside the flat AG_CODEAGENT and AC_CODEACTEUR
        /// codes; nothing here keeps the two in step.
        /// </summary>
        public clsAgent clsAgent { get; set; }
        public clsActeur clsActeur { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
