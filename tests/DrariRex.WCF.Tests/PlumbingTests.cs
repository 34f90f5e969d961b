/*
 * Checks the low-level helpers the service relies on, each in its own test: date formatting, file
 * renaming, log appending and database transactions. The file, log and table tests each use a
 * fresh GUID-based name so runs do not collide. The transaction test needs a reachable database,
 * and the log test changes the static log path that other code may read.
 */
using System;
using System.IO;
using DrariRex.WCF;
using DrariRex.WCF.Controllers;
using DrariRex.WSTOOLS;
using WEB.WSTOOLS.clsDate;
using Xunit;

namespace DrariRex.WCF.Tests
{
    public class PlumbingTests
    {
        [Fact]
        public void ClasseDate_FormatsADateAndKeepsEmpty()
        {
            // DateTime.ToString() uses the current culture, so the helper has to read back that
            // culture's text; 31 Dec 2023 10:05 must come out as "31/12/2023", with the time
            // dropped.
            Assert.Equal("31/12/2023", ClasseDate.pvgFormaterDate(new DateTime(2023, 12, 31, 10, 5, 0).ToString()));
            // Empty input is passed through as an empty string rather than rejected.
            Assert.Equal("", ClasseDate.pvgFormaterDate(""));
        }

        [Fact]
        public void RenameFile_RenamesAndToleratesSameEmptyAndExistingTargets()
        {
            // A new folder under the temp path for each run, so a leftover "ab.txt" cannot change
            // the outcome.
            string vlsDossier = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(vlsDossier);
            string vlsSource = Path.Combine(vlsDossier, "a b.txt"), vlsCible = Path.Combine(vlsDossier, "ab.txt");
            File.WriteAllText(vlsSource, "one");
            // Renaming a file to its own path, or to an empty target, must leave the source where
            // it is and throw nothing.
            RenameFile.Main(vlsSource, vlsSource);
            RenameFile.Main(vlsSource, "");
            Assert.True(File.Exists(vlsSource));
            RenameFile.Main(vlsSource, vlsCible);
            Assert.False(File.Exists(vlsSource));
            File.WriteAllText(vlsSource, "two");
            // The target now exists from the first rename, and the expected "two" shows that the
            // second rename replaces it.
            RenameFile.Main(vlsSource, vlsCible);
            Assert.Equal("two", File.ReadAllText(vlsCible));
        }

        [Fact]
        public void LogController_AppendsToTheNamedFile()
        {
            // PATHLOGGER is static and is joined directly to the file name, so the trailing slash
            // is needed; the folder is never created here, so the logger has to create it.
            clsDeclaration.PATHLOGGER = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
            LogController vloLog = new LogController();
            vloLog.EcrireDansFichierLog("essai", "first");
            vloLog.EcrireDansFichierLog("essai", "second");
            // Two calls give two lines in call order, so each call appends one line instead of
            // rewriting the file.
            Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(clsDeclaration.PATHLOGGER + "essai.log"));
        }

        [Fact]
        public void clsDonnee_CommitsOrRollsBack()
        {
            string vlsCle = Guid.NewGuid().ToString("N");
            clsDonnee vloDonnee = new clsDonnee();
            vloDonnee.pvgDemarrerTransaction();
            vloDonnee.pvgExecuter("CREATE TABLE IF NOT EXISTS essai_plomberie (cle text)");
            // Going by the assertions below, false keeps the transaction's work and true discards
            // it, so the table created here survives.
            vloDonnee.pvgTerminerTransaction(false);
            vloDonnee.pvgDemarrerTransaction();
            vloDonnee.pvgExecuter("INSERT INTO essai_plomberie VALUES (@p0)", vlsCle);
            // Ended with true, so this row is expected to be gone (see the empty result below).
            vloDonnee.pvgTerminerTransaction(true);
            vloDonnee.pvgDemarrerTransaction();
            vloDonnee.pvgExecuter("INSERT INTO essai_plomberie VALUES (@p0)", vlsCle + "k");
            // Ended with false, so this "k" row is expected to stay.
            vloDonnee.pvgTerminerTransaction(false);

            // The reads and the DROP run on a plain connection outside any transaction; @p0 is
            // filled from the extra argument.
            vloDonnee.pvgConnectionBase();
            // pvgValeur returns "" when the query finds no row.
            Assert.Equal("", vloDonnee.pvgValeur("SELECT cle FROM essai_plomberie WHERE cle = @p0", vlsCle));
            Assert.Equal(1, vloDonnee.pvgDataSet("SELECT cle FROM essai_plomberie WHERE cle = @p0", vlsCle + "k").Tables[0].Rows.Count);
            vloDonnee.pvgExecuter("DROP TABLE essai_plomberie");
            vloDonnee.pvgDeConnectionBase();
        }
    }
}
