/*
 * Property bag for a prestation option: code, label, an OP_ACTIF string and TYPEOPERATION.
 */
namespace DrariRex.BOJ
{
    public class clsCleaoptionprestation
    {
        public string OP_CODEOPTION { get; set; }
        public string OP_LIBELLEOPTION { get; set; }
        public string OP_ACTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
