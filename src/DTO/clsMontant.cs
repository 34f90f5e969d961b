/*
 * Amount entry with id, label and three flag strings for recharge, transfer and active, plus the
 * envelope and status.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsMontant
    {
        public string id_montant { get; set; }
        public string libelle_montant { get; set; }
        public string top_recharge { get; set; }
        public string top_transfert { get; set; }
        public string top_actif { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
