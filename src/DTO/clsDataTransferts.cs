/*
 * Response shape with an int code, a message and a list of clsCinetpayMoneyContac in data.
 */
using System.Collections.Generic;

namespace DrariRex.DTO
{
    public class clsDataTransferts
    {
        public int code { get; set; }
        public string message { get; set; }
        public List<clsCinetpayMoneyContac> data { get; set; }
    }
}
