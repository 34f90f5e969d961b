/*
 * Four service operations share one pattern. Each copies two AppSettings values onto the shared
 * clsDonnee, switches the thread culture to fr-FR, validates every input item, then processes the
 * items one by one between pvgDemarrerTransaction and pvgTerminerTransaction. Results come back as
 * items whose clsResultat holds TRUE or FALSE and a message. pvgMajJourneeTravail and
 * pvgMajCompteCollectif copy each input onto a BOJ object, send it to the BLL pvgMiseajour and
 * return one result item. pvgListeJourneeTravail and pvgListeJourneeTravailCombo forward OE_PARAM
 * to a BLL DataSet loader and return one item per row.
 */
using DrariRex.BOJ;
using DrariRex.DTO;
using DrariRex.WSTOOLS;
using System;
using System.Threading;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.Globalization;
using DrariRex.WSBLL;
using DrariRex.DTO.Common;
using clsJourneetravail = DrariRex.DTO.clsJourneetravail;
using clsComptecollectif = DrariRex.DTO.clsComptecollectif;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        /// <summary>
        /// Applies each input through clsJourneetravailWSBLL.pvgMiseajour and returns only the last
        /// item added to the local list. That is the error item if an exception occurred, otherwise
        /// the SUCCESS item of the last update whose OR_BOOLEEN was true. For example, with three
        /// inputs where two succeed and the third throws, the list is SUCCESS, SUCCESS, FALSE, and
        /// the FALSE item is returned.
        /// </summary>
        public clsJourneetravail pvgMajJourneeTravail(List<clsJourneetravail> Objets)
        {
            var dataOperation = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // These values are set on clsDonnee before any validation, so they change even when
            // the input is rejected.
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsJourneetravail> list = new List<clsJourneetravail>();
            // DateTime.Parse below reads JT_DATEJOURNEETRAVAIL with this culture, so in a
            // slash-separated date the day is read before the month.
            var cult = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cult;

            // Validation covers the whole batch before the transaction starts. The first failing
            // check returns a one-item GNE0001 result, and no input is updated.
            foreach (clsJourneetravail Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsJourneetravail objRetour = new clsJourneetravail();
                    objRetour.clsResultat = new clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    list.Add(objRetour);
                    return list[0];
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsJourneetravail objRetour = new clsJourneetravail();
                    objRetour.clsResultat = new clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    list.Add(objRetour);
                    return list[0];
                }
                // Required fields depend on TYPEOPERATION. "0" needs date, status and agent; "1"
                // needs those plus AN_CODEANTENNE; "2" needs only AN_CODEANTENNE. Any other
                // non-empty value passes all of these checks. Because the checks run in this
                // order, the antenna message is reported before the date, status and agent
                // messages.
                if ((string.IsNullOrEmpty(Objet.AN_CODEANTENNE)) && (Objet.clsObjetEnvoi.TYPEOPERATION == "1" || Objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsJourneetravail objRetour = new clsJourneetravail();
                    objRetour.clsResultat = new clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! AN_CODEANTENNE";
                    list.Add(objRetour);
                    return list[0];
                }
                if ((string.IsNullOrEmpty(Objet.JT_DATEJOURNEETRAVAIL)) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsJourneetravail objRetour = new clsJourneetravail();
                    objRetour.clsResultat = new clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! JT_DATEJOURNEETRAVAIL";
                    list.Add(objRetour);
                    return list[0];
                }
                if ((string.IsNullOrEmpty(Objet.JT_STATUT)) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsJourneetravail objRetour = new clsJourneetravail();
                    objRetour.clsResultat = new clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! JT_STATUT";
                    list.Add(objRetour);
                    return list[0];
                }

                if ((string.IsNullOrEmpty(Objet.AG_CODEAGENT)) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsJourneetravail objRetour = new clsJourneetravail();
                    objRetour.clsResultat = new clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! AG_CODEAGENT";
                    list.Add(objRetour);
                    return list[0];
                }
            }

            try
            {
                // This point is reached only after every item has passed validation. Rejected
                // input returns before this try, so finally does not run for it.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsJourneetravail Objet in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsJourneetravailWSBLL clsJourneetravailWSBLL = new clsJourneetravailWSBLL();
                    DrariRex.BOJ.clsJourneetravail parClsJourneetravail = new DrariRex.BOJ.clsJourneetravail();

                    parClsJourneetravail.AN_CODEANTENNE = Objet.AN_CODEANTENNE;
                    // The text is parsed with the fr-FR thread culture. Text that does not parse
                    // throws, and the general catch below records the message and stops the loop.
                    parClsJourneetravail.JT_DATEJOURNEETRAVAIL = DateTime.Parse(Objet.JT_DATEJOURNEETRAVAIL);
                    parClsJourneetravail.JT_STATUT = Objet.JT_STATUT;

                    parClsJourneetravail.AG_CODEAGENT = Objet.AG_CODEAGENT;
                    // TYPEOPERATION is carried on the BOJ object itself. The clsObjetEnvoi passed
                    // alongside it holds only OE_PARAM.
                    parClsJourneetravail.TYPEOPERATION = Objet.clsObjetEnvoi.TYPEOPERATION;

                    // OE_PARAM holds the antenna code followed by the date exactly as received,
                    // not the parsed DateTime.
                    clsObjetEnvoi.OE_PARAM = new string[] { parClsJourneetravail.AN_CODEANTENNE, Objet.JT_DATEJOURNEETRAVAIL };
                    dataOperation.SetValue(true,
                        clsJourneetravailWSBLL.pvgMiseajour(clsDonnee, parClsJourneetravail, clsObjetEnvoi),
                        "Operation successfully completed !!!");

                    // A false OR_BOOLEEN adds no item for this input. The list therefore records
                    // only successful updates and at most one exception item.
                    if (dataOperation.OR_BOOLEEN ==true)
                    {
                        clsJourneetravail newObj = new clsJourneetravail();
                        newObj.clsResultat = new clsResultat();
                        newObj.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        newObj.clsResultat.SL_RESULTAT = "TRUE";
                        newObj.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        list.Add(newObj);

                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Forcing OR_BOOLEEN to false makes finally pass true to pvgTerminerTransaction
                // after any exception. The item built here has no SL_CODEMESSAGE.
                dataOperation.OR_BOOLEEN = false;
                clsJourneetravail objRetour = new clsJourneetravail();
                objRetour.clsResultat = new clsResultat();
                objRetour.clsResultat.SL_RESULTAT = "FALSE";
                objRetour.clsResultat.SL_MESSAGE = ex.Message;
                list.Add(objRetour);
            }
            catch (Exception ex)
            {
                dataOperation.OR_BOOLEEN = false;
                clsJourneetravail objRetour = new clsJourneetravail();
                objRetour.clsResultat = new clsResultat();
                objRetour.clsResultat.SL_RESULTAT = "FALSE";
                objRetour.clsResultat.SL_MESSAGE = ex.Message;
                list.Add(objRetour);
            }
            finally
            {
                // The argument is true when the last recorded outcome is false, including after
                // either catch block.
                clsDonnee.pvgTerminerTransaction(!dataOperation.OR_BOOLEEN);
            }

            return list[list.Count - 1];

        }

        /// <summary>
        /// Loads rows for each request's OE_PARAM through
        /// clsJourneetravailWSBLL.pvgChargerDansDataSet. It returns every item built, in request
        /// order: one per row of the first table, or one GNE0280 item when the table is empty or
        /// OR_BOOLEEN is false.
        /// </summary>
        public List<clsJourneetravail> pvgListeJourneeTravail(List<clsObjetEnvoiListe> Objets)
        {

            var dataOperation = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsJourneetravail> list = new List<clsJourneetravail>();
            var cult = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cult;


            // Only clsObjetEnvoi and a non-empty TYPEOPERATION are required, and OE_PARAM is not
            // checked. An empty Objets list skips both loops and returns an empty list.
            foreach (clsObjetEnvoiListe Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsJourneetravail objRetour = new clsJourneetravail();
                    objRetour.clsResultat = new clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    list.Add(objRetour);
                    return list;
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsJourneetravail objRetour = new clsJourneetravail();
                    objRetour.clsResultat = new clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    list.Add(objRetour);
                    return list;
                }
                

            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

   
 
                foreach (clsObjetEnvoiListe Objet in Objets)
                {

                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsJourneetravailWSBLL clsJourneetravailWSBLL = new clsJourneetravailWSBLL();

                    // Only OE_PARAM reaches the BLL call. TYPEOPERATION is validated above but not
                    // forwarded.
                    clsObjetEnvoi.OE_PARAM = Objet.OE_PARAM;

                    dataOperation.SetValue(true,
                        clsJourneetravailWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi),
                        "Operation successfully completed !!!");

                    if (dataOperation.OR_BOOLEEN ==true)
                    {

                        // Only Tables[0] is read. For example, two requests giving 3 rows and then
                        // none produce 4 items: 3 SUCCESS followed by 1 GNE0280.
                        if (dataOperation.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow Enreg in dataOperation.OR_DATASET.Tables[0].Rows)
                            {

                                clsJourneetravail newObj = new clsJourneetravail();
                                newObj.clsResultat = new clsResultat();

                                newObj.AN_CODEANTENNE = Enreg["AN_CODEANTENNE"].ToString();
                                // The date cell is passed as a string to pvgFormaterDate. The
                                // antenna code and status are copied as plain text.
                                newObj.JT_DATEJOURNEETRAVAIL = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(Enreg["JT_DATEJOURNEETRAVAIL"].ToString());
                                newObj.JT_STATUT = Enreg["JT_STATUT"].ToString();


                                newObj.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                newObj.clsResultat.SL_RESULTAT = "TRUE";
                                newObj.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                list.Add(newObj);

                            }
                        }
                        else
                        {
                            clsJourneetravail newObj = new clsJourneetravail();
                            newObj.clsResultat = new clsResultat();
                            newObj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            newObj.clsResultat.SL_RESULTAT = "FALSE";
                            newObj.clsResultat.SL_MESSAGE = "No items found !!!";
                            list.Add(newObj);

                        }

                    }
                    else
                    {
                        clsJourneetravail newObj = new clsJourneetravail();
                        newObj.clsResultat = new clsResultat();
                        newObj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        newObj.clsResultat.SL_RESULTAT = "FALSE";
                        newObj.clsResultat.SL_MESSAGE = "No items found !!!";
                        list.Add(newObj);

                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // These catch blocks leave OR_BOOLEEN unchanged. Items already added are kept, one
                // FALSE item with the exception text is appended, and later requests are skipped.
                clsJourneetravail objRetour = new clsJourneetravail();
                objRetour.clsResultat = new clsResultat();
                objRetour.clsResultat.SL_RESULTAT = "FALSE";
                objRetour.clsResultat.SL_MESSAGE = ex.Message;
                list.Add(objRetour);
            }
            catch (Exception ex)
            {
                clsJourneetravail objRetour = new clsJourneetravail();
                objRetour.clsResultat = new clsResultat();
                objRetour.clsResultat.SL_RESULTAT = "FALSE";
                objRetour.clsResultat.SL_MESSAGE = ex.Message;
                list.Add(objRetour);
            }
            finally
            {
                // pvgTerminerTransaction receives the negation of OR_BOOLEEN from the last
                // SetValue call, or of its initial value if none completed.
                clsDonnee.pvgTerminerTransaction(!dataOperation.OR_BOOLEEN);
            }

            return list;

        }

        /// <summary>
        /// Follows the same flow as pvgListeJourneeTravail, but calls
        /// pvgChargerDansDataSetPourCombo and fills only the date and status for each row, leaving
        /// AN_CODEANTENNE unset.
        /// </summary>
        public List<clsJourneetravail> pvgListeJourneeTravailCombo(List<clsObjetEnvoiListe> Objets)
        {

            var dataOperation = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsJourneetravail> list = new List<clsJourneetravail>();
            var cult = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cult;


            // Checks every request before any loading. A missing clsObjetEnvoi or an empty
            // TYPEOPERATION returns a single GNE0001 item, and the transaction is never begun.
            foreach (clsObjetEnvoiListe Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsJourneetravail objRetour = new clsJourneetravail();
                    objRetour.clsResultat = new clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    list.Add(objRetour);
                    return list;
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsJourneetravail objRetour = new clsJourneetravail();
                    objRetour.clsResultat = new clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    list.Add(objRetour);
                    return list;
                }

            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe Objet in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsJourneetravailWSBLL clsJourneetravailWSBLL = new clsJourneetravailWSBLL();

                    clsObjetEnvoi.OE_PARAM = Objet.OE_PARAM;

                    dataOperation.SetValue(true,
                        clsJourneetravailWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi),
                        "Operation successfully completed !!!");

                    if (dataOperation.OR_BOOLEEN ==true)
                    {
                        if (dataOperation.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow Enreg in dataOperation.OR_DATASET.Tables[0].Rows)
                            {

                                clsJourneetravail newObj = new clsJourneetravail();
                                newObj.clsResultat = new clsResultat();
                                
                                // The cell text is parsed and then rewritten with
                                // ToShortDateString under fr-FR, giving a dd/MM/yyyy string
                                // without the time part. A cell that does not parse throws and
                                // ends the loop through the general catch.
                                newObj.JT_DATEJOURNEETRAVAIL = DateTime.Parse(Enreg["JT_DATEJOURNEETRAVAIL"].ToString()).ToShortDateString();
                                newObj.JT_STATUT = Enreg["JT_STATUT"].ToString();

                                newObj.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                newObj.clsResultat.SL_RESULTAT = "TRUE";
                                newObj.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                list.Add(newObj);

                            }
                        }
                        else
                        {
                            // An empty first table yields one GNE0280 item for this request, and
                            // the loop moves on to the next request.
                            clsJourneetravail newObj = new clsJourneetravail();
                            newObj.clsResultat = new clsResultat();
                            newObj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            newObj.clsResultat.SL_RESULTAT = "FALSE";
                            newObj.clsResultat.SL_MESSAGE = "No items found !!!";
                            list.Add(newObj);

                        }

                    }
                    else
                    {
                        clsJourneetravail newObj = new clsJourneetravail();
                        newObj.clsResultat = new clsResultat();
                        newObj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        newObj.clsResultat.SL_RESULTAT = "FALSE";
                        newObj.clsResultat.SL_MESSAGE = "No items found !!!";
                        list.Add(newObj);

                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Rows added before the exception stay in the returned list, followed by this
                // FALSE item without SL_CODEMESSAGE.
                clsJourneetravail objRetour = new clsJourneetravail();
                objRetour.clsResultat = new clsResultat();
                objRetour.clsResultat.SL_RESULTAT = "FALSE";
                objRetour.clsResultat.SL_MESSAGE = ex.Message;
                list.Add(objRetour);
            }
            catch (Exception ex)
            {
                clsJourneetravail objRetour = new clsJourneetravail();
                objRetour.clsResultat = new clsResultat();
                objRetour.clsResultat.SL_RESULTAT = "FALSE";
                objRetour.clsResultat.SL_MESSAGE = ex.Message;
                list.Add(objRetour);
            }
            finally
            {
                // The argument comes from the last SetValue call, because neither catch block here
                // changes OR_BOOLEEN.
                clsDonnee.pvgTerminerTransaction(!dataOperation.OR_BOOLEEN);
            }

            return list;

        }   

        /// <summary>
        /// Has the same shape as pvgMajJourneeTravail for clsComptecollectif: validate all inputs,
        /// update each through clsComptecollectifWSBLL.pvgMiseajour, then return the last item
        /// added. Either TYPEOPERATION "1" or "2" requires CL_CODECOMPTECOLLECTIF, while "0" or "1"
        /// requires ET_CODEETABLISSEMENT, CL_LIBELLECOMPTECOLLECTIF and CL_NUMEROCOMPTECOLLECTIF.
        /// Any other non-empty value passes these checks.
        /// </summary>
        public clsComptecollectif pvgMajCompteCollectif(List<clsComptecollectif> Objets)
        {
            var dataOperation = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsComptecollectif> list = new List<clsComptecollectif>();
            var cult = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cult;

            // Any failing item returns a one-item GNE0001 result before pvgDemarrerTransaction, so
            // no update runs for the batch.
            foreach (clsComptecollectif Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsComptecollectif objRetour = new clsComptecollectif();
                    objRetour.clsResultat = new clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    list.Add(objRetour);
                    return list[0];
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsComptecollectif objRetour = new clsComptecollectif();
                    objRetour.clsResultat = new clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    list.Add(objRetour);
                    return list[0];
                }
                // The checks run in this order, so for TYPEOPERATION "1" a missing account code is
                // reported before a missing establishment, label or number.
                if ((string.IsNullOrEmpty(Objet.CL_CODECOMPTECOLLECTIF)) && (Objet.clsObjetEnvoi.TYPEOPERATION == "1" || Objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsComptecollectif objRetour = new clsComptecollectif();
                    objRetour.clsResultat = new clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! CL_CODECOMPTECOLLECTIF";
                    list.Add(objRetour);
                    return list[0];
                }
                if ((string.IsNullOrEmpty(Objet.ET_CODEETABLISSEMENT)) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsComptecollectif objRetour = new clsComptecollectif();
                    objRetour.clsResultat = new clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_CODEETABLISSEMENT";
                    list.Add(objRetour);
                    return list[0];
                }
                if ((string.IsNullOrEmpty(Objet.CL_LIBELLECOMPTECOLLECTIF)) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsComptecollectif objRetour = new clsComptecollectif();
                    objRetour.clsResultat = new clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! CL_LIBELLECOMPTECOLLECTIF";
                    list.Add(objRetour);
                    return list[0];
                }
                if ((string.IsNullOrEmpty(Objet.CL_NUMEROCOMPTECOLLECTIF)) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsComptecollectif objRetour = new clsComptecollectif();
                    objRetour.clsResultat = new clsResultat();
                    objRetour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objRetour.clsResultat.SL_RESULTAT = "FALSE";
                    objRetour.clsResultat.SL_MESSAGE = "Mandatory input !!! CL_NUMEROCOMPTECOLLECTIF";
                    list.Add(objRetour);
                    return list[0];
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsComptecollectif Objet in Objets)
                {
                    // The new clsObjetEnvoi gets no OE_PARAM here. Everything pvgMiseajour
                    // receives, including TYPEOPERATION, travels in the BOJ object.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsComptecollectifWSBLL clsComptecollectifWSBLL = new clsComptecollectifWSBLL();
                    DrariRex.BOJ.clsComptecollectif parClsComptecollectif = new DrariRex.BOJ.clsComptecollectif();

                    parClsComptecollectif.CL_CODECOMPTECOLLECTIF = Objet.CL_CODECOMPTECOLLECTIF;
                    parClsComptecollectif.ET_CODEETABLISSEMENT = Objet.ET_CODEETABLISSEMENT;
                    parClsComptecollectif.CL_LIBELLECOMPTECOLLECTIF = Objet.CL_LIBELLECOMPTECOLLECTIF;
                    parClsComptecollectif.CL_NUMEROCOMPTECOLLECTIF = Objet.CL_NUMEROCOMPTECOLLECTIF;

                    parClsComptecollectif.TYPEOPERATION = Objet.clsObjetEnvoi.TYPEOPERATION;

                    dataOperation.SetValue(true,
                        clsComptecollectifWSBLL.pvgMiseajour(clsDonnee, parClsComptecollectif, clsObjetEnvoi),
                        "Operation successfully completed !!!");

                    // A false OR_BOOLEEN adds nothing for this input, so the returned item can
                    // come from an earlier input.
                    if (dataOperation.OR_BOOLEEN ==true)
                    {

                        clsComptecollectif newObj = new clsComptecollectif();
                        newObj.clsResultat = new clsResultat();
                        newObj.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        newObj.clsResultat.SL_RESULTAT = "TRUE";
                        newObj.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        list.Add(newObj);

                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Setting OR_BOOLEEN to false makes finally pass true to pvgTerminerTransaction.
                // The message is the exception text, with no SL_CODEMESSAGE.
                dataOperation.OR_BOOLEEN = false;
                clsComptecollectif objRetour = new clsComptecollectif();
                objRetour.clsResultat = new clsResultat();
                objRetour.clsResultat.SL_RESULTAT = "FALSE";
                objRetour.clsResultat.SL_MESSAGE = ex.Message;
                list.Add(objRetour);
            }
            catch (Exception ex)
            {
                dataOperation.OR_BOOLEEN = false;
                clsComptecollectif objRetour = new clsComptecollectif();
                objRetour.clsResultat = new clsResultat();
                objRetour.clsResultat.SL_RESULTAT = "FALSE";
                objRetour.clsResultat.SL_MESSAGE = ex.Message;
                list.Add(objRetour);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!dataOperation.OR_BOOLEEN);
            }

            // For example, inputs A and B both succeed: the list is SUCCESS, SUCCESS and the
            // second one is returned. If B throws instead, the list is SUCCESS, FALSE and the
            // FALSE item is returned.
            return list[list.Count - 1];

        }
   
    }
}
