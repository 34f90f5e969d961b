/*
 * Property bag for a contact message: code, names, email, message text and TYPEOPERATION.
 */
namespace DrariRex.BOJ
{
    public class clsNouscontacter
    {
        public string CT_CODECONTACT { get; set; }
        public string CT_NOMS { get; set; }
        public string CT_EMAIL { get; set; }
        public string CT_MESSAGE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
