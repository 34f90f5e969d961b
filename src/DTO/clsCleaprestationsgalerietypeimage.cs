/*
 * Pairs an image type code with its label, plus the request envelope and result status.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsCleaprestationsgalerietypeimage
    {
        public string TI_CODETYPEIMAGE { get; set; }
        public string TI_LIBELLE { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
