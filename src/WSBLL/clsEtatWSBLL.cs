using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsEtatWSBLL
    {
        // OE_PARAM[0]: the report group (ET_NOMGROUPE), or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgDataSet("SELECT * FROM etat WHERE (@p0 = '' OR ET_NOMGROUPE = @p0) ORDER BY ET_INDEX", clsObjetEnvoi.pvgParametre(0));
        }
    }
}
