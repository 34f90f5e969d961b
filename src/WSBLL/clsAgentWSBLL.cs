/*
 * Writes agent rows: according to TYPEOPERATION, pvgMiseajour inserts, updates or deletes by
 * AG_CODEAGENT through the given clsDonnee, listing the five columns in @p0 to @p4 order.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsAgentWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsAgent clsAgent, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsAgent.TYPEOPERATION)
            {
                case "0":
                    // An empty or null AG_CODEAGENT is filled from sequence cle as text, and
                    // RETURNING yields the code the new row actually got.
                    return clsDonnee.pvgValeur(
                        "INSERT INTO agent (AG_CODEAGENT, AN_CODEANTENNE, CU_CODECOMPTEUTULISATEUR, SE_CODESERVICE, NA_CODENATUREAGENT) " +
                        "VALUES (COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3, @p4) RETURNING AG_CODEAGENT",
                        clsAgent.AG_CODEAGENT, clsAgent.AN_CODEANTENNE, clsAgent.CU_CODECOMPTEUTULISATEUR, clsAgent.SE_CODESERVICE, clsAgent.NA_CODENATUREAGENT);
                case "1":
                    clsDonnee.pvgExecuter(
                        "UPDATE agent SET AN_CODEANTENNE = @p1, CU_CODECOMPTEUTULISATEUR = @p2, SE_CODESERVICE = @p3, NA_CODENATUREAGENT = @p4 WHERE AG_CODEAGENT = @p0",
                        clsAgent.AG_CODEAGENT, clsAgent.AN_CODEANTENNE, clsAgent.CU_CODECOMPTEUTULISATEUR, clsAgent.SE_CODESERVICE, clsAgent.NA_CODENATUREAGENT);
                    // Update and delete return the code they were given, whether or not a row
                    // matched, since pvgExecuter's result is not read.
                    return clsAgent.AG_CODEAGENT;
                case "2":
                    clsDonnee.pvgExecuter("DELETE FROM agent WHERE AG_CODEAGENT = @p0", clsAgent.AG_CODEAGENT);
                    return clsAgent.AG_CODEAGENT;
                // Unknown operation codes touch nothing and return an empty string.
                default:
                    return "";
            }
        }
    }
}
