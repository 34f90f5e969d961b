/*
 * Property bag for a prestation frequency: its code, label, a PF_ACTIF string and TYPEOPERATION.
 */
namespace DrariRex.BOJ
{
    public class clsCleaprestationfrequence
    {
        public string PF_CODENATUREPRESTATIONFREQUENCE { get; set; }
        public string PF_LIBELLEPRESTATIONFREQUENCE { get; set; }
        public string PF_ACTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
