/*
 * Transfer shape for a prestation frequency: code, label and PF_ACTIF strings, plus clsObjetEnvoi
 * and clsResultat, null until assigned.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsCleaprestationfrequence
    {
        public string PF_CODENATUREPRESTATIONFREQUENCE { get; set; }
        public string PF_LIBELLEPRESTATIONFREQUENCE { get; set; }
        public string PF_ACTIF { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
