/*
 * Maintains the etablissement table and reads it back. pvgMiseajour picks an insert, update or
 * delete from TYPEOPERATION and hands the SQL with its values to clsDonnee. The two loaders read
 * rows filtered by an optional code taken from OE_PARAM[0]. In every statement the values fill
 * @p0, @p1 and so on in the order they are passed.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsEtablissementWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsEtablissement clsEtablissement, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsEtablissement.TYPEOPERATION)
            {
                // Insert: an empty code is replaced by the next value of sequence cle as text, so
                // "" becomes "57" when the sequence yields 57. The stored code comes back through
                // RETURNING.
                case "0":
                    return clsDonnee.pvgValeur(
                        "INSERT INTO etablissement (ET_CODEETABLISSEMENT, ET_LIBELLEETABLISSEMENT, ET_CONTACT, ET_EMAIL, ET_MOTDEPASSEEMAIL, ET_ADRESSEGEOGRAPHIQUE, ET_DATECREATION, ET_DATESAISIE) " +
                        "VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, @p4, @p5, @p6, @p7) RETURNING ET_CODEETABLISSEMENT",
                        clsEtablissement.ET_CODEETABLISSEMENT, clsEtablissement.ET_LIBELLEETABLISSEMENT, clsEtablissement.ET_CONTACT, clsEtablissement.ET_EMAIL,
                        clsEtablissement.ET_MOTDEPASSEEMAIL, clsEtablissement.ET_ADRESSEGEOGRAPHIQUE, clsEtablissement.ET_DATECREATION, clsEtablissement.ET_DATESAISIE);
                // Update: every column except the key is overwritten from the object. The caller's
                // code is returned whether or not a row matched.
                case "1":
                    clsDonnee.pvgExecuter(
                        "UPDATE etablissement SET ET_LIBELLEETABLISSEMENT = @p1, ET_CONTACT = @p2, ET_EMAIL = @p3, ET_MOTDEPASSEEMAIL = @p4, ET_ADRESSEGEOGRAPHIQUE = @p5, " +
                        "ET_DATECREATION = @p6, ET_DATESAISIE = @p7 WHERE ET_CODEETABLISSEMENT = @p0",
                        clsEtablissement.ET_CODEETABLISSEMENT, clsEtablissement.ET_LIBELLEETABLISSEMENT, clsEtablissement.ET_CONTACT, clsEtablissement.ET_EMAIL,
                        clsEtablissement.ET_MOTDEPASSEEMAIL, clsEtablissement.ET_ADRESSEGEOGRAPHIQUE, clsEtablissement.ET_DATECREATION, clsEtablissement.ET_DATESAISIE);
                    return clsEtablissement.ET_CODEETABLISSEMENT;
                // Delete binds only the code, and the caller's code is returned as the result.
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM etablissement WHERE ET_CODEETABLISSEMENT = @p0", clsEtablissement.ET_CODEETABLISSEMENT);
                    return clsEtablissement.ET_CODEETABLISSEMENT;
                // Any TYPEOPERATION other than "0", "1" or "2" touches nothing and yields an empty
                // string.
                default:
                    return "";
            }
        }

        // OE_PARAM[0]: the establishment's code, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Rows come back in code order with every column, including ET_MOTDEPASSEEMAIL.
            return clsDonnee.pvgDataSet(
                "SELECT ET_CODEETABLISSEMENT, ET_LIBELLEETABLISSEMENT, ET_CONTACT, ET_EMAIL, ET_MOTDEPASSEEMAIL, ET_ADRESSEGEOGRAPHIQUE, ET_DATECREATION, ET_DATESAISIE " +
                "FROM etablissement WHERE (@p0 = '' OR ET_CODEETABLISSEMENT = @p0) ORDER BY ET_CODEETABLISSEMENT",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the establishment's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorted by label, with the code breaking ties between equal labels.
            return clsDonnee.pvgDataSet(
                "SELECT ET_CODEETABLISSEMENT, ET_LIBELLEETABLISSEMENT FROM etablissement " +
                "WHERE (@p0 = '' OR ET_CODEETABLISSEMENT = @p0) ORDER BY ET_LIBELLEETABLISSEMENT, ET_CODEETABLISSEMENT",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
