/*
 * Transfer shape for a prestation type: type code, nature code, label and TP_ACTIF strings, plus
 * clsObjetEnvoi and clsResultat, null until assigned.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsCleapartypeprestations
    {
        public string TP_CODETYPEPRESTATION { get; set; }
        public string NP_CODENATUREPRESTATION { get; set; }
        public string TP_LIBELLETYPEPRESTATION { get; set; }
        public string TP_ACTIF { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
