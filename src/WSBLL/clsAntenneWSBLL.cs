/*
 * Keeps the antenne table: pvgMiseajour inserts, updates or deletes a branch by AN_CODEANTENNE
 * according to TYPEOPERATION, while pvgChargerDansDataSet returns all ten columns and
 * pvgChargerDansDataSetPourCombo only code and label, both filtered by the first parameter of
 * clsObjetEnvoi. All SQL goes through the clsDonnee passed in.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsAntenneWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsAntenne clsAntenne, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsAntenne.TYPEOPERATION)
            {
                case "0":
                    // A blank AN_CODEANTENNE is taken from sequence cle as text; RETURNING gives
                    // back the code stored, which is the method's result.
                    return clsDonnee.pvgValeur(
                        "INSERT INTO antenne (AN_CODEANTENNE, AG_CODEAGENT, ET_CODEETABLISSEMENT, AN_LIBELLEANTENNE, AN_CONTACT, AN_EMAIL, AN_MOTDEPASSEEMAIL, AN_ADRESSEGEOGRAPHIQUE, AN_DATECREATION, AN_DATESAISIE) " +
                        "VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9) RETURNING AN_CODEANTENNE",
                        clsAntenne.AN_CODEANTENNE, clsAntenne.AG_CODEAGENT, clsAntenne.ET_CODEETABLISSEMENT, clsAntenne.AN_LIBELLEANTENNE, clsAntenne.AN_CONTACT,
                        clsAntenne.AN_EMAIL, clsAntenne.AN_MOTDEPASSEEMAIL, clsAntenne.AN_ADRESSEGEOGRAPHIQUE, clsAntenne.AN_DATECREATION, clsAntenne.AN_DATESAISIE);
                case "1":
                    // Every column but the key is set from clsAntenne, so the caller must send the
                    // full record, not only the changed fields.
                    clsDonnee.pvgExecuter(
                        "UPDATE antenne SET AG_CODEAGENT = @p1, ET_CODEETABLISSEMENT = @p2, AN_LIBELLEANTENNE = @p3, AN_CONTACT = @p4, AN_EMAIL = @p5, " +
                        "AN_MOTDEPASSEEMAIL = @p6, AN_ADRESSEGEOGRAPHIQUE = @p7, AN_DATECREATION = @p8, AN_DATESAISIE = @p9 WHERE AN_CODEANTENNE = @p0",
                        clsAntenne.AN_CODEANTENNE, clsAntenne.AG_CODEAGENT, clsAntenne.ET_CODEETABLISSEMENT, clsAntenne.AN_LIBELLEANTENNE, clsAntenne.AN_CONTACT,
                        clsAntenne.AN_EMAIL, clsAntenne.AN_MOTDEPASSEEMAIL, clsAntenne.AN_ADRESSEGEOGRAPHIQUE, clsAntenne.AN_DATECREATION, clsAntenne.AN_DATESAISIE);
                    return clsAntenne.AN_CODEANTENNE;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM antenne WHERE AN_CODEANTENNE = @p0", clsAntenne.AN_CODEANTENNE);
                    return clsAntenne.AN_CODEANTENNE;
                default:
                    // Any other operation code changes nothing and returns an empty string.
                    return "";
            }
        }

        // OE_PARAM[0]: the branch's code, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // With an empty first parameter the filter passes every row, ordered by code; with a
            // given code only that branch is returned.
            return clsDonnee.pvgDataSet(
                "SELECT AN_CODEANTENNE, AG_CODEAGENT, ET_CODEETABLISSEMENT, AN_LIBELLEANTENNE, AN_CONTACT, AN_EMAIL, AN_MOTDEPASSEEMAIL, AN_ADRESSEGEOGRAPHIQUE, AN_DATECREATION, AN_DATESAISIE " +
                "FROM antenne WHERE (@p0 = '' OR AN_CODEANTENNE = @p0) ORDER BY AN_CODEANTENNE",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the branch's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorting by label then code keeps branches with the same label in a stable order in
            // the list.
            return clsDonnee.pvgDataSet(
                "SELECT AN_CODEANTENNE, AN_LIBELLEANTENNE FROM antenne " +
                "WHERE (@p0 = '' OR AN_CODEANTENNE = @p0) ORDER BY AN_LIBELLEANTENNE, AN_CODEANTENNE",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
