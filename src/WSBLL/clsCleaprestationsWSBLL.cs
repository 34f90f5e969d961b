/*
 * Maintains cleaprestations rows. Each row is a service under a type (TP_CODETYPEPRESTATION), with
 * a label, an agent account, a description, an image URL and entry and closing dates.
 * TYPEOPERATION selects insert, update or delete. Inserts return the stored PR_CODEPRESTATION;
 * updates and deletes return the code that was passed in. The loaders list the services of one
 * type, or all services.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsCleaprestationsWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsCleaprestations clsCleaprestations, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsCleaprestations.TYPEOPERATION)
            {
                case "0":
                    // Eight arguments bind in order to @p0 through @p7. Both PR_DATESAISIE and
                    // PR_DATECLOTURE come from the object, with no database timestamp. An empty
                    // PR_CODEPRESTATION becomes nextval('cle')::text.
                    return clsDonnee.pvgValeur("INSERT INTO cleaprestations (PR_CODEPRESTATION, TP_CODETYPEPRESTATION, PR_LIBELLEPRESTATION, " +
                        "CU_CODECOMPTEUTULISATEURAGENT, PR_DESCRIPTION, PR_URLIMAGE, PR_DATESAISIE, PR_DATECLOTURE) VALUES " +
                        "(COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, @p4, @p5, @p6, @p7) RETURNING " +
                        "PR_CODEPRESTATION",
                        clsCleaprestations.PR_CODEPRESTATION,
                        clsCleaprestations.TP_CODETYPEPRESTATION,
                        clsCleaprestations.PR_LIBELLEPRESTATION,
                        clsCleaprestations.CU_CODECOMPTEUTULISATEURAGENT,
                        clsCleaprestations.PR_DESCRIPTION,
                        clsCleaprestations.PR_URLIMAGE,
                        clsCleaprestations.PR_DATESAISIE,
                        clsCleaprestations.PR_DATECLOTURE);
                case "1":
                    // All seven non-key columns are rewritten, including PR_DATESAISIE, so the
                    // caller must resend the stored entry date to keep it.
                    clsDonnee.pvgExecuter("UPDATE cleaprestations SET TP_CODETYPEPRESTATION = @p1, PR_LIBELLEPRESTATION = @p2, " +
                        "CU_CODECOMPTEUTULISATEURAGENT = @p3, PR_DESCRIPTION = @p4, PR_URLIMAGE = @p5, PR_DATESAISIE = @p6, " +
                        "PR_DATECLOTURE = @p7 WHERE PR_CODEPRESTATION = @p0",
                        clsCleaprestations.PR_CODEPRESTATION,
                        clsCleaprestations.TP_CODETYPEPRESTATION,
                        clsCleaprestations.PR_LIBELLEPRESTATION,
                        clsCleaprestations.CU_CODECOMPTEUTULISATEURAGENT,
                        clsCleaprestations.PR_DESCRIPTION,
                        clsCleaprestations.PR_URLIMAGE,
                        clsCleaprestations.PR_DATESAISIE,
                        clsCleaprestations.PR_DATECLOTURE);
                    // This returns the caller's code; pvgExecuter gives no key back.
                    return clsCleaprestations.PR_CODEPRESTATION;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM cleaprestations WHERE PR_CODEPRESTATION = @p0",
                        clsCleaprestations.PR_CODEPRESTATION);
                    // The delete removes at most the row whose code equals @p0 and echoes that
                    // code back.
                    return clsCleaprestations.PR_CODEPRESTATION;
            }
            return "";
        }

        // OE_PARAM[0]: the service type's code, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The filter is on the parent type code, so for example 'T1' returns every service of
            // type 'T1', ordered by service code.
            return clsDonnee.pvgDataSet("SELECT PR_CODEPRESTATION, TP_CODETYPEPRESTATION, PR_LIBELLEPRESTATION, " +
                "CU_CODECOMPTEUTULISATEURAGENT, PR_DESCRIPTION, PR_URLIMAGE, PR_DATESAISIE, PR_DATECLOTURE FROM " +
                "cleaprestations WHERE (@p0 = '' OR TP_CODETYPEPRESTATION = @p0) ORDER BY PR_CODEPRESTATION",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the service type's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Services are listed by label, with the service code breaking ties.
            return clsDonnee.pvgDataSet("SELECT PR_CODEPRESTATION, PR_LIBELLEPRESTATION FROM cleaprestations WHERE (@p0 = '' OR " +
                "TP_CODETYPEPRESTATION = @p0) ORDER BY PR_LIBELLEPRESTATION, PR_CODEPRESTATION",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
