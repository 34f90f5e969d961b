/*
 * Writes and reads rows of type_mouvement through clsDonnee, which binds the array's values in
 * order as @p0 to @p2. pvgMiseajour picks an insert, update or delete by TYPEOPERATION and gives
 * back the id that the statement's RETURNING clause reports. Both loaders filter on
 * id_type_mouvement.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsType_mouvementWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsType_mouvement clsType_mouvement, clsObjetEnvoi clsObjetEnvoi)
        {
            // This order is the placeholder order: the id is @p0, the label @p1 and the
            // abbreviation @p2.
            object[] vlValeurs = { clsType_mouvement.id_type_mouvement, clsType_mouvement.libelle_type_mouvement, clsType_mouvement.abreviation_type_mouvement };
            if (clsType_mouvement.TYPEOPERATION == "0")
                return clsDonnee.pvgValeur("INSERT INTO type_mouvement (id_type_mouvement, libelle_type_mouvement, abreviation_type_mouvement) VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2) RETURNING id_type_mouvement", vlValeurs);
            if (clsType_mouvement.TYPEOPERATION == "1")
                return clsDonnee.pvgValeur("UPDATE type_mouvement SET libelle_type_mouvement = @p1, abreviation_type_mouvement = @p2 WHERE id_type_mouvement = @p0 RETURNING id_type_mouvement", vlValeurs);
            if (clsType_mouvement.TYPEOPERATION == "2")
                return clsDonnee.pvgValeur("DELETE FROM type_mouvement WHERE id_type_mouvement = @p0 RETURNING id_type_mouvement", clsType_mouvement.id_type_mouvement);
            return "";
        }

        // OE_PARAM[0]: the movement type's id, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT id_type_mouvement, libelle_type_mouvement, abreviation_type_mouvement FROM type_mouvement WHERE (@p0 = '' OR id_type_mouvement = @p0) ORDER BY id_type_mouvement", clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the movement type's id, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT id_type_mouvement, libelle_type_mouvement FROM type_mouvement WHERE (@p0 = '' OR id_type_mouvement = @p0) ORDER BY id_type_mouvement", clsObjetEnvoi.pvgParametre(0));
        }
    }
}
