/*
 * Transfer shape that combines the configuration strings of the BOJ class with code, message and a
 * clsDataToken data field, plus clsObjetEnvoi and clsResultat. Because code is an int, it reads 0
 * until set, while data and the nested objects start null.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsCinetpay
    {
        public string id_cinetpay { get; set; }
        public string id_pays { get; set; }
        public string apikey { get; set; }
        public string currency { get; set; }
        public string site_id { get; set; }
        public string customer_country { get; set; }
        public string customer_state { get; set; }
        public string customer_zip_code { get; set; }
        public int code { get; set; }
        public string message { get; set; }
        public clsDataToken data { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
