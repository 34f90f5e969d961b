/*
 * Saves and lists contact messages made of names, email and message text in nouscontacter.
 * pvgMiseajour picks insert, update or delete from TYPEOPERATION, and the two loaders filter on an
 * optional message code.
 */
using System;
using System.Data;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;

namespace DrariRex.WSBLL
{
    public class clsNouscontacterWSBLL
    {
        public string pvgMiseajour(clsDonnee clsDonnee, clsNouscontacter clsNouscontacter, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsNouscontacter.TYPEOPERATION)
            {
                case "0":
                    // An empty CT_CODECONTACT takes the next value of sequence cle as text, and
                    // the stored code is returned.
                    return clsDonnee.pvgValeur("INSERT INTO nouscontacter (CT_CODECONTACT, CT_NOMS, CT_EMAIL, CT_MESSAGE) VALUES " +
                        "(COALESCE(NULLIF(@p0, ''), nextval('cle')::text), @p1, @p2, @p3) RETURNING CT_CODECONTACT",
                        clsNouscontacter.CT_CODECONTACT,
                        clsNouscontacter.CT_NOMS,
                        clsNouscontacter.CT_EMAIL,
                        clsNouscontacter.CT_MESSAGE);
                case "1":
                    // Update rewrites the names, email and message, and returns the caller's code
                    // whether or not a row matched.
                    clsDonnee.pvgExecuter("UPDATE nouscontacter SET CT_NOMS = @p1, CT_EMAIL = @p2, CT_MESSAGE = @p3 WHERE CT_CODECONTACT = @p0",
                        clsNouscontacter.CT_CODECONTACT,
                        clsNouscontacter.CT_NOMS,
                        clsNouscontacter.CT_EMAIL,
                        clsNouscontacter.CT_MESSAGE);
                    return clsNouscontacter.CT_CODECONTACT;
                case "2":
                    // Delete binds only the code and also returns the caller's code.
                    clsDonnee.pvgExecuter("DELETE FROM nouscontacter WHERE CT_CODECONTACT = @p0",
                        clsNouscontacter.CT_CODECONTACT);
                    return clsNouscontacter.CT_CODECONTACT;
            }
            // Any other TYPEOPERATION writes nothing and returns "".
            return "";
        }

        // OE_PARAM[0]: the message's code, or empty for all
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Rows come back in code order.
            return clsDonnee.pvgDataSet("SELECT CT_CODECONTACT, CT_NOMS, CT_EMAIL, CT_MESSAGE FROM nouscontacter WHERE (@p0 = '' OR " +
                "CT_CODECONTACT = @p0) ORDER BY CT_CODECONTACT",
                clsObjetEnvoi.pvgParametre(0));
        }

        // OE_PARAM[0]: the message's code, or empty for all
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorted by the sender's names, with the code breaking ties between equal names.
            return clsDonnee.pvgDataSet("SELECT CT_CODECONTACT, CT_NOMS FROM nouscontacter WHERE (@p0 = '' OR CT_CODECONTACT = @p0) ORDER BY " +
                "CT_NOMS, CT_CODECONTACT",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
