/*
 * Transfer shape for a comment with the BOJ fields plus CU_NUMEROUTILISATEUR, CU_NOMUTILISATEUR
 * and a CM_DATESAISIE string, none of which the BOJ class has. clsObjetEnvoi and clsResultat are
 * null until assigned.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsCleaparstarcommentaire
    {
        public string CM_IDCOMMENTAIRE { get; set; }
        public string ST_IDSTATR { get; set; }
        public string CM_COMMENTAIRE { get; set; }
        public string CU_CODECOMPTEUTULISATEUR { get; set; }
        public string CU_NUMEROUTILISATEUR { get; set; }
        public string CU_NOMUTILISATEUR { get; set; }
        public string CM_DATESAISIE { get; set; }
        public string CM_STATUT { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
