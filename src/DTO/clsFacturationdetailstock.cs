/*
 * One detail line of a billing: prestation code, quantities in and out, unit purchase and sale
 * prices, status and date and time range. Every value is a string, and there is no envelope or
 * result object, since the line travels inside clsFacturation.
 */
namespace DrariRex.DTO
{
    public class clsFacturationdetailstock
    {
        public string FS_CODEFACTURATIONDETAILSTOCK { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string PR_CODEPRESTATION { get; set; }
        public string FS_QUANTITEENTREE { get; set; }
        public string FS_QUANTITESORTIE { get; set; }
        public string FS_PRIXUNITAIREACHAT { get; set; }
        public string FS_PRIXUNITAIREAVENTE { get; set; }
        public string FS_STATUT { get; set; }
        public string FS_DATESAISIE { get; set; }
        public string FS_DATEDEBUT { get; set; }
        public string FS_DATEFIN { get; set; }
        public string FS_HEUREDEBUT { get; set; }
        public string FS_HEUREFIN { get; set; }
    }
}
