/*
 * Stores bookings in the facturation table and reads them back in four shapes: plain rows, rows
 * expanded by booking line, label pairs, and a dashboard of counts. Writes go through
 * pvgMiseajour, which fills one value array and chooses insert, update or delete from
 * TYPEOPERATION. The list queries share vlsColonnes and filter on the client's user code in
 * OE_PARAM[0]. The dashboard filters on the branch code instead.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsFacturationWSBLL
    {
        // The booking's columns, its client's (the actor user) and its number, for the lists below.
        private const string vlsColonnes = "f.FA_CODEFACTURATION, f.AN_CODEANTENNE, f.NF_CODENATUREFACTURATION, f.CU_CODECOMPTEUTULISATEURAGENT, " +
            "f.FA_LIBELLEFACTURATION, f.CU_CODECOMPTEUTULISATEURACTEUR, f.FA_DATEFACTURATION, f.FA_REFERENCEFACTURE, " +
            "f.FA_DATEANNULATIONFACTURATION, f.FA_STATUT, u.CU_NUMEROUTILISATEUR, u.CU_NOMUTILISATEUR, u.CU_CONTACT, u.CU_EMAIL, " +
            "f.FA_CODEFACTURATION AS NUMEROFACTURE";

        /// <summary>
        /// Returns the booking's code: the stored one on insert, the caller's on update and delete,
        /// and "" for any other TYPEOPERATION.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsFacturation clsFacturation, clsObjetEnvoi clsObjetEnvoi)
        {
            // Position n fills @pn in both the insert and the update, so FA_REFERENCEFACTURE at 5
            // and CU_CODECOMPTEUTULISATEURACTEUR at 6 must match both SQL texts. A new column has
            // to be appended here and to both statements.
            object[] vlaValeurs =
            {
                clsFacturation.FA_CODEFACTURATION,
                clsFacturation.AN_CODEANTENNE,
                clsFacturation.NF_CODENATUREFACTURATION,
                clsFacturation.CU_CODECOMPTEUTULISATEURAGENT,
                clsFacturation.FA_LIBELLEFACTURATION,
                clsFacturation.FA_REFERENCEFACTURE,
                clsFacturation.CU_CODECOMPTEUTULISATEURACTEUR,
                clsFacturation.PF_CODENATUREPRESTATIONFREQUENCE,
                clsFacturation.FA_STATUT,
                clsFacturation.FA_DATEFACTURATION,
                clsFacturation.FA_DATEANNULATIONFACTURATION,
                clsFacturation.FA_DATEVALIDATION,
                clsFacturation.FA_DATEFINTRAITEMENT,
                clsFacturation.FA_BATHROOMNUMBER,
                clsFacturation.FA_BEDROOMNUMBER
            };
            switch (clsFacturation.TYPEOPERATION)
            {
                // An empty FA_CODEFACTURATION is replaced by the next value of sequence cle as
                // text; a non-empty one is stored as sent.
                case "0":
                    return clsDonnee.pvgValeur("INSERT INTO facturation (FA_CODEFACTURATION, AN_CODEANTENNE, NF_CODENATUREFACTURATION, " +
                        "CU_CODECOMPTEUTULISATEURAGENT, FA_LIBELLEFACTURATION, FA_REFERENCEFACTURE, CU_CODECOMPTEUTULISATEURACTEUR, " +
                        "PF_CODENATUREPRESTATIONFREQUENCE, FA_STATUT, FA_DATEFACTURATION, FA_DATEANNULATIONFACTURATION, FA_DATEVALIDATION, " +
                        "FA_DATEFINTRAITEMENT, FA_BATHROOMNUMBER, FA_BEDROOMNUMBER) " +
                        "VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, @p4, @p5, @p6, @p7, " +
                        "@p8, @p9, @p10, @p11, @p12, @p13, @p14) " +
                        "RETURNING FA_CODEFACTURATION", vlaValeurs);
                // Every column except the key is overwritten, including the four dates, so values
                // the caller wants to keep must be sent again.
                case "1":
                    clsDonnee.pvgExecuter("UPDATE facturation SET AN_CODEANTENNE = @p1, NF_CODENATUREFACTURATION = @p2, " +
                        "CU_CODECOMPTEUTULISATEURAGENT = @p3, FA_LIBELLEFACTURATION = @p4, FA_REFERENCEFACTURE = @p5, " +
                        "CU_CODECOMPTEUTULISATEURACTEUR = @p6, PF_CODENATUREPRESTATIONFREQUENCE = @p7, FA_STATUT = @p8, " +
                        "FA_DATEFACTURATION = @p9, FA_DATEANNULATIONFACTURATION = @p10, FA_DATEVALIDATION = @p11, " +
                        "FA_DATEFINTRAITEMENT = @p12, FA_BATHROOMNUMBER = @p13, FA_BEDROOMNUMBER = @p14 " +
                        "WHERE FA_CODEFACTURATION = @p0", vlaValeurs);
                    return clsFacturation.FA_CODEFACTURATION;
                // Deletes by code alone; the value array built above is not used on this path.
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM facturation WHERE FA_CODEFACTURATION = @p0", clsFacturation.FA_CODEFACTURATION);
                    return clsFacturation.FA_CODEFACTURATION;
            }
            return "";
        }

        // OE_PARAM[0]: the client's user code (the booking's actor), or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The left join keeps bookings whose actor has no user row, leaving the user columns
            // null. Rows run oldest booking date first, with the code breaking ties.
            return clsDonnee.pvgDataSet("SELECT " + vlsColonnes + " FROM facturation f " +
                "LEFT JOIN compteutilisateur u ON u.CU_CODECOMPTEUTULISATEUR = f.CU_CODECOMPTEUTULISATEURACTEUR " +
                "WHERE (@p0 = '' OR f.CU_CODECOMPTEUTULISATEURACTEUR = @p0) " +
                "ORDER BY f.FA_DATEFACTURATION, f.FA_CODEFACTURATION",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the client's user code (the booking's actor), or empty for all; one row per booking line
        public DataSet pvgChargerDansDataSetList(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Each booking line adds a row, so a booking with three lines appears three times. A
            // booking with no lines appears once, with null line and service columns. The line's
            // FS_STATUT is renamed PR_STATUT.
            return clsDonnee.pvgDataSet("SELECT " + vlsColonnes + ", d.PR_CODEPRESTATION, p.PR_LIBELLEPRESTATION, d.FS_STATUT AS PR_STATUT, " +
                "f.FA_DATEVALIDATION, f.FA_DATEFINTRAITEMENT, d.FS_DATEDEBUT, d.FS_DATEFIN, d.FS_HEUREDEBUT, d.FS_HEUREFIN " +
                "FROM facturation f " +
                "LEFT JOIN facturationdetailstock d ON d.FA_CODEFACTURATION = f.FA_CODEFACTURATION " +
                "LEFT JOIN cleaprestations p ON p.PR_CODEPRESTATION = d.PR_CODEPRESTATION " +
                "LEFT JOIN compteutilisateur u ON u.CU_CODECOMPTEUTULISATEUR = f.CU_CODECOMPTEUTULISATEURACTEUR " +
                "WHERE (@p0 = '' OR f.CU_CODECOMPTEUTULISATEURACTEUR = @p0) " +
                "ORDER BY f.FA_DATEFACTURATION, f.FA_CODEFACTURATION, d.FS_CODEFACTURATIONDETAILSTOCK",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the client's user code (the booking's actor), or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorted by label, then by code for equal labels.
            return clsDonnee.pvgDataSet("SELECT FA_CODEFACTURATION, FA_LIBELLEFACTURATION FROM facturation " +
                "WHERE (@p0 = '' OR CU_CODECOMPTEUTULISATEURACTEUR = @p0) ORDER BY FA_LIBELLEFACTURATION, FA_CODEFACTURATION",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the branch's code, or empty for all. A date of 01/01/1900 or none means "not yet":
        // clients are the users who are the actor of a booking, operators the other users.
        public DataSet pvgChargerDansDataSetTableauDeBordAdmin(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A date counts as set only at or after 1900-01-02, so null and 01/01/1900 both read
            // as unset; COALESCE turns a null comparison into false. Each booking lands in exactly
            // one count: cancelled if its cancellation date is set, else treated if its end date
            // is set, else to-process if validated, else new. A validated and finished booking
            // therefore counts only as treated. The two user counts split the branch's users by
            // whether any booking, in any branch, names them as actor. With no matching booking,
            // the query still returns one row.
            return clsDonnee.pvgDataSet("SELECT " +
                "(SELECT COUNT(*) FROM compteutilisateur u WHERE (@p0 = '' OR u.AN_CODEANTENNE = @p0) AND NOT EXISTS " +
                "(SELECT 1 FROM facturation c WHERE c.CU_CODECOMPTEUTULISATEURACTEUR = u.CU_CODECOMPTEUTULISATEUR)) AS TOTALOPERATEUR, " +
                "(SELECT COUNT(*) FROM compteutilisateur u WHERE (@p0 = '' OR u.AN_CODEANTENNE = @p0) AND EXISTS " +
                "(SELECT 1 FROM facturation c WHERE c.CU_CODECOMPTEUTULISATEURACTEUR = u.CU_CODECOMPTEUTULISATEUR)) AS TOTALCLIENT, " +
                "COUNT(*) FILTER (WHERE NOT COALESCE(f.FA_DATEANNULATIONFACTURATION >= '1900-01-02', false) " +
                "AND NOT COALESCE(f.FA_DATEFINTRAITEMENT >= '1900-01-02', false) " +
                "AND NOT COALESCE(f.FA_DATEVALIDATION >= '1900-01-02', false)) AS TOTALNOUVELLESCOMMANDES, " +
                "COUNT(*) FILTER (WHERE NOT COALESCE(f.FA_DATEANNULATIONFACTURATION >= '1900-01-02', false) " +
                "AND NOT COALESCE(f.FA_DATEFINTRAITEMENT >= '1900-01-02', false) " +
                "AND COALESCE(f.FA_DATEVALIDATION >= '1900-01-02', false)) AS TOTALCOMMANDESATRAITER, " +
                "COUNT(*) FILTER (WHERE NOT COALESCE(f.FA_DATEANNULATIONFACTURATION >= '1900-01-02', false) " +
                "AND COALESCE(f.FA_DATEFINTRAITEMENT >= '1900-01-02', false)) AS TOTALCOMMANDESTRAITEES, " +
                "COUNT(*) FILTER (WHERE COALESCE(f.FA_DATEANNULATIONFACTURATION >= '1900-01-02', false)) AS TOTALCOMMANDESANNULEES " +
                "FROM facturation f WHERE (@p0 = '' OR f.AN_CODEANTENNE = @p0)",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
