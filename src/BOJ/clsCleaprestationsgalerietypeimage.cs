/*
 * Property bag for an image type: TI_CODETYPEIMAGE, TI_LIBELLE and TYPEOPERATION.
 */
namespace DrariRex.BOJ
{
    public class clsCleaprestationsgalerietypeimage
    {
        public string TI_CODETYPEIMAGE { get; set; }
        public string TI_LIBELLE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
