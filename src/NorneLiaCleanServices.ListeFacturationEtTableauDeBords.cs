using System;
using System.Data;
using System.Collections.Generic;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using DrariRex.WSTOOLS;
using DrariRex.WSBLL;
using DrariRex.BOJ;
using System.Configuration;
using System.Data.SqlClient;
using clsFacturation = DrariRex.DTO.clsFacturation;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        public List<clsFacturation> pvgListeFacturation(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour OE_R = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            List<clsFacturation> ways = new List<clsFacturation>();

            System.Globalization.CultureInfo culturess = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culturess;

            foreach (var ii in Objets)
            {
                if (ii.clsObjetEnvoi == null)
                {
                    clsFacturation wAys = new clsFacturation();
                    wAys.clsResultat = new clsResultat();
                    wAys.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    wAys.clsResultat.SL_RESULTAT = "FALSE";
                    wAys.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    ways.Add(wAys);
                    return ways;
                }

                if (String.IsNullOrEmpty(ii.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsFacturation wAys = new clsFacturation();
                    wAys.clsResultat = new clsResultat();
                    wAys.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    wAys.clsResultat.SL_RESULTAT = "FALSE";
                    wAys.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    ways.Add(wAys);
                    return ways;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var i in Objets)
                {
                    OE = new clsObjetEnvoi();
                    clsFacturationWSBLL clsFacturationWSBLL = new clsFacturationWSBLL();

                    OE.OE_PARAM = i.OE_PARAM;
                    OE_R.SetValue(true, clsFacturationWSBLL.pvgChargerDansDataSet(clsDonnee, OE), "Operation successfully completed !!!");
                    if (OE_R.OR_BOOLEEN)
                    {
                        if (OE_R.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in OE_R.OR_DATASET.Tables[0].Rows)
                            {
                                clsFacturation clsAn = new clsFacturation();
                                clsAn.clsResultat = new clsResultat();

                                clsAn.FA_CODEFACTURATION = dr["FA_CODEFACTURATION"].ToString();
                                clsAn.AN_CODEANTENNE = dr["AN_CODEANTENNE"].ToString();
                                clsAn.NF_CODENATUREFACTURATION = dr["NF_CODENATUREFACTURATION"].ToString();
                                clsAn.CU_CODECOMPTEUTULISATEURAGENT = dr["CU_CODECOMPTEUTULISATEURAGENT"].ToString();
                                clsAn.FA_LIBELLEFACTURATION = dr["FA_LIBELLEFACTURATION"].ToString();
                                clsAn.CU_CODECOMPTEUTULISATEURACTEUR = dr["CU_CODECOMPTEUTULISATEURACTEUR"].ToString();
                                clsAn.FA_REFERENCEFACTURE = dr["FA_REFERENCEFACTURE"].ToString();
                                clsAn.FA_DATEFACTURATION = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["FA_DATEFACTURATION"].ToString());
                                clsAn.FA_DATEANNULATIONFACTURATION = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["FA_DATEANNULATIONFACTURATION"].ToString());
                                clsAn.FA_STATUT = dr["FA_STATUT"].ToString();
                                clsAn.CU_NUMEROUTILISATEUR = dr["CU_NUMEROUTILISATEUR"].ToString();
                                clsAn.CU_NOMUTILISATEUR = dr["CU_NOMUTILISATEUR"].ToString();
                                clsAn.CU_CONTACT = dr["CU_CONTACT"].ToString();
                                clsAn.CU_EMAIL = dr["CU_EMAIL"].ToString();
                                clsAn.NUMEROFACTURE = dr["NUMEROFACTURE"].ToString();

                                clsAn.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsAn.clsResultat.SL_RESULTAT = "TRUE";
                                clsAn.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                ways.Add(clsAn);
                            }
                        }
                        else
                        {
                            clsFacturation wAys = new clsFacturation();
                            wAys.clsResultat = new clsResultat();
                            wAys.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            wAys.clsResultat.SL_RESULTAT = "FALSE";
                            wAys.clsResultat.SL_MESSAGE = "No items found !!!";
                            ways.Add(wAys);
                        }

                    }
                    else
                    {
                        clsFacturation wAys = new clsFacturation();
                        wAys.clsResultat = new clsResultat();
                        wAys.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        wAys.clsResultat.SL_RESULTAT = "FALSE";
                        wAys.clsResultat.SL_MESSAGE = "No items found !!!";
                        ways.Add(wAys);
                    }
                }
            }
            catch (SqlException e)
            {
                clsFacturation wAys = new clsFacturation();
                wAys.clsResultat = new clsResultat();
                wAys.clsResultat.SL_RESULTAT = "FALSE";
                wAys.clsResultat.SL_MESSAGE = e.Message;
                ways.Add(wAys);
            }
            catch (Exception e)
            {
                clsFacturation wAys = new clsFacturation();
                wAys.clsResultat = new clsResultat();
                wAys.clsResultat.SL_RESULTAT = "FALSE";
                wAys.clsResultat.SL_MESSAGE = e.Message;
                ways.Add(wAys);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!OE_R.OR_BOOLEEN);
            }

            return ways;
        }

        public List<clsFacturation> pvgListeFacturationList(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour OE_R = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            List<clsFacturation> ways = new List<clsFacturation>();

            System.Globalization.CultureInfo culturess = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culturess;

            foreach (var ii in Objets)
            {
                if (ii.clsObjetEnvoi == null)
                {
                    clsFacturation wAys = new clsFacturation();
                    wAys.clsResultat = new clsResultat();
                    wAys.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    wAys.clsResultat.SL_RESULTAT = "FALSE";
                    wAys.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    ways.Add(wAys);
                    return ways;
                }

                if (String.IsNullOrEmpty(ii.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsFacturation wAys = new clsFacturation();
                    wAys.clsResultat = new clsResultat();
                    wAys.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    wAys.clsResultat.SL_RESULTAT = "FALSE";
                    wAys.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    ways.Add(wAys);
                    return ways;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var i in Objets)
                {
                    OE = new clsObjetEnvoi();
                    clsFacturationWSBLL clsFacturationWSBLL = new clsFacturationWSBLL();

                    OE.OE_PARAM = i.OE_PARAM;
                    OE_R.SetValue(true, clsFacturationWSBLL.pvgChargerDansDataSetList(clsDonnee, OE), "Operation successfully completed !!!");
                    if (OE_R.OR_BOOLEEN)
                    {
                        if (OE_R.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in OE_R.OR_DATASET.Tables[0].Rows)
                            {
                                clsFacturation clsAn = new clsFacturation();
                                clsAn.clsResultat = new clsResultat();

                                clsAn.FA_CODEFACTURATION = dr["FA_CODEFACTURATION"].ToString();
                                clsAn.AN_CODEANTENNE = dr["AN_CODEANTENNE"].ToString();
                                clsAn.NF_CODENATUREFACTURATION = dr["NF_CODENATUREFACTURATION"].ToString();
                                clsAn.CU_CODECOMPTEUTULISATEURAGENT = dr["CU_CODECOMPTEUTULISATEURAGENT"].ToString();
                                clsAn.FA_LIBELLEFACTURATION = dr["FA_LIBELLEFACTURATION"].ToString();
                                clsAn.CU_CODECOMPTEUTULISATEURACTEUR = dr["CU_CODECOMPTEUTULISATEURACTEUR"].ToString();
                                clsAn.FA_REFERENCEFACTURE = dr["FA_REFERENCEFACTURE"].ToString();
                                clsAn.FA_DATEFACTURATION = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["FA_DATEFACTURATION"].ToString());
                                clsAn.FA_DATEANNULATIONFACTURATION = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["FA_DATEANNULATIONFACTURATION"].ToString());
                                clsAn.FA_STATUT = dr["FA_STATUT"].ToString();
                                clsAn.CU_NUMEROUTILISATEUR = dr["CU_NUMEROUTILISATEUR"].ToString();
                                clsAn.CU_NOMUTILISATEUR = dr["CU_NOMUTILISATEUR"].ToString();
                                clsAn.CU_CONTACT = dr["CU_CONTACT"].ToString();
                                clsAn.CU_EMAIL = dr["CU_EMAIL"].ToString();
                                clsAn.NUMEROFACTURE = dr["NUMEROFACTURE"].ToString();

                                clsAn.PR_CODEPRESTATION = dr["PR_CODEPRESTATION"].ToString();
                                clsAn.PR_LIBELLEPRESTATION = dr["PR_LIBELLEPRESTATION"].ToString();
                                clsAn.PR_STATUT = dr["PR_STATUT"].ToString();
                                clsAn.FA_DATEVALIDATION = DateTime.Parse(dr["FA_DATEVALIDATION"].ToString()).ToShortDateString();
                                clsAn.FA_DATEFINTRAITEMENT = DateTime.Parse(dr["FA_DATEFINTRAITEMENT"].ToString()).ToShortDateString();

                                if (clsAn.FA_DATEFINTRAITEMENT != "01/01/1900")
                                {
                                    clsAn.PR_STATUTAVIS = true;
                                    clsAn.PR_STATUTANNULER = false;
                                }
                                else
                                {
                                    clsAn.PR_STATUTAVIS = false;
                                    if (clsAn.FA_DATEANNULATIONFACTURATION == "01/01/1900")
                                        clsAn.PR_STATUTANNULER = true;
                                }

                                /******SUIVI LOGISTIQUE******/

                                clsAn.FS_DATEDEBUT = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["FS_DATEDEBUT"].ToString());
                                clsAn.FS_DATEFIN = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["FS_DATEFIN"].ToString());
                                clsAn.FS_HEUREDEBUT = dr["FS_HEUREDEBUT"].ToString();
                                clsAn.FS_HEUREFIN = dr["FS_HEUREFIN"].ToString();

                                clsAn.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsAn.clsResultat.SL_RESULTAT = "TRUE";
                                clsAn.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                ways.Add(clsAn);
                            }
                        }
                        else
                        {
                            clsFacturation wAys = new clsFacturation();
                            wAys.clsResultat = new clsResultat();
                            wAys.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            wAys.clsResultat.SL_RESULTAT = "FALSE";
                            wAys.clsResultat.SL_MESSAGE = "No items found !!!";
                            ways.Add(wAys);
                        }

                    }
                    else
                    {
                        clsFacturation wAys = new clsFacturation();
                        wAys.clsResultat = new clsResultat();
                        wAys.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        wAys.clsResultat.SL_RESULTAT = "FALSE";
                        wAys.clsResultat.SL_MESSAGE = "No items found !!!";
                        ways.Add(wAys);
                    }
                }
            }
            catch (SqlException e)
            {
                clsFacturation wAys = new clsFacturation();
                wAys.clsResultat = new clsResultat();
                wAys.clsResultat.SL_RESULTAT = "FALSE";
                wAys.clsResultat.SL_MESSAGE = e.Message;
                ways.Add(wAys);
            }
            catch (Exception e)
            {
                clsFacturation wAys = new clsFacturation();
                wAys.clsResultat = new clsResultat();
                wAys.clsResultat.SL_RESULTAT = "FALSE";
                wAys.clsResultat.SL_MESSAGE = e.Message;
                ways.Add(wAys);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!OE_R.OR_BOOLEEN);
            }

            return ways;
        }

        public List<clsFacturation> pvgListeFacturationCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour OE_R = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            List<clsFacturation> ways = new List<clsFacturation>();

            System.Globalization.CultureInfo culturess = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culturess;

            foreach (var ii in Objets)
            {
                if (ii.clsObjetEnvoi == null)
                {
                    clsFacturation wAys = new clsFacturation();
                    wAys.clsResultat = new clsResultat();
                    wAys.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    wAys.clsResultat.SL_RESULTAT = "FALSE";
                    wAys.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    ways.Add(wAys);
                    return ways;
                }

                if (String.IsNullOrEmpty(ii.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsFacturation wAys = new clsFacturation();
                    wAys.clsResultat = new clsResultat();
                    wAys.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    wAys.clsResultat.SL_RESULTAT = "FALSE";
                    wAys.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    ways.Add(wAys);
                    return ways;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var i in Objets)
                {
                    OE = new clsObjetEnvoi();
                    clsFacturationWSBLL clsFacturationWSBLL = new clsFacturationWSBLL();

                    OE.OE_PARAM = i.OE_PARAM;
                    OE_R.SetValue(true, clsFacturationWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, OE), "Operation successfully completed !!!");
                    if (OE_R.OR_BOOLEEN)
                    {
                        if (OE_R.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in OE_R.OR_DATASET.Tables[0].Rows)
                            {
                                clsFacturation clsAn = new clsFacturation();
                                clsAn.clsResultat = new clsResultat();

                                clsAn.FA_CODEFACTURATION = dr["FA_CODEFACTURATION"].ToString();
                                clsAn.FA_LIBELLEFACTURATION = dr["FA_LIBELLEFACTURATION"].ToString();

                                clsAn.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsAn.clsResultat.SL_RESULTAT = "TRUE";
                                clsAn.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                ways.Add(clsAn);
                            }
                        }
                        else
                        {
                            clsFacturation wAys = new clsFacturation();
                            wAys.clsResultat = new clsResultat();
                            wAys.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            wAys.clsResultat.SL_RESULTAT = "FALSE";
                            wAys.clsResultat.SL_MESSAGE = "No items found !!!";
                            ways.Add(wAys);
                        }

                    }
                    else
                    {
                        clsFacturation wAys = new clsFacturation();
                        wAys.clsResultat = new clsResultat();
                        wAys.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        wAys.clsResultat.SL_RESULTAT = "FALSE";
                        wAys.clsResultat.SL_MESSAGE = "No items found !!!";
                        ways.Add(wAys);
                    }
                }
            }
            catch (SqlException e)
            {
                clsFacturation wAys = new clsFacturation();
                wAys.clsResultat = new clsResultat();
                wAys.clsResultat.SL_RESULTAT = "FALSE";
                wAys.clsResultat.SL_MESSAGE = e.Message;
                ways.Add(wAys);
            }
            catch (Exception e)
            {
                clsFacturation wAys = new clsFacturation();
                wAys.clsResultat = new clsResultat();
                wAys.clsResultat.SL_RESULTAT = "FALSE";
                wAys.clsResultat.SL_MESSAGE = e.Message;
                ways.Add(wAys);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!OE_R.OR_BOOLEEN);
            }

            return ways;
        }

        public List<clsTableauDeBord> pvgTableauDeBords(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour OE_R = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            List<clsTableauDeBord> ways = new List<clsTableauDeBord>();

            System.Globalization.CultureInfo culturess = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culturess;

            foreach (var ii in Objets)
            {
                if (ii.clsObjetEnvoi == null)
                {
                    clsTableauDeBord wAys = new clsTableauDeBord();
                    wAys.clsResultat = new clsResultat();
                    wAys.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    wAys.clsResultat.SL_RESULTAT = "FALSE";
                    wAys.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    ways.Add(wAys);
                    return ways;
                }

                if (String.IsNullOrEmpty(ii.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsTableauDeBord wAys = new clsTableauDeBord();
                    wAys.clsResultat = new clsResultat();
                    wAys.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    wAys.clsResultat.SL_RESULTAT = "FALSE";
                    wAys.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    ways.Add(wAys);
                    return ways;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var i in Objets)
                {
                    OE = new clsObjetEnvoi();
                    clsFacturationWSBLL clsFacturationWSBLL = new clsFacturationWSBLL();

                    OE.OE_PARAM = i.OE_PARAM;
                    OE_R.SetValue(true, clsFacturationWSBLL.pvgChargerDansDataSetTableauDeBordAdmin(clsDonnee, OE), "Operation successfully completed !!!");
                    if (OE_R.OR_BOOLEEN)
                    {
                        if (OE_R.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in OE_R.OR_DATASET.Tables[0].Rows)
                            {
                                clsTableauDeBord clsTableauDeBord = new clsTableauDeBord();
                                clsTableauDeBord.clsResultat = new clsResultat();
                                if (dr["TOTALOPERATEUR"].ToString() != "")
                                    clsTableauDeBord.TOTALOPERATEUR = int.Parse(dr["TOTALOPERATEUR"].ToString()).ToString();
                                else
                                    clsTableauDeBord.TOTALOPERATEUR = "0";
                                if (dr["TOTALCLIENT"].ToString() != "")
                                    clsTableauDeBord.TOTALCLIENT = dr["TOTALCLIENT"].ToString();
                                else
                                    clsTableauDeBord.TOTALCLIENT = "0";
                                if (dr["TOTALNOUVELLESCOMMANDES"].ToString() != "")
                                    clsTableauDeBord.TOTALNOUVELLESCOMMANDES = dr["TOTALNOUVELLESCOMMANDES"].ToString();
                                else
                                    clsTableauDeBord.TOTALNOUVELLESCOMMANDES = "0";
                                if (dr["TOTALCOMMANDESATRAITER"].ToString() != "")
                                    clsTableauDeBord.TOTALCOMMANDESATRAITER = dr["TOTALCOMMANDESATRAITER"].ToString();
                                else
                                    clsTableauDeBord.TOTALCOMMANDESATRAITER = "0";
                                if (dr["TOTALCOMMANDESTRAITEES"].ToString() != "")
                                    clsTableauDeBord.TOTALCOMMANDESTRAITEES = dr["TOTALCOMMANDESTRAITEES"].ToString();
                                else
                                    clsTableauDeBord.TOTALCOMMANDESTRAITEES = "0";
                                if (dr["TOTALCOMMANDESANNULEES"].ToString() != "")
                                    clsTableauDeBord.TOTALCOMMANDESANNULEES = dr["TOTALCOMMANDESANNULEES"].ToString();
                                else
                                    clsTableauDeBord.TOTALCOMMANDESANNULEES = "0";

                                clsTableauDeBord.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsTableauDeBord.clsResultat.SL_RESULTAT = "TRUE";
                                clsTableauDeBord.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                ways.Add(clsTableauDeBord);
                            }
                        }
                        else
                        {
                            clsTableauDeBord wAys = new clsTableauDeBord();
                            wAys.clsResultat = new clsResultat();
                            wAys.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            wAys.clsResultat.SL_RESULTAT = "FALSE";
                            wAys.clsResultat.SL_MESSAGE = "No items found !!!";
                            ways.Add(wAys);
                        }

                    }
                    else
                    {
                        clsTableauDeBord wAys = new clsTableauDeBord();
                        wAys.clsResultat = new clsResultat();
                        wAys.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        wAys.clsResultat.SL_RESULTAT = "FALSE";
                        wAys.clsResultat.SL_MESSAGE = "No items found !!!";
                        ways.Add(wAys);
                    }
                }
            }
            catch (SqlException e)
            {
                clsTableauDeBord wAys = new clsTableauDeBord();
                wAys.clsResultat = new clsResultat();
                wAys.clsResultat.SL_RESULTAT = "FALSE";
                wAys.clsResultat.SL_MESSAGE = e.Message;
                ways.Add(wAys);
            }
            catch (Exception e)
            {
                clsTableauDeBord wAys = new clsTableauDeBord();
                wAys.clsResultat = new clsResultat();
                wAys.clsResultat.SL_RESULTAT = "FALSE";
                wAys.clsResultat.SL_MESSAGE = e.Message;
                ways.Add(wAys);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!OE_R.OR_BOOLEEN);
            }

            return ways;
        }
    }
}
