/*
 * Inserts, updates or deletes one celpay_transactions row by TYPEOPERATION and returns its
 * id_transaction. The two loaders read transfers in which a given user is either the sender or the
 * beneficiary. The full load returns every column and the combo load returns id and montant, both
 * ordered by id_transaction.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsCelpay_transactionsWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsCelpay_transactions clsCelpay_transactions, clsObjetEnvoi clsObjetEnvoi)
        {
            // Array position n binds to @pn: the id is @p0, sender @p1, beneficiary @p2, montant
            // @p3 and created_at @p4.
            object[] vlValeurs = { clsCelpay_transactions.id_transaction, clsCelpay_transactions.id_utilisateur_expediteur, clsCelpay_transactions.id_utilisateur_beneficiaire, clsCelpay_transactions.montant, clsCelpay_transactions.created_at };
            if (clsCelpay_transactions.TYPEOPERATION == "0")
                return clsDonnee.pvgValeur("INSERT INTO celpay_transactions (id_transaction, id_utilisateur_expediteur, id_utilisateur_beneficiaire, montant, created_at) VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, @p4) RETURNING id_transaction", vlValeurs);
            if (clsCelpay_transactions.TYPEOPERATION == "1")
                return clsDonnee.pvgValeur("UPDATE celpay_transactions SET id_utilisateur_expediteur = @p1, id_utilisateur_beneficiaire = @p2, montant = @p3, created_at = @p4 WHERE id_transaction = @p0 RETURNING id_transaction", vlValeurs);
            if (clsCelpay_transactions.TYPEOPERATION == "2")
                return clsDonnee.pvgValeur("DELETE FROM celpay_transactions WHERE id_transaction = @p0 RETURNING id_transaction", clsCelpay_transactions.id_transaction);
            return "";
        }

        // OE_PARAM[0]: a user's id (sender or beneficiary), or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A row matches when the user is on either side, so one transfer from user A to user B
            // shows up in both A's list and B's list.
            return clsDonnee.pvgDataSet("SELECT id_transaction, id_utilisateur_expediteur, id_utilisateur_beneficiaire, montant, created_at FROM celpay_transactions WHERE (@p0 = '' OR id_utilisateur_expediteur = @p0 OR id_utilisateur_beneficiaire = @p0) ORDER BY id_transaction", clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: a user's id (sender or beneficiary), or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT id_transaction, montant FROM celpay_transactions WHERE (@p0 = '' OR id_utilisateur_expediteur = @p0 OR id_utilisateur_beneficiaire = @p0) ORDER BY id_transaction", clsObjetEnvoi.pvgParametre(0));
        }
    }
}
