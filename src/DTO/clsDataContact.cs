/*
 * Response shape with an int code, a message and a list of clsCinetpayContact in data.
 */
using System.Collections.Generic;

namespace DrariRex.DTO
{
    public class clsDataContact
    {
        public int code { get; set; }
        public string message { get; set; }
        public List<clsCinetpayContact> data { get; set; }
    }
}
