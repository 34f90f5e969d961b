/*
 * Transfer shape for one payment transaction in which every BOJ field is a string, including
 * montant and created_at, with clsObjetEnvoi standing in for TYPEOPERATION.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsCinetpay_transactions
    {
        public string id_cinetrans { get; set; }
        public string id_cinetpay { get; set; }
        public string id_utilisateur { get; set; }
        public string montant { get; set; }
        public string transaction_id { get; set; }
        public string payment_token { get; set; }
        public string payment_url { get; set; }
        public string statuss { get; set; }
        public string code { get; set; }
        public string operator_id { get; set; }
        public string cel_phone_num { get; set; }
        public string api_response_id { get; set; }
        public string id_type_mouvement { get; set; }
        public string payment_method { get; set; }
        public string messagess { get; set; }
        public string created_at { get; set; }
        public string ts_codeTest { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        /// <summary>
        /// Unlike the other DTOs shown, this one creates its clsResultat up front, so its fields
        /// can be set without a null check. clsObjetEnvoi still starts null.
        /// </summary>
        public clsResultat clsResultat { get; set; } = new clsResultat();
    }
}
