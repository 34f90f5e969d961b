/*
 * Inserts, updates, deletes and lists rows of the cleaprestationsgalerie table, each tying a
 * service code and an image type code to two image URLs. pvgMiseajour picks its SQL from the
 * entity's TYPEOPERATION string and returns the row's key. The two loaders return a DataSet
 * narrowed by an optional service code taken from the envelope's first parameter. Every statement
 * runs through the clsDonnee it is given, with the values passed in @p0, @p1... order.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsCleaprestationsgalerieWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsCleaprestationsgalerie clsCleaprestationsgalerie, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsCleaprestationsgalerie.TYPEOPERATION)
            {
                // An empty GA_CODEGALERIE becomes NULL through NULLIF, so COALESCE falls back to
                // the next value of the cle sequence as text. RETURNING hands back the key
                // actually stored, so '' in gives the new sequence value and 'G7' in gives 'G7'.
                case "0":
                    return clsDonnee.pvgValeur("INSERT INTO cleaprestationsgalerie (GA_CODEGALERIE, PR_CODEPRESTATION, TI_CODETYPEIMAGE, " +
                        "GA_URLIMAGE, GA_URLIMAGEAPRES) VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, " +
                        "@p3, @p4) RETURNING GA_CODEGALERIE",
                        clsCleaprestationsgalerie.GA_CODEGALERIE,
                        clsCleaprestationsgalerie.PR_CODEPRESTATION,
                        clsCleaprestationsgalerie.TI_CODETYPEIMAGE,
                        clsCleaprestationsgalerie.GA_URLIMAGE,
                        clsCleaprestationsgalerie.GA_URLIMAGEAPRES);
                // Update and delete match on @p0 and return the caller's code, whether or not a
                // row matched.
                case "1":
                    clsDonnee.pvgExecuter("UPDATE cleaprestationsgalerie SET PR_CODEPRESTATION = @p1, TI_CODETYPEIMAGE = @p2, GA_URLIMAGE = " +
                        "@p3, GA_URLIMAGEAPRES = @p4 WHERE GA_CODEGALERIE = @p0",
                        clsCleaprestationsgalerie.GA_CODEGALERIE,
                        clsCleaprestationsgalerie.PR_CODEPRESTATION,
                        clsCleaprestationsgalerie.TI_CODETYPEIMAGE,
                        clsCleaprestationsgalerie.GA_URLIMAGE,
                        clsCleaprestationsgalerie.GA_URLIMAGEAPRES);
                    return clsCleaprestationsgalerie.GA_CODEGALERIE;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM cleaprestationsgalerie WHERE GA_CODEGALERIE = @p0",
                        clsCleaprestationsgalerie.GA_CODEGALERIE);
                    return clsCleaprestationsgalerie.GA_CODEGALERIE;
            }
            // A TYPEOPERATION other than "0", "1" or "2" runs no SQL and returns an empty string.
            return "";
        }

        // OE_PARAM[0]: the service's code, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The one parameter serves both the empty test and the equality, so a code that no row
            // carries yields an empty table, not every row.
            return clsDonnee.pvgDataSet("SELECT GA_CODEGALERIE, PR_CODEPRESTATION, TI_CODETYPEIMAGE, GA_URLIMAGE, GA_URLIMAGEAPRES FROM " +
                "cleaprestationsgalerie WHERE (@p0 = '' OR PR_CODEPRESTATION = @p0) ORDER BY GA_CODEGALERIE",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the service's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorted by URL, with the key breaking ties.
            return clsDonnee.pvgDataSet("SELECT GA_CODEGALERIE, GA_URLIMAGE FROM cleaprestationsgalerie WHERE (@p0 = '' OR PR_CODEPRESTATION " +
                "= @p0) ORDER BY GA_URLIMAGE, GA_CODEGALERIE",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
