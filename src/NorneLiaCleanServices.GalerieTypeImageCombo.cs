/*
 * Returns code and label pairs (TI_CODETYPEIMAGE, TI_LIBELLE) for a batch of requests by asking
 * clsCleaprestationsgalerietypeimageWSBLL.pvgChargerDansDataSetPourCombo for a DataSet per request
 * and turning each row of its first table into an item with a SUCCESS result. Every request is
 * validated before any is loaded. Loading then runs request by request between
 * pvgDemarrerTransaction and pvgTerminerTransaction on the shared clsDonnee. Problems are reported
 * as items whose clsResultat holds FALSE and a message, not as exceptions thrown to the caller.
 */
using DrariRex.BOJ;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using DrariRex.WSBLL;
using DrariRex.WSTOOLS;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using clsCleaprestationsgalerietypeimage = DrariRex.DTO.clsCleaprestationsgalerietypeimage;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;
namespace DrariRex.WCF
{  
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {   
        #region  clsCleaprestationsgalerietypeimageController
        //pvgListeGalerieTypeImageCombo
        public List<clsCleaprestationsgalerietypeimage> pvgListeGalerieTypeImageCombo(List<clsObjetEnvoiListe> Objets)
        {
            var vpfObjetRetour = new clsObjetRetour();
            var vlObjetEnvoi = new clsObjetEnvoi();
            // Both settings are copied onto the shared clsDonnee on every call, before validation,
            // so even a rejected batch updates vogCleCryptage and vogUtilisateur.
            vlObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage=vlObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur=vlObjetEnvoi.OE_X;
            var vpfReponses = new List<clsCleaprestationsgalerietypeimage>();
            // The culture is set on the current thread and not restored on return, so later
            // culture-sensitive parsing or formatting on this thread also uses fr-FR.
            CultureInfo newCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = newCulture;
            // This first pass only checks input. One request anywhere in the batch that lacks
            // clsObjetEnvoi or TYPEOPERATION ends the call with a single GNE0001 item, before any
            // request is loaded. An empty Objets list passes and yields an empty result.
            foreach (var objet in Objets)
            {
                if (objet.clsObjetEnvoi==null) {
                    var reponse1 = new clsCleaprestationsgalerietypeimage();
                    reponse1.clsResultat = new clsResultat();
                    reponse1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponse1.clsResultat.SL_RESULTAT = "FALSE";
                    reponse1.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vpfReponses.Add(reponse1);
                    return vpfReponses;
                }
                if (String.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var reponse1 = new clsCleaprestationsgalerietypeimage();
                    reponse1.clsResultat = new clsResultat();
                    reponse1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    reponse1.clsResultat.SL_RESULTAT = "FALSE";
                    reponse1.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vpfReponses.Add(reponse1);
                    return vpfReponses;
                }              
            } 
            
            
            // The validation returns above come before this try, so the finally block and
            // pvgTerminerTransaction run only once pvgDemarrerTransaction has been reached.
            try
                {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var objet in Objets)
                {
                    
                vlObjetEnvoi = new clsObjetEnvoi();
                clsCleaprestationsgalerietypeimageWSBLL clsCleaprestationsgalerietypeimageWSBLL = new clsCleaprestationsgalerietypeimageWSBLL();
                // Only OE_PARAM is forwarded to the loader. The new clsObjetEnvoi does not carry
                // the request's TYPEOPERATION.
                vlObjetEnvoi.OE_PARAM=objet.OE_PARAM;
                 vpfObjetRetour.SetValue(true, clsCleaprestationsgalerietypeimageWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, vlObjetEnvoi), "Operation successfully completed !!!");
                     
                // Each request adds either one item per row or one GNE0280 item. For example, two
                // requests returning 3 rows and then 0 rows give 4 items: 3 SUCCESS followed by 1
                // GNE0280.
                if (vpfObjetRetour.OR_BOOLEEN==true)
                {
                    if (vpfObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {                            
                            foreach (DataRow dataRow in vpfObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var reponse1 = new clsCleaprestationsgalerietypeimage();
                                reponse1.clsResultat = new clsResultat();
                                reponse1.TI_CODETYPEIMAGE = dataRow["TI_CODETYPEIMAGE"].ToString();
                                reponse1.TI_LIBELLE = dataRow["TI_LIBELLE"].ToString();
                                reponse1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                reponse1.clsResultat.SL_RESULTAT = "TRUE";
                            reponse1.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                vpfReponses.Add(reponse1);
                            }                        
                    }
                    else
                    {
                        var reponse1 = new clsCleaprestationsgalerietypeimage();
                        reponse1.clsResultat = new clsResultat();
                        reponse1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        reponse1.clsResultat.SL_RESULTAT = "FALSE";
                        reponse1.clsResultat.SL_MESSAGE = "No items found !!!";
                        vpfReponses.Add(reponse1);
                    }
                }
                else
                {
                    var reponse1 = new clsCleaprestationsgalerietypeimage();
                    reponse1.clsResultat = new clsResultat();
                    reponse1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                    reponse1.clsResultat.SL_RESULTAT = "FALSE";
                    reponse1.clsResultat.SL_MESSAGE = "No items found !!!";
                    vpfReponses.Add(reponse1);
                }
            }
                }
            catch (SqlException ex)
            {
                // An exception ends the loop. Items already added are kept, and one FALSE item
                // carrying the exception text and no SL_CODEMESSAGE is appended. Later requests
                // are not loaded.
                var reponse1 = new clsCleaprestationsgalerietypeimage();
                reponse1.clsResultat = new clsResultat();
                reponse1.clsResultat.SL_RESULTAT = "FALSE";
                reponse1.clsResultat.SL_MESSAGE = ex.Message;
                vpfReponses.Add(reponse1);
            }
            catch (Exception ex)
            {
                var reponse1 = new clsCleaprestationsgalerietypeimage();
                reponse1.clsResultat = new clsResultat();
                reponse1.clsResultat.SL_RESULTAT = "FALSE";
                reponse1.clsResultat.SL_MESSAGE = ex.Message;
                vpfReponses.Add(reponse1);
            }
            finally
            {
                // The argument is the negation of OR_BOOLEEN as last recorded by SetValue, or of
                // its initial value if no SetValue completed. The catch blocks here leave it
                // unchanged.
                clsDonnee.pvgTerminerTransaction(!vpfObjetRetour.OR_BOOLEEN);
            }
            return vpfReponses;
        }  
        #endregion
}
}
