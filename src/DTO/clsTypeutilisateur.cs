/*
 * Pairs a user type code with its label, plus the request envelope and result status.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsTypeutilisateur
    {
        public string Tu_codeTypeutilisateur { get; set; }
        public string Tu_LibelleTypeUtilisateur { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
