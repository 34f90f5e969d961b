/*
 * Gives code and label pairs from services, sorted by code, read through clsDonnee with the first
 * parameter of clsObjetEnvoi bound as @p0.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsServicesWSBLL
    {
        // OE_PARAM[0]: the service's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet(
                "SELECT SE_CODESERVICE, SE_LIBELLE FROM services WHERE (@p0 = '' OR SE_CODESERVICE = @p0) ORDER BY SE_CODESERVICE",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
