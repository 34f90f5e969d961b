/*
 * Records cinetpay_success rows, each linking an id_cinetrans, a user and an id_transaction with
 * montant, payment method, operator and payment date. pvgMiseajour inserts, updates or deletes by
 * TYPEOPERATION and returns id_cinsuc. The loaders read one user's rows, or all rows, ordered by
 * id_cinsuc.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsCinetpay_successWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsCinetpay_success clsCinetpay_success, clsObjetEnvoi clsObjetEnvoi)
        {
            // There are nine values: id_cinsuc is @p0 and created_at is @p8. The order is shared
            // by the INSERT and the UPDATE below.
            object[] vlValeurs = { clsCinetpay_success.id_cinsuc, clsCinetpay_success.id_cinetrans, clsCinetpay_success.id_utilisateur, clsCinetpay_success.id_transaction, clsCinetpay_success.montant, clsCinetpay_success.moyen_paiement, clsCinetpay_success.id_operateur, clsCinetpay_success.date_paiement, clsCinetpay_success.created_at };
            if (clsCinetpay_success.TYPEOPERATION == "0")
                return clsDonnee.pvgValeur("INSERT INTO cinetpay_success (id_cinsuc, id_cinetrans, id_utilisateur, id_transaction, montant, moyen_paiement, id_operateur, date_paiement, created_at) VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8) RETURNING id_cinsuc", vlValeurs);
            if (clsCinetpay_success.TYPEOPERATION == "1")
                return clsDonnee.pvgValeur("UPDATE cinetpay_success SET id_cinetrans = @p1, id_utilisateur = @p2, id_transaction = @p3, montant = @p4, moyen_paiement = @p5, id_operateur = @p6, date_paiement = @p7, created_at = @p8 WHERE id_cinsuc = @p0 RETURNING id_cinsuc", vlValeurs);
            if (clsCinetpay_success.TYPEOPERATION == "2")
                return clsDonnee.pvgValeur("DELETE FROM cinetpay_success WHERE id_cinsuc = @p0 RETURNING id_cinsuc", clsCinetpay_success.id_cinsuc);
            return "";
        }

        // OE_PARAM[0]: the user's id, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT id_cinsuc, id_cinetrans, id_utilisateur, id_transaction, montant, moyen_paiement, id_operateur, date_paiement, created_at FROM cinetpay_success WHERE (@p0 = '' OR id_utilisateur = @p0) ORDER BY id_cinsuc", clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the user's id, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The combo form returns the id_cinsuc together with the linked id_cinetrans.
            return clsDonnee.pvgDataSet("SELECT id_cinsuc, id_cinetrans FROM cinetpay_success WHERE (@p0 = '' OR id_utilisateur = @p0) ORDER BY id_cinsuc", clsObjetEnvoi.pvgParametre(0));
        }
    }
}
