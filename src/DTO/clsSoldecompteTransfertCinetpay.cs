/*
 * Response shape with an int code, a message and a string-to-string dictionary in data.
 */
using System.Collections.Generic;

namespace DrariRex.DTO
{
    public class clsSoldecompteTransfertCinetpay
    {
        public int code { get; set; }
        public string message { get; set; }
        public Dictionary<string, string> data { get; set; }
    }
}
