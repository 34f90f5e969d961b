/*
 * Transfer shape for an agent: the five code strings, plus a clsObjetEnvoi envelope and a
 * clsResultat, both null until assigned.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsAgent
    {
        public string AG_CODEAGENT { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string CU_CODECOMPTEUTULISATEUR { get; set; }
        public string SE_CODESERVICE { get; set; }
        public string NA_CODENATUREAGENT { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
