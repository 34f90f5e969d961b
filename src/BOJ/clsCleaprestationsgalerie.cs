/*
 * Property bag for a prestation gallery entry: gallery, prestation and image type codes, and the
 * two URLs GA_URLIMAGE and GA_URLIMAGEAPRES.
 */
namespace DrariRex.BOJ
{
    public class clsCleaprestationsgalerie
    {
        public string GA_CODEGALERIE { get; set; }
        public string PR_CODEPRESTATION { get; set; }
        public string TI_CODETYPEIMAGE { get; set; }
        public string GA_URLIMAGE { get; set; }
        public string GA_URLIMAGEAPRES { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
