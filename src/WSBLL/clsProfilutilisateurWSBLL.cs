/*
 * Gives code and label pairs from profilutilisateur, sorted by code, read through clsDonnee with
 * the first parameter of clsObjetEnvoi bound as @p0.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsProfilutilisateurWSBLL
    {
        // OE_PARAM[0]: the profile's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet(
                "SELECT PO_CODEPROFIL, PO_LIBELLEPROFIL FROM profilutilisateur WHERE (@p0 = '' OR PO_CODEPROFIL = @p0) ORDER BY PO_CODEPROFIL",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
