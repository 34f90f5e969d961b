/*
 * Keeps the image type table, code and label, that gallery rows refer to through TI_CODETYPEIMAGE.
 * pvgMiseajour inserts, updates or deletes according to TYPEOPERATION and returns the key. The two
 * loaders filter on an optional type code and differ only in their sort.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsCleaprestationsgalerietypeimageWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsCleaprestationsgalerietypeimage clsCleaprestationsgalerietypeimage, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsCleaprestationsgalerietypeimage.TYPEOPERATION)
            {
                // An empty code is replaced by the next cle sequence value; RETURNING gives back
                // whichever code was stored.
                case "0":
                    return clsDonnee.pvgValeur("INSERT INTO cleaprestationsgalerietypeimage (TI_CODETYPEIMAGE, TI_LIBELLE) VALUES " +
                        "(COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1) RETURNING TI_CODETYPEIMAGE",
                        clsCleaprestationsgalerietypeimage.TI_CODETYPEIMAGE,
                        clsCleaprestationsgalerietypeimage.TI_LIBELLE);
                // Only the label can change here; the code in @p0 just selects the row and is
                // returned as sent.
                case "1":
                    clsDonnee.pvgExecuter("UPDATE cleaprestationsgalerietypeimage SET TI_LIBELLE = @p1 WHERE TI_CODETYPEIMAGE = @p0",
                        clsCleaprestationsgalerietypeimage.TI_CODETYPEIMAGE,
                        clsCleaprestationsgalerietypeimage.TI_LIBELLE);
                    return clsCleaprestationsgalerietypeimage.TI_CODETYPEIMAGE;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM cleaprestationsgalerietypeimage WHERE TI_CODETYPEIMAGE = @p0",
                        clsCleaprestationsgalerietypeimage.TI_CODETYPEIMAGE);
                    return clsCleaprestationsgalerietypeimage.TI_CODETYPEIMAGE;
            }
            // Unknown operation codes do nothing and return an empty string.
            return "";
        }

        // OE_PARAM[0]: the image type's code, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // An empty parameter disables the filter; any other value returns at most the rows
            // with that exact code.
            return clsDonnee.pvgDataSet("SELECT TI_CODETYPEIMAGE, TI_LIBELLE FROM cleaprestationsgalerietypeimage WHERE (@p0 = '' OR " +
                "TI_CODETYPEIMAGE = @p0) ORDER BY TI_CODETYPEIMAGE",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the image type's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorted by label, then code, so equal labels keep a fixed order.
            return clsDonnee.pvgDataSet("SELECT TI_CODETYPEIMAGE, TI_LIBELLE FROM cleaprestationsgalerietypeimage WHERE (@p0 = '' OR " +
                "TI_CODETYPEIMAGE = @p0) ORDER BY TI_LIBELLE, TI_CODETYPEIMAGE",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
