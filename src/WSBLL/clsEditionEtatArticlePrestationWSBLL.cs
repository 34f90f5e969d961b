/*
 * Lists the services an agent entered over a period, with each service's type label, for a
 * report's DataSet. The agent code and the two period bounds come from the report entity and its
 * envelope.
 */
using System.Data;
using DrariRex.BOJ;
using DrariRex.DTO;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsEditionEtatArticlePrestationWSBLL
    {
        // The services that the agent entered over the period, with their type
        public DataSet pvgInsertIntoDatasetEtatArticlePrestation(clsDonnee clsDonnee, clsEditionEtatArticlePrestation clsEditionEtatArticlePrestation, clsObjetEnvoi clsObjetEnvoi)
        {
            // The agent code is turned into its user code by a subquery, and no agent row means no
            // rows returned. The end bound is DATEFIN plus one day, exclusive, so entries at any
            // hour of the last day count. The LEFT JOIN keeps services without a type, their type
            // label NULL.
            return clsDonnee.pvgDataSet("SELECT p.PR_CODEPRESTATION, p.PR_LIBELLEPRESTATION, t.TP_LIBELLETYPEPRESTATION, p.PR_DESCRIPTION, p.PR_DATESAISIE " +
                "FROM cleaprestations p LEFT JOIN cleapartypeprestations t ON t.TP_CODETYPEPRESTATION = p.TP_CODETYPEPRESTATION " +
                "WHERE p.CU_CODECOMPTEUTULISATEURAGENT = (SELECT CU_CODECOMPTEUTULISATEUR FROM agent WHERE AG_CODEAGENT = @p0) " +
                "AND p.PR_DATESAISIE >= to_date(@p1, 'DD/MM/YYYY') AND p.PR_DATESAISIE < to_date(@p2, 'DD/MM/YYYY') + 1 ORDER BY p.PR_LIBELLEPRESTATION",
                clsEditionEtatArticlePrestation.AG_CODEAGENT, clsEditionEtatArticlePrestation.clsObjetEnvoi.DATEDEBUT, clsEditionEtatArticlePrestation.clsObjetEnvoi.DATEFIN);
        }
    }
}
