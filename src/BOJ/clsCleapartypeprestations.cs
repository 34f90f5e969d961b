/*
 * Property bag for a prestation type under a nature code: type code, nature code, label, a
 * TP_ACTIF string and TYPEOPERATION.
 */
namespace DrariRex.BOJ
{
    public class clsCleapartypeprestations
    {
        public string TP_CODETYPEPRESTATION { get; set; }
        public string NP_CODENATUREPRESTATION { get; set; }
        public string TP_LIBELLETYPEPRESTATION { get; set; }
        public string TP_ACTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
