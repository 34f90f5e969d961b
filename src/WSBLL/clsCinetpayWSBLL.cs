/*
 * Maintains cinetpay rows, each holding an id_pays, apikey, currency, site_id and customer
 * location fields. pvgMiseajour dispatches on TYPEOPERATION and returns the id_cinetpay from
 * RETURNING. The loaders read one row by its id, or all rows when the id parameter is empty.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsCinetpayWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsCinetpay clsCinetpay, clsObjetEnvoi clsObjetEnvoi)
        {
            // There are eight values, bound in order to @p0 through @p7. The insert and the update
            // share this array, so its order must match both statements.
            object[] vlValeurs = { clsCinetpay.id_cinetpay, clsCinetpay.id_pays, clsCinetpay.apikey, clsCinetpay.currency, clsCinetpay.site_id, clsCinetpay.customer_country, clsCinetpay.customer_state, clsCinetpay.customer_zip_code };
            if (clsCinetpay.TYPEOPERATION == "0")
                return clsDonnee.pvgValeur("INSERT INTO cinetpay (id_cinetpay, id_pays, apikey, currency, site_id, customer_country, customer_state, customer_zip_code) VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, @p4, @p5, @p6, @p7) RETURNING id_cinetpay", vlValeurs);
            if (clsCinetpay.TYPEOPERATION == "1")
                return clsDonnee.pvgValeur("UPDATE cinetpay SET id_pays = @p1, apikey = @p2, currency = @p3, site_id = @p4, customer_country = @p5, customer_state = @p6, customer_zip_code = @p7 WHERE id_cinetpay = @p0 RETURNING id_cinetpay", vlValeurs);
            if (clsCinetpay.TYPEOPERATION == "2")
                return clsDonnee.pvgValeur("DELETE FROM cinetpay WHERE id_cinetpay = @p0 RETURNING id_cinetpay", clsCinetpay.id_cinetpay);
            return "";
        }

        // OE_PARAM[0]: the CinetPay setting's id, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT id_cinetpay, id_pays, apikey, currency, site_id, customer_country, customer_state, customer_zip_code FROM cinetpay WHERE (@p0 = '' OR id_cinetpay = @p0) ORDER BY id_cinetpay", clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the CinetPay setting's id, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The combo form pairs each id_cinetpay with its id_pays.
            return clsDonnee.pvgDataSet("SELECT id_cinetpay, id_pays FROM cinetpay WHERE (@p0 = '' OR id_cinetpay = @p0) ORDER BY id_cinetpay", clsObjetEnvoi.pvgParametre(0));
        }
    }
}
