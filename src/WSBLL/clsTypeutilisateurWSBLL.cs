/*
 * Gives code and label pairs from typeutilisateur, sorted by code, read through clsDonnee with the
 * first parameter of clsObjetEnvoi bound as @p0.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsTypeutilisateurWSBLL
    {
        // OE_PARAM[0]: the user type's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet(
                "SELECT TU_CODETYPEUTILISATEUR, TU_LIBELLETYPEUTILISATEUR FROM typeutilisateur " +
                "WHERE (@p0 = '' OR TU_CODETYPEUTILISATEUR = @p0) ORDER BY TU_CODETYPEUTILISATEUR",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
