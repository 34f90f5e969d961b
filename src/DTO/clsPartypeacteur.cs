/*
 * Actor type record with its nature code, label, entry date and active flag, plus the request
 * envelope and result status.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsPartypeacteur
    {
        public string TA_TYPEACTEUR { get; set; }
        public string NA_CODENATURE { get; set; }
        public string TA_LIBELLETYPEACTEUR { get; set; }
        public string TA_DATESAISIE { get; set; }
        public string TA_ACTIF { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
