/*
 * Property bag for a prestation: code, type code, label, the agent's user account code,
 * description and image URL. Its entry and closing DateTimes read DateTime.MinValue when unset.
 */
using System;

namespace DrariRex.BOJ
{
    public class clsCleaprestations
    {
        public string PR_CODEPRESTATION { get; set; }
        public string TP_CODETYPEPRESTATION { get; set; }
        public string PR_LIBELLEPRESTATION { get; set; }
        public string CU_CODECOMPTEUTULISATEURAGENT { get; set; }
        public string PR_DESCRIPTION { get; set; }
        public string PR_URLIMAGE { get; set; }
        public DateTime PR_DATESAISIE { get; set; }
        public DateTime PR_DATECLOTURE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
