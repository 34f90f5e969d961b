/*
 * Writes and reads rows of villes, each carrying an id_pays, through clsDonnee, with the arguments
 * bound in order as @p0 to @p3. pvgMiseajour picks an insert, update or delete by TYPEOPERATION.
 * The loaders filter on id_ville, not on id_pays, so they can't list the towns of one country.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsVillesWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsVilles clsVilles, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsVilles.TYPEOPERATION)
            {
                case "0":
                    // An empty or null id_ville gets the next value of the sequence cle, as text.
                    return clsDonnee.pvgValeur(
                        "INSERT INTO villes (id_ville, id_pays, nom_ville, top_actif) VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3) RETURNING id_ville",
                        clsVilles.id_ville, clsVilles.id_pays, clsVilles.nom_ville, clsVilles.top_actif);
                case "1":
                    clsDonnee.pvgExecuter("UPDATE villes SET id_pays = @p1, nom_ville = @p2, top_actif = @p3 WHERE id_ville = @p0",
                        clsVilles.id_ville, clsVilles.id_pays, clsVilles.nom_ville, clsVilles.top_actif);
                    // The id sent is returned even if no row had it, because the row count from
                    // pvgExecuter is dropped.
                    return clsVilles.id_ville;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM villes WHERE id_ville = @p0", clsVilles.id_ville);
                    return clsVilles.id_ville;
                default:
                    return "";
            }
        }

        // OE_PARAM[0]: the town's id, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet(
                "SELECT id_ville, id_pays, nom_ville, top_actif FROM villes WHERE (@p0 = '' OR id_ville = @p0) ORDER BY id_ville",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the town's id, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Rows are sorted by town name, and id_ville breaks ties.
            return clsDonnee.pvgDataSet(
                "SELECT id_ville, nom_ville FROM villes WHERE (@p0 = '' OR id_ville = @p0) ORDER BY nom_ville, id_ville",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
