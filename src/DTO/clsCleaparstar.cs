/*
 * Transfer shape for ST_IDSTATR entries, where ST_VALEUR is a string rather than the BOJ int.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsCleaparstar
    {
        public string ST_IDSTATR { get; set; }
        public string ST_LIBELLESTATR { get; set; }
        public string ST_VALEUR { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
