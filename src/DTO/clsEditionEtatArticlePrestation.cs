/*
 * Report request for an article or prestation report: folder, report name, agent code, two string
 * arrays of formula names and values, and a report URL.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsEditionEtatArticlePrestation
    {
        public string ET_DOSSIER { get; set; }
        public string ET_NOMETAT { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string[] vappNomFormule { get; set; }
        public string[] vappValeurFormule { get; set; }
        public string URL_ETAT { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
