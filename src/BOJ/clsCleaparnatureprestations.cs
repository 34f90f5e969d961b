/*
 * Property bag for a prestation nature: code, label, NP_ACTIF kept as a string, and TYPEOPERATION.
 */
namespace DrariRex.BOJ
{
    public class clsCleaparnatureprestations
    {
        public string NP_CODENATUREPRESTATION { get; set; }
        public string NP_LIBELLENATUREPRESTATION { get; set; }
        public string NP_ACTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
