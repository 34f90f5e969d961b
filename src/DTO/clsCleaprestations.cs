/*
 * Transfer shape for a prestation with the BOJ fields, but PR_DATESAISIE and PR_DATECLOTURE are
 * strings, so a missing date can be null here instead of DateTime.MinValue. TYPEOPERATION travels
 * in clsObjetEnvoi, and the outcome in clsResultat.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsCleaprestations
    {
        public string PR_CODEPRESTATION { get; set; }
        public string TP_CODETYPEPRESTATION { get; set; }
        public string PR_LIBELLEPRESTATION { get; set; }
        public string CU_CODECOMPTEUTULISATEURAGENT { get; set; }
        public string PR_DESCRIPTION { get; set; }
        public string PR_URLIMAGE { get; set; }
        public string PR_DATESAISIE { get; set; }
        public string PR_DATECLOTURE { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
