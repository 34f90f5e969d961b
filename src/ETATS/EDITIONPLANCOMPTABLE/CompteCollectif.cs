/*
 * Empty Crystal Reports ReportDocument subclass; all of its behaviour comes from ReportDocument.
 */
using CrystalDecisions.CrystalReports.Engine;

namespace DrariRex.WCF.ETATS.EDITIONPLANCOMPTABLE
{
    public class CompteCollectif : ReportDocument
    {
    }
}
