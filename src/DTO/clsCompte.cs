/*
 * Account record that links an account code to a CL_CODECOMPTECOLLECTIF and holds its label and
 * number, all as strings.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsCompte
    {
        public string CO_CODECOMPTE { get; set; }
        public string CL_CODECOMPTECOLLECTIF { get; set; }
        public string CO_LIBELLECOMPTE { get; set; }
        public string CO_NUMEROCOMPTE { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
