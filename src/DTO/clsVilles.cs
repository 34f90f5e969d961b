/*
 * City record linked to a country through id_pays, with a name and an active flag, plus envelope
 * and status.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsVilles
    {
        public string id_ville { get; set; }
        public string id_pays { get; set; }
        public string nom_ville { get; set; }
        public string top_actif { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
