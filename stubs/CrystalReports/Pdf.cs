// Part of the Crystal Reports stand-in: writes lines of text as a plain PDF (Helvetica, A4, uncompressed).
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CrystalDecisions.CrystalReports.Engine
{
    internal static class Pdf
    {
        private const int LignesParPage = 64;

        /// <summary>
        /// Unlike Crystal Reports' PDF export, which renders the report's layout, this stub writes
        /// only the given text lines, 64 to a page in 9-point Helvetica, and an empty list still
        /// gives one blank page.
        /// </summary>
        public static byte[] Ecrire(List<string> vppLignes)
        {
            Encoding vloLatin = Encoding.GetEncoding("ISO-8859-1");
            int vliPages = System.Math.Max(1, (vppLignes.Count + LignesParPage - 1) / LignesParPage);
            List<string> vlsObjets = new List<string>();
            vlsObjets.Add("<< /Type /Catalog /Pages 2 0 R >>");
            StringBuilder vlsKids = new StringBuilder();
            for (int p = 0; p < vliPages; p++)
                vlsKids.Append(4 + 2 * p).Append(" 0 R ");
            vlsObjets.Add("<< /Type /Pages /Kids [" + vlsKids + "] /Count " + vliPages + " >>");
            vlsObjets.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
            for (int p = 0; p < vliPages; p++)
            {
                StringBuilder vlsTexte = new StringBuilder("BT /F1 9 Tf 11 TL 36 806 Td\n");
                for (int i = p * LignesParPage; i < System.Math.Min(vppLignes.Count, (p + 1) * LignesParPage); i++)
                    vlsTexte.Append("(").Append(vppLignes[i].Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
                vlsTexte.Append("ET");
                vlsObjets.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * p) + " 0 R >>");
                vlsObjets.Add("<< /Length " + vloLatin.GetByteCount(vlsTexte.ToString()) + " >>\nstream\n" + vlsTexte + "\nendstream");
            }

            MemoryStream vloFlux = new MemoryStream();
            List<long> vllPositions = new List<long>();
            pvpEcrire(vloFlux, vloLatin, "%PDF-1.4\n");
            for (int i = 0; i < vlsObjets.Count; i++)
            {
                vllPositions.Add(vloFlux.Position);
                pvpEcrire(vloFlux, vloLatin, (i + 1) + " 0 obj\n" + vlsObjets[i] + "\nendobj\n");
            }
            long vllXref = vloFlux.Position;
            StringBuilder vlsFin = new StringBuilder("xref\n0 " + (vlsObjets.Count + 1) + "\n0000000000 65535 f \n");
            foreach (long vll in vllPositions)
                vlsFin.Append(vll.ToString("D10")).Append(" 00000 n \n");
            vlsFin.Append("trailer\n<< /Size " + (vlsObjets.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + vllXref + "\n%%EOF\n");
            pvpEcrire(vloFlux, vloLatin, vlsFin.ToString());
            return vloFlux.ToArray();
        }

        private static void pvpEcrire(Stream vppFlux, Encoding vppEncodage, string vppTexte)
        {
            byte[] vlb = vppEncodage.GetBytes(vppTexte);
            vppFlux.Write(vlb, 0, vlb.Length);
        }
    }
}
