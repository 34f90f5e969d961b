/*
 * Drives NorneLiaCleanServices end to end against the live database for each kind of record:
 * option, nature, type, actor type, frequency, service, gallery image and image type, star rating,
 * comment, contact message and booking. Each test makes keys or labels unique with Outils.Unique,
 * creates with operation "0", reads back through the list and combo methods, changes with "1",
 * deletes with "2", and ends by expecting the not-found code. List methods return one element
 * carrying Aucun rather than an empty list, which is why .Single() is used even after a delete.
 * Batches sent as lists must answer SL_RESULTAT "FALSE" and keep none of their items when any item
 * fails. Booking tests also expect mails through Outils.MailRecu, and the dashboard test follows
 * one booking through every counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using Xunit;
using static DrariRex.WCF.Tests.Outils;

namespace DrariRex.WCF.Tests
{
    /// <summary>The services offered, their gallery, reviews, contact messages, bookings and the dashboard.</summary>
    public class PrestationsTests
    {
        /// <summary>
        /// Succes is the SL_CODEMESSAGE of a successful save; Aucun is the code a list call puts on
        /// its single returned element when nothing matches.
        /// </summary>
        private const string Succes = "SUCCESS", Aucun = "GNE0280";

        /// <summary>
        /// Builds a complete user account in which vppCode serves as account code, user number and
        /// login; the password "Secret1" and the name are what the booking mails are checked
        /// against, and vppAntenne is what the dashboard counts by.
        /// </summary>
        private static clsCompteutilisateur Utilisateur(string vppType, string vppCode, string vppAntenne, string vppNom, string vppEmail)
        {
            // Closing date 01/01/1900 is the value these tests use for "not closed"; the
            // new-client booking test blanks it instead.
            return new clsCompteutilisateur
            {
                clsObjetEnvoi = Outils.Operation(vppType), CU_CODECOMPTEUTULISATEUR = vppCode, AN_CODEANTENNE = vppAntenne, TU_CODETYPEUTILISATEUR = "01",
                CU_NUMEROUTILISATEUR = vppCode, PO_CODEPROFIL = "01", CO_CODECOMPTE = "01", CU_CODECOMPTEUTULISATEURAGENT = "01",
                CU_ADRESSEGEOGRAPHIQUEUTILISATEUR = "12 rue des Jardins", CU_NOMUTILISATEUR = vppNom, CU_CONTACT = "0102030405", CU_EMAIL = vppEmail,
                CU_LOGIN = vppCode, CU_MOTDEPASSE = "Secret1", CU_DATECREATION = "01/02/2024", CU_DATECLOTURE = "01/01/1900",
                CU_DATEPIECE = "01/02/2024", CU_NUMEROPIECE = "CNI01"
            };
        }

        /// <summary>
        /// Builds one booking line for a single day from 08:00 to 10:00 with one unit out; the sale
        /// price is written with a comma decimal ("15000,5"), and the batch test breaks it by
        /// setting "quinze".
        /// </summary>
        private static clsFacturationdetailstock Ligne(string vppCode, string vppAntenne, string vppPrestation, string vppJour)
        {
            return new clsFacturationdetailstock
            {
                FS_CODEFACTURATIONDETAILSTOCK = vppCode, AN_CODEANTENNE = vppAntenne, PR_CODEPRESTATION = vppPrestation, FS_QUANTITEENTREE = "0",
                FS_QUANTITESORTIE = "1", FS_PRIXUNITAIREACHAT = "0", FS_PRIXUNITAIREAVENTE = "15000,5", FS_STATUT = "N", FS_DATESAISIE = "10/06/2024",
                FS_DATEDEBUT = vppJour, FS_DATEFIN = vppJour, FS_HEUREDEBUT = "08:00", FS_HEUREFIN = "10:00"
            };
        }

        /// <summary>A booking not yet validated, finished or cancelled, with one line.</summary>
        private static clsFacturation Reservation(string vppAntenne, string vppAgent, string vppActeur, string vppLibelle, clsFacturationdetailstock vppLigne)
        {
            // Validation, end-of-work and cancellation dates at 01/01/1900 make the dashboard
            // count this booking as new; setting them one by one moves it through the later
            // stages.
            return new clsFacturation
            {
                clsObjetEnvoi = Outils.Operation("0"), AN_CODEANTENNE = vppAntenne, NF_CODENATUREFACTURATION = "01", CU_CODECOMPTEUTULISATEURAGENT = vppAgent,
                FA_LIBELLEFACTURATION = vppLibelle, CU_CODECOMPTEUTULISATEURACTEUR = vppActeur, FA_DATEFACTURATION = "10/06/2024",
                FA_REFERENCEFACTURE = "REF-" + vppLibelle, FA_DATEANNULATIONFACTURATION = "01/01/1900", FA_DATEVALIDATION = "01/01/1900",
                FA_DATEFINTRAITEMENT = "01/01/1900", FA_STATUT = "N", PF_CODENATUREPRESTATIONFREQUENCE = "01", FA_BATHROOMNUMBER = "1",
                FA_BEDROOMNUMBER = "2", CU_EMAIL = "", CU_CONTACT = "", clsFacturationdetailstocks = Un(vppLigne)
            };
        }

        /// <summary>
        /// Overwrites the booking's operation code before sending it, so the same object can be
        /// created, changed and deleted in turn; only the message code is returned.
        /// </summary>
        private static string MajReservation(NorneLiaCleanServices vppService, clsFacturation vppReservation, string vppType)
        {
            // The operation object is replaced, not edited, so any other object that still holds
            // the old one is unaffected.
            vppReservation.clsObjetEnvoi = Outils.Operation(vppType);
            return vppService.pvgMajFacturation(Un(vppReservation)).clsResultat.SL_CODEMESSAGE;
        }

        [Fact]
        public void ServiceOptions_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices s = Outils.Service();
            string vlsLibelle = Outils.Unique("Option ");
            // The explicit OP_CODEOPTION and the "x" label keep this item apart from the option
            // created further down.
            clsCleaoptionprestation vloDouble = new clsCleaoptionprestation { clsObjetEnvoi = Outils.Operation("0"), OP_CODEOPTION = Outils.Unique("OP"), OP_LIBELLEOPTION = vlsLibelle + "x", OP_ACTIF = "O" };
            // The same option with the same code twice: the second insert fails, and the next line
            // shows the first was not kept either, so the batch is all or nothing.
            Assert.Equal("FALSE", s.pvgMajOptionPrestation(new List<clsCleaoptionprestation> { vloDouble, vloDouble }).clsResultat.SL_RESULTAT);
            Assert.Equal(Aucun, s.pvgListeOptionPrestation(Outils.Liste(vloDouble.OP_CODEOPTION)).Single().clsResultat.SL_CODEMESSAGE);
            // No OP_CODEOPTION is given, so the service assigns one; the test then finds the row
            // by its unique label in the full list.
            Assert.Equal(Succes, s.pvgMajOptionPrestation(Un(new clsCleaoptionprestation { clsObjetEnvoi = Outils.Operation("0"), OP_LIBELLEOPTION = vlsLibelle, OP_ACTIF = "O" })).clsResultat.SL_CODEMESSAGE);
            // An empty filter lists every option, hence the search by label instead of by code.
            clsCleaoptionprestation vlo = s.pvgListeOptionPrestation(Outils.Liste("")).Single(o => o.OP_LIBELLEOPTION == vlsLibelle);
            Assert.Equal("O", vlo.OP_ACTIF);

            // Operation "1" finds the option by code and replaces both label and active flag.
            Assert.Equal(Succes, s.pvgMajOptionPrestation(Un(new clsCleaoptionprestation { clsObjetEnvoi = Outils.Operation("1"), OP_CODEOPTION = vlo.OP_CODEOPTION, OP_LIBELLEOPTION = vlsLibelle + "b", OP_ACTIF = "N" })).clsResultat.SL_CODEMESSAGE);
            vlo = s.pvgListeOptionPrestation(Outils.Liste(vlo.OP_CODEOPTION)).Single();
            Assert.Equal(new[] { vlsLibelle + "b", "N" }, new[] { vlo.OP_LIBELLEOPTION, vlo.OP_ACTIF });
            // The combo list is filtered by code and still returns the label.
            Assert.Equal(vlsLibelle + "b", s.pvgListeOptionPrestationCombo(Outils.Liste(vlo.OP_CODEOPTION)).Single().OP_LIBELLEOPTION);

            // A delete needs only the code; the other fields are left unset.
            Assert.Equal(Succes, s.pvgMajOptionPrestation(Un(new clsCleaoptionprestation { clsObjetEnvoi = Outils.Operation("2"), OP_CODEOPTION = vlo.OP_CODEOPTION })).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(Aucun, s.pvgListeOptionPrestation(Outils.Liste(vlo.OP_CODEOPTION)).Single().clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void ServiceNatures_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices s = Outils.Service();
            string vlsLibelle = Outils.Unique("Nature ");
            // As with options, the nature code is assigned by the service and recovered through
            // the unique label.
            Assert.Equal(Succes, s.pvgMajNaturePrestation(Un(new clsCleaparnatureprestations { clsObjetEnvoi = Outils.Operation("0"), NP_LIBELLENATUREPRESTATION = vlsLibelle, NP_ACTIF = "O" })).clsResultat.SL_CODEMESSAGE);
            clsCleaparnatureprestations vlo = s.pvgListeNaturePrestation(Outils.Liste("")).Single(o => o.NP_LIBELLENATUREPRESTATION == vlsLibelle);
            Assert.Equal("O", vlo.NP_ACTIF);

            // The update is keyed on the code that the list returned.
            Assert.Equal(Succes, s.pvgMajNaturePrestation(Un(new clsCleaparnatureprestations { clsObjetEnvoi = Outils.Operation("1"), NP_CODENATUREPRESTATION = vlo.NP_CODENATUREPRESTATION, NP_LIBELLENATUREPRESTATION = vlsLibelle + "b", NP_ACTIF = "N" })).clsResultat.SL_CODEMESSAGE);
            vlo = s.pvgListeNaturePrestation(Outils.Liste(vlo.NP_CODENATUREPRESTATION)).Single();
            Assert.Equal(new[] { vlsLibelle + "b", "N" }, new[] { vlo.NP_LIBELLENATUREPRESTATION, vlo.NP_ACTIF });
            Assert.Equal(vlsLibelle + "b", s.pvgListeNaturePrestationCombo(Outils.Liste(vlo.NP_CODENATUREPRESTATION)).Single().NP_LIBELLENATUREPRESTATION);

            // After this delete, a list filtered on the code gives back only the not-found
            // element.
            Assert.Equal(Succes, s.pvgMajNaturePrestation(Un(new clsCleaparnatureprestations { clsObjetEnvoi = Outils.Operation("2"), NP_CODENATUREPRESTATION = vlo.NP_CODENATUREPRESTATION })).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(Aucun, s.pvgListeNaturePrestation(Outils.Liste(vlo.NP_CODENATUREPRESTATION)).Single().clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void ServiceTypes_AreAddedListedByNatureChangedAndDeleted()
        {
            NorneLiaCleanServices s = Outils.Service();
            // Two made-up nature codes: the type is created under the first and later moved to the
            // second.
            string vlsNature = Outils.Unique("NP"), vlsAutreNature = Outils.Unique("NP"), vlsLibelle = Outils.Unique("Type ");
            Assert.Equal(Succes, s.pvgMajTypePrestation(Un(new clsCleapartypeprestations { clsObjetEnvoi = Outils.Operation("0"), NP_CODENATUREPRESTATION = vlsNature, TP_LIBELLETYPEPRESTATION = vlsLibelle, TP_ACTIF = "O" })).clsResultat.SL_CODEMESSAGE);
            // Types are listed by nature code, and this nature holds only the new type.
            clsCleapartypeprestations vlo = s.pvgListeTypePrestation(Outils.Liste(vlsNature)).Single();
            Assert.Equal(new[] { vlsLibelle, "O" }, new[] { vlo.TP_LIBELLETYPEPRESTATION, vlo.TP_ACTIF });

            // Changing NP_CODENATUREPRESTATION moves the type, so the old nature then lists
            // nothing.
            Assert.Equal(Succes, s.pvgMajTypePrestation(Un(new clsCleapartypeprestations { clsObjetEnvoi = Outils.Operation("1"), TP_CODETYPEPRESTATION = vlo.TP_CODETYPEPRESTATION, NP_CODENATUREPRESTATION = vlsAutreNature, TP_LIBELLETYPEPRESTATION = vlsLibelle + "b", TP_ACTIF = "N" })).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(Aucun, s.pvgListeTypePrestation(Outils.Liste(vlsNature)).Single().clsResultat.SL_CODEMESSAGE);
            vlo = s.pvgListeTypePrestation(Outils.Liste(vlsAutreNature)).Single();
            Assert.Equal(new[] { vlsAutreNature, vlsLibelle + "b", "N" }, new[] { vlo.NP_CODENATUREPRESTATION, vlo.TP_LIBELLETYPEPRESTATION, vlo.TP_ACTIF });
            // The combo filtered by the new nature returns the code and label of the moved type.
            clsCleapartypeprestations vloCombo = s.pvgListeTypePrestationCombo(Outils.Liste(vlsAutreNature)).Single();
            Assert.Equal(new[] { vlo.TP_CODETYPEPRESTATION, vlsLibelle + "b" }, new[] { vloCombo.TP_CODETYPEPRESTATION, vloCombo.TP_LIBELLETYPEPRESTATION });

            // Deleted by type code alone; the new nature is empty afterwards.
            Assert.Equal(Succes, s.pvgMajTypePrestation(Un(new clsCleapartypeprestations { clsObjetEnvoi = Outils.Operation("2"), TP_CODETYPEPRESTATION = vlo.TP_CODETYPEPRESTATION })).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(Aucun, s.pvgListeTypePrestation(Outils.Liste(vlsAutreNature)).Single().clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void ActorTypes_AreAddedListedByNatureChangedAndDeleted()
        {
            NorneLiaCleanServices s = Outils.Service();
            string vlsNature = Outils.Unique("NA"), vlsLibelle = Outils.Unique("Acteur ");
            // Actor types are filtered by NA_CODENATURE, and TA_DATESAISIE must come back in the
            // same dd/MM/yyyy text that was sent.
            Assert.Equal(Succes, s.pvgMajTypeActeur(Un(new clsPartypeacteur { clsObjetEnvoi = Outils.Operation("0"), NA_CODENATURE = vlsNature, TA_LIBELLETYPEACTEUR = vlsLibelle, TA_DATESAISIE = "15/03/2024", TA_ACTIF = "O" })).clsResultat.SL_CODEMESSAGE);
            clsPartypeacteur vlo = s.pvgListeTypeActeur(Outils.Liste(vlsNature)).Single();
            Assert.Equal(new[] { vlsLibelle, "15/03/2024", "O" }, new[] { vlo.TA_LIBELLETYPEACTEUR, vlo.TA_DATESAISIE, vlo.TA_ACTIF });

            // The update changes label, entry date and active flag together, keyed on
            // TA_TYPEACTEUR.
            Assert.Equal(Succes, s.pvgMajTypeActeur(Un(new clsPartypeacteur { clsObjetEnvoi = Outils.Operation("1"), TA_TYPEACTEUR = vlo.TA_TYPEACTEUR, NA_CODENATURE = vlsNature, TA_LIBELLETYPEACTEUR = vlsLibelle + "b", TA_DATESAISIE = "16/04/2024", TA_ACTIF = "N" })).clsResultat.SL_CODEMESSAGE);
            vlo = s.pvgListeTypeActeur(Outils.Liste(vlsNature)).Single();
            Assert.Equal(new[] { vlsLibelle + "b", "16/04/2024", "N" }, new[] { vlo.TA_LIBELLETYPEACTEUR, vlo.TA_DATESAISIE, vlo.TA_ACTIF });
            clsPartypeacteur vloCombo = s.pvgListeTypeActeurCombo(Outils.Liste(vlsNature)).Single();
            Assert.Equal(new[] { vlo.TA_TYPEACTEUR, vlsLibelle + "b" }, new[] { vloCombo.TA_TYPEACTEUR, vloCombo.TA_LIBELLETYPEACTEUR });

            Assert.Equal(Succes, s.pvgMajTypeActeur(Un(new clsPartypeacteur { clsObjetEnvoi = Outils.Operation("2"), TA_TYPEACTEUR = vlo.TA_TYPEACTEUR })).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(Aucun, s.pvgListeTypeActeur(Outils.Liste(vlsNature)).Single().clsResultat.SL_CODEMESSAGE);

            // The second item has 31/02/2024, a date that does not exist; that invalid date is the
            // only difference from the first item.
            List<clsPartypeacteur> vlaLot = new List<clsPartypeacteur> {
                new clsPartypeacteur { clsObjetEnvoi = Outils.Operation("0"), NA_CODENATURE = vlsNature, TA_LIBELLETYPEACTEUR = vlsLibelle, TA_DATESAISIE = "15/03/2024", TA_ACTIF = "O" },
                new clsPartypeacteur { clsObjetEnvoi = Outils.Operation("0"), NA_CODENATURE = vlsNature, TA_LIBELLETYPEACTEUR = vlsLibelle, TA_DATESAISIE = "31/02/2024", TA_ACTIF = "O" } };
            // The invalid date fails the whole batch, and the next line checks that the valid
            // first item was not saved either.
            Assert.Equal("FALSE", s.pvgMajTypeActeur(vlaLot).clsResultat.SL_RESULTAT);
            Assert.Equal(Aucun, s.pvgListeTypeActeur(Outils.Liste(vlsNature)).Single().clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void Frequencies_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices s = Outils.Service();
            string vlsLibelle = Outils.Unique("Frequence ");
            // Frequency codes are assigned by the service; the row is found again through its
            // unique label.
            Assert.Equal(Succes, s.pvgMajFrequencePrestation(Un(new clsCleaprestationfrequence { clsObjetEnvoi = Outils.Operation("0"), PF_LIBELLEPRESTATIONFREQUENCE = vlsLibelle, PF_ACTIF = "O" })).clsResultat.SL_CODEMESSAGE);
            clsCleaprestationfrequence vlo = s.pvgListeFrequencePrestation(Outils.Liste("")).Single(o => o.PF_LIBELLEPRESTATIONFREQUENCE == vlsLibelle);
            Assert.Equal("O", vlo.PF_ACTIF);

            Assert.Equal(Succes, s.pvgMajFrequencePrestation(Un(new clsCleaprestationfrequence { clsObjetEnvoi = Outils.Operation("1"), PF_CODENATUREPRESTATIONFREQUENCE = vlo.PF_CODENATUREPRESTATIONFREQUENCE, PF_LIBELLEPRESTATIONFREQUENCE = vlsLibelle + "b", PF_ACTIF = "N" })).clsResultat.SL_CODEMESSAGE);
            vlo = s.pvgListeFrequencePrestation(Outils.Liste(vlo.PF_CODENATUREPRESTATIONFREQUENCE)).Single();
            Assert.Equal(new[] { vlsLibelle + "b", "N" }, new[] { vlo.PF_LIBELLEPRESTATIONFREQUENCE, vlo.PF_ACTIF });
            Assert.Equal(vlsLibelle + "b", s.pvgListeFrequencePrestationCombo(Outils.Liste(vlo.PF_CODENATUREPRESTATIONFREQUENCE)).Single().PF_LIBELLEPRESTATIONFREQUENCE);

            Assert.Equal(Succes, s.pvgMajFrequencePrestation(Un(new clsCleaprestationfrequence { clsObjetEnvoi = Outils.Operation("2"), PF_CODENATUREPRESTATIONFREQUENCE = vlo.PF_CODENATUREPRESTATIONFREQUENCE })).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(Aucun, s.pvgListeFrequencePrestation(Outils.Liste(vlo.PF_CODENATUREPRESTATIONFREQUENCE)).Single().clsResultat.SL_CODEMESSAGE);

            // An explicit code is given so the duplicate below clashes on it.
            clsCleaprestationfrequence vloDouble = new clsCleaprestationfrequence { clsObjetEnvoi = Outils.Operation("0"), PF_CODENATUREPRESTATIONFREQUENCE = Outils.Unique("PF"), PF_LIBELLEPRESTATIONFREQUENCE = vlsLibelle, PF_ACTIF = "O" };
            // The same frequency twice fails on the repeated code, and nothing from the batch
            // remains under that code.
            Assert.Equal("FALSE", s.pvgMajFrequencePrestation(new List<clsCleaprestationfrequence> { vloDouble, vloDouble }).clsResultat.SL_RESULTAT);
            Assert.Equal(Aucun, s.pvgListeFrequencePrestation(Outils.Liste(vloDouble.PF_CODENATUREPRESTATIONFREQUENCE)).Single().clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void Services_AreAddedListedByTypeChangedAndDeleted()
        {
            NorneLiaCleanServices s = Outils.Service();
            // The type code is unique, so listing by it returns only the service created here.
            string vlsType = Outils.Unique("TP"), vlsLibelle = Outils.Unique("Menage ");
            clsCleaprestations vloPrestation = new clsCleaprestations
            {
                clsObjetEnvoi = Outils.Operation("0"), TP_CODETYPEPRESTATION = vlsType, PR_LIBELLEPRESTATION = vlsLibelle, CU_CODECOMPTEUTULISATEURAGENT = "AG1",
                PR_DESCRIPTION = "Nettoyage complet", PR_URLIMAGE = "menage.png", PR_DATESAISIE = "15/03/2024", PR_DATECLOTURE = "31/12/2030"
            };
            Assert.Equal(Succes, s.pvgMajPrestations(Un(vloPrestation)).clsResultat.SL_CODEMESSAGE);
            clsCleaprestations vlo = s.pvgListePrestations(Outils.Liste(vlsType)).Single();
            // Every field sent must come back unchanged, dates included as dd/MM/yyyy text.
            Assert.Equal(new[] { vlsLibelle, "AG1", "Nettoyage complet", "menage.png", "15/03/2024", "31/12/2030" },
                new[] { vlo.PR_LIBELLEPRESTATION, vlo.CU_CODECOMPTEUTULISATEURAGENT, vlo.PR_DESCRIPTION, vlo.PR_URLIMAGE, vlo.PR_DATESAISIE, vlo.PR_DATECLOTURE });

            // The same object is reused for the update, with its code taken from the list and two
            // fields changed.
            vloPrestation.clsObjetEnvoi = Outils.Operation("1");
            vloPrestation.PR_CODEPRESTATION = vlo.PR_CODEPRESTATION;
            vloPrestation.PR_LIBELLEPRESTATION = vlsLibelle + "b";
            vloPrestation.PR_DATECLOTURE = "30/06/2031";
            Assert.Equal(Succes, s.pvgMajPrestations(Un(vloPrestation)).clsResultat.SL_CODEMESSAGE);
            vlo = s.pvgListePrestations(Outils.Liste(vlsType)).Single();
            Assert.Equal(new[] { vlsLibelle + "b", "30/06/2031" }, new[] { vlo.PR_LIBELLEPRESTATION, vlo.PR_DATECLOTURE });
            // The combo list returns the same code and the new label.
            clsCleaprestations vloCombo = s.pvgListePrestationsCombo(Outils.Liste(vlsType)).Single();
            Assert.Equal(new[] { vlo.PR_CODEPRESTATION, vlsLibelle + "b" }, new[] { vloCombo.PR_CODEPRESTATION, vloCombo.PR_LIBELLEPRESTATION });

            vloPrestation.clsObjetEnvoi = Outils.Operation("2");
            // The dates are blanked before the delete, showing that a delete does not need valid
            // dates.
            vloPrestation.PR_DATESAISIE = vloPrestation.PR_DATECLOTURE = "";
            Assert.Equal(Succes, s.pvgMajPrestations(Un(vloPrestation)).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(Aucun, s.pvgListePrestations(Outils.Liste(vlsType)).Single().clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void Gallery_ImagesAreAddedListedByServiceChangedAndDeleted()
        {
            NorneLiaCleanServices s = Outils.Service();
            // The gallery is listed by service code, and this service code is unique, so only this
            // image is returned.
            string vlsPrestation = Outils.Unique("PR"), vlsImage = Outils.Unique("avant") + ".png";
            Assert.Equal(Succes, s.pvgMajGalerie(Un(new clsCleaprestationsgalerie { clsObjetEnvoi = Outils.Operation("0"), PR_CODEPRESTATION = vlsPrestation, TI_CODETYPEIMAGE = "01", GA_URLIMAGE = vlsImage, GA_URLIMAGEAPRES = "apres.png" })).clsResultat.SL_CODEMESSAGE);
            clsCleaprestationsgalerie vlo = s.pvgListeGalerie(Outils.Liste(vlsPrestation)).Single();
            Assert.Equal(new[] { "01", vlsImage, "apres.png" }, new[] { vlo.TI_CODETYPEIMAGE, vlo.GA_URLIMAGE, vlo.GA_URLIMAGEAPRES });

            // An update can change the image type and both image URLs, keyed on GA_CODEGALERIE.
            Assert.Equal(Succes, s.pvgMajGalerie(Un(new clsCleaprestationsgalerie { clsObjetEnvoi = Outils.Operation("1"), GA_CODEGALERIE = vlo.GA_CODEGALERIE, PR_CODEPRESTATION = vlsPrestation, TI_CODETYPEIMAGE = "02", GA_URLIMAGE = "b" + vlsImage, GA_URLIMAGEAPRES = "apres2.png" })).clsResultat.SL_CODEMESSAGE);
            vlo = s.pvgListeGalerie(Outils.Liste(vlsPrestation)).Single();
            Assert.Equal(new[] { "02", "b" + vlsImage, "apres2.png" }, new[] { vlo.TI_CODETYPEIMAGE, vlo.GA_URLIMAGE, vlo.GA_URLIMAGEAPRES });
            // The combo carries the gallery code and the "before" URL only.
            clsCleaprestationsgalerie vloCombo = s.pvgListeGalerieCombo(Outils.Liste(vlsPrestation)).Single();
            Assert.Equal(new[] { vlo.GA_CODEGALERIE, "b" + vlsImage }, new[] { vloCombo.GA_CODEGALERIE, vloCombo.GA_URLIMAGE });

            Assert.Equal(Succes, s.pvgMajGalerie(Un(new clsCleaprestationsgalerie { clsObjetEnvoi = Outils.Operation("2"), GA_CODEGALERIE = vlo.GA_CODEGALERIE })).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(Aucun, s.pvgListeGalerie(Outils.Liste(vlsPrestation)).Single().clsResultat.SL_CODEMESSAGE);

            // Reuses the service code of the deleted image with an explicit gallery code, so the
            // repeat fails on that code.
            clsCleaprestationsgalerie vloDouble = new clsCleaprestationsgalerie { clsObjetEnvoi = Outils.Operation("0"), GA_CODEGALERIE = Outils.Unique("GA"), PR_CODEPRESTATION = vlsPrestation, TI_CODETYPEIMAGE = "01", GA_URLIMAGE = vlsImage, GA_URLIMAGEAPRES = "apres.png" };
            Assert.Equal("FALSE", s.pvgMajGalerie(new List<clsCleaprestationsgalerie> { vloDouble, vloDouble }).clsResultat.SL_RESULTAT);
            // After the failed batch the gallery is still empty.
            Assert.Equal(Aucun, s.pvgListeGalerie(Outils.Liste(vlsPrestation)).Single().clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void GalleryImageTypes_AreAddedWithTheirCodeListedChangedAndDeleted()
        {
            NorneLiaCleanServices s = Outils.Service();
            string vlsCode = Outils.Unique("TI"), vlsLibelle = Outils.Unique("Avant ");
            // Unlike most record kinds here, image types take their code from the caller, so the
            // test can list by vlsCode straight away.
            Assert.Equal(Succes, s.pvgMajGalerieTypeImage(Un(new clsCleaprestationsgalerietypeimage { clsObjetEnvoi = Outils.Operation("0"), TI_CODETYPEIMAGE = vlsCode, TI_LIBELLE = vlsLibelle })).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(vlsLibelle, s.pvgListeGalerieTypeImage(Outils.Liste(vlsCode)).Single().TI_LIBELLE);

            // The code stays the key: the update changes only the label.
            Assert.Equal(Succes, s.pvgMajGalerieTypeImage(Un(new clsCleaprestationsgalerietypeimage { clsObjetEnvoi = Outils.Operation("1"), TI_CODETYPEIMAGE = vlsCode, TI_LIBELLE = vlsLibelle + "b" })).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(vlsLibelle + "b", s.pvgListeGalerieTypeImage(Outils.Liste(vlsCode)).Single().TI_LIBELLE);
            clsCleaprestationsgalerietypeimage vloCombo = s.pvgListeGalerieTypeImageCombo(Outils.Liste(vlsCode)).Single();
            Assert.Equal(new[] { vlsCode, vlsLibelle + "b" }, new[] { vloCombo.TI_CODETYPEIMAGE, vloCombo.TI_LIBELLE });

            Assert.Equal(Succes, s.pvgMajGalerieTypeImage(Un(new clsCleaprestationsgalerietypeimage { clsObjetEnvoi = Outils.Operation("2"), TI_CODETYPEIMAGE = vlsCode })).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(Aucun, s.pvgListeGalerieTypeImage(Outils.Liste(vlsCode)).Single().clsResultat.SL_CODEMESSAGE);

            // The code is free again after the delete, so the first item could be saved; the
            // repeated second item is refused and takes the first with it.
            clsCleaprestationsgalerietypeimage vloDouble = new clsCleaprestationsgalerietypeimage { clsObjetEnvoi = Outils.Operation("0"), TI_CODETYPEIMAGE = vlsCode, TI_LIBELLE = vlsLibelle };
            Assert.Equal("FALSE", s.pvgMajGalerieTypeImage(new List<clsCleaprestationsgalerietypeimage> { vloDouble, vloDouble }).clsResultat.SL_RESULTAT);
            Assert.Equal(Aucun, s.pvgListeGalerieTypeImage(Outils.Liste(vlsCode)).Single().clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void StarRatings_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices s = Outils.Service();
            string vlsLibelle = Outils.Unique("Etoiles ");
            // ST_VALEUR is sent as text; "4" is a valid value, whereas the batch test sends
            // "quatre" to cause a failure.
            Assert.Equal(Succes, s.pvgMajCommentaireStar(Un(new clsCleaparstar { clsObjetEnvoi = Outils.Operation("0"), ST_LIBELLESTATR = vlsLibelle, ST_VALEUR = "4" })).clsResultat.SL_CODEMESSAGE);
            clsCleaparstar vlo = s.pvgListeCommentaireStar(Outils.Liste("")).Single(o => o.ST_LIBELLESTATR == vlsLibelle);
            Assert.Equal("4", vlo.ST_VALEUR);

            // Rating ids are assigned on creation and used as the key for both update and delete.
            Assert.Equal(Succes, s.pvgMajCommentaireStar(Un(new clsCleaparstar { clsObjetEnvoi = Outils.Operation("1"), ST_IDSTATR = vlo.ST_IDSTATR, ST_LIBELLESTATR = vlsLibelle + "b", ST_VALEUR = "5" })).clsResultat.SL_CODEMESSAGE);
            vlo = s.pvgListeCommentaireStar(Outils.Liste(vlo.ST_IDSTATR)).Single();
            Assert.Equal(new[] { vlsLibelle + "b", "5" }, new[] { vlo.ST_LIBELLESTATR, vlo.ST_VALEUR });
            Assert.Equal(vlsLibelle + "b", s.pvgListeCommentaireStarCombo(Outils.Liste(vlo.ST_IDSTATR)).Single().ST_LIBELLESTATR);

            Assert.Equal(Succes, s.pvgMajCommentaireStar(Un(new clsCleaparstar { clsObjetEnvoi = Outils.Operation("2"), ST_IDSTATR = vlo.ST_IDSTATR })).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(Aucun, s.pvgListeCommentaireStar(Outils.Liste(vlo.ST_IDSTATR)).Single().clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void Comments_AreAddedListedByRatingWithTheirAuthorChangedAndDeleted()
        {
            NorneLiaCleanServices s = Outils.Service();
            // Comments are listed by rating id, and the made-up id gives this comment a filter of
            // its own.
            string vlsEtoile = Outils.Unique("ST"), vlsAuteur = Outils.Unique("CU"), vlsTexte = Outils.Unique("Tres bon travail ");
            clsCompteutilisateur vloAuteur = Utilisateur("0", vlsAuteur, "01", "Awa " + vlsAuteur, vlsAuteur + "@clients.test");
            // The author account is created first because the comment list returns the author's
            // user number and name alongside the comment.
            Assert.Equal(Succes, s.pvgMajUtilisateurs(Un(vloAuteur)).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(Succes, s.pvgMajCommentaire(Un(new clsCleaparstarcommentaire { clsObjetEnvoi = Outils.Operation("0"), ST_IDSTATR = vlsEtoile, CM_COMMENTAIRE = vlsTexte, CU_CODECOMPTEUTULISATEUR = vlsAuteur, CM_STATUT = "N" })).clsResultat.SL_CODEMESSAGE);
            clsCleaparstarcommentaire vlo = s.pvgListeCommentaire(Outils.Liste(vlsEtoile)).Single();
            // CM_DATESAISIE is never sent, yet today's date is expected, so the service stamps the
            // entry date itself in dd/MM/yyyy.
            Assert.Equal(new[] { vlsTexte, vlsAuteur, vlsAuteur, "Awa " + vlsAuteur, DateTime.Today.ToString("dd/MM/yyyy"), "N" },
                new[] { vlo.CM_COMMENTAIRE, vlo.CU_CODECOMPTEUTULISATEUR, vlo.CU_NUMEROUTILISATEUR, vlo.CU_NOMUTILISATEUR, vlo.CM_DATESAISIE, vlo.CM_STATUT });

            // The update changes text and status from "N" to "O", keyed on CM_IDCOMMENTAIRE.
            Assert.Equal(Succes, s.pvgMajCommentaire(Un(new clsCleaparstarcommentaire { clsObjetEnvoi = Outils.Operation("1"), CM_IDCOMMENTAIRE = vlo.CM_IDCOMMENTAIRE, ST_IDSTATR = vlsEtoile, CM_COMMENTAIRE = vlsTexte + "b", CU_CODECOMPTEUTULISATEUR = vlsAuteur, CM_STATUT = "O" })).clsResultat.SL_CODEMESSAGE);
            vlo = s.pvgListeCommentaire(Outils.Liste(vlsEtoile)).Single();
            Assert.Equal(new[] { vlsTexte + "b", "O" }, new[] { vlo.CM_COMMENTAIRE, vlo.CM_STATUT });
            clsCleaparstarcommentaire vloCombo = s.pvgListeCommentaireCombo(Outils.Liste(vlsEtoile)).Single();
            Assert.Equal(new[] { vlo.CM_IDCOMMENTAIRE, vlsTexte + "b" }, new[] { vloCombo.CM_IDCOMMENTAIRE, vloCombo.CM_COMMENTAIRE });

            Assert.Equal(Succes, s.pvgMajCommentaire(Un(new clsCleaparstarcommentaire { clsObjetEnvoi = Outils.Operation("2"), CM_IDCOMMENTAIRE = vlo.CM_IDCOMMENTAIRE })).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(Aucun, s.pvgListeCommentaire(Outils.Liste(vlsEtoile)).Single().clsResultat.SL_CODEMESSAGE);
            // The author account is deleted only after its comment is gone.
            vloAuteur.clsObjetEnvoi = Outils.Operation("2");
            Assert.Equal(Succes, s.pvgMajUtilisateurs(Un(vloAuteur)).clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void ContactMessages_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices s = Outils.Service();
            string vlsNoms = Outils.Unique("Kouame ");
            // The contact code is assigned by the service, so the message is found again by its
            // unique name.
            Assert.Equal(Succes, s.pvgMajNousContacter(Un(new clsNouscontacter { clsObjetEnvoi = Outils.Operation("0"), CT_NOMS = vlsNoms, CT_EMAIL = "k@clients.test", CT_MESSAGE = "Vos tarifs ?" })).clsResultat.SL_CODEMESSAGE);
            clsNouscontacter vlo = s.pvgListeNousContacter(Outils.Liste("")).Single(o => o.CT_NOMS == vlsNoms);
            Assert.Equal(new[] { "k@clients.test", "Vos tarifs ?" }, new[] { vlo.CT_EMAIL, vlo.CT_MESSAGE });

            // Name, e-mail and message are all replaced in one update keyed on CT_CODECONTACT.
            Assert.Equal(Succes, s.pvgMajNousContacter(Un(new clsNouscontacter { clsObjetEnvoi = Outils.Operation("1"), CT_CODECONTACT = vlo.CT_CODECONTACT, CT_NOMS = vlsNoms + "b", CT_EMAIL = "k2@clients.test", CT_MESSAGE = "Et le samedi ?" })).clsResultat.SL_CODEMESSAGE);
            vlo = s.pvgListeNousContacter(Outils.Liste(vlo.CT_CODECONTACT)).Single();
            Assert.Equal(new[] { vlsNoms + "b", "k2@clients.test", "Et le samedi ?" }, new[] { vlo.CT_NOMS, vlo.CT_EMAIL, vlo.CT_MESSAGE });
            Assert.Equal(vlsNoms + "b", s.pvgListeNousContacterCombo(Outils.Liste(vlo.CT_CODECONTACT)).Single().CT_NOMS);

            // Deleted by code alone; the list then answers not found.
            Assert.Equal(Succes, s.pvgMajNousContacter(Un(new clsNouscontacter { clsObjetEnvoi = Outils.Operation("2"), CT_CODECONTACT = vlo.CT_CODECONTACT })).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(Aucun, s.pvgListeNousContacter(Outils.Liste(vlo.CT_CODECONTACT)).Single().clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void Batches_WhoseLaterItemFails_AnswerFalseAndKeepNoneOfTheirItems()
        {
            NorneLiaCleanServices s = Outils.Service();
            string vlsCle = Outils.Unique("LOT"), vlsType = Outils.Unique("TP"), vlsClient = Outils.Unique("CU");
            // The valid first item has a fixed id, so the check below can prove that it was not
            // kept.
            clsCleaparstar vloEtoile = new clsCleaparstar { clsObjetEnvoi = Outils.Operation("0"), ST_IDSTATR = vlsCle, ST_LIBELLESTATR = "Bien", ST_VALEUR = "4" };
            // The second rating's value "quatre" is not a number; the batch fails and the valid
            // first rating is rolled back with it.
            Assert.Equal("FALSE", s.pvgMajCommentaireStar(new List<clsCleaparstar> { vloEtoile, new clsCleaparstar { clsObjetEnvoi = Outils.Operation("0"), ST_LIBELLESTATR = "Mal", ST_VALEUR = "quatre" } }).clsResultat.SL_RESULTAT);
            Assert.Equal(Aucun, s.pvgListeCommentaireStar(Outils.Liste(vlsCle)).Single().clsResultat.SL_CODEMESSAGE);

            clsCleaprestations vloPrestation = new clsCleaprestations
            {
                clsObjetEnvoi = Outils.Operation("0"), TP_CODETYPEPRESTATION = vlsType, PR_LIBELLEPRESTATION = "Menage", CU_CODECOMPTEUTULISATEURAGENT = "AG1",
                PR_DESCRIPTION = "Nettoyage", PR_URLIMAGE = "menage.png", PR_DATESAISIE = "15/03/2024", PR_DATECLOTURE = "31/12/2030"
            };
            // Identical to the valid service except for the impossible date 31/02/2024.
            clsCleaprestations vloDateFausse = new clsCleaprestations
            {
                clsObjetEnvoi = Outils.Operation("0"), TP_CODETYPEPRESTATION = vlsType, PR_LIBELLEPRESTATION = "Vitres", CU_CODECOMPTEUTULISATEURAGENT = "AG1",
                PR_DESCRIPTION = "Vitres", PR_URLIMAGE = "vitres.png", PR_DATESAISIE = "31/02/2024", PR_DATECLOTURE = "31/12/2030"
            };
            // Because both services share the type code, listing that type shows whether the valid
            // first one slipped through.
            Assert.Equal("FALSE", s.pvgMajPrestations(new List<clsCleaprestations> { vloPrestation, vloDateFausse }).clsResultat.SL_RESULTAT);
            Assert.Equal(Aucun, s.pvgListePrestations(Outils.Liste(vlsType)).Single().clsResultat.SL_CODEMESSAGE);

            // This line's price "quinze" is not a number, so the second booking cannot be saved.
            clsFacturationdetailstock vloPrixFaux = Ligne(Outils.Unique("FS"), "01", "PR1", "27/06/2024");
            vloPrixFaux.FS_PRIXUNITAIREAVENTE = "quinze";
            // Both bookings belong to the same unique client, so listing by client catches any
            // leftover from booking A.
            List<clsFacturation> vloReservations = new List<clsFacturation> { Reservation("01", "AG1", vlsClient, "A", Ligne(Outils.Unique("FS"), "01", "PR1", "20/06/2024")), Reservation("01", "AG1", vlsClient, "B", vloPrixFaux) };
            // The bad line in booking B must also undo booking A and its line.
            Assert.Equal("FALSE", s.pvgMajFacturation(vloReservations).clsResultat.SL_RESULTAT);
            Assert.Equal(Aucun, s.pvgListeFacturation(Outils.Liste(vlsClient)).Single().clsResultat.SL_CODEMESSAGE);

            // the same key twice: the database refuses the second item
            clsCleaparstarcommentaire vloCommentaire = new clsCleaparstarcommentaire { clsObjetEnvoi = Outils.Operation("0"), CM_IDCOMMENTAIRE = vlsCle, ST_IDSTATR = vlsCle, CM_COMMENTAIRE = "Bien", CU_CODECOMPTEUTULISATEUR = vlsClient, CM_STATUT = "N" };
            // A comment with an explicit id sent twice.
            Assert.Equal("FALSE", s.pvgMajCommentaire(new List<clsCleaparstarcommentaire> { vloCommentaire, vloCommentaire }).clsResultat.SL_RESULTAT);
            clsNouscontacter vloContact = new clsNouscontacter { clsObjetEnvoi = Outils.Operation("0"), CT_CODECONTACT = vlsCle, CT_NOMS = "Kouame", CT_EMAIL = "k@clients.test", CT_MESSAGE = "Vos tarifs ?" };
            // A contact message with an explicit code sent twice.
            Assert.Equal("FALSE", s.pvgMajNousContacter(new List<clsNouscontacter> { vloContact, vloContact }).clsResultat.SL_RESULTAT);
            clsCleaparnatureprestations vloNature = new clsCleaparnatureprestations { clsObjetEnvoi = Outils.Operation("0"), NP_CODENATUREPRESTATION = vlsCle, NP_LIBELLENATUREPRESTATION = "Nature", NP_ACTIF = "O" };
            // A nature with an explicit code sent twice.
            Assert.Equal("FALSE", s.pvgMajNaturePrestation(new List<clsCleaparnatureprestations> { vloNature, vloNature }).clsResultat.SL_RESULTAT);
            clsCleapartypeprestations vloTypePrestation = new clsCleapartypeprestations { clsObjetEnvoi = Outils.Operation("0"), TP_CODETYPEPRESTATION = vlsCle, NP_CODENATUREPRESTATION = vlsCle, TP_LIBELLETYPEPRESTATION = "Type", TP_ACTIF = "O" };
            // A type with an explicit code sent twice, under a nature code equal to that same key.
            Assert.Equal("FALSE", s.pvgMajTypePrestation(new List<clsCleapartypeprestations> { vloTypePrestation, vloTypePrestation }).clsResultat.SL_RESULTAT);
        }

        [Fact]
        public void Bookings_SaveTheirLinesAndNewClientAndMailTheClientAndTheAdmin()
        {
            NorneLiaCleanServices s = Outils.Service();
            // Three unique values keep this test's admin, client and booking label apart from
            // other runs.
            string vlsAdmin = Outils.Unique("CU"), vlsClient = Outils.Unique("CU"), vlsLibelle = Outils.Unique("Menage ");
            string vlsEmailAdmin = vlsAdmin + "@admin.test", vlsEmailClient = vlsClient + "@clients.test";
            // The admin's account code is then used as the booking's agent, which decides who
            // receives the admin mail.
            clsCompteutilisateur vloAdmin = Utilisateur("0", vlsAdmin, "01", "Admin " + vlsAdmin, vlsEmailAdmin);
            Assert.Equal(Succes, s.pvgMajUtilisateurs(Un(vloAdmin)).clsResultat.SL_CODEMESSAGE);

            string vlsLigne = Outils.Unique("FS");
            // The actor is "NOUVEAU" and a client account is attached, so the booking is saved
            // together with a new client; the line rows are found later by vlsClient, not by
            // "NOUVEAU".
            clsFacturation vloReservation = Reservation("01", vlsAdmin, "NOUVEAU", vlsLibelle, Ligne(vlsLigne + "1", "01", "PR1", "20/06/2024"));
            vloReservation.clsFacturationdetailstocks.Add(Ligne(vlsLigne + "2", "01", "PR2", "27/06/2024"));
            clsCompteutilisateur vloClient = Utilisateur("0", vlsClient, "01", "Client " + vlsClient, vlsEmailClient);
            // A blank closing date is accepted for the new client.
            vloClient.CU_DATECLOTURE = "";
            // The client carries its own actor record, with its own operation, antenna and actor
            // type.
            vloClient.clsActeur = new clsActeur { clsObjetEnvoi = Outils.Operation("0"), AC_CODEACTEUR = Outils.Unique("AC"), AN_CODEANTENNE = "01", TA_TYPEACTEUR = "01" };
            vloReservation.clsCompteutilisateur = vloClient;
            Assert.Equal(Succes, MajReservation(s, vloReservation, "0"));

            // The line list has one row per booking line, in insertion order, and each row repeats
            // the booking and client fields.
            List<clsFacturation> vloLignes = s.pvgListeFacturationList(Outils.Liste(vlsClient));
            Assert.Equal(new[] { "PR1", "PR2" }, vloLignes.Select(o => o.PR_CODEPRESTATION));
            Assert.Equal(new[] { "20/06/2024", "27/06/2024" }, vloLignes.Select(o => o.FS_DATEDEBUT));
            // Each line shows the booking label, the agent code and the new client's name and
            // e-mail.
            Assert.All(vloLignes, o => Assert.Equal(new[] { vlsLibelle, vlsAdmin, "Client " + vlsClient, vlsEmailClient }, new[] { o.FA_LIBELLEFACTURATION, o.CU_CODECOMPTEUTULISATEURAGENT, o.CU_NOMUTILISATEUR, o.CU_EMAIL }));
            // The client's mail gives the e-mail address as login and the plain password sent in
            // the account.
            Assert.True(Outils.MailRecu("Login: " + vlsEmailClient + " Password:Secret1"));
            // The admin's mail greets the agent by account name and names the client; the literal
            // "\n" characters must match the mail body exactly.
            Assert.True(Outils.MailRecu("Hello Admin " + vlsAdmin + ",</p>\n<p>A new booking has been registered.</p>\n<p>Client: Client " + vlsClient));

            // The booking code comes from the first line row, as both rows share it.
            vloReservation.FA_CODEFACTURATION = vloLignes[0].FA_CODEFACTURATION;
            // The client object is removed before the delete, so deleting the booking does not
            // send the client with it.
            vloReservation.clsCompteutilisateur = null;
            Assert.Equal(Succes, MajReservation(s, vloReservation, "2"));
            Assert.Equal(Aucun, s.pvgListeFacturationList(Outils.Liste(vlsClient)).Single().clsResultat.SL_CODEMESSAGE);
            // One operation object, set to delete, is shared by the client, its actor and the
            // admin.
            vloClient.clsObjetEnvoi = vloClient.clsActeur.clsObjetEnvoi = vloAdmin.clsObjetEnvoi = Outils.Operation("2");
            Assert.Equal(Succes, s.pvgMajUtilisateurs(Un(vloClient)).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(Succes, s.pvgMajUtilisateurs(Un(vloAdmin)).clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void Bookings_OfAKnownClientWithoutEmailAreSavedAndMailTheAdmin()
        {
            NorneLiaCleanServices s = Outils.Service();
            string vlsAdmin = Outils.Unique("CU"), vlsClient = Outils.Unique("CU");
            clsCompteutilisateur vloAdmin = Utilisateur("0", vlsAdmin, "01", "Admin " + vlsAdmin, vlsAdmin + "@admin.test");
            clsCompteutilisateur vloClient = Utilisateur("0", vlsClient, "01", "Client " + vlsClient, vlsClient + "@clients.test");
            // Both accounts are created in one batch.
            Assert.Equal(Succes, s.pvgMajUtilisateurs(new List<clsCompteutilisateur> { vloAdmin, vloClient }).clsResultat.SL_CODEMESSAGE);
            // The actor is an existing client code, and no client account is attached.
            clsFacturation vloReservation = Reservation("01", vlsAdmin, vlsClient, Outils.Unique("Menage "), Ligne(Outils.Unique("FS"), "01", "PR1", "20/06/2024"));
            // The booking has no e-mail or contact of its own, and the admin mail is still
            // expected.
            vloReservation.CU_EMAIL = vloReservation.CU_CONTACT = null;
            Assert.Equal(Succes, MajReservation(s, vloReservation, "0"));
            Assert.True(Outils.MailRecu("Hello Admin " + vlsAdmin + ",</p>\n<p>A new booking has been registered.</p>\n<p>Client: Client " + vlsClient));

            // The single booking of this client provides the code needed to delete it.
            vloReservation.FA_CODEFACTURATION = s.pvgListeFacturation(Outils.Liste(vlsClient)).Single().FA_CODEFACTURATION;
            Assert.Equal(Succes, MajReservation(s, vloReservation, "2"));
            vloAdmin.clsObjetEnvoi = vloClient.clsObjetEnvoi = Outils.Operation("2");
            // Both accounts are deleted in one batch, after the booking that refers to them is
            // gone.
            Assert.Equal(Succes, s.pvgMajUtilisateurs(new List<clsCompteutilisateur> { vloAdmin, vloClient }).clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void BookingLists_ShowTheClientsBookingsTheirLinesAndTheCombo()
        {
            NorneLiaCleanServices s = Outils.Service();
            string vlsClient = Outils.Unique("CU"), vlsType = Outils.Unique("TP"), vlsPrestation = Outils.Unique("Vitres "), vlsLibelle = Outils.Unique("Menage ");
            clsCompteutilisateur vloClient = Utilisateur("0", vlsClient, "01", "Client " + vlsClient, vlsClient + "@clients.test");
            Assert.Equal(Succes, s.pvgMajUtilisateurs(Un(vloClient)).clsResultat.SL_CODEMESSAGE);
            clsCleaprestations vloPrestation = new clsCleaprestations
            {
                clsObjetEnvoi = Outils.Operation("0"), TP_CODETYPEPRESTATION = vlsType, PR_LIBELLEPRESTATION = vlsPrestation, CU_CODECOMPTEUTULISATEURAGENT = "AG1",
                PR_DESCRIPTION = "Vitres", PR_URLIMAGE = "vitres.png", PR_DATESAISIE = "15/03/2024", PR_DATECLOTURE = "31/12/2030"
            };
            // A real service is created so the line list can show its label through the line's
            // PR_CODEPRESTATION.
            Assert.Equal(Succes, s.pvgMajPrestations(Un(vloPrestation)).clsResultat.SL_CODEMESSAGE);
            // The service's assigned code is copied back onto the object, so the line below and
            // the delete at the end use it.
            vloPrestation.PR_CODEPRESTATION = s.pvgListePrestations(Outils.Liste(vlsType)).Single().PR_CODEPRESTATION;
            clsFacturation vloReservation = Reservation("01", "AG1", vlsClient, vlsLibelle, Ligne(Outils.Unique("FS"), "01", vloPrestation.PR_CODEPRESTATION, "20/06/2024"));
            Assert.Equal(Succes, MajReservation(s, vloReservation, "0"));

            clsFacturation vlo = s.pvgListeFacturation(Outils.Liste(vlsClient)).Single();
            // NUMEROFACTURE equals the booking code, and CU_CONTACT is the account's "0102030405"
            // although the booking sent an empty contact, so the list takes it from the user
            // account.
            Assert.Equal(new[] { vlsLibelle, "REF-" + vlsLibelle, "10/06/2024", "01/01/1900", "N", "Client " + vlsClient, vlsClient, "0102030405", vlo.FA_CODEFACTURATION },
                new[] { vlo.FA_LIBELLEFACTURATION, vlo.FA_REFERENCEFACTURE, vlo.FA_DATEFACTURATION, vlo.FA_DATEANNULATIONFACTURATION, vlo.FA_STATUT, vlo.CU_NOMUTILISATEUR, vlo.CU_NUMEROUTILISATEUR, vlo.CU_CONTACT, vlo.NUMEROFACTURE });
            clsFacturation vloLigne = s.pvgListeFacturationList(Outils.Liste(vlsClient)).Single();
            // The line row joins the service label and carries the booking's placeholder
            // validation and end dates plus the line's start and end day.
            Assert.Equal(new[] { vlo.FA_CODEFACTURATION, vloPrestation.PR_CODEPRESTATION, vlsPrestation, "N", "01/01/1900", "01/01/1900", "20/06/2024", "20/06/2024" },
                new[] { vloLigne.FA_CODEFACTURATION, vloLigne.PR_CODEPRESTATION, vloLigne.PR_LIBELLEPRESTATION, vloLigne.PR_STATUT, vloLigne.FA_DATEVALIDATION, vloLigne.FA_DATEFINTRAITEMENT, vloLigne.FS_DATEDEBUT, vloLigne.FS_DATEFIN });
            // Contains, not Equal, because the returned start hour may hold more text than
            // "08:00".
            Assert.Contains("08:00", vloLigne.FS_HEUREDEBUT);
            // A new booking that is neither validated nor finished is expected with PR_STATUTAVIS
            // false and PR_STATUTANNULER true.
            Assert.False(vloLigne.PR_STATUTAVIS);
            Assert.True(vloLigne.PR_STATUTANNULER);
            // The booking combo, filtered by client, carries only the code and the label.
            clsFacturation vloCombo = s.pvgListeFacturationCombo(Outils.Liste(vlsClient)).Single();
            Assert.Equal(new[] { vlo.FA_CODEFACTURATION, vlsLibelle }, new[] { vloCombo.FA_CODEFACTURATION, vloCombo.FA_LIBELLEFACTURATION });

            vloReservation.FA_CODEFACTURATION = vlo.FA_CODEFACTURATION;
            Assert.Equal(Succes, MajReservation(s, vloReservation, "2"));
            // One shared delete operation for the service and the client, each sent after the
            // booking is removed.
            vloPrestation.clsObjetEnvoi = vloClient.clsObjetEnvoi = Outils.Operation("2");
            Assert.Equal(Succes, s.pvgMajPrestations(Un(vloPrestation)).clsResultat.SL_CODEMESSAGE);
            Assert.Equal(Succes, s.pvgMajUtilisateurs(Un(vloClient)).clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void Bookings_WithoutLinesOrLineDatesAreSavedAndAreDeletedWithoutTheirCountsAndDates()
        {
            NorneLiaCleanServices s = Outils.Service();
            string vlsClient = Outils.Unique("CU");
            // No line is given, and the list is set to null on the next line, so the booking is
            // sent with no lines at all.
            clsFacturation vloSansLigne = Reservation("01", "AG1", vlsClient, Outils.Unique("Menage "), null);
            vloSansLigne.clsFacturationdetailstocks = null;
            // Empty validation and end dates are accepted on creation as well as the 01/01/1900
            // placeholder.
            vloSansLigne.FA_DATEVALIDATION = vloSansLigne.FA_DATEFINTRAITEMENT = "";
            Assert.Equal(Succes, MajReservation(s, vloSansLigne, "0"));
            vloSansLigne.FA_CODEFACTURATION = s.pvgListeFacturation(Outils.Liste(vlsClient)).Single().FA_CODEFACTURATION;
            // The delete is sent with empty room counts and dates and must still succeed.
            vloSansLigne.FA_BATHROOMNUMBER = vloSansLigne.FA_BEDROOMNUMBER = vloSansLigne.FA_DATEFACTURATION = vloSansLigne.FA_DATEANNULATIONFACTURATION = "";
            Assert.Equal(Succes, MajReservation(s, vloSansLigne, "2"));
            Assert.Equal(Aucun, s.pvgListeFacturation(Outils.Liste(vlsClient)).Single().clsResultat.SL_CODEMESSAGE);

            // The only line has an empty day for both start and end date.
            clsFacturation vloSansDates = Reservation("01", "AG1", vlsClient, Outils.Unique("Menage "), Ligne(Outils.Unique("FS"), "01", "PR1", ""));
            Assert.Equal(Succes, MajReservation(s, vloSansDates, "0"));
            vloSansDates.FA_CODEFACTURATION = s.pvgListeFacturation(Outils.Liste(vlsClient)).Single().FA_CODEFACTURATION;
            Assert.Equal(Succes, MajReservation(s, vloSansDates, "2"));
        }

        /// <summary>
        /// Reads the dashboard for one antenna and joins its six counters into one string in this
        /// order: operators, clients, new, to process, processed and cancelled bookings; for
        /// example, one client with one new booking gives "0,1,1,0,0,0".
        /// </summary>
        private static string Compteurs(NorneLiaCleanServices vppService, string vppAntenne)
        {
            clsTableauDeBord vlo = vppService.pvgTableauDeBords(Outils.Liste(vppAntenne)).Single();
            Assert.Equal(Succes, vlo.clsResultat.SL_CODEMESSAGE);
            return string.Join(",", vlo.TOTALOPERATEUR, vlo.TOTALCLIENT, vlo.TOTALNOUVELLESCOMMANDES, vlo.TOTALCOMMANDESATRAITER, vlo.TOTALCOMMANDESTRAITEES, vlo.TOTALCOMMANDESANNULEES);
        }

        [Fact]
        public void Dashboard_CountsOperatorsClientsAndBookingsByStage()
        {
            NorneLiaCleanServices s = Outils.Service();
            // A made-up antenna code, so every counter starts at zero and only this test's records
            // are counted.
            string vlsAntenne = Outils.Unique("AN"), vlsUtilisateur = Outils.Unique("CU");
            Assert.Equal("0,0,0,0,0,0", Compteurs(s, vlsAntenne));
            clsCompteutilisateur vloUtilisateur = Utilisateur("0", vlsUtilisateur, vlsAntenne, "Operateur " + vlsUtilisateur, vlsUtilisateur + "@clients.test");
            Assert.Equal(Succes, s.pvgMajUtilisateurs(Un(vloUtilisateur)).clsResultat.SL_CODEMESSAGE);
            // An account on the antenna with no booking counts as an operator.
            Assert.Equal("1,0,0,0,0,0", Compteurs(s, vlsAntenne));

            clsFacturation vloReservation = Reservation(vlsAntenne, "AG1", vlsUtilisateur, Outils.Unique("Menage "), Ligne(Outils.Unique("FS"), vlsAntenne, "PR1", "20/06/2024"));
            Assert.Equal(Succes, MajReservation(s, vloReservation, "0"));
            // Once the account is the booking's actor it counts as a client rather than an
            // operator, and the booking counts as new.
            Assert.Equal("0,1,1,0,0,0", Compteurs(s, vlsAntenne));
            vloReservation.FA_CODEFACTURATION = s.pvgListeFacturation(Outils.Liste(vlsUtilisateur)).Single().FA_CODEFACTURATION;
            // Setting a real validation date moves the booking from new to "to process".
            vloReservation.FA_DATEVALIDATION = "18/06/2024";
            Assert.Equal(Succes, MajReservation(s, vloReservation, "1"));
            Assert.Equal("0,1,0,1,0,0", Compteurs(s, vlsAntenne));
            // Adding the end-of-work date moves it to processed; the validation date stays set.
            vloReservation.FA_DATEFINTRAITEMENT = "20/06/2024";
            Assert.Equal(Succes, MajReservation(s, vloReservation, "1"));
            Assert.Equal("0,1,0,0,1,0", Compteurs(s, vlsAntenne));
            // A cancellation date wins even though validation and end dates are still set.
            vloReservation.FA_DATEANNULATIONFACTURATION = "21/06/2024";
            Assert.Equal(Succes, MajReservation(s, vloReservation, "1"));
            Assert.Equal("0,1,0,0,0,1", Compteurs(s, vlsAntenne));

            Assert.Equal(Succes, MajReservation(s, vloReservation, "2"));
            vloUtilisateur.clsObjetEnvoi = Outils.Operation("2");
            Assert.Equal(Succes, s.pvgMajUtilisateurs(Un(vloUtilisateur)).clsResultat.SL_CODEMESSAGE);
            // With the booking and the account deleted, every counter is back at zero.
            Assert.Equal("0,0,0,0,0,0", Compteurs(s, vlsAntenne));
        }
    }
}
