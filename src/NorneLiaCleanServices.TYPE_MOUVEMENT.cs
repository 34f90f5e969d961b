using System;
using System.Collections.Generic;
using System.Configuration;
using DrariRex.BOJ;
using DrariRex.WSBLL;
using DrariRex.WSTOOLS;
using System.Data.SqlClient;
using System.Threading;
using System.Globalization;
using System.Data;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using clsType_mouvement = DrariRex.DTO.clsType_mouvement;
using clsType_mouvement_detail = DrariRex.DTO.clsType_mouvement_detail;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        #region
        public List<clsType_mouvement> pvgListeTypeMouvement(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsType_mouvement> OR = new List<clsType_mouvement>();

            CultureInfo newCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = newCulture;

            foreach (clsObjetEnvoiListe item_OE in Objets)
            {
                if (item_OE.clsObjetEnvoi == null)
                {
                    clsType_mouvement cros = new clsType_mouvement();
                    cros.clsResultat = new clsResultat();
                    cros.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    cros.clsResultat.SL_RESULTAT = "FALSE";
                    cros.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    OR.Add(cros);
                    return OR;
                }
                if (string.IsNullOrEmpty(item_OE.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_mouvement cros = new clsType_mouvement();
                    cros.clsResultat = new clsResultat();
                    cros.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    cros.clsResultat.SL_RESULTAT = "FALSE";
                    cros.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    OR.Add(cros);
                    return OR;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe item_OE in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsType_mouvementWSBLL clsType_mouvementWSBLL = new clsType_mouvementWSBLL();
                    clsObjetEnvoi.OE_PARAM = item_OE.OE_PARAM;

                    clsObjetRetour.SetValue(true, clsType_mouvementWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsType_mouvement cros = new clsType_mouvement();
                                cros.clsResultat = new clsResultat();
                                cros.id_type_mouvement = dr["id_type_mouvement"].ToString();
                                cros.libelle_type_mouvement = dr["libelle_type_mouvement"].ToString();
                                cros.abreviation_type_mouvement = dr["abreviation_type_mouvement"].ToString();
                                cros.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                cros.clsResultat.SL_RESULTAT = "TRUE";
                                cros.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                OR.Add(cros);
                            }
                        }
                        else
                        {
                            clsType_mouvement cros = new clsType_mouvement();
                            cros.clsResultat = new clsResultat();
                            cros.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            cros.clsResultat.SL_RESULTAT = "FALSE";
                            cros.clsResultat.SL_MESSAGE = "No items found !!!";
                            OR.Add(cros);
                        }
                    }
                    else
                    {
                        clsType_mouvement cros = new clsType_mouvement();
                        cros.clsResultat = new clsResultat();
                        cros.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        cros.clsResultat.SL_RESULTAT = "FALSE";
                        cros.clsResultat.SL_MESSAGE = "No items found !!!";
                        OR.Add(cros);
                    }
                }
            }
            catch (SqlException ex)
            {
                clsType_mouvement cros = new clsType_mouvement();
                cros.clsResultat = new clsResultat();
                cros.clsResultat.SL_RESULTAT = "FALSE";
                cros.clsResultat.SL_MESSAGE = ex.Message;
                OR.Add(cros);
            }
            catch (Exception ex)
            {
                clsType_mouvement cros = new clsType_mouvement();
                cros.clsResultat = new clsResultat();
                cros.clsResultat.SL_RESULTAT = "FALSE";
                cros.clsResultat.SL_MESSAGE = ex.Message;
                OR.Add(cros);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return OR;
        }
        #endregion

        #region
        public List<clsType_mouvement> pvgListeTypeMouvementCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsType_mouvement> OR = new List<clsType_mouvement>();

            CultureInfo newCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = newCulture;

            foreach (clsObjetEnvoiListe item_OE in Objets)
            {
                if (item_OE.clsObjetEnvoi == null)
                {
                    clsType_mouvement cros = new clsType_mouvement();
                    cros.clsResultat = new clsResultat();
                    cros.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    cros.clsResultat.SL_RESULTAT = "FALSE";
                    cros.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    OR.Add(cros);
                    return OR;
                }
                if (string.IsNullOrEmpty(item_OE.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_mouvement cros = new clsType_mouvement();
                    cros.clsResultat = new clsResultat();
                    cros.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    cros.clsResultat.SL_RESULTAT = "FALSE";
                    cros.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    OR.Add(cros);
                    return OR;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe item_OE in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsType_mouvementWSBLL clsType_mouvementWSBLL = new clsType_mouvementWSBLL();
                    clsObjetEnvoi.OE_PARAM = item_OE.OE_PARAM;

                    clsObjetRetour.SetValue(true, clsType_mouvementWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsType_mouvement cros = new clsType_mouvement();
                                cros.clsResultat = new clsResultat();
                                cros.id_type_mouvement = dr["id_type_mouvement"].ToString();
                                cros.libelle_type_mouvement = dr["libelle_type_mouvement"].ToString();
                                cros.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                cros.clsResultat.SL_RESULTAT = "TRUE";
                                cros.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                OR.Add(cros);
                            }
                        }
                        else
                        {
                            clsType_mouvement cros = new clsType_mouvement();
                            cros.clsResultat = new clsResultat();
                            cros.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            cros.clsResultat.SL_RESULTAT = "FALSE";
                            cros.clsResultat.SL_MESSAGE = "No items found !!!";
                            OR.Add(cros);
                        }
                    }
                    else
                    {
                        clsType_mouvement cros = new clsType_mouvement();
                        cros.clsResultat = new clsResultat();
                        cros.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        cros.clsResultat.SL_RESULTAT = "FALSE";
                        cros.clsResultat.SL_MESSAGE = "No items found !!!";
                        OR.Add(cros);
                    }
                }
            }
            catch (SqlException ex)
            {
                clsType_mouvement cros = new clsType_mouvement();
                cros.clsResultat = new clsResultat();
                cros.clsResultat.SL_RESULTAT = "FALSE";
                cros.clsResultat.SL_MESSAGE = ex.Message;
                OR.Add(cros);
            }
            catch (Exception ex)
            {
                clsType_mouvement cros = new clsType_mouvement();
                cros.clsResultat = new clsResultat();
                cros.clsResultat.SL_RESULTAT = "FALSE";
                cros.clsResultat.SL_MESSAGE = ex.Message;
                OR.Add(cros);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return OR;
        }
        #endregion

        #region 
        public clsType_mouvement_detail pvgMajTypeMouvementDetail(List<clsType_mouvement_detail> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsType_mouvement_detail> OR = new List<clsType_mouvement_detail>();

            CultureInfo newCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = newCulture;

            foreach (clsType_mouvement_detail item_OE in Objets)
            {
                if (item_OE.clsObjetEnvoi == null)
                {
                    clsType_mouvement_detail cros = new clsType_mouvement_detail();
                    cros.clsResultat = new clsResultat();
                    cros.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    cros.clsResultat.SL_RESULTAT = "FALSE";
                    cros.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    OR.Add(cros);
                    return OR[0];
                }
                if (string.IsNullOrEmpty(item_OE.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_mouvement_detail cros = new clsType_mouvement_detail();
                    cros.clsResultat = new clsResultat();
                    cros.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    cros.clsResultat.SL_RESULTAT = "FALSE";
                    cros.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    OR.Add(cros);
                    return OR[0];
                }
                if (string.IsNullOrEmpty(item_OE.id_type_mouvement_detail) && (item_OE.clsObjetEnvoi.TYPEOPERATION == "1" || item_OE.clsObjetEnvoi.TYPEOPERATION=="2"))
                {
                    clsType_mouvement_detail cros = new clsType_mouvement_detail();
                    cros.clsResultat = new clsResultat();
                    cros.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    cros.clsResultat.SL_RESULTAT = "FALSE";
                    cros.clsResultat.SL_MESSAGE = "Mandatory input !!! id_type_mouvement_detail";
                    OR.Add(cros);
                    return OR[0];
                }
                if (string.IsNullOrEmpty(item_OE.id_type_mouvement) && (item_OE.clsObjetEnvoi.TYPEOPERATION == "0" || item_OE.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsType_mouvement_detail cros = new clsType_mouvement_detail();
                    cros.clsResultat = new clsResultat();
                    cros.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    cros.clsResultat.SL_RESULTAT = "FALSE";
                    cros.clsResultat.SL_MESSAGE = "Mandatory input !!! id_type_mouvement";
                    OR.Add(cros);
                    return OR[0];
                }
                if (string.IsNullOrEmpty(item_OE.libelle_type_mouvement_detail) && (item_OE.clsObjetEnvoi.TYPEOPERATION == "0" || item_OE.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsType_mouvement_detail cros = new clsType_mouvement_detail();
                    cros.clsResultat = new clsResultat();
                    cros.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    cros.clsResultat.SL_RESULTAT = "FALSE";
                    cros.clsResultat.SL_MESSAGE = "Mandatory input !!! libelle_type_mouvement_detail";
                    OR.Add(cros);
                    return OR[0];
                }
                if (string.IsNullOrEmpty(item_OE.abreviation_type_mouvement_detail) && (item_OE.clsObjetEnvoi.TYPEOPERATION == "0" || item_OE.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsType_mouvement_detail cros = new clsType_mouvement_detail();
                    cros.clsResultat = new clsResultat();
                    cros.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    cros.clsResultat.SL_RESULTAT = "FALSE";
                    cros.clsResultat.SL_MESSAGE = "Mandatory input !!! abreviation_type_mouvement_detail";
                    OR.Add(cros);
                    return OR[0];
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsType_mouvement_detail item_OE in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsType_mouvement_detailWSBLL clsType_mouvement_detailWSBLL = new clsType_mouvement_detailWSBLL();
                    DrariRex.BOJ.clsType_mouvement_detail clsType_mouvement_detail = new DrariRex.BOJ.clsType_mouvement_detail();
                    clsType_mouvement_detail.id_type_mouvement_detail = item_OE.id_type_mouvement_detail;
                    clsType_mouvement_detail.id_type_mouvement = item_OE.id_type_mouvement;
                    clsType_mouvement_detail.libelle_type_mouvement_detail = item_OE.libelle_type_mouvement_detail;
                    clsType_mouvement_detail.abreviation_type_mouvement_detail = item_OE.abreviation_type_mouvement_detail;
                    clsType_mouvement_detail.TYPEOPERATION = item_OE.clsObjetEnvoi.TYPEOPERATION;

                    clsObjetRetour.SetValue(true, clsType_mouvement_detailWSBLL.pvgMiseajour(clsDonnee, clsType_mouvement_detail, clsObjetEnvoi), "Operation successfully completed !!!");
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        clsType_mouvement_detail cros = new clsType_mouvement_detail();
                        cros.clsResultat = new clsResultat();

                        cros.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        cros.clsResultat.SL_RESULTAT = "TRUE";
                        cros.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        OR.Add(cros);
                    }
                }
            }
            catch (SqlException ex)
            {
                clsObjetRetour.OR_BOOLEEN = false;
                clsType_mouvement_detail cros = new clsType_mouvement_detail();
                cros.clsResultat = new clsResultat();
                cros.clsResultat.SL_RESULTAT = "FALSE";
                cros.clsResultat.SL_MESSAGE = ex.Message;
                OR.Add(cros);
            }
            catch (Exception ex)
            {
                clsObjetRetour.OR_BOOLEEN = false;
                clsType_mouvement_detail cros = new clsType_mouvement_detail();
                cros.clsResultat = new clsResultat();
                cros.clsResultat.SL_RESULTAT = "FALSE";
                cros.clsResultat.SL_MESSAGE = ex.Message;
                OR.Add(cros);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return OR[OR.Count - 1];
        }
        #endregion

        #region
        public List<clsType_mouvement_detail> pvgListeTypeMouvementDetail(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsType_mouvement_detail> OR = new List<clsType_mouvement_detail>();

            CultureInfo newCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = newCulture;

            foreach (clsObjetEnvoiListe item_OE in Objets)
            {
                if (item_OE.clsObjetEnvoi == null)
                {
                    clsType_mouvement_detail cros = new clsType_mouvement_detail();
                    cros.clsResultat = new clsResultat();
                    cros.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    cros.clsResultat.SL_RESULTAT = "FALSE";
                    cros.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    OR.Add(cros);
                    return OR;
                }
                if (string.IsNullOrEmpty(item_OE.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_mouvement_detail cros = new clsType_mouvement_detail();
                    cros.clsResultat = new clsResultat();
                    cros.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    cros.clsResultat.SL_RESULTAT = "FALSE";
                    cros.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    OR.Add(cros);
                    return OR;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe item_OE in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsType_mouvement_detailWSBLL clsType_mouvement_detailWSBLL = new clsType_mouvement_detailWSBLL();
                    clsObjetEnvoi.OE_PARAM = item_OE.OE_PARAM;

                    clsObjetRetour.SetValue(true, clsType_mouvement_detailWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Operation successfully completed !!!");
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsType_mouvement_detail cros = new clsType_mouvement_detail();
                                cros.clsResultat = new clsResultat();
                                cros.id_type_mouvement_detail = dr["id_type_mouvement_detail"].ToString();
                                cros.id_type_mouvement = dr["id_type_mouvement"].ToString();
                                cros.libelle_type_mouvement_detail = dr["libelle_type_mouvement_detail"].ToString();
                                cros.abreviation_type_mouvement_detail = dr["abreviation_type_mouvement_detail"].ToString();
                                cros.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                cros.clsResultat.SL_RESULTAT = "TRUE";
                                cros.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                OR.Add(cros);
                            }
                        }
                        else
                        {
                            clsType_mouvement_detail cros = new clsType_mouvement_detail();
                            cros.clsResultat = new clsResultat();
                            cros.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            cros.clsResultat.SL_RESULTAT = "FALSE";
                            cros.clsResultat.SL_MESSAGE = "No items found !!!";
                            OR.Add(cros);
                        }
                    }
                    else
                    {
                        clsType_mouvement_detail cros = new clsType_mouvement_detail();
                        cros.clsResultat = new clsResultat();
                        cros.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        cros.clsResultat.SL_RESULTAT = "FALSE";
                        cros.clsResultat.SL_MESSAGE = "No items found !!!";
                        OR.Add(cros);
                    }
                }
            }
            catch (SqlException ex)
            {
                clsType_mouvement_detail cros = new clsType_mouvement_detail();
                cros.clsResultat = new clsResultat();
                cros.clsResultat.SL_RESULTAT = "FALSE";
                cros.clsResultat.SL_MESSAGE = ex.Message;
                OR.Add(cros);
            }
            catch (Exception ex)
            {
                clsType_mouvement_detail cros = new clsType_mouvement_detail();
                cros.clsResultat = new clsResultat();
                cros.clsResultat.SL_RESULTAT = "FALSE";
                cros.clsResultat.SL_MESSAGE = ex.Message;
                OR.Add(cros);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return OR;
        }
        #endregion

    }
}
