/*
 * Establishment record holding code, label, contact, email, email password, address and two date
 * fields, all as strings. It also carries the request envelope and result status.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsEtablissement
    {
        public string ET_CODEETABLISSEMENT { get; set; }
        public string ET_LIBELLEETABLISSEMENT { get; set; }
        public string ET_CONTACT { get; set; }
        public string ET_EMAIL { get; set; }
        public string ET_MOTDEPASSEEMAIL { get; set; }
        public string ET_ADRESSEGEOGRAPHIQUE { get; set; }
        public string ET_DATECREATION { get; set; }
        public string ET_DATESAISIE { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
