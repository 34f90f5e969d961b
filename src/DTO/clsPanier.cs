/*
 * Cart line linking a user to a subject with a quantity, a flag and a creation string, plus
 * envelope and status.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsPanier
    {
        public string id_panier { get; set; }
        public string id_utilisateur { get; set; }
        public string id_sujet { get; set; }
        public string quantite { get; set; }
        public string top_panier { get; set; }
        public string created_at { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
