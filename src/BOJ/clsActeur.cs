/*
 * Property bag linking an actor code to user account, antenne and actor type codes, plus
 * TYPEOPERATION.
 */
namespace DrariRex.BOJ
{
    public class clsActeur
    {
        public string AC_CODEACTEUR { get; set; }
        public string CU_CODECOMPTEUTULISATEUR { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string TA_TYPEACTEUR { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
