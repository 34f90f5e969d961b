/*
 * Property bag for one detail line of a facturation: its own code, FA_CODEFACTURATION, and antenne
 * and prestation codes. Entry and exit quantities are strings, unit purchase and sale prices are
 * doubles, and there is a status. Five DateTimes cover the entry date, start and end dates, and
 * start and end hours.
 */
using System;

namespace DrariRex.BOJ
{
    public class clsFacturationdetailstock
    {
        public string FS_CODEFACTURATIONDETAILSTOCK { get; set; }
        public string FA_CODEFACTURATION { get; set; }
        public string AN_CODEANTENNE { get; set; }
        public string PR_CODEPRESTATION { get; set; }
        public string FS_QUANTITEENTREE { get; set; }
        public string FS_QUANTITESORTIE { get; set; }
        public double FS_PRIXUNITAIREACHAT { get; set; }
        public double FS_PRIXUNITAIREAVENTE { get; set; }
        public string FS_STATUT { get; set; }
        public DateTime FS_DATESAISIE { get; set; }
        public DateTime FS_DATEDEBUT { get; set; }
        public DateTime FS_DATEFIN { get; set; }
        public DateTime FS_HEUREDEBUT { get; set; }
        public DateTime FS_HEUREFIN { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
