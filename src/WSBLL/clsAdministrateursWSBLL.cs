/*
 * Writes and reads the administrateurs table: pvgMiseajour inserts, updates or deletes one row by
 * id_admin according to TYPEOPERATION, and both loaders return id_admin with privilèges as a
 * DataSet, filtered by the first parameter of clsObjetEnvoi.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsAdministrateursWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsAdministrateurs clsAdministrateurs, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsAdministrateurs.TYPEOPERATION)
            {
                case "0":
                    // A blank id_admin takes the next cle sequence value as text, and the string
                    // returned is the id_admin the row got.
                    return clsDonnee.pvgValeur(
                        "INSERT INTO administrateurs (id_admin, privilèges) VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1) RETURNING id_admin",
                        clsAdministrateurs.id_admin, clsAdministrateurs.privilèges);
                case "1":
                    clsDonnee.pvgExecuter("UPDATE administrateurs SET privilèges = @p1 WHERE id_admin = @p0",
                        clsAdministrateurs.id_admin, clsAdministrateurs.privilèges);
                    return clsAdministrateurs.id_admin;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM administrateurs WHERE id_admin = @p0", clsAdministrateurs.id_admin);
                    return clsAdministrateurs.id_admin;
                default:
                    return "";
            }
        }

        // OE_PARAM[0]: the administrator's id, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // An empty first parameter makes @p0 = '' true for each row, so every administrator
            // comes back sorted by id; any other value keeps only the matching row.
            return clsDonnee.pvgDataSet(
                "SELECT id_admin, privilèges FROM administrateurs WHERE (@p0 = '' OR id_admin = @p0) ORDER BY id_admin",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the administrator's id, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Same query as pvgChargerDansDataSet, so a combo gets both columns too.
            return clsDonnee.pvgDataSet(
                "SELECT id_admin, privilèges FROM administrateurs WHERE (@p0 = '' OR id_admin = @p0) ORDER BY id_admin",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
