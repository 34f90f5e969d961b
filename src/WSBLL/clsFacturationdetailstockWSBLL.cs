/*
 * Stores the lines of a booking in facturationdetailstock, each tying a booking to a service with
 * quantities, prices, a day range and an hour range. pvgMiseajour writes a line from a value array
 * indexed like @p0..@p13 and converts the two quantities in SQL. pvgDisponibilite finds lines that
 * overlap a requested slot. pvgChargerDansDataSetParamEmail gathers, for one booking, the agent's
 * and client's names and contacts alongside each line's service and times.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsFacturationdetailstockWSBLL
    {
        // The time (HH:mm or HH:mm:ss) inside an hour sent as text, with or without a date before it.
        private const string vlsHeure = "[0-9]{1,2}:[0-9]{2}(?::[0-9]{2})?";

        /// <summary>
        /// Returns the line's code: the stored one on insert, the caller's on update and delete,
        /// and "" for other TYPEOPERATION values.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsFacturationdetailstock clsFacturationdetailstock, clsObjetEnvoi clsObjetEnvoi)
        {
            // Positions 4 and 5 must stay the two quantities, because only @p4 and @p5 go through
            // the conversion below; every other value binds directly.
            object[] vlaValeurs =
            {
                clsFacturationdetailstock.FS_CODEFACTURATIONDETAILSTOCK,
                clsFacturationdetailstock.FA_CODEFACTURATION,
                clsFacturationdetailstock.AN_CODEANTENNE,
                clsFacturationdetailstock.PR_CODEPRESTATION,
                clsFacturationdetailstock.FS_QUANTITEENTREE,
                clsFacturationdetailstock.FS_QUANTITESORTIE,
                clsFacturationdetailstock.FS_PRIXUNITAIREACHAT,
                clsFacturationdetailstock.FS_PRIXUNITAIREAVENTE,
                clsFacturationdetailstock.FS_STATUT,
                clsFacturationdetailstock.FS_DATESAISIE,
                clsFacturationdetailstock.FS_DATEDEBUT,
                clsFacturationdetailstock.FS_DATEFIN,
                clsFacturationdetailstock.FS_HEUREDEBUT,
                clsFacturationdetailstock.FS_HEUREFIN
            };
            // The quantities come as the client typed them (decimal comma allowed).
            const string vlsQuantiteEntree = "CAST(NULLIF(REPLACE(@p4, ',', '.'), '') AS numeric)";
            // The same conversion for @p5. For example, "1,5" becomes "1.5" and then numeric 1.5,
            // "" becomes NULL, and text that is still not a number after the swap makes the cast
            // fail.
            const string vlsQuantiteSortie = "CAST(NULLIF(REPLACE(@p5, ',', '.'), '') AS numeric)";
            switch (clsFacturationdetailstock.TYPEOPERATION)
            {
                case "0":
                    // The code falls back to the next value of sequence cle when @p0 is empty.
                    return clsDonnee.pvgValeur("INSERT INTO facturationdetailstock (FS_CODEFACTURATIONDETAILSTOCK, FA_CODEFACTURATION, " +
                        "AN_CODEANTENNE, PR_CODEPRESTATION, FS_QUANTITEENTREE, FS_QUANTITESORTIE, FS_PRIXUNITAIREACHAT, FS_PRIXUNITAIREAVENTE, " +
                        "FS_STATUT, FS_DATESAISIE, FS_DATEDEBUT, FS_DATEFIN, FS_HEUREDEBUT, FS_HEUREFIN) " +
                        "VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, " + vlsQuantiteEntree + ", " + vlsQuantiteSortie +
                        ", @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13) RETURNING FS_CODEFACTURATIONDETAILSTOCK", vlaValeurs);
                case "1":
                    // All columns except the key are rewritten, with the quantities passed through
                    // the same conversion.
                    clsDonnee.pvgExecuter("UPDATE facturationdetailstock SET FA_CODEFACTURATION = @p1, AN_CODEANTENNE = @p2, " +
                        "PR_CODEPRESTATION = @p3, FS_QUANTITEENTREE = " + vlsQuantiteEntree + ", FS_QUANTITESORTIE = " + vlsQuantiteSortie + ", " +
                        "FS_PRIXUNITAIREACHAT = @p6, FS_PRIXUNITAIREAVENTE = @p7, FS_STATUT = @p8, FS_DATESAISIE = @p9, " +
                        "FS_DATEDEBUT = @p10, FS_DATEFIN = @p11, FS_HEUREDEBUT = @p12, FS_HEUREFIN = @p13 " +
                        "WHERE FS_CODEFACTURATIONDETAILSTOCK = @p0", vlaValeurs);
                    return clsFacturationdetailstock.FS_CODEFACTURATIONDETAILSTOCK;
                case "2":
                    // Only the line's code is bound for the delete.
                    clsDonnee.pvgExecuter("DELETE FROM facturationdetailstock WHERE FS_CODEFACTURATIONDETAILSTOCK = @p0",
                        clsFacturationdetailstock.FS_CODEFACTURATIONDETAILSTOCK);
                    return clsFacturationdetailstock.FS_CODEFACTURATIONDETAILSTOCK;
            }
            return "";
        }

        // OE_PARAM: [0] start date and [1] end date (dd/MM/yyyy), [2] start hour and [3] end hour, [4] "01" (not read);
        // the booking lines whose days and hours overlap that period
        public DataSet pvgDisponibilite(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Days compare inclusively, but hours compare strictly. A line from 08:00 to 10:00
            // does not clash with a request from 10:00 to 12:00, while one from 09:00 to 11:00
            // does. vlsHeure cuts the requested time out of its text, so a value with a date
            // before "14:30" yields 14:30. If no time is found, the substring is NULL and no line
            // matches. Day and hour tests are separate, so a multi-day line is checked against its
            // daily hours.
            return clsDonnee.pvgDataSet("SELECT FS_CODEFACTURATIONDETAILSTOCK, FA_CODEFACTURATION, PR_CODEPRESTATION, " +
                "FS_DATEDEBUT, FS_DATEFIN, FS_HEUREDEBUT, FS_HEUREFIN FROM facturationdetailstock " +
                "WHERE FS_DATEDEBUT::date <= to_date(@p1, 'DD/MM/YYYY') AND FS_DATEFIN::date >= to_date(@p0, 'DD/MM/YYYY') " +
                "AND FS_HEUREDEBUT::time < substring(@p3 from '" + vlsHeure + "')::time " +
                "AND FS_HEUREFIN::time > substring(@p2 from '" + vlsHeure + "')::time " +
                "ORDER BY FS_DATEDEBUT, FS_CODEFACTURATIONDETAILSTOCK",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2), clsObjetEnvoi.pvgParametre(3));
        }

        // OE_PARAM: [0] the booking's code, [1] "01" (not read); one row per booking line, with the booking's agent user as the admin
        public DataSet pvgChargerDansDataSetParamEmail(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The inner join drops lines whose booking is missing. The other joins are left joins,
            // so a missing agent, client, service or frequency leaves its columns null. The agent
            // user's email and name get the ADMIN suffix, and the unsuffixed user columns come
            // from the actor.
            return clsDonnee.pvgDataSet("SELECT a.CU_EMAIL AS CU_EMAILADMIN, a.CU_NOMUTILISATEUR AS CU_NOMUTILISATEURADMIN, " +
                "c.CU_NOMUTILISATEUR, c.CU_ADRESSEGEOGRAPHIQUEUTILISATEUR, c.CU_EMAIL, c.CU_CONTACT, p.PR_LIBELLEPRESTATION, " +
                "d.FS_DATEDEBUT, d.FS_HEUREDEBUT, d.FS_HEUREFIN, q.PF_LIBELLEPRESTATIONFREQUENCE " +
                "FROM facturationdetailstock d " +
                "JOIN facturation f ON f.FA_CODEFACTURATION = d.FA_CODEFACTURATION " +
                "LEFT JOIN compteutilisateur a ON a.CU_CODECOMPTEUTULISATEUR = f.CU_CODECOMPTEUTULISATEURAGENT " +
                "LEFT JOIN compteutilisateur c ON c.CU_CODECOMPTEUTULISATEUR = f.CU_CODECOMPTEUTULISATEURACTEUR " +
                "LEFT JOIN cleaprestations p ON p.PR_CODEPRESTATION = d.PR_CODEPRESTATION " +
                "LEFT JOIN cleaprestationfrequence q ON q.PF_CODENATUREPRESTATIONFREQUENCE = f.PF_CODENATUREPRESTATIONFREQUENCE " +
                "WHERE d.FA_CODEFACTURATION = @p0 ORDER BY d.FS_DATEDEBUT, d.FS_CODEFACTURATIONDETAILSTOCK",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
