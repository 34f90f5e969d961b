/*
 * Dashboard counts for operators, clients and orders by state, held as strings. It has only a
 * clsResultat, so it is output-only.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsTableauDeBord
    {
        public string TOTALOPERATEUR { get; set; }
        public string TOTALCLIENT { get; set; }
        public string TOTALNOUVELLESCOMMANDES { get; set; }
        public string TOTALCOMMANDESATRAITER { get; set; }
        public string TOTALCOMMANDESTRAITEES { get; set; }
        public string TOTALCOMMANDESANNULEES { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
