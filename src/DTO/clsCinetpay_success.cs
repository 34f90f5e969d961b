/*
 * Transfer shape with the BOJ success fields, where montant, date_paiement and created_at become
 * strings and TYPEOPERATION gives way to a clsObjetEnvoi. A clsResultat is attached, and both
 * nested objects start null.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsCinetpay_success
    {
        public string id_cinsuc { get; set; }
        public string id_cinetrans { get; set; }
        public string id_utilisateur { get; set; }
        public string id_transaction { get; set; }
        public string montant { get; set; }
        public string moyen_paiement { get; set; }
        public string id_operateur { get; set; }
        public string date_paiement { get; set; }
        public string created_at { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
