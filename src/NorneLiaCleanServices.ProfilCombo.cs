/*
 * Loads user profile code and label pairs for a combo list and returns them as one flat list in
 * which every entry carries its own status block. Every request item is validated first. A
 * transaction is then opened on the shared clsDonnee object, clsProfilutilisateurWSBLL is queried
 * once per item, and each returned row is mapped to a clsProfilutilisateur. Validation failures,
 * empty results and caught exceptions all become entries with SL_RESULTAT set to "FALSE" instead
 * of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.ServiceModel;
using System.Threading;
using System.Configuration;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using DrariRex.BOJ;
using DrariRex.WSBLL;
using DrariRex.WSTOOLS;
using DrariRex.DTO.Enumere;
using static DrariRex.DTO.Enumere.clsEnumere;
using System.Globalization;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        #region "Profil utilisateur"

        public List<clsProfilutilisateur> pvgListeProfilCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsReponse = new clsObjetRetour();
            clsObjetEnvoi clsEnvoi = new clsObjetEnvoi();
            // Both settings are copied onto clsDonnee below, which is what the BLL calls receive;
            // clsEnvoi itself is replaced for each item later, so these values do not travel in
            // it.
            clsEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            clsEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsEnvoi.OE_X;

            var vLstProfilResultat = new List<clsProfilutilisateur>();
            //definir la culture
            CultureInfo ci = new CultureInfo("fr-FR");
            // The culture is set on the current thread, so it applies to culture-sensitive
            // conversions made later on this thread, such as the ToString calls on row values.
            Thread.CurrentThread.CurrentCulture = ci;

            #region "Controle des donnees en entree"

            // Every item is checked before any database work. The first failing item ends the call
            // with a list holding only one GNE0001 entry, and no transaction is started.
            foreach (clsObjetEnvoiListe vItemObjets in Objets)
            {
                if (vItemObjets.clsObjetEnvoi == null)
                {
                    clsProfilutilisateur vClsProfilResultat = new clsProfilutilisateur();
                    vClsProfilResultat.clsResultat = new clsResultat();
                    vClsProfilResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vClsProfilResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vClsProfilResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vLstProfilResultat.Add(vClsProfilResultat);
                    return vLstProfilResultat;
                }
                if (string.IsNullOrEmpty(vItemObjets.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsProfilutilisateur vClsProfilResultat = new clsProfilutilisateur();
                    vClsProfilResultat.clsResultat = new clsResultat();
                    vClsProfilResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vClsProfilResultat.clsResultat.SL_RESULTAT = "FALSE";
                    vClsProfilResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vLstProfilResultat.Add(vClsProfilResultat);
                    return vLstProfilResultat;
                }
            }
            #endregion

            try
            {
                // One transaction covers all items, so every per-item query runs inside it.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe vItemObjets in Objets)
                {
                    // A fresh send object for each item carries only that item's OE_PARAM into the
                    // query.
                    clsEnvoi = new clsObjetEnvoi();
                    clsProfilutilisateurWSBLL vClsProfilWSBLL = new clsProfilutilisateurWSBLL();
                    clsEnvoi.OE_PARAM = vItemObjets.OE_PARAM;
                    clsReponse.SetValue(true, vClsProfilWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsEnvoi), "Operation successfully completed !!!");

                    if (clsReponse.OR_BOOLEEN)
                    {
                        // Results accumulate across items. With two items returning 3 rows and
                        // then 0 rows, the list ends with 3 SUCCESS entries followed by one
                        // GNE0280 entry.
                        if (clsReponse.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow vItem in clsReponse.OR_DATASET.Tables[0].Rows)
                            {
                                clsProfilutilisateur vClsProfilResultat = new clsProfilutilisateur();
                                vClsProfilResultat.clsResultat = new clsResultat();

                                
                                // Only these two columns are read, and each row becomes one entry
                                // marked SUCCESS.
                                vClsProfilResultat.PO_CODEPROFIL = vItem["PO_CODEPROFIL"].ToString();
                                vClsProfilResultat.PO_LIBELLEPROFIL = vItem["PO_LIBELLEPROFIL"].ToString();
                                vClsProfilResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vClsProfilResultat.clsResultat.SL_RESULTAT = "TRUE";
                                vClsProfilResultat.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";


                                vLstProfilResultat.Add(vClsProfilResultat);
                                
                            }
                        }
                        else
                        {
                            clsProfilutilisateur vClsProfilResultat = new clsProfilutilisateur();
                            vClsProfilResultat.clsResultat = new clsResultat();
                            vClsProfilResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vClsProfilResultat.clsResultat.SL_RESULTAT = "FALSE";
                            vClsProfilResultat.clsResultat.SL_MESSAGE = "No items found !!!";
                            vLstProfilResultat.Add(vClsProfilResultat);
                        }
                    }
                    else
                    {
                        // A false response flag is reported the same way as an empty table, with
                        // code GNE0280.
                        clsProfilutilisateur vClsProfilResultat = new clsProfilutilisateur();
                        vClsProfilResultat.clsResultat = new clsResultat();
                        vClsProfilResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vClsProfilResultat.clsResultat.SL_RESULTAT = "FALSE";
                        vClsProfilResultat.clsResultat.SL_MESSAGE = "No items found !!!";
                        vLstProfilResultat.Add(vClsProfilResultat);
                    }


                }
            }
            catch (SqlException sqlEx)
            {
                // Exception entries set no SL_CODEMESSAGE. Entries already added for earlier items
                // stay in the list ahead of this one.
                clsProfilutilisateur vClsProfilResultat = new clsProfilutilisateur();
                vClsProfilResultat.clsResultat = new clsResultat();
                vClsProfilResultat.clsResultat.SL_RESULTAT = "FALSE";
                vClsProfilResultat.clsResultat.SL_MESSAGE = sqlEx.Message;
                vLstProfilResultat.Add(vClsProfilResultat);

            }
            catch (Exception ex)
            {
                clsProfilutilisateur vClsProfilResultat = new clsProfilutilisateur();
                vClsProfilResultat.clsResultat = new clsResultat();
                vClsProfilResultat.clsResultat.SL_RESULTAT = "FALSE";
                vClsProfilResultat.clsResultat.SL_MESSAGE = ex.Message;
                vLstProfilResultat.Add(vClsProfilResultat);
            }
            finally
            {
                // The flag passed here is the negation of OR_BOOLEEN from the last response set.
                // If an exception comes before any SetValue call, the flag comes from the
                // clsObjetRetour created at the start.
                clsDonnee.pvgTerminerTransaction(!clsReponse.OR_BOOLEEN);
            }
            // With an empty Objets list, no query runs and the loop adds no entries.
            return vLstProfilResultat;
        }




        #endregion

    }

}
