/*
 * Holds OE_D, OE_X and a string array of parameters that callers read by position through
 * pvgParametre.
 */
namespace DrariRex.BOJ
{
    public class clsObjetEnvoi
    {
        public string OE_D { get; set; }
        public string OE_X { get; set; }
        public string[] OE_PARAM { get; set; }

        /// <summary>OE_PARAM[vppIndex], or "" when the caller left it out.</summary>
        public string pvgParametre(int vppIndex)
        {
            // For example, with OE_PARAM = {"x", null}, index 0 gives "x", index 1 gives "" and
            // index 5 gives "".
            return OE_PARAM != null && OE_PARAM.Length > vppIndex && OE_PARAM[vppIndex] != null ? OE_PARAM[vppIndex] : "";
        }
    }
}
