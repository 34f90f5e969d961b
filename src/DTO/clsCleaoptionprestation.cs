/*
 * Transfer shape for a prestation option: code, label and OP_ACTIF strings, plus clsObjetEnvoi and
 * clsResultat, null until assigned.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsCleaoptionprestation
    {
        public string OP_CODEOPTION { get; set; }
        public string OP_LIBELLEOPTION { get; set; }
        public string OP_ACTIF { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
