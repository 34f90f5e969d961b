using System;
using System.IO;

namespace DrariRex.WCF.Controllers
{
    public class LogController
    {
        /// <summary>Appends a line to the log file of that name under clsDeclaration.PATHLOGGER.</summary>
        public void EcrireDansFichierLog(string vppNomFichier, string vppTexte)
        {
            Directory.CreateDirectory(clsDeclaration.PATHLOGGER);
            File.AppendAllText(Path.Combine(clsDeclaration.PATHLOGGER, vppNomFichier + ".log"), vppTexte + Environment.NewLine);
        }
    }
}
