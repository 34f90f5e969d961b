/*
 * Stores and reads user accounts in compteutilisateur and backs login checks. One shared column
 * list feeds the insert, most of the selects and the order of the value array, so the statements
 * stay aligned by position. pvgMiseajour dispatches on TYPEOPERATION; the loaders read by code, by
 * user type with joined actor and agent rows, by login and password, and by code alone.
 * pvgTableLibelle1 maps the first user found by e-mail into an entity.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsCompteutilisateurWSBLL
    {
        private const string vapColonnes =
            "CU_CODECOMPTEUTULISATEUR, AN_CODEANTENNE, TU_CODETYPEUTILISATEUR, CU_NUMEROUTILISATEUR, PO_CODEPROFIL, CO_CODECOMPTE, CU_CODECOMPTEUTULISATEURAGENT, " +
            "CU_ADRESSEGEOGRAPHIQUEUTILISATEUR, CU_NOMUTILISATEUR, CU_CONTACT, CU_EMAIL, CU_LOGIN, CU_MOTDEPASSE, CU_DATECREATION, CU_DATECLOTURE, CU_TOKEN, " +
            "PI_CODEPIECE, CU_NUMEROPIECE, CU_DATEPIECE";

        public string pvgMiseajour(clsDonnee clsDonnee, clsCompteutilisateur clsCompteutilisateur, clsObjetEnvoi clsObjetEnvoi)
        {
            // Built once and bound by index to both the insert and the update; index 0 is the key,
            // @p0.
            object[] vlaValeurs =
            {
                clsCompteutilisateur.CU_CODECOMPTEUTULISATEUR, clsCompteutilisateur.AN_CODEANTENNE, clsCompteutilisateur.TU_CODETYPEUTILISATEUR,
                clsCompteutilisateur.CU_NUMEROUTILISATEUR, clsCompteutilisateur.PO_CODEPROFIL, clsCompteutilisateur.CO_CODECOMPTE,
                clsCompteutilisateur.CU_CODECOMPTEUTULISATEURAGENT, clsCompteutilisateur.CU_ADRESSEGEOGRAPHIQUEUTILISATEUR, clsCompteutilisateur.CU_NOMUTILISATEUR,
                clsCompteutilisateur.CU_CONTACT, clsCompteutilisateur.CU_EMAIL, clsCompteutilisateur.CU_LOGIN, clsCompteutilisateur.CU_MOTDEPASSE,
                clsCompteutilisateur.CU_DATECREATION, clsCompteutilisateur.CU_DATECLOTURE, clsCompteutilisateur.CU_TOKEN, clsCompteutilisateur.PI_CODEPIECE,
                clsCompteutilisateur.CU_NUMEROPIECE, clsCompteutilisateur.CU_DATEPIECE
            };
            switch (clsCompteutilisateur.TYPEOPERATION)
            {
                // A blank key is replaced by the next cle sequence value; RETURNING gives back the
                // stored key.
                case "0":
                    return clsDonnee.pvgValeur(
                        "INSERT INTO compteutilisateur (" + vapColonnes + ") VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, @p4, @p5, @p6, @p7, " +
                        "@p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18) RETURNING CU_CODECOMPTEUTULISATEUR",
                        vlaValeurs);
                // SET uses @p1..@p18 with the same indexes as the insert, while @p0 appears only
                // in WHERE, so the key itself cannot be changed here.
                case "1":
                    clsDonnee.pvgExecuter(
                        "UPDATE compteutilisateur SET AN_CODEANTENNE = @p1, TU_CODETYPEUTILISATEUR = @p2, CU_NUMEROUTILISATEUR = @p3, PO_CODEPROFIL = @p4, CO_CODECOMPTE = @p5, " +
                        "CU_CODECOMPTEUTULISATEURAGENT = @p6, CU_ADRESSEGEOGRAPHIQUEUTILISATEUR = @p7, CU_NOMUTILISATEUR = @p8, CU_CONTACT = @p9, CU_EMAIL = @p10, " +
                        "CU_LOGIN = @p11, CU_MOTDEPASSE = @p12, CU_DATECREATION = @p13, CU_DATECLOTURE = @p14, CU_TOKEN = @p15, PI_CODEPIECE = @p16, " +
                        "CU_NUMEROPIECE = @p17, CU_DATEPIECE = @p18 WHERE CU_CODECOMPTEUTULISATEUR = @p0",
                        vlaValeurs);
                    return clsCompteutilisateur.CU_CODECOMPTEUTULISATEUR;
                case "2":
                    // Deletes by key alone and returns the key that was sent.
                    clsDonnee.pvgExecuter("DELETE FROM compteutilisateur WHERE CU_CODECOMPTEUTULISATEUR = @p0", clsCompteutilisateur.CU_CODECOMPTEUTULISATEUR);
                    return clsCompteutilisateur.CU_CODECOMPTEUTULISATEUR;
                // Any other TYPEOPERATION leaves the table untouched and returns an empty string.
                default:
                    return "";
            }
        }

        // OE_PARAM[0]: the user's code, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // An empty parameter lists every user, ordered by code.
            return clsDonnee.pvgDataSet(
                "SELECT " + vapColonnes + " FROM compteutilisateur WHERE (@p0 = '' OR CU_CODECOMPTEUTULISATEUR = @p0) ORDER BY CU_CODECOMPTEUTULISATEUR",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the user type's code (TU_CODETYPEUTILISATEUR), or empty for all; each user comes with his agent and actor records
        public DataSet pvgChargerDansDataSetSelonType(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The LEFT JOINs keep users with no actor or agent row, their joined columns left
            // NULL. A user with two actor rows and three agent rows comes back six times, one row
            // per pair.
            return clsDonnee.pvgDataSet(
                "SELECT CU.CU_CODECOMPTEUTULISATEUR, CU.AN_CODEANTENNE, CU.TU_CODETYPEUTILISATEUR, CU.CU_NUMEROUTILISATEUR, CU.PO_CODEPROFIL, CU.CO_CODECOMPTE, " +
                "CU.CU_CODECOMPTEUTULISATEURAGENT, CU.CU_ADRESSEGEOGRAPHIQUEUTILISATEUR, CU.CU_NOMUTILISATEUR, CU.CU_CONTACT, CU.CU_EMAIL, CU.CU_LOGIN, CU.CU_MOTDEPASSE, " +
                "CU.CU_DATECREATION, CU.CU_DATECLOTURE, CU.CU_TOKEN, CU.PI_CODEPIECE, CU.CU_NUMEROPIECE, CU.CU_DATEPIECE, " +
                "AC.AC_CODEACTEUR AS AC_CODEACTEUR, AC.TA_TYPEACTEUR AS TA_TYPEACTEUR, AG.AG_CODEAGENT AS AG_CODEAGENT, AG.SE_CODESERVICE AS SE_CODESERVICE, " +
                "AG.NA_CODENATUREAGENT AS NA_CODENATUREAGENT " +
                "FROM compteutilisateur CU " +
                "LEFT JOIN acteur AC ON AC.CU_CODECOMPTEUTULISATEUR = CU.CU_CODECOMPTEUTULISATEUR " +
                "LEFT JOIN agent AG ON AG.CU_CODECOMPTEUTULISATEUR = CU.CU_CODECOMPTEUTULISATEUR " +
                "WHERE (@p0 = '' OR CU.TU_CODETYPEUTILISATEUR = @p0) ORDER BY CU.CU_CODECOMPTEUTULISATEUR, AC.AC_CODEACTEUR, AG.AG_CODEAGENT",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the user's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorted by user name, then code.
            return clsDonnee.pvgDataSet(
                "SELECT CU_CODECOMPTEUTULISATEUR, CU_NOMUTILISATEUR FROM compteutilisateur WHERE (@p0 = '' OR CU_CODECOMPTEUTULISATEUR = @p0) " +
                "ORDER BY CU_NOMUTILISATEUR, CU_CODECOMPTEUTULISATEUR",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the login (CU_LOGIN), OE_PARAM[1]: the password (CU_MOTDEPASSE)
        public DataSet pvgLogin(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns the rows whose login and password both equal the given values, so an empty
            // DataSet means no match and duplicates give several rows.
            return clsDonnee.pvgDataSet(
                "SELECT " + vapColonnes + " FROM compteutilisateur WHERE CU_LOGIN = @p0 AND CU_MOTDEPASSE = @p1 ORDER BY CU_CODECOMPTEUTULISATEUR",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        // OE_PARAM[0]: the user's code
        public DataSet pvgLoginID(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // There is no empty-means-all test here, so the result is the one matching user or no
            // row.
            return clsDonnee.pvgDataSet(
                "SELECT " + vapColonnes + " FROM compteutilisateur WHERE CU_CODECOMPTEUTULISATEUR = @p0",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the e-mail; returns the user who has it, or a user whose code is "" when there is none
        public clsCompteutilisateur pvgTableLibelle1(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The key starts as "" so a caller can tell "not found" from a real user by testing
            // it.
            clsCompteutilisateur clsCompteutilisateur = new clsCompteutilisateur();
            clsCompteutilisateur.CU_CODECOMPTEUTULISATEUR = "";
            // If several users share the e-mail, ORDER BY with LIMIT 1 takes the one with the
            // lowest code.
            DataSet vlds = clsDonnee.pvgDataSet(
                "SELECT " + vapColonnes + " FROM compteutilisateur WHERE CU_EMAIL = @p0 ORDER BY CU_CODECOMPTEUTULISATEUR LIMIT 1",
                clsObjetEnvoi.pvgParametre(0));
            // With no row, the blank entity is returned untouched.
            if (vlds.Tables[0].Rows.Count == 0)
                return clsCompteutilisateur;

            DataRow vlLigne = vlds.Tables[0].Rows[0];
            // ToString on a DBNull column gives "", so missing text values arrive as empty
            // strings, not null.
            clsCompteutilisateur.CU_CODECOMPTEUTULISATEUR = vlLigne["CU_CODECOMPTEUTULISATEUR"].ToString();
            clsCompteutilisateur.AN_CODEANTENNE = vlLigne["AN_CODEANTENNE"].ToString();
            clsCompteutilisateur.TU_CODETYPEUTILISATEUR = vlLigne["TU_CODETYPEUTILISATEUR"].ToString();
            clsCompteutilisateur.CU_NUMEROUTILISATEUR = vlLigne["CU_NUMEROUTILISATEUR"].ToString();
            clsCompteutilisateur.PO_CODEPROFIL = vlLigne["PO_CODEPROFIL"].ToString();
            clsCompteutilisateur.CO_CODECOMPTE = vlLigne["CO_CODECOMPTE"].ToString();
            clsCompteutilisateur.CU_CODECOMPTEUTULISATEURAGENT = vlLigne["CU_CODECOMPTEUTULISATEURAGENT"].ToString();
            clsCompteutilisateur.CU_ADRESSEGEOGRAPHIQUEUTILISATEUR = vlLigne["CU_ADRESSEGEOGRAPHIQUEUTILISATEUR"].ToString();
            clsCompteutilisateur.CU_NOMUTILISATEUR = vlLigne["CU_NOMUTILISATEUR"].ToString();
            clsCompteutilisateur.CU_CONTACT = vlLigne["CU_CONTACT"].ToString();
            clsCompteutilisateur.CU_EMAIL = vlLigne["CU_EMAIL"].ToString();
            clsCompteutilisateur.CU_LOGIN = vlLigne["CU_LOGIN"].ToString();
            clsCompteutilisateur.CU_MOTDEPASSE = vlLigne["CU_MOTDEPASSE"].ToString();
            clsCompteutilisateur.CU_TOKEN = vlLigne["CU_TOKEN"].ToString();
            clsCompteutilisateur.PI_CODEPIECE = vlLigne["PI_CODEPIECE"].ToString();
            clsCompteutilisateur.CU_NUMEROPIECE = vlLigne["CU_NUMEROPIECE"].ToString();
            // Each date is copied only when not DBNull, since casting DBNull to DateTime would
            // throw; a NULL date leaves the property as a new entity holds it.
            if (vlLigne["CU_DATECREATION"] != DBNull.Value)
                clsCompteutilisateur.CU_DATECREATION = (DateTime)vlLigne["CU_DATECREATION"];
            if (vlLigne["CU_DATECLOTURE"] != DBNull.Value)
                clsCompteutilisateur.CU_DATECLOTURE = (DateTime)vlLigne["CU_DATECLOTURE"];
            if (vlLigne["CU_DATEPIECE"] != DBNull.Value)
                clsCompteutilisateur.CU_DATEPIECE = (DateTime)vlLigne["CU_DATEPIECE"];
            return clsCompteutilisateur;
        }
    }
}
