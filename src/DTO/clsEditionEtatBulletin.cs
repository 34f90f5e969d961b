/*
 * Report request keyed by id_examen, se_codessission, id_utilisateur and ts_codeTest, with folder,
 * report name, two formula string arrays and a report URL. ET_DOSSIER and ET_NOMETAT also appear
 * on clsEtat.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsEditionEtatBulletin
    {
        public string ET_DOSSIER { get; set; }
        public string ET_NOMETAT { get; set; }
        public string id_examen { get; set; }
        public string se_codessission { get; set; }
        public string id_utilisateur { get; set; }
        public string ts_codeTest { get; set; }
        public string[] vappNomFormule { get; set; }
        public string[] vappValeurFormule { get; set; }
        public string URL_ETAT { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
