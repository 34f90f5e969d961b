/*
 * Collective account record that ties CL_CODECOMPTECOLLECTIF to an establishment code and holds
 * its label and number, all as strings.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsComptecollectif
    {
        public string CL_CODECOMPTECOLLECTIF { get; set; }
        public string ET_CODEETABLISSEMENT { get; set; }
        public string CL_LIBELLECOMPTECOLLECTIF { get; set; }
        public string CL_NUMEROCOMPTECOLLECTIF { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
