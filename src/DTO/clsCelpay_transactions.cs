/*
 * Transfer shape for a transaction between two users, with ids, montant and created_at all as
 * strings, plus clsObjetEnvoi and clsResultat.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsCelpay_transactions
    {
        public string id_transaction { get; set; }
        public string id_utilisateur_expediteur { get; set; }
        public string id_utilisateur_beneficiaire { get; set; }
        public string montant { get; set; }
        public string created_at { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
