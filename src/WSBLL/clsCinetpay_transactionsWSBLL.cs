/*
 * Maintains cinetpay_transactions rows. Each row holds the payment request and response fields:
 * token, URL, status, code, operator, phone number, method and messages. pvgMiseajour picks
 * insert, update or delete from TYPEOPERATION. It returns the row's transaction_id column rather
 * than its key id_cinetrans. The loaders read a single user's rows, or all rows, ordered by
 * id_cinetrans.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsCinetpay_transactionsWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsCinetpay_transactions clsCinetpay_transactions, clsObjetEnvoi clsObjetEnvoi)
        {
            // There are seventeen values, bound in order from @p0 (id_cinetrans) to @p16
            // (ts_codeTest). Adding a column means updating this array and both statements
            // together.
            object[] vlValeurs = { clsCinetpay_transactions.id_cinetrans, clsCinetpay_transactions.id_cinetpay, clsCinetpay_transactions.id_utilisateur, clsCinetpay_transactions.montant, clsCinetpay_transactions.transaction_id, clsCinetpay_transactions.payment_token, clsCinetpay_transactions.payment_url, clsCinetpay_transactions.statuss, clsCinetpay_transactions.code, clsCinetpay_transactions.operator_id, clsCinetpay_transactions.cel_phone_num, clsCinetpay_transactions.api_response_id, clsCinetpay_transactions.id_type_mouvement, clsCinetpay_transactions.payment_method, clsCinetpay_transactions.messagess, clsCinetpay_transactions.created_at, clsCinetpay_transactions.ts_codeTest };
            if (clsCinetpay_transactions.TYPEOPERATION == "0")
                return clsDonnee.pvgValeur("INSERT INTO cinetpay_transactions (id_cinetrans, id_cinetpay, id_utilisateur, montant, transaction_id, payment_token, payment_url, statuss, code, operator_id, cel_phone_num, api_response_id, id_type_mouvement, payment_method, messagess, created_at, ts_codeTest) VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16) RETURNING transaction_id", vlValeurs);
            if (clsCinetpay_transactions.TYPEOPERATION == "1")
                return clsDonnee.pvgValeur("UPDATE cinetpay_transactions SET id_cinetpay = @p1, id_utilisateur = @p2, montant = @p3, transaction_id = @p4, payment_token = @p5, payment_url = @p6, statuss = @p7, code = @p8, operator_id = @p9, cel_phone_num = @p10, api_response_id = @p11, id_type_mouvement = @p12, payment_method = @p13, messagess = @p14, created_at = @p15, ts_codeTest = @p16 WHERE id_cinetrans = @p0 RETURNING transaction_id", vlValeurs);
            if (clsCinetpay_transactions.TYPEOPERATION == "2")
                return clsDonnee.pvgValeur("DELETE FROM cinetpay_transactions WHERE id_cinetrans = @p0 RETURNING transaction_id", clsCinetpay_transactions.id_cinetrans);
            return "";
        }

        // OE_PARAM[0]: the user's id, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT id_cinetrans, id_cinetpay, id_utilisateur, montant, transaction_id, payment_token, payment_url, statuss, code, operator_id, cel_phone_num, api_response_id, id_type_mouvement, payment_method, messagess, created_at, ts_codeTest FROM cinetpay_transactions WHERE (@p0 = '' OR id_utilisateur = @p0) ORDER BY id_cinetrans", clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the user's id, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The combo form pairs the internal key id_cinetrans with the transaction_id column.
            return clsDonnee.pvgDataSet("SELECT id_cinetrans, transaction_id FROM cinetpay_transactions WHERE (@p0 = '' OR id_utilisateur = @p0) ORDER BY id_cinetrans", clsObjetEnvoi.pvgParametre(0));
        }
    }
}
