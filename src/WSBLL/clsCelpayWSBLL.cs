/*
 * Inserts, updates or deletes one celpay row, chosen by TYPEOPERATION, and returns the id_celpay
 * that the statement's RETURNING clause yields. The two loaders read celpay rows through
 * clsDonnee, either as full rows or as id/solde pairs. Both can be narrowed to one user's rows.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsCelpayWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsCelpay clsCelpay, clsObjetEnvoi clsObjetEnvoi)
        {
            // Element n of this array fills @pn, so id_celpay binds to @p0 and updated_at to @p4
            // in both the insert and the update.
            object[] vlValeurs = { clsCelpay.id_celpay, clsCelpay.solde, clsCelpay.id_utilisateur, clsCelpay.created_at, clsCelpay.updated_at };
            if (clsCelpay.TYPEOPERATION == "0")
                return clsDonnee.pvgValeur("INSERT INTO celpay (id_celpay, solde, id_utilisateur, created_at, updated_at) VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, @p4) RETURNING id_celpay", vlValeurs);
            if (clsCelpay.TYPEOPERATION == "1")
                return clsDonnee.pvgValeur("UPDATE celpay SET solde = @p1, id_utilisateur = @p2, created_at = @p3, updated_at = @p4 WHERE id_celpay = @p0 RETURNING id_celpay", vlValeurs);
            if (clsCelpay.TYPEOPERATION == "2")
                return clsDonnee.pvgValeur("DELETE FROM celpay WHERE id_celpay = @p0 RETURNING id_celpay", clsCelpay.id_celpay);
            // A TYPEOPERATION other than "0", "1" or "2" runs no statement and returns an empty
            // string.
            return "";
        }

        // OE_PARAM[0]: the user's id, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT id_celpay, solde, id_utilisateur, created_at, updated_at FROM celpay WHERE (@p0 = '' OR id_utilisateur = @p0) ORDER BY id_celpay", clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the user's id, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT id_celpay, solde FROM celpay WHERE (@p0 = '' OR id_utilisateur = @p0) ORDER BY id_celpay", clsObjetEnvoi.pvgParametre(0));
        }
    }
}
