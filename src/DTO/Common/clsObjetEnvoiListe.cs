/*
 * Pairs a clsObjetEnvoi envelope with a positional OE_PARAM string array.
 */
namespace DrariRex.DTO.Common
{
    public class clsObjetEnvoiListe
    {
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public string[] OE_PARAM { get; set; }
    }
}
