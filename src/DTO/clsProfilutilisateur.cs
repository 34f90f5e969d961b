/*
 * Pairs a profile code with its label, plus the request envelope and result status.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsProfilutilisateur
    {
        public string PO_CODEPROFIL { get; set; }
        public string PO_LIBELLEPROFIL { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
