/*
 * Transfer shape for an actor: the four code strings, with TYPEOPERATION carried in the nested
 * clsObjetEnvoi and a clsResultat attached.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsActeur
    {
        public string AC_CODEACTEUR { get; set; }
        public string CU_CODECOMPTEUTULISATEUR { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string TA_TYPEACTEUR { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
