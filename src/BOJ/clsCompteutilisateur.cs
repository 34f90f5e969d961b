/*
 * Property bag for a user account row. It holds codes for the account itself, its antenne, user
 * type, profile, account, the agent's account and the identity piece type. It also holds number,
 * address, name, contact, email, login, password, token and piece number strings. The creation,
 * closing and piece dates are non-nullable DateTimes, so an unset one reads DateTime.MinValue
 * rather than null.
 */
using System;

namespace DrariRex.BOJ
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
        public DateTime CU_DATECREATION { get; set; }
        public DateTime CU_DATECLOTURE { get; set; }
        public string CU_TOKEN { get; set; }
        public string PI_CODEPIECE { get; set; }
        public string CU_NUMEROPIECE { get; set; }
        public DateTime CU_DATEPIECE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
