/*
 * Property bag with ST_IDSTATR, its label, an integer ST_VALEUR and TYPEOPERATION.
 */
namespace DrariRex.BOJ
{
    public class clsCleaparstar
    {
        public string ST_IDSTATR { get; set; }
        public string ST_LIBELLESTATR { get; set; }
        public int ST_VALEUR { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
