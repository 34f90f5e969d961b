/*
 * Property bag for a comment: its id, the ST_IDSTATR it points to, the text, the author's user
 * account code and a CM_STATUT string.
 */
namespace DrariRex.BOJ
{
    public class clsCleaparstarcommentaire
    {
        public string CM_IDCOMMENTAIRE { get; set; }
        public string ST_IDSTATR { get; set; }
        public string CM_COMMENTAIRE { get; set; }
        public string CU_CODECOMPTEUTULISATEUR { get; set; }
        public string CM_STATUT { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
