/*
 * Drives the organisation service's save, list and combo calls against the database for
 * establishments, branches, years, working days, accounts, countries, towns, users and
 * administrators. A typical test saves a record with operation "0", reads it back through the list
 * call, changes it with "1", reads the combo call and deletes it with "2", then checks the list
 * call no longer finds it. Most tests also send a two-item batch whose second item is bad (the
 * date 31/02/2024, a repeated key or an odd flag) and expect SL_RESULTAT "FALSE" with the first
 * item not stored, so a batch saves all or nothing. Each test makes its keys with Outils.Unique
 * and removes what it saved. The three lookup tests rely instead on reference codes already
 * present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using Newtonsoft.Json;
using Xunit;
using static DrariRex.WCF.Tests.Outils;

namespace DrariRex.WCF.Tests
{
    public class OrganisationTests
    {
        /// <summary>
        /// Fails unless the list holds exactly one item, passes that item's clsResultat to Reussi
        /// and returns it. The selector lets one helper serve every record type, since they expose
        /// clsResultat but share no base type here.
        /// </summary>
        private static T Seul<T>(List<T> vppListe, System.Func<T, clsResultat> vppResultat)
        {
            T vloObjet = Assert.Single(vppListe);
            Reussi(vppResultat(vloObjet));
            return vloObjet;
        }

        /// <summary>A copy of the item with one change, to send beside it in a batch.</summary>
        private static T Copie<T>(T vppObjet, Action<T> vppChangement)
        {
            // The JSON round trip gives a separate object, so the change applies to the copy only.
            // A batch of the original and a copy then holds two distinct items.
            T vloCopie = JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(vppObjet));
            vppChangement(vloCopie);
            return vloCopie;
        }

        /// <summary>
        /// Builds a complete user of the given type with every field derived from the code, so
        /// read-backs can compare field by field and parallel tests never collide. The tests use
        /// type "02" for agents and "03" for actors, and "03" reads back as "Customer" in the type
        /// combo.
        /// </summary>
        private static clsCompteutilisateur Utilisateur(string vppCode, string vppType)
        {
            return new clsCompteutilisateur
            {
                clsObjetEnvoi = Outils.Operation("0"), CU_CODECOMPTEUTULISATEUR = vppCode, AN_CODEANTENNE = "AN" + vppCode, TU_CODETYPEUTILISATEUR = vppType,
                CU_NUMEROUTILISATEUR = "N" + vppCode, PO_CODEPROFIL = "02", CO_CODECOMPTE = "CO" + vppCode, CU_CODECOMPTEUTULISATEURAGENT = "AGENT1",
                CU_ADRESSEGEOGRAPHIQUEUTILISATEUR = "12 Harbour Road", CU_NOMUTILISATEUR = "Name " + vppCode, CU_CONTACT = "0700000000",
                CU_EMAIL = vppCode.ToLower() + "@example.test", CU_LOGIN = "login" + vppCode, CU_MOTDEPASSE = "pw" + vppCode, CU_DATECREATION = "01/02/2024",
                CU_DATECLOTURE = "31/12/2030", CU_TOKEN = "tok", PI_CODEPIECE = "01", CU_NUMEROPIECE = "P123", CU_DATEPIECE = "05/01/2020"
            };
        }

        /// <summary>
        /// Overwrites the passed object's operation with "2" before saving. Afterwards the list
        /// call for the same code must return an absent result. Only the code needs to be set, as
        /// shown by the call that passes a fresh object holding just the code.
        /// </summary>
        private static void Supprimer(NorneLiaCleanServices vppService, clsCompteutilisateur vppUtilisateur)
        {
            vppUtilisateur.clsObjetEnvoi = Outils.Operation("2");
            Reussi(vppService.pvgMajUtilisateurs(Un(vppUtilisateur)).clsResultat);
            Absent(vppService.pvgListeUtilisateurs(Outils.Liste(vppUtilisateur.CU_CODECOMPTEUTULISATEUR))[0].clsResultat);
        }

        [Fact]
        public void Establishments_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsCode = Outils.Unique("ET");
            clsEtablissement vloEtablissement = new clsEtablissement
            {
                clsObjetEnvoi = Outils.Operation("0"), ET_CODEETABLISSEMENT = vlsCode, ET_LIBELLEETABLISSEMENT = "Head office " + vlsCode, ET_CONTACT = "0102030405",
                ET_EMAIL = "office@example.test", ET_MOTDEPASSEEMAIL = "mailpw", ET_ADRESSEGEOGRAPHIQUE = "1 Main Street", ET_DATECREATION = "01/02/2024", ET_DATESAISIE = "03/02/2024"
            };
            // The copy carries the impossible date 31/02/2024, so the whole batch answers "FALSE".
            // The next line checks that the valid first item was not kept either.
            Assert.Equal("FALSE", vloService.pvgMajEtablissement(new List<clsEtablissement> { vloEtablissement, Copie(vloEtablissement, e => e.ET_DATESAISIE = "31/02/2024") }).clsResultat.SL_RESULTAT);
            Absent(vloService.pvgListeEtablissement(Outils.Liste(vlsCode))[0].clsResultat);
            // The same record alone then saves, which also shows the failed batch left no row with
            // this key.
            Reussi(vloService.pvgMajEtablissement(Un(vloEtablissement)).clsResultat);

            clsEtablissement vloLu = Seul(vloService.pvgListeEtablissement(Outils.Liste(vlsCode)), e => e.clsResultat);
            // Every field is read back as sent, including both dates in day/month/year form.
            Assert.Equal(new[] { "Head office " + vlsCode, "0102030405", "office@example.test", "mailpw", "1 Main Street", "01/02/2024", "03/02/2024" },
                new[] { vloLu.ET_LIBELLEETABLISSEMENT, vloLu.ET_CONTACT, vloLu.ET_EMAIL, vloLu.ET_MOTDEPASSEEMAIL, vloLu.ET_ADRESSEGEOGRAPHIQUE, vloLu.ET_DATECREATION, vloLu.ET_DATESAISIE });

            vloEtablissement.clsObjetEnvoi = Outils.Operation("1");
            vloEtablissement.ET_LIBELLEETABLISSEMENT = "Renamed " + vlsCode;
            vloEtablissement.ET_DATESAISIE = "10/02/2024";
            Reussi(vloService.pvgMajEtablissement(Un(vloEtablissement)).clsResultat);
            vloLu = Seul(vloService.pvgListeEtablissement(Outils.Liste(vlsCode)), e => e.clsResultat);
            Assert.Equal("Renamed " + vlsCode, vloLu.ET_LIBELLEETABLISSEMENT);
            Assert.Equal("10/02/2024", vloLu.ET_DATESAISIE);

            // The combo call returns only the code and the renamed label.
            vloLu = Seul(vloService.pvgListeEtablissementCombo(Outils.Liste(vlsCode)), e => e.clsResultat);
            Assert.Equal(new[] { vlsCode, "Renamed " + vlsCode }, new[] { vloLu.ET_CODEETABLISSEMENT, vloLu.ET_LIBELLEETABLISSEMENT });

            vloEtablissement.clsObjetEnvoi = Outils.Operation("2");
            // Both dates are cleared before the delete, and the test still expects the delete to
            // succeed, so only the key matters here.
            vloEtablissement.ET_DATECREATION = vloEtablissement.ET_DATESAISIE = null;
            Reussi(vloService.pvgMajEtablissement(Un(vloEtablissement)).clsResultat);
            Absent(vloService.pvgListeEtablissement(Outils.Liste(vlsCode))[0].clsResultat);
        }

        [Fact]
        public void Branches_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsCode = Outils.Unique("AN");
            clsAntenne vloAntenne = new clsAntenne
            {
                clsObjetEnvoi = Outils.Operation("0"), AN_CODEANTENNE = vlsCode, AG_CODEAGENT = "AG1", ET_CODEETABLISSEMENT = "ET1", AN_LIBELLEANTENNE = "North " + vlsCode,
                AN_CONTACT = "0203040506", AN_EMAIL = "north@example.test", AN_MOTDEPASSEEMAIL = "northpw", AN_ADRESSEGEOGRAPHIQUE = "2 North Road",
                AN_DATECREATION = "01/03/2024", AN_DATESAISIE = "02/03/2024"
            };
            // Same all-or-nothing check as for establishments, again using a copy dated
            // 31/02/2024.
            Assert.Equal("FALSE", vloService.pvgMajAntenne(new List<clsAntenne> { vloAntenne, Copie(vloAntenne, a => a.AN_DATESAISIE = "31/02/2024") }).clsResultat.SL_RESULTAT);
            Absent(vloService.pvgListeAntenne(Outils.Liste(vlsCode))[0].clsResultat);
            Reussi(vloService.pvgMajAntenne(Un(vloAntenne)).clsResultat);

            clsAntenne vloLu = Seul(vloService.pvgListeAntenne(Outils.Liste(vlsCode)), a => a.clsResultat);
            Assert.Equal(new[] { "AG1", "ET1", "North " + vlsCode, "0203040506", "north@example.test", "northpw", "2 North Road", "01/03/2024", "02/03/2024" },
                new[] { vloLu.AG_CODEAGENT, vloLu.ET_CODEETABLISSEMENT, vloLu.AN_LIBELLEANTENNE, vloLu.AN_CONTACT, vloLu.AN_EMAIL, vloLu.AN_MOTDEPASSEEMAIL,
                    vloLu.AN_ADRESSEGEOGRAPHIQUE, vloLu.AN_DATECREATION, vloLu.AN_DATESAISIE });

            vloAntenne.clsObjetEnvoi = Outils.Operation("1");
            vloAntenne.AN_LIBELLEANTENNE = "South " + vlsCode;
            // Moving the branch to ET2 checks that its establishment link can be updated along
            // with the label.
            vloAntenne.ET_CODEETABLISSEMENT = "ET2";
            Reussi(vloService.pvgMajAntenne(Un(vloAntenne)).clsResultat);
            vloLu = Seul(vloService.pvgListeAntenne(Outils.Liste(vlsCode)), a => a.clsResultat);
            // Reads back only the two fields changed by the update.
            Assert.Equal(new[] { "South " + vlsCode, "ET2" }, new[] { vloLu.AN_LIBELLEANTENNE, vloLu.ET_CODEETABLISSEMENT });

            vloLu = Seul(vloService.pvgListeAntenneCombo(Outils.Liste(vlsCode)), a => a.clsResultat);
            Assert.Equal(new[] { vlsCode, "South " + vlsCode }, new[] { vloLu.AN_CODEANTENNE, vloLu.AN_LIBELLEANTENNE });

            vloAntenne.clsObjetEnvoi = Outils.Operation("2");
            vloAntenne.AN_DATECREATION = vloAntenne.AN_DATESAISIE = null;
            Reussi(vloService.pvgMajAntenne(Un(vloAntenne)).clsResultat);
            Absent(vloService.pvgListeAntenne(Outils.Liste(vlsCode))[0].clsResultat);
        }

        [Fact]
        public void FinancialYears_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsAntenne = Outils.Unique("AN");
            clsExercice vloExercice = new clsExercice
            {
                clsObjetEnvoi = Outils.Operation("0"), AN_CODEANTENNE = vlsAntenne, AG_CODEAGENT = "AG1", EX_EXERCICE = "2024", JT_DATEJOURNEETRAVAIL = "02/01/2024",
                EX_DATEDEBUT = "01/01/2024", EX_DATEFIN = "31/12/2024", EX_DESCEXERCICE = "Year 2024", EX_DATEDEBUTBILAN = "01/01/2024", EX_DATEFINBILAN = "31/12/2024",
                EX_ETATEXERCICE = "O", EX_DOUBLEEXERCICE = "N", EX_DATESAISIE = "02/01/2024"
            };
            // Invalid copy date again; the batch must fail and leave no year behind.
            Assert.Equal("FALSE", vloService.pvgMajExercice(new List<clsExercice> { vloExercice, Copie(vloExercice, x => x.EX_DATESAISIE = "31/02/2024") }).clsResultat.SL_RESULTAT);
            // A year is keyed by branch and year number together, so the list call takes both.
            Absent(vloService.pvgListeExercice(Outils.Liste(vlsAntenne, "2024"))[0].clsResultat);
            Reussi(vloService.pvgMajExercice(Un(vloExercice)).clsResultat);

            // Nine fields are compared, covering the working day, the period, the balance dates,
            // the state and the double-year flag.
            clsExercice vloLu = Seul(vloService.pvgListeExercice(Outils.Liste(vlsAntenne, "2024")), x => x.clsResultat);
            Assert.Equal(new[] { "02/01/2024", "01/01/2024", "31/12/2024", "Year 2024", "01/01/2024", "31/12/2024", "O", "N", "02/01/2024" },
                new[] { vloLu.JT_DATEJOURNEETRAVAIL, vloLu.EX_DATEDEBUT, vloLu.EX_DATEFIN, vloLu.EX_DESCEXERCICE, vloLu.EX_DATEDEBUTBILAN, vloLu.EX_DATEFINBILAN,
                    vloLu.EX_ETATEXERCICE, vloLu.EX_DOUBLEEXERCICE, vloLu.EX_DATESAISIE });

            vloExercice.clsObjetEnvoi = Outils.Operation("1");
            vloExercice.EX_DESCEXERCICE = "Year 2024, closed";
            // The state goes from "O" to "F" in the same update as the description.
            vloExercice.EX_ETATEXERCICE = "F";
            Reussi(vloService.pvgMajExercice(Un(vloExercice)).clsResultat);
            vloLu = Seul(vloService.pvgListeExercice(Outils.Liste(vlsAntenne, "2024")), x => x.clsResultat);
            Assert.Equal(new[] { "Year 2024, closed", "F" }, new[] { vloLu.EX_DESCEXERCICE, vloLu.EX_ETATEXERCICE });

            // The combo is filtered by branch alone and returns the year with its start date.
            vloLu = Seul(vloService.pvgListeExerciceCombo(Outils.Liste(vlsAntenne)), x => x.clsResultat);
            Assert.Equal("2024", vloLu.EX_EXERCICE);
            // StartsWith allows text after the date in the combo's start date.
            Assert.StartsWith("01/01/2024", vloLu.EX_DATEDEBUT);

            vloExercice.clsObjetEnvoi = Outils.Operation("2");
            // Six dates are cleared before the delete, which is still expected to succeed on the
            // branch and year alone.
            vloExercice.JT_DATEJOURNEETRAVAIL = vloExercice.EX_DATEDEBUT = vloExercice.EX_DATEFIN = vloExercice.EX_DATEDEBUTBILAN = vloExercice.EX_DATEFINBILAN = vloExercice.EX_DATESAISIE = null;
            Reussi(vloService.pvgMajExercice(Un(vloExercice)).clsResultat);
            Absent(vloService.pvgListeExercice(Outils.Liste(vlsAntenne, "2024"))[0].clsResultat);
        }

        [Fact]
        public void WorkingDays_AreOpenedListedChangedAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsAntenne = Outils.Unique("AN");
            clsJourneetravail vloJournee = new clsJourneetravail
            {
                clsObjetEnvoi = Outils.Operation("0"), AN_CODEANTENNE = vlsAntenne, JT_DATEJOURNEETRAVAIL = "15/03/2024", JT_STATUT = "O", AG_CODEAGENT = "AG1"
            };
            // Here the bad copy changes the working date itself to 31/02/2024, which is part of
            // the record's identity.
            Assert.Equal("FALSE", vloService.pvgMajJourneeTravail(new List<clsJourneetravail> { vloJournee, Copie(vloJournee, j => j.JT_DATEJOURNEETRAVAIL = "31/02/2024") }).clsResultat.SL_RESULTAT);
            Absent(vloService.pvgListeJourneeTravail(Outils.Liste(vlsAntenne))[0].clsResultat);
            Reussi(vloService.pvgMajJourneeTravail(Un(vloJournee)).clsResultat);

            clsJourneetravail vloLu = Seul(vloService.pvgListeJourneeTravail(Outils.Liste(vlsAntenne)), j => j.clsResultat);
            // Listed by branch; the branch, date and status must come back as saved.
            Assert.Equal(new[] { vlsAntenne, "15/03/2024", "O" }, new[] { vloLu.AN_CODEANTENNE, vloLu.JT_DATEJOURNEETRAVAIL, vloLu.JT_STATUT });

            vloJournee.clsObjetEnvoi = Outils.Operation("1");
            // Closing the day changes the status from "O" to "F".
            vloJournee.JT_STATUT = "F";
            Reussi(vloService.pvgMajJourneeTravail(Un(vloJournee)).clsResultat);
            Assert.Equal("F", Seul(vloService.pvgListeJourneeTravail(Outils.Liste(vlsAntenne)), j => j.clsResultat).JT_STATUT);

            vloLu = Seul(vloService.pvgListeJourneeTravailCombo(Outils.Liste(vlsAntenne)), j => j.clsResultat);
            // The combo returns the date and the new status.
            Assert.Equal(new[] { "15/03/2024", "F" }, new[] { vloLu.JT_DATEJOURNEETRAVAIL, vloLu.JT_STATUT });

            vloJournee.clsObjetEnvoi = Outils.Operation("2");
            Reussi(vloService.pvgMajJourneeTravail(Un(vloJournee)).clsResultat);
            Absent(vloService.pvgListeJourneeTravail(Outils.Liste(vlsAntenne))[0].clsResultat);
        }

        [Fact]
        public void CollectiveAccounts_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsCode = Outils.Unique("CL");
            clsComptecollectif vloCompte = new clsComptecollectif
            {
                clsObjetEnvoi = Outils.Operation("0"), CL_CODECOMPTECOLLECTIF = vlsCode, ET_CODEETABLISSEMENT = "ET1", CL_LIBELLECOMPTECOLLECTIF = "Customers " + vlsCode,
                CL_NUMEROCOMPTECOLLECTIF = "411"
            };
            // The same object sent twice repeats the key, so the second insert fails. The next
            // line shows the first insert was not kept either.
            Assert.Equal("FALSE", vloService.pvgMajCompteCollectif(new List<clsComptecollectif> { vloCompte, vloCompte }).clsResultat.SL_RESULTAT);
            Absent(vloService.pvgListeCompteCollectif(Outils.Liste(vlsCode))[0].clsResultat);
            Reussi(vloService.pvgMajCompteCollectif(Un(vloCompte)).clsResultat);

            clsComptecollectif vloLu = Seul(vloService.pvgListeCompteCollectif(Outils.Liste(vlsCode)), c => c.clsResultat);
            // The establishment, label and number are read back as saved.
            Assert.Equal(new[] { "ET1", "Customers " + vlsCode, "411" }, new[] { vloLu.ET_CODEETABLISSEMENT, vloLu.CL_LIBELLECOMPTECOLLECTIF, vloLu.CL_NUMEROCOMPTECOLLECTIF });

            vloCompte.clsObjetEnvoi = Outils.Operation("1");
            vloCompte.CL_LIBELLECOMPTECOLLECTIF = "Suppliers " + vlsCode;
            // The update changes both the label and the number, from 411 to 401.
            vloCompte.CL_NUMEROCOMPTECOLLECTIF = "401";
            Reussi(vloService.pvgMajCompteCollectif(Un(vloCompte)).clsResultat);
            vloLu = Seul(vloService.pvgListeCompteCollectif(Outils.Liste(vlsCode)), c => c.clsResultat);
            Assert.Equal(new[] { "Suppliers " + vlsCode, "401" }, new[] { vloLu.CL_LIBELLECOMPTECOLLECTIF, vloLu.CL_NUMEROCOMPTECOLLECTIF });

            vloLu = Seul(vloService.pvgListeCompteCollectifCombo(Outils.Liste(vlsCode)), c => c.clsResultat);
            // The combo returns the code and the number, not the label.
            Assert.Equal(new[] { vlsCode, "401" }, new[] { vloLu.CL_CODECOMPTECOLLECTIF, vloLu.CL_NUMEROCOMPTECOLLECTIF });

            vloCompte.clsObjetEnvoi = Outils.Operation("2");
            Reussi(vloService.pvgMajCompteCollectif(Un(vloCompte)).clsResultat);
            Absent(vloService.pvgListeCompteCollectif(Outils.Liste(vlsCode))[0].clsResultat);
        }

        [Fact]
        public void Accounts_AreAddedListedChangedOfferedByThirdPartyNatureAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsCode = Outils.Unique("CO"), vlsCollectif = Outils.Unique("CL");
            clsCompte vloCompte = new clsCompte
            {
                clsObjetEnvoi = Outils.Operation("0"), CO_CODECOMPTE = vlsCode, CL_CODECOMPTECOLLECTIF = vlsCollectif, CO_LIBELLECOMPTE = "Client " + vlsCode, CO_NUMEROCOMPTE = "411001"
            };
            // Repeating the account in one batch must fail and leave no row behind.
            Assert.Equal("FALSE", vloService.pvgMajCompte(new List<clsCompte> { vloCompte, vloCompte }).clsResultat.SL_RESULTAT);
            Absent(vloService.pvgListeCompte(Outils.Liste(vlsCode))[0].clsResultat);
            Reussi(vloService.pvgMajCompte(Un(vloCompte)).clsResultat);

            clsCompte vloLu = Seul(vloService.pvgListeCompte(Outils.Liste(vlsCode)), c => c.clsResultat);
            // The account keeps the collective code it was created under.
            Assert.Equal(new[] { vlsCollectif, "Client " + vlsCode, "411001" }, new[] { vloLu.CL_CODECOMPTECOLLECTIF, vloLu.CO_LIBELLECOMPTE, vloLu.CO_NUMEROCOMPTE });

            vloCompte.clsObjetEnvoi = Outils.Operation("1");
            vloCompte.CO_LIBELLECOMPTE = "Client renamed " + vlsCode;
            Reussi(vloService.pvgMajCompte(Un(vloCompte)).clsResultat);
            Assert.Equal("Client renamed " + vlsCode, Seul(vloService.pvgListeCompte(Outils.Liste(vlsCode)), c => c.clsResultat).CO_LIBELLECOMPTE);

            vloLu = Seul(vloService.pvgListeCompteCombo(Outils.Liste(vlsCode)), c => c.clsResultat);
            Assert.Equal(new[] { vlsCode, "Client renamed " + vlsCode, "411001" }, new[] { vloLu.CO_CODECOMPTE, vloLu.CO_LIBELLECOMPTE, vloLu.CO_NUMEROCOMPTE });
            // This call lists accounts by collective code, so the unique collective code yields
            // exactly this account.
            vloLu = Seul(vloService.pvgListeCompteComboSelonNatureTiers(Outils.Liste(vlsCollectif)), c => c.clsResultat);
            Assert.Equal(new[] { vlsCode, "Client renamed " + vlsCode }, new[] { vloLu.CO_CODECOMPTE, vloLu.CO_LIBELLECOMPTE });

            vloCompte.clsObjetEnvoi = Outils.Operation("2");
            Reussi(vloService.pvgMajCompte(Un(vloCompte)).clsResultat);
            Absent(vloService.pvgListeCompte(Outils.Liste(vlsCode))[0].clsResultat);
            // After the delete the account is also gone from the list by collective code.
            Absent(vloService.pvgListeCompteComboSelonNatureTiers(Outils.Liste(vlsCollectif))[0].clsResultat);
        }

        [Fact]
        public void ServicesCombo_GivesCodeAndLabel()
        {
            // Relies on reference service "02" existing with the label "Cleaning".
            clsServices vloLu = Seul(Outils.Service().pvgListeServiceCombo(Outils.Liste("02")), s => s.clsResultat);
            Assert.Equal(new[] { "02", "Cleaning" }, new[] { vloLu.SE_CODESERVICE, vloLu.SE_LIBELLE });
        }

        [Fact]
        public void ProfilesCombo_GivesCodeAndLabel()
        {
            // Relies on reference profile "01" with the label "Administrator".
            clsProfilutilisateur vloLu = Seul(Outils.Service().pvgListeProfilCombo(Outils.Liste("01")), p => p.clsResultat);
            Assert.Equal(new[] { "01", "Administrator" }, new[] { vloLu.PO_CODEPROFIL, vloLu.PO_LIBELLEPROFIL });
        }

        [Fact]
        public void UserTypesCombo_GivesCodeAndLabel()
        {
            // Relies on reference user type "03" with the label "Customer"; the type fields use
            // this mixed casing.
            clsTypeutilisateur vloLu = Seul(Outils.Service().pvgListeTypeUtilisateurCombo(Outils.Liste("03")), t => t.clsResultat);
            Assert.Equal(new[] { "03", "Customer" }, new[] { vloLu.Tu_codeTypeutilisateur, vloLu.Tu_LibelleTypeUtilisateur });
        }

        [Fact]
        public void Countries_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsId = Outils.Unique("PA");
            clsPays1 vloPays = new clsPays1
            {
                clsObjetEnvoi = Outils.Operation("0"), id_pays1 = vlsId, code_pays1 = "CI", nom_pays1 = "Land " + vlsId, top_actif = "1", code_iso = "CIV", devise_monetaire = "XOF"
            };
            // A country is saved alone first; its failing batch comes after the delete.
            Reussi(vloService.pvgMajPays(Un(vloPays)).clsResultat);

            clsPays1 vloLu = Seul(vloService.pvgListePays(Outils.Liste(vlsId)), p => p.clsResultat);
            Assert.Equal(new[] { vlsId, "CI", "Land " + vlsId, "1", "CIV", "XOF" },
                new[] { vloLu.id_pays1, vloLu.code_pays1, vloLu.nom_pays1, vloLu.top_actif, vloLu.code_iso, vloLu.devise_monetaire });

            vloPays.clsObjetEnvoi = Outils.Operation("1");
            vloPays.nom_pays1 = "Other land " + vlsId;
            // The update changes the active flag from "1" to "0" along with the name.
            vloPays.top_actif = "0";
            Reussi(vloService.pvgMajPays(Un(vloPays)).clsResultat);
            vloLu = Seul(vloService.pvgListePays(Outils.Liste(vlsId)), p => p.clsResultat);
            Assert.Equal(new[] { "Other land " + vlsId, "0" }, new[] { vloLu.nom_pays1, vloLu.top_actif });

            vloLu = Seul(vloService.pvgListePaysCombo(Outils.Liste(vlsId)), p => p.clsResultat);
            // The combo returns the id and the current name.
            Assert.Equal(new[] { vlsId, "Other land " + vlsId }, new[] { vloLu.id_pays1, vloLu.nom_pays1 });

            vloPays.clsObjetEnvoi = Outils.Operation("2");
            Reussi(vloService.pvgMajPays(Un(vloPays)).clsResultat);
            Absent(vloService.pvgListePays(Outils.Liste(vlsId))[0].clsResultat);

            // The key is free again after the delete, so a batch sending it twice fails only on
            // the repeat. Absent afterwards shows the first copy was not kept.
            vloPays.clsObjetEnvoi = Outils.Operation("0");
            Assert.Equal("FALSE", vloService.pvgMajPays(new List<clsPays1> { vloPays, vloPays }).clsResultat.SL_RESULTAT);
            Absent(vloService.pvgListePays(Outils.Liste(vlsId))[0].clsResultat);
        }

        [Fact]
        public void Towns_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsId = Outils.Unique("VI");
            // The town points at country "PA1", which this test does not create.
            clsVilles vloVille = new clsVilles { clsObjetEnvoi = Outils.Operation("0"), id_ville = vlsId, id_pays = "PA1", nom_ville = "Town " + vlsId, top_actif = "1" };
            Reussi(vloService.pvgMajVille(Un(vloVille)).clsResultat);

            clsVilles vloLu = Seul(vloService.pvgListeVille(Outils.Liste(vlsId)), v => v.clsResultat);
            Assert.Equal(new[] { "PA1", "Town " + vlsId, "1" }, new[] { vloLu.id_pays, vloLu.nom_ville, vloLu.top_actif });

            vloVille.clsObjetEnvoi = Outils.Operation("1");
            vloVille.nom_ville = "City " + vlsId;
            vloVille.top_actif = "0";
            Reussi(vloService.pvgMajVille(Un(vloVille)).clsResultat);
            vloLu = Seul(vloService.pvgListeVille(Outils.Liste(vlsId)), v => v.clsResultat);
            Assert.Equal(new[] { "City " + vlsId, "0" }, new[] { vloLu.nom_ville, vloLu.top_actif });

            vloLu = Seul(vloService.pvgListeVilleCombo(Outils.Liste(vlsId)), v => v.clsResultat);
            Assert.Equal(new[] { vlsId, "City " + vlsId }, new[] { vloLu.id_ville, vloLu.nom_ville });

            vloVille.clsObjetEnvoi = Outils.Operation("2");
            // The flag is cleared before the delete, and the delete is still expected to succeed.
            vloVille.top_actif = null;
            Reussi(vloService.pvgMajVille(Un(vloVille)).clsResultat);
            Absent(vloService.pvgListeVille(Outils.Liste(vlsId))[0].clsResultat);

            // A second town with the flag "yes" instead of "1" or "0" is the bad item of the
            // batch.
            clsVilles vloMauvaise = new clsVilles { clsObjetEnvoi = Outils.Operation("0"), id_ville = Outils.Unique("VI"), id_pays = "PA1", nom_ville = "Town " + vlsId, top_actif = "yes" };
            // The deleted town is sent again as a valid insert, so only the second item is at
            // fault.
            vloVille.clsObjetEnvoi = Outils.Operation("0");
            vloVille.top_actif = "1";
            Assert.Equal("FALSE", vloService.pvgMajVille(new List<clsVilles> { vloVille, vloMauvaise }).clsResultat.SL_RESULTAT);
            // The valid town must not have been saved by the failing batch.
            Absent(vloService.pvgListeVille(Outils.Liste(vlsId))[0].clsResultat);
        }

        [Fact]
        public void Users_AreAddedWithAgentOrActorAndWelcomeMailThenListedByTypeAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            // Separate unique codes for the two user accounts and for their agent and actor
            // records.
            string vlsAgent = Outils.Unique("CU"), vlsActeur = Outils.Unique("CU"), vlsCodeAgent = Outils.Unique("AG"), vlsCodeActeur = Outils.Unique("AC");
            clsCompteutilisateur vloAgent = Utilisateur(vlsAgent, "02"), vloActeur = Utilisateur(vlsActeur, "03");
            // The agent record travels inside the user record and is saved with it, linked by user
            // code and branch.
            vloAgent.clsAgent = new clsAgent
            {
                clsObjetEnvoi = Outils.Operation("0"), AG_CODEAGENT = vlsCodeAgent, AN_CODEANTENNE = "AN" + vlsAgent, CU_CODECOMPTEUTULISATEUR = vlsAgent, SE_CODESERVICE = "02", NA_CODENATUREAGENT = "01"
            };
            // Likewise the actor record rides on the type "03" user.
            vloActeur.clsActeur = new clsActeur
            {
                clsObjetEnvoi = Outils.Operation("0"), AC_CODEACTEUR = vlsCodeActeur, AN_CODEANTENNE = "AN" + vlsActeur, CU_CODECOMPTEUTULISATEUR = vlsActeur, TA_TYPEACTEUR = "TA1"
            };
            Reussi(vloService.pvgMajUtilisateurs(Un(vloAgent)).clsResultat);
            Reussi(vloService.pvgMajUtilisateurs(Un(vloActeur)).clsResultat);
            // Finding a mail sent to each address shows that saving a new user sends a welcome
            // mail.
            Assert.True(Outils.MailRecu(vloAgent.CU_EMAIL));
            Assert.True(Outils.MailRecu(vloActeur.CU_EMAIL));

            clsCompteutilisateur vloLu = Seul(vloService.pvgListeUtilisateurs(Outils.Liste(vlsAgent)), u => u.clsResultat);
            // All 18 fields come back as sent, including the password as stored; the login calls
            // instead return it blank.
            Assert.Equal(new[] { "AN" + vlsAgent, "02", "N" + vlsAgent, "02", "CO" + vlsAgent, "AGENT1", "12 Harbour Road", "Name " + vlsAgent, "0700000000", vloAgent.CU_EMAIL,
                    "login" + vlsAgent, "pw" + vlsAgent, "01/02/2024", "31/12/2030", "tok", "01", "P123", "05/01/2020" },
                new[] { vloLu.AN_CODEANTENNE, vloLu.TU_CODETYPEUTILISATEUR, vloLu.CU_NUMEROUTILISATEUR, vloLu.PO_CODEPROFIL, vloLu.CO_CODECOMPTE, vloLu.CU_CODECOMPTEUTULISATEURAGENT,
                    vloLu.CU_ADRESSEGEOGRAPHIQUEUTILISATEUR, vloLu.CU_NOMUTILISATEUR, vloLu.CU_CONTACT, vloLu.CU_EMAIL, vloLu.CU_LOGIN, vloLu.CU_MOTDEPASSE, vloLu.CU_DATECREATION,
                    vloLu.CU_DATECLOTURE, vloLu.CU_TOKEN, vloLu.PI_CODEPIECE, vloLu.CU_NUMEROPIECE, vloLu.CU_DATEPIECE });

            // The type "02" list carries agent fields; the agent's actor code is an empty string
            // rather than null.
            List<clsCompteutilisateur> vlaAgents = vloService.pvgListeUtilisateursSelonTypeCompte(Outils.Liste("02"));
            vloLu = vlaAgents.Single(u => u.CU_CODECOMPTEUTULISATEUR == vlsAgent);
            Reussi(vloLu.clsResultat);
            Assert.Equal(new[] { vlsCodeAgent, "02", "01", "" }, new[] { vloLu.AG_CODEAGENT, vloLu.SE_CODESERVICE, vloLu.NA_CODENATUREAGENT, vloLu.AC_CODEACTEUR });
            // A type "03" user must not appear among type "02" users.
            Assert.DoesNotContain(vlaAgents, u => u.CU_CODECOMPTEUTULISATEUR == vlsActeur);
            vloLu = vloService.pvgListeUtilisateursSelonTypeCompte(Outils.Liste("03")).Single(u => u.CU_CODECOMPTEUTULISATEUR == vlsActeur);
            // The type "03" list carries the actor code and actor type, with an empty agent code.
            Assert.Equal(new[] { vlsCodeActeur, "TA1", "" }, new[] { vloLu.AC_CODEACTEUR, vloLu.TA_TYPEACTEUR, vloLu.AG_CODEAGENT });

            // The combo returns only the code and the name.
            vloLu = Seul(vloService.pvgListeUtilisateursCombo(Outils.Liste(vlsActeur)), u => u.clsResultat);
            Assert.Equal(new[] { vlsActeur, "Name " + vlsActeur }, new[] { vloLu.CU_CODECOMPTEUTULISATEUR, vloLu.CU_NOMUTILISATEUR });

            Supprimer(vloService, vloAgent);
            Supprimer(vloService, vloActeur);
        }

        [Fact]
        public void Users_WithoutClosingDate_AreChangedWithoutPasswordMailAndDeletedByCode_AndABadBatchSavesNothing()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            clsCompteutilisateur vloUtilisateur = Utilisateur(Outils.Unique("CU"), "03");
            // A user saved without a closing date reads back with the closing date 01/01/1900.
            vloUtilisateur.CU_DATECLOTURE = null;
            Reussi(vloService.pvgMajUtilisateurs(Un(vloUtilisateur)).clsResultat);
            Assert.Equal("01/01/1900", Seul(vloService.pvgListeUtilisateurs(Outils.Liste(vloUtilisateur.CU_CODECOMPTEUTULISATEUR)), u => u.clsResultat).CU_DATECLOTURE);

            vloUtilisateur.clsObjetEnvoi = Outils.Operation("1");
            // The password is a fresh unique value, so no mail can already contain it.
            vloUtilisateur.CU_MOTDEPASSE = Outils.Unique("pw");
            Reussi(vloService.pvgMajUtilisateurs(Un(vloUtilisateur)).clsResultat);
            // No mail holds the new password, so an update sends no password mail.
            Assert.False(Outils.MailRecu(vloUtilisateur.CU_MOTDEPASSE));
            // The delete is sent on a new object holding only the code.
            Supprimer(vloService, new clsCompteutilisateur { CU_CODECOMPTEUTULISATEUR = vloUtilisateur.CU_CODECOMPTEUTULISATEUR });

            clsCompteutilisateur vloBon = Utilisateur(Outils.Unique("CU"), "03"), vloMauvais = Utilisateur(Outils.Unique("CU"), "03");
            // The second user's creation date is impossible, so the whole batch must fail.
            vloMauvais.CU_DATECREATION = "31/02/2024";
            Assert.Equal("FALSE", vloService.pvgMajUtilisateurs(new List<clsCompteutilisateur> { vloBon, vloMauvais }).clsResultat.SL_RESULTAT);
            // The valid first user was not stored.
            Absent(vloService.pvgListeUtilisateurs(Outils.Liste(vloBon.CU_CODECOMPTEUTULISATEUR))[0].clsResultat);
        }

        [Fact]
        public void Login_AcceptsTheRightPasswordOnly()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            clsCompteutilisateur vloUtilisateur = Utilisateur(Outils.Unique("CU"), "03");
            Reussi(vloService.pvgMajUtilisateurs(Un(vloUtilisateur)).clsResultat);

            // Login takes the login and the password in that order.
            clsCompteutilisateur vloLu = Seul(vloService.pvgLogin(Outils.Liste(vloUtilisateur.CU_LOGIN, vloUtilisateur.CU_MOTDEPASSE)), u => u.clsResultat);
            Assert.Equal(new[] { vloUtilisateur.CU_CODECOMPTEUTULISATEUR, vloUtilisateur.CU_NOMUTILISATEUR, "01/02/2024" },
                new[] { vloLu.CU_CODECOMPTEUTULISATEUR, vloLu.CU_NOMUTILISATEUR, vloLu.CU_DATECREATION });
            // The password is returned blank while the token is returned as stored.
            Assert.Equal(new[] { "", "tok" }, new[] { vloLu.CU_MOTDEPASSE, vloLu.CU_TOKEN });
            // A wrong password still yields one item, whose result carries the refusal message.
            clsResultat vloRefus = Assert.Single(vloService.pvgLogin(Outils.Liste(vloUtilisateur.CU_LOGIN, "wrong"))).clsResultat;
            Absent(vloRefus);
            Assert.Equal("Invalid login or password !!!", vloRefus.SL_MESSAGE);

            Supprimer(vloService, vloUtilisateur);
        }

        [Fact]
        public void LoginById_FindsTheUserByCodeOnly()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            clsCompteutilisateur vloUtilisateur = Utilisateur(Outils.Unique("CU"), "03");
            Reussi(vloService.pvgMajUtilisateurs(Un(vloUtilisateur)).clsResultat);

            // Looks the user up by account code only, with no password.
            clsCompteutilisateur vloLu = Seul(vloService.pvgLoginID(Outils.Liste(vloUtilisateur.CU_CODECOMPTEUTULISATEUR)), u => u.clsResultat);
            // The password is blanked here too.
            Assert.Equal(new[] { vloUtilisateur.CU_LOGIN, vloUtilisateur.CU_NOMUTILISATEUR, "" }, new[] { vloLu.CU_LOGIN, vloLu.CU_NOMUTILISATEUR, vloLu.CU_MOTDEPASSE });
            // StartsWith allows text after the creation date.
            Assert.StartsWith("01/02/2024", vloLu.CU_DATECREATION);
            // An unknown code gets the same refusal message as a wrong password.
            clsResultat vloRefus = Assert.Single(vloService.pvgLoginID(Outils.Liste(Outils.Unique("CU")))).clsResultat;
            Absent(vloRefus);
            Assert.Equal("Invalid login or password !!!", vloRefus.SL_MESSAGE);

            Supprimer(vloService, vloUtilisateur);
        }

        [Fact]
        public void Administrators_AreAddedListedChangedAndDeleted()
        {
            NorneLiaCleanServices vloService = Outils.Service();
            string vlsId = Outils.Unique("AD");
            // The privileges field name contains an accented letter, and the code uses it as is.
            clsAdministrateurs vloAdmin = new clsAdministrateurs { clsObjetEnvoi = Outils.Operation("0"), id_admin = vlsId, privilèges = "read" };
            Reussi(vloService.pvgMajAdministrateurs(Un(vloAdmin)).clsResultat);
            Assert.Equal("read", Seul(vloService.pvgListeAdministrateurs(Outils.Liste(vlsId)), a => a.clsResultat).privilèges);

            vloAdmin.clsObjetEnvoi = Outils.Operation("1");
            // The privileges change from "read" to "read,write".
            vloAdmin.privilèges = "read,write";
            Reussi(vloService.pvgMajAdministrateurs(Un(vloAdmin)).clsResultat);
            Assert.Equal("read,write", Seul(vloService.pvgListeAdministrateurs(Outils.Liste(vlsId)), a => a.clsResultat).privilèges);

            clsAdministrateurs vloLu = Seul(vloService.pvgListeAdministrateursCombo(Outils.Liste(vlsId)), a => a.clsResultat);
            // The combo returns the id and the privileges.
            Assert.Equal(new[] { vlsId, "read,write" }, new[] { vloLu.id_admin, vloLu.privilèges });

            vloAdmin.clsObjetEnvoi = Outils.Operation("2");
            Reussi(vloService.pvgMajAdministrateurs(Un(vloAdmin)).clsResultat);
            Absent(vloService.pvgListeAdministrateurs(Outils.Liste(vlsId))[0].clsResultat);

            // a batch whose later item fails answers the failure and keeps none of it
            string vlsNouveau = Outils.Unique("AD");
            vloAdmin.clsObjetEnvoi = Outils.Operation("0");
            // Saves the administrator again so that inserting it inside the batch repeats an
            // existing key.
            Reussi(vloService.pvgMajAdministrateurs(Un(vloAdmin)).clsResultat);
            // The new administrator comes first and the repeated one second, so the failure
            // happens after a valid insert.
            Assert.Equal("FALSE", vloService.pvgMajAdministrateurs(new List<clsAdministrateurs> { new clsAdministrateurs { clsObjetEnvoi = Outils.Operation("0"), id_admin = vlsNouveau, privilèges = "read" }, vloAdmin }).clsResultat.SL_RESULTAT);
            // The new administrator must be absent, so the earlier insert was undone.
            Absent(vloService.pvgListeAdministrateurs(Outils.Liste(vlsNouveau))[0].clsResultat);
            vloAdmin.clsObjetEnvoi = Outils.Operation("2");
            // Removes the administrator saved again for the batch check.
            Reussi(vloService.pvgMajAdministrateurs(Un(vloAdmin)).clsResultat);
        }

        [Fact]
        public void SendEmail_DeliversTheTemplateFilledIn()
        {
            // A unique marker goes into the name, address and password, so the mail checks match
            // only this send.
            string vlsMarque = Outils.Unique("M");
            // Sends with the name, a subject, the address, a password and the template file name.
            Outils.Service().SendEmail("Awa " + vlsMarque, "Welcome aboard", vlsMarque.ToLower() + "@example.test", "pw" + vlsMarque, "HtmlTemplate.html");
            Assert.True(Outils.MailRecu(vlsMarque.ToLower() + "@example.test"));
            // The greeting and the password line show the template's blanks were filled from the
            // arguments.
            Assert.True(Outils.MailRecu("Hello Awa " + vlsMarque));
            Assert.True(Outils.MailRecu("Password: pw" + vlsMarque));
        }
    }
}
