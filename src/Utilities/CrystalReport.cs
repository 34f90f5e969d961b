using System;
using System.Data;
using System.IO;
using System.ServiceModel;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace DrariRex.WCF.Utilities
{
    public class CrystalReport
    {
        /// <summary>
        /// Loads the layout vstrNomEtat from the virtual folder vstrDossier, gives it the data, the named
        /// auxiliary datasets and the formula values, exports it as a PDF under ~/Rapports/ and returns its URL (relative to the application outside a request).
        /// </summary>
        public static string RenderReport(string vstrDossier, string vstrNomEtat, string vstrFormule, DataSet vdsDataset, string[] vappNomDataset, DataSet[] vappDataset, string[] vappNomFormule, string[] vappValeurFormule)
        {
            ReportDocument vloEtat = new ReportDocument();
            try
            {
                vloEtat.Load(Path.Combine(pvpChemin(vstrDossier), vstrNomEtat));
                vloEtat.SetDataSource(vdsDataset);
                for (int i = 0; i < vappNomDataset.Length; i++)
                    vloEtat.Subreports[vappNomDataset[i]].SetDataSource(vappDataset[i]);
                if (!string.IsNullOrEmpty(vstrFormule))
                    vloEtat.RecordSelectionFormula = vstrFormule;
                for (int i = 0; i < vappNomFormule.Length; i++)
                    vloEtat.DataDefinition.FormulaFields[vappNomFormule[i]].Text = "'" + vappValeurFormule[i] + "'";

                string vstrNomPdf = Path.GetFileNameWithoutExtension(vstrNomEtat) + "_" + Guid.NewGuid().ToString("N") + ".pdf";
                string vstrDossierPdf = pvpChemin("~/Rapports");
                Directory.CreateDirectory(vstrDossierPdf);
                vloEtat.ExportToDisk(ExportFormatType.PortableDocFormat, Path.Combine(vstrDossierPdf, vstrNomPdf));

                if (OperationContext.Current == null)
                    return "Rapports/" + vstrNomPdf;
                return new Uri(OperationContext.Current.EndpointDispatcher.EndpointAddress.Uri, "Rapports/" + vstrNomPdf).ToString();
            }
            finally
            {
                vloEtat.Close();
            }
        }

        /// <summary>The physical folder of an application-relative virtual path ("~/..."), under the application's folder.</summary>
        private static string pvpChemin(string vstrVirtuel)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, vstrVirtuel.TrimStart('~', '/'));
        }
    }
}
