/*
 * Empty Crystal Reports ReportDocument subclass; all of its behaviour comes from ReportDocument.
 */
using CrystalDecisions.CrystalReports.Engine;

namespace DrariRex.WCF.ETATS.CAISSE
{
    public class Facture : ReportDocument
    {
    }
}
