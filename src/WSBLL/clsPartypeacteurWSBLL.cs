/*
 * Writes and reads rows of partypeacteur, keyed by TA_TYPEACTEUR, through clsDonnee, which binds
 * the arguments in order as @p0, @p1 and so on. pvgMiseajour chooses an insert, update or delete
 * by TYPEOPERATION and returns a key. The two loaders filter on NA_CODENATURE, taken from the
 * first parameter of clsObjetEnvoi.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsPartypeacteurWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsPartypeacteur clsPartypeacteur, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsPartypeacteur.TYPEOPERATION)
            {
                case "0":
                    // A null or empty TA_TYPEACTEUR becomes the next value of the sequence cle, as
                    // text, and the key actually stored comes back through RETURNING.
                    return clsDonnee.pvgValeur("INSERT INTO partypeacteur (TA_TYPEACTEUR, NA_CODENATURE, TA_LIBELLETYPEACTEUR, TA_DATESAISIE, " +
                        "TA_ACTIF) VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, @p4) RETURNING " +
                        "TA_TYPEACTEUR",
                        clsPartypeacteur.TA_TYPEACTEUR,
                        clsPartypeacteur.NA_CODENATURE,
                        clsPartypeacteur.TA_LIBELLETYPEACTEUR,
                        clsPartypeacteur.TA_DATESAISIE,
                        clsPartypeacteur.TA_ACTIF);
                case "1":
                    // Update and delete go through pvgExecuter and drop its row count, so the id
                    // sent is returned even when no row has it.
                    clsDonnee.pvgExecuter("UPDATE partypeacteur SET NA_CODENATURE = @p1, TA_LIBELLETYPEACTEUR = @p2, TA_DATESAISIE = @p3, " +
                        "TA_ACTIF = @p4 WHERE TA_TYPEACTEUR = @p0",
                        clsPartypeacteur.TA_TYPEACTEUR,
                        clsPartypeacteur.NA_CODENATURE,
                        clsPartypeacteur.TA_LIBELLETYPEACTEUR,
                        clsPartypeacteur.TA_DATESAISIE,
                        clsPartypeacteur.TA_ACTIF);
                    return clsPartypeacteur.TA_TYPEACTEUR;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM partypeacteur WHERE TA_TYPEACTEUR = @p0",
                        clsPartypeacteur.TA_TYPEACTEUR);
                    return clsPartypeacteur.TA_TYPEACTEUR;
            }
            // Any other TYPEOPERATION, null included, matches no case, writes nothing and gives an
            // empty string.
            return "";
        }

        // OE_PARAM[0]: the nature's code, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT TA_TYPEACTEUR, NA_CODENATURE, TA_LIBELLETYPEACTEUR, TA_DATESAISIE, TA_ACTIF FROM " +
                "partypeacteur WHERE (@p0 = '' OR NA_CODENATURE = @p0) ORDER BY TA_TYPEACTEUR",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the nature's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Rows are sorted by label, and the key keeps rows with the same label in a fixed
            // order.
            return clsDonnee.pvgDataSet("SELECT TA_TYPEACTEUR, TA_LIBELLETYPEACTEUR FROM partypeacteur WHERE (@p0 = '' OR NA_CODENATURE = " +
                "@p0) ORDER BY TA_LIBELLETYPEACTEUR, TA_TYPEACTEUR",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
