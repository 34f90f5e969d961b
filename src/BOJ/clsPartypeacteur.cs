/*
 * Property bag for an actor type: code, nature code, label, entry DateTime, a TA_ACTIF string and
 * TYPEOPERATION.
 */
using System;

namespace DrariRex.BOJ
{
    public class clsPartypeacteur
    {
        public string TA_TYPEACTEUR { get; set; }
        public string NA_CODENATURE { get; set; }
        public string TA_LIBELLETYPEACTEUR { get; set; }
        public DateTime TA_DATESAISIE { get; set; }
        public string TA_ACTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
