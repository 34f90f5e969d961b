/*
 * Transfer shape for a prestation nature: code, label and NP_ACTIF strings, plus clsObjetEnvoi and
 * clsResultat, null until assigned.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsCleaparnatureprestations
    {
        public string NP_CODENATUREPRESTATION { get; set; }
        public string NP_LIBELLENATUREPRESTATION { get; set; }
        public string NP_ACTIF { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
