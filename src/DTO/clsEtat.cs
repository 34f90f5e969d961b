/*
 * Describes one report entry: index, group, name, label, display flag, folder, schema type, report
 * type and preview settings. It has a clsResultat but no clsObjetEnvoi, so it only carries result
 * status back.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsEtat
    {
        public string ET_INDEX { get; set; }
        public string ET_NOMGROUPE { get; set; }
        public string ET_NOMETAT { get; set; }
        public string ET_LIBELLEETAT { get; set; }
        public string ET_AFFICHER { get; set; }
        public string ET_DOSSIER { get; set; }
        public string TS_CODETYPESCHEMACOMPTABLE { get; set; }
        public string ET_TYPEETAT { get; set; }
        public string OD_APERCU { get; set; }
        public string ET_AFFICHERCOLNOMETATPORTRAIRE { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
