/*
 * Lists countries and cities, and applies city changes, for the service class. Four list
 * operations turn the rows returned by clsPays1WSBLL and clsVillesWSBLL into lists of DTO records,
 * and pvgMajVille validates city records and passes each one to pvgMiseajour. Every method follows
 * the same path: it copies the OE_D and OE_X app settings onto the shared clsDonnee and sets the
 * thread culture to fr-FR. It then checks each request item before any database work, starts a
 * transaction on clsDonnee, processes the items in order and ends the transaction in finally.
 * Status travels inside each returned record's clsResultat instead of through caught exceptions:
 * SUCCESS/TRUE for data, GNE0001 for a missing input, GNE0280 for no rows, and the exception
 * message for a caught failure.
 */
using DrariRex.DTO;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Data;
using System.Configuration;
using System.Globalization;
using System.Threading;
using DrariRex.WSBLL;
using DrariRex.BOJ;
using DrariRex.WSTOOLS;


using DrariRex.DTO.Common;
using clsVilles = DrariRex.DTO.clsVilles;
using clsPays1 = DrariRex.DTO.clsPays1;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        /// <summary>
        /// Returns the full country records for every request item, concatenated in request order.
        /// Validation and the transaction are separate phases: no transaction is opened unless
        /// every item passes, so a rejected request does no database work. Failures come back as
        /// records too, so the caller has to inspect clsResultat.SL_RESULTAT on each entry rather
        /// than rely on the list length.
        /// </summary>
        public List<clsPays1> pvgListePays(List<clsObjetEnvoiListe> Objets)
        {
            // One return holder is reused for every item, so when finally runs, its OR_BOOLEEN is
            // the value left by the last item processed, or the initial value if the loop never
            // ran.
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();
            // AppSettings returns null for a missing key, and that null is then passed on to
            // clsDonnee unchanged.
            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // These assignments change clsDonnee, which every method here shares and passes to
            // each BLL call. They run before the transaction is started and before any BLL call
            // receives it.
            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;

            List<clsPays1> loListePays = new List<clsPays1>();

            // Setting CurrentCulture to fr-FR changes how this thread formats and parses numbers
            // and dates, including the ToString calls on row values below. The setting is not
            // restored when the method returns.
            CultureInfo ci = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            //contrôles des options obligatoires
            foreach (clsObjetEnvoiListe loObjEnvoiListe in Objets)
            {
                // The check stops at the first bad item and returns a list holding only that one
                // error record, even if earlier items were valid. If Objets itself is null, this
                // foreach throws before the try block, so the exception reaches the caller instead
                // of becoming a record.
                if (loObjEnvoiListe.clsObjetEnvoi == null)
                {
                    clsPays1 _clsPays1 = new clsPays1();
                    _clsPays1.clsResultat = new clsResultat();
                    _clsPays1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsPays1.clsResultat.SL_RESULTAT = "FALSE";
                    _clsPays1.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    loListePays.Add(_clsPays1);
                    return loListePays;
                }
                // IsNullOrEmpty rejects both null and the empty string; a whitespace value such as
                // a single space passes this check.
                if (String.IsNullOrEmpty(loObjEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPays1 _clsPays1 = new clsPays1();
                    _clsPays1.clsResultat = new clsResultat();
                    _clsPays1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsPays1.clsResultat.SL_RESULTAT = "FALSE";
                    _clsPays1.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    loListePays.Add(_clsPays1);
                    return loListePays;
                }
            }
            // The try also covers pvgDemarrerTransaction, so a failure while starting the
            // transaction is turned into an error record, and finally still calls
            // pvgTerminerTransaction.
            try
            {
                //on démarre une transation
                clsDonnee.pvgDemarrerTransaction();

                //Lancer le traitement pour chaque objetenvoi  
                foreach (clsObjetEnvoiListe loObjEnvoiListe in Objets)
                {
                    // Each item gets a fresh send object carrying only its OE_PARAM. The OE_D and
                    // OE_X values set on the first instance do not travel with it and reach the
                    // BLL only through clsDonnee.
                    loObjetEnvoi = new clsObjetEnvoi();
                    clsPays1WSBLL loPays1WSBLL = new clsPays1WSBLL();

                    // The BLL result goes into SetValue next, and the branch below then reads
                    // OR_BOOLEEN and OR_DATASET back from loObjetRetour.
                    loObjetEnvoi.OE_PARAM = loObjEnvoiListe.OE_PARAM;
                    //traitement
                    loObjetRetour.SetValue(true, loPays1WSBLL.pvgChargerDansDataSet(clsDonnee, loObjetEnvoi), "Operation successfully completed !!!");
                    //contrôle retour d'erreur
                    if (loObjetRetour.OR_BOOLEEN == true)
                    {

                        // Only the first table of the returned DataSet is read. A DataSet with no
                        // tables, or a null OR_DATASET, throws here and ends in the general catch
                        // below.
                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow liveRow in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPays1 _clsPays1 = new clsPays1();
                                _clsPays1.clsResultat = new clsResultat();
                                // Column names must match the query exactly; an unknown name
                                // throws ArgumentException. ToString turns a DBNull value into an
                                // empty string, so a null code_iso arrives as an empty string
                                // rather than null, and numeric or date columns are formatted with
                                // the fr-FR culture set above.
                                _clsPays1.id_pays1 = liveRow["id_pays"].ToString();
                                _clsPays1.code_pays1 = liveRow["code_pays"].ToString();
                                _clsPays1.nom_pays1 = liveRow["nom_pays"].ToString();
                                _clsPays1.top_actif = liveRow["top_actif"].ToString();
                                _clsPays1.code_iso = liveRow["code_iso"].ToString();
                                _clsPays1.devise_monetaire = liveRow["devise_monetaire"].ToString();

                                // Each row yields one record with its own success status. For two
                                // request items whose queries return 3 and 0 rows, the list holds
                                // 3 SUCCESS records followed by one GNE0280 record.
                                _clsPays1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                _clsPays1.clsResultat.SL_RESULTAT = "TRUE";
                                _clsPays1.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                loListePays.Add(_clsPays1);
                            }
                        }
                        else
                        {
                            // An empty first table still yields one record, so an item that
                            // reaches this point always adds at least one entry.
                            clsPays1 _clsPays1 = new clsPays1();
                            _clsPays1.clsResultat = new clsResultat();
                            _clsPays1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            _clsPays1.clsResultat.SL_RESULTAT = "FALSE";
                            _clsPays1.clsResultat.SL_MESSAGE = "No items found !!!";
                            loListePays.Add(_clsPays1);
                        }
                    }
                    else
                    {
                        // This branch sends the same GNE0280 code and message as the empty-table
                        // case, so the caller cannot tell a false OR_BOOLEEN from a query that
                        // returned no rows.
                        clsPays1 _clsPays1 = new clsPays1();
                        _clsPays1.clsResultat = new clsResultat();
                        _clsPays1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        _clsPays1.clsResultat.SL_RESULTAT = "FALSE";
                        _clsPays1.clsResultat.SL_MESSAGE = "No items found !!!";
                        loListePays.Add(_clsPays1);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                // SL_CODEMESSAGE is not set in either catch, so these records carry only FALSE and
                // the exception text. Records already added for earlier items stay in the list,
                // and the items after the failing one are not processed.
                clsPays1 _clsPays1 = new clsPays1();
                _clsPays1.clsResultat = new clsResultat();
                _clsPays1.clsResultat.SL_RESULTAT = "FALSE";
                _clsPays1.clsResultat.SL_MESSAGE = err.Message;
                loListePays.Add(_clsPays1);
            }
            catch (Exception Err)
            {
                // Besides database errors, this catches failures from the row mapping above, such
                // as a missing column or table.
                clsPays1 _clsPays1 = new clsPays1();
                _clsPays1.clsResultat = new clsResultat();
                _clsPays1.clsResultat.SL_RESULTAT = "FALSE";
                _clsPays1.clsResultat.SL_MESSAGE = Err.Message;
                loListePays.Add(_clsPays1);

            }

            finally
            {
                // The argument is the negation of the last OR_BOOLEEN. Neither catch here changes
                // that flag, so after an exception it still holds the value from the last
                // completed SetValue, or the initial value if none completed.
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }

            // Returns the list built so far: row records and no-item records, with at most one
            // exception record at its end.
            return loListePays;
        }

        /// <summary>
        /// Same flow as pvgListePays, but it calls pvgChargerDansDataSetPourCombo and fills only
        /// the id and name of each country.
        /// </summary>
        public List<clsPays1> pvgListePaysCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();
            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;

            List<clsPays1> loListePays = new List<clsPays1>();

            CultureInfo ci = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            //contrôles des options obligatoires
            foreach (clsObjetEnvoiListe loObjEnvoiListe in Objets)
            {
                // Validation mirrors pvgListePays. An empty Objets list passes it, so a
                // transaction is started and ended, and an empty list is returned.
                if (loObjEnvoiListe.clsObjetEnvoi == null)
                {
                    clsPays1 _clsPays1 = new clsPays1();
                    _clsPays1.clsResultat = new clsResultat();
                    _clsPays1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsPays1.clsResultat.SL_RESULTAT = "FALSE";
                    _clsPays1.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    loListePays.Add(_clsPays1);
                    return loListePays;
                }
                if (String.IsNullOrEmpty(loObjEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPays1 _clsPays1 = new clsPays1();
                    _clsPays1.clsResultat = new clsResultat();
                    _clsPays1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsPays1.clsResultat.SL_RESULTAT = "FALSE";
                    _clsPays1.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    loListePays.Add(_clsPays1);
                    return loListePays;
                }
            }
            try
            {
                //on démarre une transation
                clsDonnee.pvgDemarrerTransaction();

                //Lancer le traitement pour chaque objetenvoi  
                foreach (clsObjetEnvoiListe loObjEnvoiListe in Objets)
                {
                    loObjetEnvoi = new clsObjetEnvoi();
                    // A new BLL instance is created for each item; only clsDonnee and
                    // loObjetRetour carry over between items.
                    clsPays1WSBLL loPays1WSBLL = new clsPays1WSBLL();

                    loObjetEnvoi.OE_PARAM = loObjEnvoiListe.OE_PARAM;
                    //traitement
                    loObjetRetour.SetValue(true, loPays1WSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, loObjetEnvoi), "Operation successfully completed !!!");
                    //contrôle retour d'erreur
                    if (loObjetRetour.OR_BOOLEEN == true)
                    {

                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow liveRow in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPays1 _clsPays1 = new clsPays1();
                                _clsPays1.clsResultat = new clsResultat();
                                // Only id_pays and nom_pays are read, so code_pays1, top_actif,
                                // code_iso and devise_monetaire stay at their defaults in these
                                // records.
                                _clsPays1.id_pays1 = liveRow["id_pays"].ToString();
                                _clsPays1.nom_pays1 = liveRow["nom_pays"].ToString();

                                _clsPays1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                _clsPays1.clsResultat.SL_RESULTAT = "TRUE";
                                _clsPays1.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                loListePays.Add(_clsPays1);
                            }
                        }
                        else
                        {
                            clsPays1 _clsPays1 = new clsPays1();
                            _clsPays1.clsResultat = new clsResultat();
                            _clsPays1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            _clsPays1.clsResultat.SL_RESULTAT = "FALSE";
                            _clsPays1.clsResultat.SL_MESSAGE = "No items found !!!";
                            loListePays.Add(_clsPays1);
                        }
                    }
                    else
                    {
                        clsPays1 _clsPays1 = new clsPays1();
                        _clsPays1.clsResultat = new clsResultat();
                        _clsPays1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        _clsPays1.clsResultat.SL_RESULTAT = "FALSE";
                        _clsPays1.clsResultat.SL_MESSAGE = "No items found !!!";
                        loListePays.Add(_clsPays1);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                clsPays1 _clsPays1 = new clsPays1();
                _clsPays1.clsResultat = new clsResultat();
                _clsPays1.clsResultat.SL_RESULTAT = "FALSE";
                _clsPays1.clsResultat.SL_MESSAGE = err.Message;
                loListePays.Add(_clsPays1);
            }
            catch (Exception Err)
            {
                clsPays1 _clsPays1 = new clsPays1();
                _clsPays1.clsResultat = new clsResultat();
                _clsPays1.clsResultat.SL_RESULTAT = "FALSE";
                _clsPays1.clsResultat.SL_MESSAGE = Err.Message;
                loListePays.Add(_clsPays1);

            }

            finally
            {
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }

            return loListePays;
        }

        /// <summary>
        /// Applies a list of city changes through clsVillesWSBLL.pvgMiseajour inside one
        /// transaction and returns a single status record instead of a list. Unlike the list
        /// methods, it validates the record fields themselves, with rules that depend on
        /// TYPEOPERATION. It also clears OR_BOOLEEN in both catches, so the finally call receives
        /// true after an exception.
        /// </summary>
        public clsVilles pvgMajVille(List<clsVilles> Objets)
        {
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();
            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;

            // This list only collects status records; the method returns one element of it, not
            // the list.
            List<clsVilles> loListeVille = new List<clsVilles>();

            CultureInfo ci = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            //contrôles des options obligatoires
            foreach (clsVilles loVilleObj in Objets)
            {
                // Records are checked in list order and each rule returns at once, so only the
                // first failure in the first bad record is reported.
                if (loVilleObj.clsObjetEnvoi == null)
                {
                    clsVilles _clsVille = new clsVilles();
                    _clsVille.clsResultat = new clsResultat();
                    _clsVille.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                    _clsVille.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    loListeVille.Add(_clsVille);
                    // The early returns hand back element 0, which is the error record just added,
                    // since the list is empty until this point.
                    return loListeVille[0];
                }
                if (String.IsNullOrEmpty(loVilleObj.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsVilles _clsVille = new clsVilles();
                    _clsVille.clsResultat = new clsResultat();
                    _clsVille.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                    _clsVille.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    loListeVille.Add(_clsVille);
                    return loListeVille[0];
                }
                // Required fields depend on TYPEOPERATION: id_ville is needed for "1" and "2",
                // while id_pays, nom_ville and top_actif are needed for "0" and "1". So "1" needs
                // all four, "2" needs only id_ville, "0" needs all but id_ville, and any other
                // code passes once TYPEOPERATION is non-empty.
                if (String.IsNullOrEmpty(loVilleObj.id_ville) && (loVilleObj.clsObjetEnvoi.TYPEOPERATION == "1" || loVilleObj.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsVilles _clsVille = new clsVilles();
                    _clsVille.clsResultat = new clsResultat();
                    _clsVille.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                    _clsVille.clsResultat.SL_MESSAGE = "Mandatory input !!! id_ville";
                    loListeVille.Add(_clsVille);
                    return loListeVille[0];
                }
                // The rules run in this order, so a "1" record missing both id_ville and id_pays
                // is reported as missing id_ville only.
                if (String.IsNullOrEmpty(loVilleObj.id_pays) && (loVilleObj.clsObjetEnvoi.TYPEOPERATION == "0" || loVilleObj.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsVilles _clsVille = new clsVilles();
                    _clsVille.clsResultat = new clsResultat();
                    _clsVille.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                    _clsVille.clsResultat.SL_MESSAGE = "Mandatory input !!! id_pays ou top_secondaire ou top_superieur";
                    loListeVille.Add(_clsVille);
                    return loListeVille[0];
                }
                if (String.IsNullOrEmpty(loVilleObj.nom_ville) && (loVilleObj.clsObjetEnvoi.TYPEOPERATION == "0" || loVilleObj.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsVilles _clsVille = new clsVilles();
                    _clsVille.clsResultat = new clsResultat();
                    _clsVille.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                    _clsVille.clsResultat.SL_MESSAGE = "Mandatory input !!! nom_ville";
                    loListeVille.Add(_clsVille);
                    return loListeVille[0];
                }
                if (String.IsNullOrEmpty(loVilleObj.top_actif) && (loVilleObj.clsObjetEnvoi.TYPEOPERATION == "0" || loVilleObj.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsVilles _clsVille = new clsVilles();
                    _clsVille.clsResultat = new clsResultat();
                    _clsVille.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                    _clsVille.clsResultat.SL_MESSAGE = "Mandatory input !!! top_actif";
                    loListeVille.Add(_clsVille);
                    return loListeVille[0];
                }
            }
            // Every record is validated before the transaction starts, so one bad record anywhere
            // in the list stops all of them.
            try
            {
                //on démarre une transation
                clsDonnee.pvgDemarrerTransaction();

                //Lancer le traitement pour chaque objetenvoi  
                foreach (clsVilles loVille in Objets)
                {
                    // This send object keeps only its defaults and is passed to pvgMiseajour as
                    // is; the city data travels in loVilleObj.
                    loObjetEnvoi = new clsObjetEnvoi();
                    clsVillesWSBLL loVilleWSBLL = new clsVillesWSBLL();
                    // The DTO record is copied field by field into the BOJ clsVilles type that
                    // pvgMiseajour takes. The DTO fields are strings, while top_actif becomes an
                    // int.
                    DrariRex.BOJ.clsVilles loVilleObj = new DrariRex.BOJ.clsVilles();

                    loVilleObj.id_ville = loVille.id_ville;
                    loVilleObj.id_pays = loVille.id_pays;
                    loVilleObj.nom_ville = loVille.nom_ville;
                    // An empty top_actif becomes 0, which can only happen for codes other than "0"
                    // and "1", since validation requires the field there. "1" parses to 1 under
                    // fr-FR, while a value such as "oui" throws FormatException and ends in the
                    // general catch.
                    loVilleObj.top_actif = !string.IsNullOrEmpty(loVille.top_actif) ? int.Parse(loVille.top_actif) : 0;
                    // TYPEOPERATION is copied from the nested send object onto the BOJ record, so
                    // it travels with the city data into pvgMiseajour.
                    loVilleObj.TYPEOPERATION = loVille.clsObjetEnvoi.TYPEOPERATION;

                    //traitement
                    loObjetRetour.SetValue(true, loVilleWSBLL.pvgMiseajour(clsDonnee, loVilleObj, loObjetEnvoi), "Operation successfully completed !!!");
                    //contrôle retour d'erreur
                    if (loObjetRetour.OR_BOOLEEN == true)
                    {
                        // A success record is added only when OR_BOOLEEN is true. A false result
                        // adds nothing for that city, and the loop continues with the next one.
                        clsVilles _clsVilles = new clsVilles();
                        _clsVilles.clsResultat = new clsResultat();
                        _clsVilles.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        _clsVilles.clsResultat.SL_RESULTAT = "TRUE";
                        _clsVilles.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                        loListeVille.Add(_clsVilles);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                // Clearing OR_BOOLEEN here makes the finally call receive true after any
                // exception, whatever the earlier items returned.
                loObjetRetour.OR_BOOLEEN = false;
                clsVilles _clsVille = new clsVilles();
                _clsVille.clsResultat = new clsResultat();
                _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                _clsVille.clsResultat.SL_MESSAGE = err.Message;
                loListeVille.Add(_clsVille);
            }
            catch (Exception Err)
            {
                loObjetRetour.OR_BOOLEEN = false;
                clsVilles _clsVille = new clsVilles();
                _clsVille.clsResultat = new clsResultat();
                _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                _clsVille.clsResultat.SL_MESSAGE = Err.Message;
                loListeVille.Add(_clsVille);

            }

            finally
            {
                // The argument is true when the last result was false or an exception was caught.
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }

            // Returns the last record added. After an exception that is the error record; after a
            // normal run it is the success record of the last city that succeeded. If no record
            // was added, as with an empty Objets list, the index is -1 and the call throws
            // ArgumentOutOfRangeException outside any catch.
            return loListeVille[loListeVille.Count - 1];
        }

        /// <summary>
        /// Lists cities with the same validation, transaction and per-row mapping as pvgListePays,
        /// using clsVillesWSBLL.pvgChargerDansDataSet.
        /// </summary>
        public List<clsVilles> pvgListeVille(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();
            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;

            List<clsVilles> loListeVille = new List<clsVilles>();

            CultureInfo ci = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            //contrôles des options obligatoires
            foreach (clsObjetEnvoiListe loObjEnvoiListe in Objets)
            {
                if (loObjEnvoiListe.clsObjetEnvoi == null)
                {
                    clsVilles _clsVille = new clsVilles();
                    _clsVille.clsResultat = new clsResultat();
                    _clsVille.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                    _clsVille.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    loListeVille.Add(_clsVille);
                    return loListeVille;
                }
                if (String.IsNullOrEmpty(loObjEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsVilles _clsVille = new clsVilles();
                    _clsVille.clsResultat = new clsResultat();
                    _clsVille.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                    _clsVille.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    loListeVille.Add(_clsVille);
                    return loListeVille;
                }
            }
            try
            {
                //on démarre une transation
                clsDonnee.pvgDemarrerTransaction();

                //Lancer le traitement pour chaque objetenvoi  
                foreach (clsObjetEnvoiListe loObjEnvoiListe in Objets)
                {
                    loObjetEnvoi = new clsObjetEnvoi();
                    clsVillesWSBLL loVilleWSBLL = new clsVillesWSBLL();

                    // Only OE_PARAM is forwarded; the TYPEOPERATION that validation required is
                    // not passed to the BLL.
                    loObjetEnvoi.OE_PARAM = loObjEnvoiListe.OE_PARAM;
                    //traitement
                    loObjetRetour.SetValue(true, loVilleWSBLL.pvgChargerDansDataSet(clsDonnee, loObjetEnvoi), "Operation successfully completed !!!");
                    //contrôle retour d'erreur
                    if (loObjetRetour.OR_BOOLEEN == true)
                    {

                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow liveRow in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsVilles _clsVille = new clsVilles();
                                _clsVille.clsResultat = new clsResultat();
                                // All four columns come back as text. top_actif is returned in its
                                // ToString form here, while pvgMajVille parses the same field to
                                // int on the way in.
                                _clsVille.id_ville = liveRow["id_ville"].ToString();
                                _clsVille.id_pays = liveRow["id_pays"].ToString();
                                _clsVille.nom_ville = liveRow["nom_ville"].ToString();
                                _clsVille.top_actif =liveRow["top_actif"].ToString();

                                _clsVille.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                _clsVille.clsResultat.SL_RESULTAT = "TRUE";
                                _clsVille.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                loListeVille.Add(_clsVille);
                            }
                        }
                        else
                        {
                            clsVilles _clsVille = new clsVilles();
                            _clsVille.clsResultat = new clsResultat();
                            _clsVille.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                            _clsVille.clsResultat.SL_MESSAGE = "No items found !!!";
                            loListeVille.Add(_clsVille);
                        }
                    }
                    else
                    {
                        clsVilles _clsVille = new clsVilles();
                        _clsVille.clsResultat = new clsResultat();
                        _clsVille.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                        _clsVille.clsResultat.SL_MESSAGE = "No items found !!!";
                        loListeVille.Add(_clsVille);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                clsVilles _clsVille = new clsVilles();
                _clsVille.clsResultat = new clsResultat();
                _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                _clsVille.clsResultat.SL_MESSAGE = err.Message;
                loListeVille.Add(_clsVille);
            }
            catch (Exception Err)
            {
                clsVilles _clsVille = new clsVilles();
                _clsVille.clsResultat = new clsResultat();
                _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                _clsVille.clsResultat.SL_MESSAGE = Err.Message;
                loListeVille.Add(_clsVille);

            }

            finally
            {
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }

            return loListeVille;
        }

        /// <summary>
        /// City counterpart of pvgListePaysCombo: the same flow as pvgListeVille, but through
        /// pvgChargerDansDataSetPourCombo, mapping only the id and name.
        /// </summary>
        public List<clsVilles> pvgListeVilleCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();
            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;

            List<clsVilles> loListeVille = new List<clsVilles>();

            CultureInfo ci = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            //contrôles des options obligatoires
            foreach (clsObjetEnvoiListe loObjEnvoiListe in Objets)
            {
                if (loObjEnvoiListe.clsObjetEnvoi == null)
                {
                    clsVilles _clsVille = new clsVilles();
                    _clsVille.clsResultat = new clsResultat();
                    _clsVille.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                    _clsVille.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    loListeVille.Add(_clsVille);
                    return loListeVille;
                }
                if (String.IsNullOrEmpty(loObjEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsVilles _clsVille = new clsVilles();
                    _clsVille.clsResultat = new clsResultat();
                    _clsVille.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                    _clsVille.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    loListeVille.Add(_clsVille);
                    return loListeVille;
                }
            }
            try
            {
                //on démarre une transation
                clsDonnee.pvgDemarrerTransaction();

                //Lancer le traitement pour chaque objetenvoi  
                foreach (clsObjetEnvoiListe loObjEnvoiListe in Objets)
                {
                    loObjetEnvoi = new clsObjetEnvoi();
                    clsVillesWSBLL loVilleWSBLL = new clsVillesWSBLL();

                    loObjetEnvoi.OE_PARAM = loObjEnvoiListe.OE_PARAM;
                    //traitement
                    loObjetRetour.SetValue(true, loVilleWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, loObjetEnvoi), "Operation successfully completed !!!");
                    //contrôle retour d'erreur
                    if (loObjetRetour.OR_BOOLEEN == true)
                    {

                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow liveRow in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsVilles _clsVille = new clsVilles();
                                _clsVille.clsResultat = new clsResultat();
                                // Only id_ville and nom_ville are read, so id_pays and top_actif
                                // stay unset in these records.
                                _clsVille.id_ville = liveRow["id_ville"].ToString();
                                _clsVille.nom_ville = liveRow["nom_ville"].ToString();

                                _clsVille.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                _clsVille.clsResultat.SL_RESULTAT = "TRUE";
                                _clsVille.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                loListeVille.Add(_clsVille);
                            }
                        }
                        else
                        {
                            clsVilles _clsVille = new clsVilles();
                            _clsVille.clsResultat = new clsResultat();
                            _clsVille.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                            _clsVille.clsResultat.SL_MESSAGE = "No items found !!!";
                            loListeVille.Add(_clsVille);
                        }
                    }
                    else
                    {
                        clsVilles _clsVille = new clsVilles();
                        _clsVille.clsResultat = new clsResultat();
                        _clsVille.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                        _clsVille.clsResultat.SL_MESSAGE = "No items found !!!";
                        loListeVille.Add(_clsVille);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                clsVilles _clsVille = new clsVilles();
                _clsVille.clsResultat = new clsResultat();
                _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                _clsVille.clsResultat.SL_MESSAGE = err.Message;
                loListeVille.Add(_clsVille);
            }
            catch (Exception Err)
            {
                clsVilles _clsVille = new clsVilles();
                _clsVille.clsResultat = new clsResultat();
                _clsVille.clsResultat.SL_RESULTAT = "FALSE";
                _clsVille.clsResultat.SL_MESSAGE = Err.Message;
                loListeVille.Add(_clsVille);

            }

            finally
            {
                // As in the other list methods, the catches do not touch OR_BOOLEEN, so this
                // argument comes from the last completed SetValue.
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }

            // An empty Objets list gives an empty list here, whereas pvgMajVille throws in that
            // case.
            return loListeVille;
        }
    }
}
