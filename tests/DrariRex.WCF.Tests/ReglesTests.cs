/*
 * Tests that the service's save and list operations follow the shared rules: a missing mandatory
 * field or a database error rejects the whole batch of rows, and listing an unknown key answers an
 * error row instead of an empty list. Each test calls the service object from Outils.Service() and
 * then reads back through the matching list operation to see what was kept.
 */
using System.Collections.Generic;
using System.Linq;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using Xunit;

namespace DrariRex.WCF.Tests
{
    /// <summary>The rules every operation rests on: mandatory fields, empty lists and writes that fail.</summary>
    public class ReglesTests
    {
        [Fact]
        public void MissingMandatoryField_AnswersGNE0001AndSavesNothingOfTheCall()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsValide = Outils.Unique("MT"), vlsIncomplet = Outils.Unique("MT");
            // The second row differs from the first only by leaving top_transfert unset, so it
            // alone breaks the mandatory-field rule.
            clsMontant vloRetour = vloService.pvgMajMontant(new List<clsMontant>
            {
                new clsMontant { clsObjetEnvoi = Outils.Operation("0"), id_montant = vlsValide, libelle_montant = "1000", top_recharge = "1", top_transfert = "1", top_actif = "1" },
                new clsMontant { clsObjetEnvoi = Outils.Operation("0"), id_montant = vlsIncomplet, libelle_montant = "2000", top_recharge = "1", top_actif = "1" }
            });

            Assert.Equal("GNE0001", vloRetour.clsResultat.SL_CODEMESSAGE);
            Assert.Equal("FALSE", vloRetour.clsResultat.SL_RESULTAT);
            // The message names the missing field, so a caller can tell which property to fill.
            Assert.Contains("top_transfert", vloRetour.clsResultat.SL_MESSAGE);
            // Even the valid first row is absent afterwards, so one failing row cancels the whole
            // batch, not just itself.
            Assert.Equal("GNE0280", vloService.pvgListeMontant(Outils.Liste(vlsValide)).Single().clsResultat.SL_CODEMESSAGE);
            Assert.Equal("GNE0280", vloService.pvgListeMontant(Outils.Liste(vlsIncomplet)).Single().clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void ListOfAKeyThatDoesNotExist_AnswersOneGNE0280()
        {
            // Single throws unless exactly one row comes back, so an unknown key yields one error
            // row rather than an empty list.
            clsType_mouvement vloLigne = Outils.Service().pvgListeTypeMouvement(Outils.Liste(Outils.Unique("TM"))).Single();

            Assert.Equal("GNE0280", vloLigne.clsResultat.SL_CODEMESSAGE);
            Assert.Equal("FALSE", vloLigne.clsResultat.SL_RESULTAT);
            // The error row carries no key of its own.
            Assert.Null(vloLigne.id_type_mouvement);
        }

        [Fact]
        public void WriteThatFailsInTheDatabase_AnswersFalseAndLeavesNothingOfTheCallBehind()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsNouveau = Outils.Unique("TM");
            // This relies on a row with id 01 already existing, so the insert is refused by the
            // database and its duplicate key text is passed through in SL_MESSAGE.
            clsType_mouvement vloDoublon = new clsType_mouvement { clsObjetEnvoi = Outils.Operation("0"), id_type_mouvement = "01", libelle_type_mouvement = "Recharge", abreviation_type_mouvement = "REC" };

            clsType_mouvement vloRetour = vloService.pvgMajTypeMouvement(new List<clsType_mouvement> { vloDoublon });
            Assert.Equal("FALSE", vloRetour.clsResultat.SL_RESULTAT);
            Assert.Contains("duplicate key", vloRetour.clsResultat.SL_MESSAGE);

            // The new row comes before the duplicate, which checks that an earlier success in a
            // batch is undone when a later row fails.
            vloRetour = vloService.pvgMajTypeMouvement(new List<clsType_mouvement>
            {
                new clsType_mouvement { clsObjetEnvoi = Outils.Operation("0"), id_type_mouvement = vlsNouveau, libelle_type_mouvement = "Bonus", abreviation_type_mouvement = "BON" },
                vloDoublon
            });
            Assert.Equal("FALSE", vloRetour.clsResultat.SL_RESULTAT);
            Assert.Equal("GNE0280", vloService.pvgListeTypeMouvement(Outils.Liste(vlsNouveau)).Single().clsResultat.SL_CODEMESSAGE);
        }
    }
}
