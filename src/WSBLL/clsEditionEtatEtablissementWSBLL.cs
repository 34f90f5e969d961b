/*
 * Builds the establishment report: each row is one branch joined to its establishment, with a
 * count of that branch's bookings dated inside the caller's period. The DataSet from
 * clsDonnee.pvgDataSet is returned unchanged.
 */
using System.Data;
using DrariRex.BOJ;
using DrariRex.DTO;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsEditionEtatEtablissementWSBLL
    {
        // The branches of every establishment, or of the one given with TYPEOPERATION "ANT", with their bookings over the period
        public DataSet pvgInsertIntoDatasetEtatEtablissement(clsDonnee clsDonnee, clsEditionEtatEtablissement clsEditionEtatEtablissement, clsObjetEnvoi clsObjetEnvoi)
        {
            // The end bound adds one day and compares with <, so bookings at any hour on DATEFIN
            // still count. Establishments with no branch drop out of the inner join. Any
            // TYPEOPERATION other than "ANT" passes '', which makes @p0 match every establishment.
            return clsDonnee.pvgDataSet("SELECT e.ET_CODEETABLISSEMENT, e.ET_LIBELLEETABLISSEMENT, a.AN_CODEANTENNE, a.AN_LIBELLEANTENNE, a.AN_CONTACT, " +
                "(SELECT COUNT(*) FROM facturation f WHERE f.AN_CODEANTENNE = a.AN_CODEANTENNE AND f.FA_DATEFACTURATION >= to_date(@p1, 'DD/MM/YYYY') AND f.FA_DATEFACTURATION < to_date(@p2, 'DD/MM/YYYY') + 1) AS NOMBREFACTURATIONS " +
                "FROM etablissement e JOIN antenne a ON a.ET_CODEETABLISSEMENT = e.ET_CODEETABLISSEMENT WHERE (@p0 = '' OR e.ET_CODEETABLISSEMENT = @p0) ORDER BY e.ET_CODEETABLISSEMENT, a.AN_CODEANTENNE",
                clsEditionEtatEtablissement.clsObjetEnvoi.TYPEOPERATION == "ANT" ? clsEditionEtatEtablissement.ET_CODEETABLISSEMENT : "", clsEditionEtatEtablissement.clsObjetEnvoi.DATEDEBUT, clsEditionEtatEtablissement.clsObjetEnvoi.DATEFIN);
        }
    }
}
