/*
 * Pairs a service code with its label, plus the request envelope and result status.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsServices
    {
        public string SE_CODESERVICE { get; set; }
        public string SE_LIBELLE { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
