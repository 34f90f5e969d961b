/*
 * Transfer shape for an admin: id and privilèges strings, plus clsObjetEnvoi and clsResultat, both
 * null until assigned.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsAdministrateurs
    {
        public string id_admin { get; set; }
        public string privilèges { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
