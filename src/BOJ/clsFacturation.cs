/*
 * Property bag for a facturation: its code, antenne, nature, agent and actor user account codes,
 * and frequency code. It also holds label, reference, status and TYPEOPERATION, four DateTimes for
 * billing, cancellation, validation and end of processing, and integer bathroom and bedroom
 * counts. Unset DateTimes read DateTime.MinValue.
 */
using System;

namespace DrariRex.BOJ
{
    public class clsFacturation
    {
        public string FA_CODEFACTURATION { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string NF_CODENATUREFACTURATION { get; set; }
        public string CU_CODECOMPTEUTULISATEURAGENT { get; set; }
        public string FA_LIBELLEFACTURATION { get; set; }
        public string FA_REFERENCEFACTURE { get; set; }
        public string CU_CODECOMPTEUTULISATEURACTEUR { get; set; }
        public string PF_CODENATUREPRESTATIONFREQUENCE { get; set; }
        public string FA_STATUT { get; set; }
        public DateTime FA_DATEFACTURATION { get; set; }
        public DateTime FA_DATEANNULATIONFACTURATION { get; set; }
        public DateTime FA_DATEVALIDATION { get; set; }
        public DateTime FA_DATEFINTRAITEMENT { get; set; }
        public int FA_BATHROOMNUMBER { get; set; }
        public int FA_BEDROOMNUMBER { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
