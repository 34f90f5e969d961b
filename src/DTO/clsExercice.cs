/*
 * Fiscal year record for an antenna and agent, with working day, start and end dates, balance
 * sheet start and end dates, state and entry date. Every date is a string, so parsing and format
 * checks happen elsewhere.
 */
using DrariRex.DTO.Common;

namespace DrariRex.DTO
{
    public class clsExercice
    {
        public string AN_CODEANTENNE { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string EX_EXERCICE { get; set; }
        public string JT_DATEJOURNEETRAVAIL { get; set; }
        public string EX_DATEDEBUT { get; set; }
        public string EX_DATEFIN { get; set; }
        public string EX_DESCEXERCICE { get; set; }
        public string EX_DATEDEBUTBILAN { get; set; }
        public string EX_DATEFINBILAN { get; set; }
        public string EX_ETATEXERCICE { get; set; }
        public string EX_DOUBLEEXERCICE { get; set; }
        public string EX_DATESAISIE { get; set; }
        public clsObjetEnvoi clsObjetEnvoi { get; set; }
        public clsResultat clsResultat { get; set; }
    }
}
