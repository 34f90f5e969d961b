/*
 * String bag with prefix, phone, amount, client_transaction_id, notify_url and status. The amount
 * is text, not a number.
 */
namespace DrariRex.DTO
{
    public class clsCinetpayMoneyContac
    {
        public string prefix { get; set; }
        public string phone { get; set; }
        public string amount { get; set; }
        public string client_transaction_id { get; set; }
        public string notify_url { get; set; }
        public string status { get; set; }
    }
}
