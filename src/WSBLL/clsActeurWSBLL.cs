/*
 * Writes acteur rows: pvgMiseajour reads TYPEOPERATION and, through the clsDonnee it is given,
 * inserts, updates or deletes by AC_CODEACTEUR.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsActeurWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsActeur clsActeur, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsActeur.TYPEOPERATION)
            {
                case "0":
                    // An empty or null AC_CODEACTEUR is replaced by the next value of sequence cle
                    // as text, so "" gets a generated key and "A7" is kept; RETURNING gives back
                    // the key stored.
                    return clsDonnee.pvgValeur(
                        "INSERT INTO acteur (AC_CODEACTEUR, CU_CODECOMPTEUTULISATEUR, AN_CODEANTENNE, TA_TYPEACTEUR) " +
                        "VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3) RETURNING AC_CODEACTEUR",
                        clsActeur.AC_CODEACTEUR, clsActeur.CU_CODECOMPTEUTULISATEUR, clsActeur.AN_CODEANTENNE, clsActeur.TA_TYPEACTEUR);
                case "1":
                    clsDonnee.pvgExecuter(
                        "UPDATE acteur SET CU_CODECOMPTEUTULISATEUR = @p1, AN_CODEANTENNE = @p2, TA_TYPEACTEUR = @p3 WHERE AC_CODEACTEUR = @p0",
                        clsActeur.AC_CODEACTEUR, clsActeur.CU_CODECOMPTEUTULISATEUR, clsActeur.AN_CODEANTENNE, clsActeur.TA_TYPEACTEUR);
                    return clsActeur.AC_CODEACTEUR;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM acteur WHERE AC_CODEACTEUR = @p0", clsActeur.AC_CODEACTEUR);
                    return clsActeur.AC_CODEACTEUR;
                // Any other TYPEOPERATION, null included, runs no SQL and yields an empty string.
                default:
                    return "";
            }
        }
    }
}
