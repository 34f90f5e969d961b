/*
 * Transfer shape for a balance record in which solde and both timestamps are strings, plus
 * clsObjetEnvoi and clsResultat, null until assigned.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsCelpay
    {
        public string id_celpay { get; set; }
        public string solde { get; set; }
        public string id_utilisateur { get; set; }
        public string created_at { get; set; }
        public string updated_at { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
