/*
 * Stores comments attached to a cleaparstar rating (ST_IDSTATR) and to a user account. Inserts
 * stamp the entry time in the database. Updates leave that time alone. The full loader joins
 * compteutilisateur to add the user's number and name. Both loaders filter by rating and list
 * comments oldest first.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsCleaparstarcommentaireWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsCleaparstarcommentaire clsCleaparstarcommentaire, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsCleaparstarcommentaire.TYPEOPERATION)
            {
                case "0":
                    // CM_DATESAISIE comes from LOCALTIMESTAMP on the database server, not from the
                    // object, so only five values are bound, @p0 to @p4. An empty CM_IDCOMMENTAIRE
                    // gets nextval('cle')::text.
                    return clsDonnee.pvgValeur("INSERT INTO cleaparstarcommentaire (CM_IDCOMMENTAIRE, ST_IDSTATR, CM_COMMENTAIRE, " +
                        "CU_CODECOMPTEUTULISATEUR, CM_STATUT, CM_DATESAISIE) " +
                        "VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, @p4, LOCALTIMESTAMP) " +
                        "RETURNING CM_IDCOMMENTAIRE",
                        clsCleaparstarcommentaire.CM_IDCOMMENTAIRE,
                        clsCleaparstarcommentaire.ST_IDSTATR,
                        clsCleaparstarcommentaire.CM_COMMENTAIRE,
                        clsCleaparstarcommentaire.CU_CODECOMPTEUTULISATEUR,
                        clsCleaparstarcommentaire.CM_STATUT);
                case "1":
                    // CM_DATESAISIE is not in the SET list, so editing a comment keeps its
                    // original entry time.
                    clsDonnee.pvgExecuter("UPDATE cleaparstarcommentaire SET ST_IDSTATR = @p1, CM_COMMENTAIRE = @p2, " +
                        "CU_CODECOMPTEUTULISATEUR = @p3, CM_STATUT = @p4 WHERE CM_IDCOMMENTAIRE = @p0",
                        clsCleaparstarcommentaire.CM_IDCOMMENTAIRE,
                        clsCleaparstarcommentaire.ST_IDSTATR,
                        clsCleaparstarcommentaire.CM_COMMENTAIRE,
                        clsCleaparstarcommentaire.CU_CODECOMPTEUTULISATEUR,
                        clsCleaparstarcommentaire.CM_STATUT);
                    // The returned id is the caller's, since pvgExecuter reports no key back.
                    return clsCleaparstarcommentaire.CM_IDCOMMENTAIRE;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM cleaparstarcommentaire WHERE CM_IDCOMMENTAIRE = @p0",
                        clsCleaparstarcommentaire.CM_IDCOMMENTAIRE);
                    return clsCleaparstarcommentaire.CM_IDCOMMENTAIRE;
            }
            return "";
        }

        // OE_PARAM[0]: the rating's id, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The LEFT JOIN keeps comments whose account has no match in compteutilisateur; their
            // CU_NUMEROUTILISATEUR and CU_NOMUTILISATEUR come back NULL. Sorting by entry time,
            // then id, orders comments saved at the same instant.
            return clsDonnee.pvgDataSet("SELECT c.CM_IDCOMMENTAIRE, c.ST_IDSTATR, c.CM_COMMENTAIRE, c.CU_CODECOMPTEUTULISATEUR, " +
                "u.CU_NUMEROUTILISATEUR, u.CU_NOMUTILISATEUR, c.CM_DATESAISIE, c.CM_STATUT " +
                "FROM cleaparstarcommentaire c " +
                "LEFT JOIN compteutilisateur u ON u.CU_CODECOMPTEUTULISATEUR = c.CU_CODECOMPTEUTULISATEUR " +
                "WHERE (@p0 = '' OR c.ST_IDSTATR = @p0) ORDER BY c.CM_DATESAISIE, c.CM_IDCOMMENTAIRE",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the rating's id, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The combo form keeps the same filter and order, but returns only the id and the
            // text.
            return clsDonnee.pvgDataSet("SELECT CM_IDCOMMENTAIRE, CM_COMMENTAIRE FROM cleaparstarcommentaire " +
                "WHERE (@p0 = '' OR ST_IDSTATR = @p0) ORDER BY CM_DATESAISIE, CM_IDCOMMENTAIRE",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
