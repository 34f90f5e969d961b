/*
 * Writes and reads rows of pays1 through clsDonnee, with the values bound in order as @p0 to @p5.
 * pvgMiseajour runs an insert, update or delete by TYPEOPERATION and returns an id. Both loaders
 * filter on id_pays, so a non-empty parameter yields only the rows with that id.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsPays1WSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsPays1 clsPays1, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsPays1.TYPEOPERATION)
            {
                case "0":
                    // The object's fields feed columns with other names: id_pays1 fills id_pays
                    // and code_pays1 fills code_pays. An empty or null id lets the sequence cle
                    // make the key.
                    return clsDonnee.pvgValeur(
                        "INSERT INTO pays1 (id_pays, code_pays, nom_pays, top_actif, code_iso, devise_monetaire) " +
                        "VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, @p4, @p5) RETURNING id_pays",
                        clsPays1.id_pays1, clsPays1.code_pays1, clsPays1.nom_pays1, clsPays1.top_actif, clsPays1.code_iso, clsPays1.devise_monetaire);
                case "1":
                    clsDonnee.pvgExecuter(
                        "UPDATE pays1 SET code_pays = @p1, nom_pays = @p2, top_actif = @p3, code_iso = @p4, devise_monetaire = @p5 WHERE id_pays = @p0",
                        clsPays1.id_pays1, clsPays1.code_pays1, clsPays1.nom_pays1, clsPays1.top_actif, clsPays1.code_iso, clsPays1.devise_monetaire);
                    // The id is returned as sent, whether or not the statement touched a row,
                    // because the count from pvgExecuter is dropped.
                    return clsPays1.id_pays1;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM pays1 WHERE id_pays = @p0", clsPays1.id_pays1);
                    return clsPays1.id_pays1;
                default:
                    return "";
            }
        }

        // OE_PARAM[0]: the country's id, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet(
                "SELECT id_pays, code_pays, nom_pays, top_actif, code_iso, devise_monetaire FROM pays1 WHERE (@p0 = '' OR id_pays = @p0) ORDER BY id_pays",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the country's id, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Rows are sorted by name, and id_pays breaks ties between equal names.
            return clsDonnee.pvgDataSet(
                "SELECT id_pays, nom_pays FROM pays1 WHERE (@p0 = '' OR id_pays = @p0) ORDER BY nom_pays, id_pays",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
