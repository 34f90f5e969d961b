/*
 * Writes and reads rows of type_mouvement_detail, each carrying an id_type_mouvement, through
 * clsDonnee, with values bound in order as @p0 to @p3. pvgMiseajour picks an insert, update or
 * delete by TYPEOPERATION and reports the id the database returns. The loaders filter on
 * id_type_mouvement rather than on the detail's own id, so they list the details of one movement
 * type.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsType_mouvement_detailWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsType_mouvement_detail clsType_mouvement_detail, clsObjetEnvoi clsObjetEnvoi)
        {
            object[] vlValeurs = { clsType_mouvement_detail.id_type_mouvement_detail, clsType_mouvement_detail.id_type_mouvement, clsType_mouvement_detail.libelle_type_mouvement_detail, clsType_mouvement_detail.abreviation_type_mouvement_detail };
            if (clsType_mouvement_detail.TYPEOPERATION == "0")
                return clsDonnee.pvgValeur("INSERT INTO type_mouvement_detail (id_type_mouvement_detail, id_type_mouvement, libelle_type_mouvement_detail, abreviation_type_mouvement_detail) VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3) RETURNING id_type_mouvement_detail", vlValeurs);
            if (clsType_mouvement_detail.TYPEOPERATION == "1")
                return clsDonnee.pvgValeur("UPDATE type_mouvement_detail SET id_type_mouvement = @p1, libelle_type_mouvement_detail = @p2, abreviation_type_mouvement_detail = @p3 WHERE id_type_mouvement_detail = @p0 RETURNING id_type_mouvement_detail", vlValeurs);
            if (clsType_mouvement_detail.TYPEOPERATION == "2")
                return clsDonnee.pvgValeur("DELETE FROM type_mouvement_detail WHERE id_type_mouvement_detail = @p0 RETURNING id_type_mouvement_detail", clsType_mouvement_detail.id_type_mouvement_detail);
            return "";
        }

        // OE_PARAM[0]: the movement type's id, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A null parameter, bound as DBNull, matches no row, because both comparisons are then
            // unknown in SQL.
            return clsDonnee.pvgDataSet("SELECT id_type_mouvement_detail, id_type_mouvement, libelle_type_mouvement_detail, abreviation_type_mouvement_detail FROM type_mouvement_detail WHERE (@p0 = '' OR id_type_mouvement = @p0) ORDER BY id_type_mouvement_detail", clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the movement type's id, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT id_type_mouvement_detail, libelle_type_mouvement_detail FROM type_mouvement_detail WHERE (@p0 = '' OR id_type_mouvement = @p0) ORDER BY id_type_mouvement_detail", clsObjetEnvoi.pvgParametre(0));
        }
    }
}
