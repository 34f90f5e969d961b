/*
 * Outcome as three strings: message code, result and message text.
 */
namespace DrariRex.DTO.Common
{
    public class clsResultat
    {
        public string SL_CODEMESSAGE { get; set; }
        public string SL_RESULTAT { get; set; }
        public string SL_MESSAGE { get; set; }
    }
}
