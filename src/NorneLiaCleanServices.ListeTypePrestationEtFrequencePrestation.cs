using DrariRex.WSTOOLS;
using DrariRex.DTO;
using System;
using System.Collections.Generic;
using System.Data;
using DrariRex.BOJ;
using DrariRex.DTO.Common;
using System.Configuration;
using System.Globalization;
using System.Threading;
using System.Data.SqlClient;
using DrariRex.WSBLL;

namespace DrariRex.WCF
{
    using clsCleaprestationfrequence = DrariRex.DTO.clsCleaprestationfrequence;
    using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;
    using clsCleapartypeprestations = DrariRex.DTO.clsCleapartypeprestations;

    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        public List<clsCleapartypeprestations> pvgListeTypePrestation(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objenvoi = new clsObjetEnvoi();
            objenvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objenvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objenvoi.OE_D;
            clsDonnee.vogUtilisateur = objenvoi.OE_X;
            List<clsCleapartypeprestations> lstExpediteur = new List<clsCleapartypeprestations>();
            CultureInfo US = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = US;
            foreach (clsObjetEnvoiListe itemListes in Objets)
            {
                if (itemListes.clsObjetEnvoi == null)
                {
                    clsCleapartypeprestations clsFactureLigneTmp = new clsCleapartypeprestations();
                    clsFactureLigneTmp.clsResultat = new clsResultat();
                    clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsFactureLigneTmp.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    lstExpediteur.Add(clsFactureLigneTmp);
                    return lstExpediteur;
                }
                if (string.IsNullOrEmpty(itemListes.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleapartypeprestations clsFactureLigneTmp = new clsCleapartypeprestations();
                    clsFactureLigneTmp.clsResultat = new clsResultat();
                    clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsFactureLigneTmp.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    lstExpediteur.Add(clsFactureLigneTmp);
                    return lstExpediteur;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe itemListes in Objets)
                {
                    objenvoi = new clsObjetEnvoi();
                    clsCleapartypeprestationsWSBLL clsCleapartypeprestationsWSBLL = new clsCleapartypeprestationsWSBLL();
                    objenvoi.OE_PARAM = itemListes.OE_PARAM;
                    objRetour.SetValue(true, clsCleapartypeprestationsWSBLL.pvgChargerDansDataSet(clsDonnee, objenvoi), "Operation successfully completed !!!");
                    if (objRetour.OR_BOOLEEN)
                    {
                        if (objRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item in objRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCleapartypeprestations clsFactureLigneTmp = new clsCleapartypeprestations();
                                clsFactureLigneTmp.clsResultat = new clsResultat();
                                clsFactureLigneTmp.TP_CODETYPEPRESTATION = item["TP_CODETYPEPRESTATION"].ToString();
                                clsFactureLigneTmp.NP_CODENATUREPRESTATION = item["NP_CODENATUREPRESTATION"].ToString();
                                clsFactureLigneTmp.TP_LIBELLETYPEPRESTATION = item["TP_LIBELLETYPEPRESTATION"].ToString();
                                clsFactureLigneTmp.TP_ACTIF = item["TP_ACTIF"].ToString();
                                clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsFactureLigneTmp.clsResultat.SL_RESULTAT = "TRUE";
                                clsFactureLigneTmp.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                lstExpediteur.Add(clsFactureLigneTmp);
                            }
                        }
                        else
                        {
                            clsCleapartypeprestations clsFactureLigneTmp = new clsCleapartypeprestations();
                            clsFactureLigneTmp.clsResultat = new clsResultat();
                            clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                            clsFactureLigneTmp.clsResultat.SL_MESSAGE = "No items found !!!";
                            lstExpediteur.Add(clsFactureLigneTmp);
                        }
                    }
                    else
                    {
                        clsCleapartypeprestations clsFactureLigneTmp = new clsCleapartypeprestations();
                        clsFactureLigneTmp.clsResultat = new clsResultat();
                        clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                        clsFactureLigneTmp.clsResultat.SL_MESSAGE = "No items found !!!";
                        lstExpediteur.Add(clsFactureLigneTmp);
                    }
                }
            }
            catch (SqlException sqlex)
            {
                clsCleapartypeprestations clsFactureLigneTmp = new clsCleapartypeprestations();
                clsFactureLigneTmp.clsResultat = new clsResultat();
                clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                clsFactureLigneTmp.clsResultat.SL_MESSAGE = sqlex.Message;
                lstExpediteur.Add(clsFactureLigneTmp);
            }
            catch (Exception ex)
            {
                clsCleapartypeprestations clsFactureLigneTmp = new clsCleapartypeprestations();
                clsFactureLigneTmp.clsResultat = new clsResultat();
                clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                clsFactureLigneTmp.clsResultat.SL_MESSAGE = ex.Message;
                lstExpediteur.Add(clsFactureLigneTmp);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            return lstExpediteur;
        }

        public List<clsCleapartypeprestations> pvgListeTypePrestationCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objenvoi = new clsObjetEnvoi();
            objenvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objenvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objenvoi.OE_D;
            clsDonnee.vogUtilisateur = objenvoi.OE_X;
            List<clsCleapartypeprestations> lstExpediteur = new List<clsCleapartypeprestations>();
            CultureInfo US = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = US;
            foreach (clsObjetEnvoiListe itemListes in Objets)
            {
                if (itemListes.clsObjetEnvoi == null)
                {
                    clsCleapartypeprestations clsFactureLigneTmp = new clsCleapartypeprestations();
                    clsFactureLigneTmp.clsResultat = new clsResultat();
                    clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsFactureLigneTmp.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    lstExpediteur.Add(clsFactureLigneTmp);
                    return lstExpediteur;
                }
                if (string.IsNullOrEmpty(itemListes.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleapartypeprestations clsFactureLigneTmp = new clsCleapartypeprestations();
                    clsFactureLigneTmp.clsResultat = new clsResultat();
                    clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsFactureLigneTmp.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    lstExpediteur.Add(clsFactureLigneTmp);
                    return lstExpediteur;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe itemListes in Objets)
                {
                    objenvoi = new clsObjetEnvoi();
                    clsCleapartypeprestationsWSBLL clsCleapartypeprestationsWSBLL = new clsCleapartypeprestationsWSBLL();
                    objenvoi.OE_PARAM = itemListes.OE_PARAM;
                    objRetour.SetValue(true, clsCleapartypeprestationsWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, objenvoi), "Operation successfully completed !!!");
                    if (objRetour.OR_BOOLEEN)
                    {
                        if (objRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item in objRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCleapartypeprestations clsFactureLigneTmp = new clsCleapartypeprestations();
                                clsFactureLigneTmp.clsResultat = new clsResultat();
                                clsFactureLigneTmp.TP_CODETYPEPRESTATION = item["TP_CODETYPEPRESTATION"].ToString();
                                clsFactureLigneTmp.TP_LIBELLETYPEPRESTATION = item["TP_LIBELLETYPEPRESTATION"].ToString();
                                clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsFactureLigneTmp.clsResultat.SL_RESULTAT = "TRUE";
                                clsFactureLigneTmp.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                lstExpediteur.Add(clsFactureLigneTmp);
                            }
                        }
                        else
                        {
                            clsCleapartypeprestations clsFactureLigneTmp = new clsCleapartypeprestations();
                            clsFactureLigneTmp.clsResultat = new clsResultat();
                            clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                            clsFactureLigneTmp.clsResultat.SL_MESSAGE = "No items found !!!";
                            lstExpediteur.Add(clsFactureLigneTmp);
                        }
                    }
                    else
                    {
                        clsCleapartypeprestations clsFactureLigneTmp = new clsCleapartypeprestations();
                        clsFactureLigneTmp.clsResultat = new clsResultat();
                        clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                        clsFactureLigneTmp.clsResultat.SL_MESSAGE = "No items found !!!";
                        lstExpediteur.Add(clsFactureLigneTmp);
                    }
                }
            }
            catch (SqlException sqlex)
            {
                clsCleapartypeprestations clsFactureLigneTmp = new clsCleapartypeprestations();
                clsFactureLigneTmp.clsResultat = new clsResultat();
                clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                clsFactureLigneTmp.clsResultat.SL_MESSAGE = sqlex.Message;
                lstExpediteur.Add(clsFactureLigneTmp);
            }
            catch (Exception ex)
            {
                clsCleapartypeprestations clsFactureLigneTmp = new clsCleapartypeprestations();
                clsFactureLigneTmp.clsResultat = new clsResultat();
                clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                clsFactureLigneTmp.clsResultat.SL_MESSAGE = ex.Message;
                lstExpediteur.Add(clsFactureLigneTmp);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            return lstExpediteur;
        }


        public clsCleaprestationfrequence pvgMajFrequencePrestation(List<clsCleaprestationfrequence> Objets)
        {
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objenvoi = new clsObjetEnvoi();
            objenvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objenvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objenvoi.OE_D;
            clsDonnee.vogUtilisateur = objenvoi.OE_X;
            List<clsCleaprestationfrequence> lstExpediteur = new List<clsCleaprestationfrequence>();
            CultureInfo US = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = US;
            foreach (clsCleaprestationfrequence item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsCleaprestationfrequence clsFactureLigneTmp = new clsCleaprestationfrequence();
                    clsFactureLigneTmp.clsResultat = new clsResultat();
                    clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsFactureLigneTmp.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    lstExpediteur.Add(clsFactureLigneTmp);
                    return lstExpediteur[0];
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaprestationfrequence clsFactureLigneTmp = new clsCleaprestationfrequence();
                    clsFactureLigneTmp.clsResultat = new clsResultat();
                    clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsFactureLigneTmp.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    lstExpediteur.Add(clsFactureLigneTmp);
                    return lstExpediteur[0];
                }
                if (string.IsNullOrEmpty(item.PF_CODENATUREPRESTATIONFREQUENCE) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCleaprestationfrequence clsFactureLigneTmp = new clsCleaprestationfrequence();
                    clsFactureLigneTmp.clsResultat = new clsResultat();
                    clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsFactureLigneTmp.clsResultat.SL_MESSAGE = "Mandatory input !!! PF_CODENATUREPRESTATIONFREQUENCE";
                    lstExpediteur.Add(clsFactureLigneTmp);
                    return lstExpediteur[0];
                }
                if (string.IsNullOrEmpty(item.PF_LIBELLEPRESTATIONFREQUENCE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaprestationfrequence clsFactureLigneTmp = new clsCleaprestationfrequence();
                    clsFactureLigneTmp.clsResultat = new clsResultat();
                    clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsFactureLigneTmp.clsResultat.SL_MESSAGE = "Mandatory input !!! PF_LIBELLEPRESTATIONFREQUENCE";
                    lstExpediteur.Add(clsFactureLigneTmp);
                    return lstExpediteur[0];
                }
                if (string.IsNullOrEmpty(item.PF_ACTIF) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCleaprestationfrequence clsFactureLigneTmp = new clsCleaprestationfrequence();
                    clsFactureLigneTmp.clsResultat = new clsResultat();
                    clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsFactureLigneTmp.clsResultat.SL_MESSAGE = "Mandatory input !!! PF_ACTIF";
                    lstExpediteur.Add(clsFactureLigneTmp);
                    return lstExpediteur[0];
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsCleaprestationfrequence item in Objets)
                {
                    objenvoi = new clsObjetEnvoi();
                    clsCleaprestationfrequenceWSBLL clsCleaprestationfrequenceWSBLL = new clsCleaprestationfrequenceWSBLL();
                    DrariRex.BOJ.clsCleaprestationfrequence clsCleaprestationfrequenceBOJ = new DrariRex.BOJ.clsCleaprestationfrequence();
                    clsCleaprestationfrequenceBOJ.PF_CODENATUREPRESTATIONFREQUENCE = item.PF_CODENATUREPRESTATIONFREQUENCE;
                    clsCleaprestationfrequenceBOJ.PF_LIBELLEPRESTATIONFREQUENCE = item.PF_LIBELLEPRESTATIONFREQUENCE;
                    clsCleaprestationfrequenceBOJ.PF_ACTIF = item.PF_ACTIF;
                    clsCleaprestationfrequenceBOJ.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;
                    objRetour.SetValue(true, clsCleaprestationfrequenceWSBLL.pvgMiseajour(clsDonnee, clsCleaprestationfrequenceBOJ, objenvoi), "Operation successfully completed !!!");
                    if (objRetour.OR_BOOLEEN)
                    {
                        clsCleaprestationfrequence clsFactureLigneTmp = new clsCleaprestationfrequence();
                        clsFactureLigneTmp.clsResultat = new clsResultat();
                        clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsFactureLigneTmp.clsResultat.SL_RESULTAT = "TRUE";
                        clsFactureLigneTmp.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        lstExpediteur.Add(clsFactureLigneTmp);
                    }
                }
            }
            catch (SqlException sqlex)
            {
                objRetour.OR_BOOLEEN = false;
                clsCleaprestationfrequence clsFactureLigneTmp = new clsCleaprestationfrequence();
                clsFactureLigneTmp.clsResultat = new clsResultat();
                clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                clsFactureLigneTmp.clsResultat.SL_MESSAGE = sqlex.Message;
                lstExpediteur.Add(clsFactureLigneTmp);
            }
            catch (Exception ex)
            {
                objRetour.OR_BOOLEEN = false;
                clsCleaprestationfrequence clsFactureLigneTmp = new clsCleaprestationfrequence();
                clsFactureLigneTmp.clsResultat = new clsResultat();
                clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                clsFactureLigneTmp.clsResultat.SL_MESSAGE = ex.Message;
                lstExpediteur.Add(clsFactureLigneTmp);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            return lstExpediteur[lstExpediteur.Count - 1];
        }
        public List<clsCleaprestationfrequence> pvgListeFrequencePrestation(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objenvoi = new clsObjetEnvoi();
            objenvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objenvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objenvoi.OE_D;
            clsDonnee.vogUtilisateur = objenvoi.OE_X;
            List<clsCleaprestationfrequence> lstExpediteur = new List<clsCleaprestationfrequence>();
            CultureInfo US = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = US;
            foreach (clsObjetEnvoiListe itemListes in Objets)
            {
                if (itemListes.clsObjetEnvoi == null)
                {
                    clsCleaprestationfrequence clsFactureLigneTmp = new clsCleaprestationfrequence();
                    clsFactureLigneTmp.clsResultat = new clsResultat();
                    clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsFactureLigneTmp.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    lstExpediteur.Add(clsFactureLigneTmp);
                    return lstExpediteur;
                }
                if (string.IsNullOrEmpty(itemListes.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCleaprestationfrequence clsFactureLigneTmp = new clsCleaprestationfrequence();
                    clsFactureLigneTmp.clsResultat = new clsResultat();
                    clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsFactureLigneTmp.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    lstExpediteur.Add(clsFactureLigneTmp);
                    return lstExpediteur;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe itemListes in Objets)
                {
                    objenvoi = new clsObjetEnvoi();
                    clsCleaprestationfrequenceWSBLL clsCleaprestationfrequenceWSBLL = new clsCleaprestationfrequenceWSBLL();
                    objenvoi.OE_PARAM = itemListes.OE_PARAM;
                    objRetour.SetValue(true, clsCleaprestationfrequenceWSBLL.pvgChargerDansDataSet(clsDonnee, objenvoi), "Operation successfully completed !!!");
                    if (objRetour.OR_BOOLEEN)
                    {
                        if (objRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item in objRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCleaprestationfrequence clsFactureLigneTmp = new clsCleaprestationfrequence();
                                clsFactureLigneTmp.clsResultat = new clsResultat();
                                clsFactureLigneTmp.PF_CODENATUREPRESTATIONFREQUENCE = item["PF_CODENATUREPRESTATIONFREQUENCE"].ToString();
                                clsFactureLigneTmp.PF_LIBELLEPRESTATIONFREQUENCE = item["PF_LIBELLEPRESTATIONFREQUENCE"].ToString();
                                clsFactureLigneTmp.PF_ACTIF = item["PF_ACTIF"].ToString();
                                clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsFactureLigneTmp.clsResultat.SL_RESULTAT = "TRUE";
                                clsFactureLigneTmp.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                lstExpediteur.Add(clsFactureLigneTmp);
                            }
                        }
                        else
                        {
                            clsCleaprestationfrequence clsFactureLigneTmp = new clsCleaprestationfrequence();
                            clsFactureLigneTmp.clsResultat = new clsResultat();
                            clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                            clsFactureLigneTmp.clsResultat.SL_MESSAGE = "No items found !!!";
                            lstExpediteur.Add(clsFactureLigneTmp);
                        }
                    }
                    else
                    {
                        clsCleaprestationfrequence clsFactureLigneTmp = new clsCleaprestationfrequence();
                        clsFactureLigneTmp.clsResultat = new clsResultat();
                        clsFactureLigneTmp.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                        clsFactureLigneTmp.clsResultat.SL_MESSAGE = "No items found !!!";
                        lstExpediteur.Add(clsFactureLigneTmp);
                    }
                }
            }
            catch (SqlException sqlex)
            {
                clsCleaprestationfrequence clsFactureLigneTmp = new clsCleaprestationfrequence();
                clsFactureLigneTmp.clsResultat = new clsResultat();
                clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                clsFactureLigneTmp.clsResultat.SL_MESSAGE = sqlex.Message;
                lstExpediteur.Add(clsFactureLigneTmp);
            }
            catch (Exception ex)
            {
                clsCleaprestationfrequence clsFactureLigneTmp = new clsCleaprestationfrequence();
                clsFactureLigneTmp.clsResultat = new clsResultat();
                clsFactureLigneTmp.clsResultat.SL_RESULTAT = "FALSE";
                clsFactureLigneTmp.clsResultat.SL_MESSAGE = ex.Message;
                lstExpediteur.Add(clsFactureLigneTmp);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            return lstExpediteur;
        }
    }
}
