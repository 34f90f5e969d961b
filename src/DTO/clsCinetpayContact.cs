/*
 * String bag with prefix, phone, name, surname, email and status, and no envelope or result
 * object.
 */
namespace DrariRex.DTO
{
    public class clsCinetpayContact
    {
        public string prefix { get; set; }
        public string phone { get; set; }
        public string name { get; set; }
        public string surname { get; set; }
        public string email { get; set; }
        public string status { get; set; }
    }
}
