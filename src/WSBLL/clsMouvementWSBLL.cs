/*
 * Appends movements to the mouvement ledger and computes a user's balance from it. Movements are
 * only inserted, each with a fresh id from sequence cle.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsMouvementWSBLL
    {
        public string pvgMouvement(clsDonnee clsDonnee, clsMouvement clsMouvement, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgValeur("INSERT INTO mouvement (id_mouvement, id_type_mouvement, libelle_mouvement, id_utilisateur, id_utilisateurCredit, id_utilisateurDebit, id_examen, montant_debit_mouvement, montant_credit_mouvement, id_cinetrans) VALUES (nextval('cle')::text, @p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8) RETURNING id_mouvement",
                clsMouvement.id_type_mouvement, clsMouvement.libelle_mouvement, clsMouvement.id_utilisateur, clsMouvement.id_utilisateurCredit, clsMouvement.id_utilisateurDebit, clsMouvement.id_examen, clsMouvement.montant_debit_mouvement, clsMouvement.montant_credit_mouvement, clsMouvement.id_cinetrans);
        }

        // OE_PARAM[0]: the user's id; OE_PARAM[1]: the caller's TYPEOPERATION, not used
        public DataSet pvgChargerDansDataSetSoldeCompte(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Credits are summed where the credit user, or id_utilisateur when that field is null
            // or empty, equals OE_PARAM[0], and debits likewise. Credits of 100 and 50 with a
            // debit of 30 give a SOLDE of 120, and a user with no movements gets 0.
            return clsDonnee.pvgDataSet("SELECT COALESCE((SELECT SUM(montant_credit_mouvement) FROM mouvement WHERE COALESCE(NULLIF(id_utilisateurCredit, ''), id_utilisateur) = @p0), 0) - COALESCE((SELECT SUM(montant_debit_mouvement) FROM mouvement WHERE COALESCE(NULLIF(id_utilisateurDebit, ''), id_utilisateur) = @p0), 0) AS SOLDE", clsObjetEnvoi.pvgParametre(0));
        }
    }
}
