/*
 * Working day record that ties an antenna and agent to a date and status, with the request
 * envelope and result status.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsJourneetravail
    {
        public string AN_CODEANTENNE { get; set; }
        public string JT_DATEJOURNEETRAVAIL { get; set; }
        public string JT_STATUT { get; set; }
        public string AG_CODEAGENT { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
