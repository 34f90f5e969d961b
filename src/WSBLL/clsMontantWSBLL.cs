/*
 * Maintains the montant table of amount labels with three flags and lists it by id. pvgMiseajour
 * chooses the statement from TYPEOPERATION and, for all three operations, returns the id reported
 * by RETURNING.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsMontantWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsMontant clsMontant, clsObjetEnvoi clsObjetEnvoi)
        {
            // Positions 0 to 4 fill @p0..@p4 in the insert and the update; an empty id on insert
            // falls back to sequence cle.
            object[] vlValeurs = { clsMontant.id_montant, clsMontant.libelle_montant, clsMontant.top_recharge, clsMontant.top_transfert, clsMontant.top_actif };
            if (clsMontant.TYPEOPERATION == "0")
                return clsDonnee.pvgValeur("INSERT INTO montant (id_montant, libelle_montant, top_recharge, top_transfert, top_actif) VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, @p4) RETURNING id_montant", vlValeurs);
            // Update and delete return the id from the row the statement touched, rather than
            // echoing the caller's id.
            if (clsMontant.TYPEOPERATION == "1")
                return clsDonnee.pvgValeur("UPDATE montant SET libelle_montant = @p1, top_recharge = @p2, top_transfert = @p3, top_actif = @p4 WHERE id_montant = @p0 RETURNING id_montant", vlValeurs);
            if (clsMontant.TYPEOPERATION == "2")
                return clsDonnee.pvgValeur("DELETE FROM montant WHERE id_montant = @p0 RETURNING id_montant", clsMontant.id_montant);
            return "";
        }

        // OE_PARAM[0]: the amount's id, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT id_montant, libelle_montant, top_recharge, top_transfert, top_actif FROM montant WHERE (@p0 = '' OR id_montant = @p0) ORDER BY id_montant", clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the amount's id, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT id_montant, libelle_montant FROM montant WHERE (@p0 = '' OR id_montant = @p0) ORDER BY id_montant", clsObjetEnvoi.pvgParametre(0));
        }
    }
}
