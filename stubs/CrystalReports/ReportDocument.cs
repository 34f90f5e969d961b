// Stand-in for the Crystal Reports engine (a report renderer that can't run here). It has only the members
// the back end calls: a report is loaded from its layout file, given its data, auxiliary datasets and formula
// values, and exported to a plain PDF that lists the formula values and the rows of the data it was given.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : Component
    {
        private string _Fichier = "";
        private DataSet _Donnees = new DataSet();

        public ReportDocument()
        {
            Subreports = new SubreportsCollection();
            DataDefinition = new DataDefinition();
        }

        public string RecordSelectionFormula { get; set; }
        public SubreportsCollection Subreports { get; private set; }
        public DataDefinition DataDefinition { get; private set; }

        public void Load(string vppFichier)
        {
            // A missing file throws FileNotFoundException in this stub, where Crystal Reports
            // throws its own LoadSaveReportException. Only the path is kept; the file is never
            // read.
            if (!File.Exists(vppFichier))
                throw new FileNotFoundException("Load report failed: " + vppFichier, vppFichier);
            _Fichier = vppFichier;
        }

        public void SetDataSource(DataSet vppDonnees)
        {
            _Donnees = vppDonnees;
        }

        /// <summary>
        /// The format argument is ignored, and the file holds only a text listing, unlike Crystal
        /// Reports, which renders the report's layout in the chosen format.
        /// </summary>
        public void ExportToDisk(ExportFormatType vppFormat, string vppFichier)
        {
            List<string> vlsLignes = new List<string>();
            vlsLignes.Add("Report " + Path.GetFileName(_Fichier));
            if (!string.IsNullOrEmpty(RecordSelectionFormula))
                vlsLignes.Add("Selection: " + RecordSelectionFormula);
            foreach (KeyValuePair<string, FormulaFieldDefinition> vlp in DataDefinition.FormulaFields.Champs)
                vlsLignes.Add(vlp.Key + " = " + vlp.Value.Text);
            pvpLignes(vlsLignes, "", _Donnees);
            foreach (KeyValuePair<string, ReportDocument> vlp in Subreports.Rapports)
                pvpLignes(vlsLignes, vlp.Key + ": ", vlp.Value._Donnees);
            File.WriteAllBytes(vppFichier, Pdf.Ecrire(vlsLignes));
        }

        private static void pvpLignes(List<string> vppLignes, string vppPrefixe, DataSet vppDonnees)
        {
            foreach (DataTable vlt in vppDonnees.Tables)
            {
                vppLignes.Add("");
                List<string> vlsColonnes = new List<string>();
                foreach (DataColumn vlc in vlt.Columns)
                    vlsColonnes.Add(vlc.ColumnName);
                vppLignes.Add(vppPrefixe + vlt.TableName + " (" + vlt.Rows.Count + " rows): " + string.Join(" | ", vlsColonnes));
                foreach (DataRow vlr in vlt.Rows)
                    vppLignes.Add(string.Join(" | ", Array.ConvertAll(vlr.ItemArray, o => Convert.ToString(o))));
            }
        }

        /// <summary>
        /// The body is empty in this stub, whereas Crystal Reports' Close releases the loaded
        /// report.
        /// </summary>
        public void Close()
        {
        }
    }

    public class SubreportsCollection
    {
        internal readonly Dictionary<string, ReportDocument> Rapports = new Dictionary<string, ReportDocument>();

        public ReportDocument this[string vppNom]
        {
            get
            {
                if (!Rapports.ContainsKey(vppNom))
                    Rapports[vppNom] = new ReportDocument();
                return Rapports[vppNom];
            }
        }
    }

    public class DataDefinition
    {
        public DataDefinition()
        {
            FormulaFields = new FormulaFieldDefinitions();
        }

        public FormulaFieldDefinitions FormulaFields { get; private set; }
    }

    public class FormulaFieldDefinitions
    {
        internal readonly Dictionary<string, FormulaFieldDefinition> Champs = new Dictionary<string, FormulaFieldDefinition>();

        public FormulaFieldDefinition this[string vppNom]
        {
            get
            {
                if (!Champs.ContainsKey(vppNom))
                    Champs[vppNom] = new FormulaFieldDefinition();
                return Champs[vppNom];
            }
        }
    }

    public class FormulaFieldDefinition
    {
        public string Text { get; set; }
    }
}
