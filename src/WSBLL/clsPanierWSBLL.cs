/*
 * Saves and reads rows of the panier table through clsDonnee, which binds values in order as @p0,
 * @p1 and so on. pvgMiseajour picks an insert, update or delete from TYPEOPERATION and answers
 * with the id the statement returns. The two loaders filter on the first parameter of
 * clsObjetEnvoi.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsPanierWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsPanier clsPanier, clsObjetEnvoi clsObjetEnvoi)
        {
            // The array goes as it is into the params argument, so its order fixes the
            // placeholders: id_panier is @p0 and created_at is @p5.
            object[] vlValeurs = { clsPanier.id_panier, clsPanier.id_utilisateur, clsPanier.id_sujet, clsPanier.quantite, clsPanier.top_panier, clsPanier.created_at };
            if (clsPanier.TYPEOPERATION == "0")
                return clsDonnee.pvgValeur("INSERT INTO panier (id_panier, id_utilisateur, id_sujet, quantite, top_panier, created_at) VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, @p4, @p5) RETURNING id_panier", vlValeurs);
            // With RETURNING read by pvgValeur, an id that matches no row gives "" rather than the
            // id sent; the same holds for the delete.
            if (clsPanier.TYPEOPERATION == "1")
                return clsDonnee.pvgValeur("UPDATE panier SET id_utilisateur = @p1, id_sujet = @p2, quantite = @p3, top_panier = @p4, created_at = @p5 WHERE id_panier = @p0 RETURNING id_panier", vlValeurs);
            if (clsPanier.TYPEOPERATION == "2")
                return clsDonnee.pvgValeur("DELETE FROM panier WHERE id_panier = @p0 RETURNING id_panier", clsPanier.id_panier);
            return "";
        }

        // OE_PARAM[0]: the user's id, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT id_panier, id_utilisateur, id_sujet, quantite, top_panier, created_at FROM panier WHERE (@p0 = '' OR id_utilisateur = @p0) ORDER BY id_panier", clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the user's id, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT id_panier, quantite FROM panier WHERE (@p0 = '' OR id_utilisateur = @p0) ORDER BY id_panier", clsObjetEnvoi.pvgParametre(0));
        }
    }
}
