/*
 * Serves four request handlers over the shared database helper clsDonnee: a detail-type combo
 * list, a basket write, a full basket list and a basket combo list. Each handler copies two app
 * settings onto clsDonnee and switches the thread culture to fr-FR. It then checks every request
 * item before touching the database, and on the first missing input it answers with a single
 * GNE0001 entry. Valid requests run inside one transaction opened by pvgDemarrerTransaction, and
 * each item goes to a WSBLL class. Data-set rows become string DTOs that each carry a clsResultat.
 * Once the try block is entered, finally calls pvgTerminerTransaction with the inverse of the
 * shared objRetour.OR_BOOLEEN.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Configuration;
using System.Web;
using System.Globalization;
using System.Threading;

using DrariRex.WSTOOLS;
using DrariRex.WSBLL;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using DrariRex.BOJ;
using clsPanier = DrariRex.DTO.clsPanier;
using clsType_mouvement_detail = DrariRex.DTO.clsType_mouvement_detail;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;



namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        /// <summary>
        /// Returns one DTO per row of the combo data set, item by item in request order. Each
        /// item's OE_PARAM goes to the loader unchanged, and TYPEOPERATION is checked for presence
        /// but never sent. For two items matching 3 rows and 0 rows, the list holds 3 SUCCESS
        /// entries followed by one GNE0280 entry.
        /// </summary>
        public List<clsType_mouvement_detail> pvgListeTypeMouvementDetailCombo(List<clsObjetEnvoiListe> Objets)
        {
            // One result holder serves the whole call. Every SetValue overwrites it, so after the
            // loop OR_BOOLEEN reflects only the last item, and that is the value the finally block
            // reads.
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // The settings reach the shared clsDonnee here and nowhere else. objEnvoi is replaced
            // by a blank instance for each item inside the loop, so the loader never sees OE_D or
            // OE_X through it.
            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;

            List<clsType_mouvement_detail> ListeretourType_mouvement_detail = new List<clsType_mouvement_detail> { };

            // The culture is set on the current thread. Every culture-sensitive conversion after
            // this point uses French formatting, including ToString of numeric or date column
            // values.
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;


            // All items are checked before the transaction opens. One bad item anywhere in the
            // list stops the whole request with no database work, and the returned list then holds
            // only that one error. An empty Objets list passes the checks and yields an empty
            // list.
            foreach (var item in Objets)
            {
                // The null test must come first, because the TYPEOPERATION check below
                // dereferences clsObjetEnvoi.
                if (item.clsObjetEnvoi == null)
                {
                    var resultat = new clsType_mouvement_detail()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! " + "clsObjetEnvoi"
                        }
                    };
                    ListeretourType_mouvement_detail.Add(resultat);
                    return ListeretourType_mouvement_detail;
                }
                // Only presence is enforced here: an empty string fails the same way as null. The
                // value itself is never passed to the combo loader.
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var resultat = new clsType_mouvement_detail()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! " + "TYPEOPERATION"
                        }
                    };

                    ListeretourType_mouvement_detail.Add(resultat);
                    return ListeretourType_mouvement_detail;
                }
            }

            // The transaction start sits inside the try. A failure to open the transaction
            // therefore becomes an error entry, and the finally block still runs.
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    // A fresh send object for each item keeps one item's OE_PARAM from carrying
                    // into the next call.
                    objEnvoi = new clsObjetEnvoi();

                    clsType_mouvement_detailWSBLL pobjType_mouvement_detail = new clsType_mouvement_detailWSBLL();
                    objEnvoi.OE_PARAM = item.OE_PARAM;

                    // The loader's result is stored through SetValue. The code below reads only
                    // OR_BOOLEEN and the first table of OR_DATASET, so any further tables are
                    // ignored.
                    objRetour.SetValue(true, pobjType_mouvement_detail.pvgChargerDansDataSetPourCombo(clsDonnee, objEnvoi), "Operation successfully completed !!!");
                    if (objRetour.OR_BOOLEEN)
                    {
                        // An empty first table still yields one GNE0280 entry for that item. Every
                        // request item therefore adds at least one entry, unless an exception
                        // stops the loop.
                        if (objRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes its own DTO with its own clsResultat. The two
                            // columns are copied as text, and a DBNull column gives an empty
                            // string through ToString.
                            foreach (DataRow ligne in objRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsType_mouvement_detail clsType_mouvement_detail = new clsType_mouvement_detail()
                                {
                                    clsResultat = new clsResultat()
                                };

                                clsType_mouvement_detail.id_type_mouvement_detail = ligne["id_type_mouvement_detail"].ToString();
                                clsType_mouvement_detail.libelle_type_mouvement_detail = ligne["libelle_type_mouvement_detail"].ToString();


                                clsType_mouvement_detail.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsType_mouvement_detail.clsResultat.SL_RESULTAT = "TRUE";
                                clsType_mouvement_detail.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                ListeretourType_mouvement_detail.Add(clsType_mouvement_detail);
                            }

                        }
                        else
                        {
                            var resultat = new clsType_mouvement_detail()
                            {
                                clsResultat = new clsResultat()
                                {
                                    SL_CODEMESSAGE = "GNE0280",
                                    SL_RESULTAT = "FALSE",
                                    SL_MESSAGE = "No items found !!!"
                                }
                            };

                            ListeretourType_mouvement_detail.Add(resultat);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN gets the same GNE0280 code and message as an empty
                        // table, so the caller cannot tell the two cases apart from the entry.
                        var resultat = new clsType_mouvement_detail()
                        {
                            clsResultat = new clsResultat()
                            {
                                SL_CODEMESSAGE = "GNE0280",
                                SL_RESULTAT = "FALSE",
                                SL_MESSAGE = "No items found !!!"
                            }
                        };

                        ListeretourType_mouvement_detail.Add(resultat);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // SqlException is caught ahead of the general handler but reported the same way:
                // message only, with no SL_CODEMESSAGE. The loop stops at the failing item.
                // Entries already built for earlier items stay in the list, ahead of this one.
                var resultat = new clsType_mouvement_detail()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = sqlEx.Message
                    }
                };

                ListeretourType_mouvement_detail.Add(resultat);
            }
            catch (Exception ex)
            {
                var resultat = new clsType_mouvement_detail()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = ex.Message
                    }
                };

                ListeretourType_mouvement_detail.Add(resultat);
            }
            finally
            {
                // This runs whenever the try was entered, success or not. The argument is the
                // inverse of the last SetValue result. The catch blocks here leave OR_BOOLEEN
                // untouched, so after an exception it holds the value from the last completed
                // call, or its initial value if no call completed.
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            return ListeretourType_mouvement_detail;
        }
        /// <summary>
        /// Applies one write per item through pvgMiseajour and returns a single entry: the error
        /// entry on a failed check, otherwise the last entry added. If items A and B both succeed
        /// the caller gets B's SUCCESS, and if B throws it gets the exception entry. Mandatory
        /// fields depend on TYPEOPERATION. "0" needs id_utilisateur, id_sujet, quantite, top_panier
        /// and created_at; "1" needs those plus id_panier; "2" needs only id_panier. Any other
        /// value needs nothing beyond TYPEOPERATION itself.
        /// </summary>
        public clsPanier pvgMajPanier(List<clsPanier> Objets)
        {
            // Shared across all items. The catch blocks below clear OR_BOOLEEN, so the finally
            // call receives true after any exception.
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;

            List<clsPanier> ListeretourPanier = new List<clsPanier> { };

            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;


            // Checks run item by item in this fixed order. For an item missing both id_panier and
            // id_utilisateur under TYPEOPERATION "1", the caller sees only the id_panier error.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    var resultat = new clsPanier()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! " + "clsObjetEnvoi"
                        }
                    };
                    ListeretourPanier.Add(resultat);
                    return ListeretourPanier[0];
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var resultat = new clsPanier()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! " + "TYPEOPERATION"
                        }
                    };

                    ListeretourPanier.Add(resultat);
                    return ListeretourPanier[0];
                }
                // id_panier is required for codes "1" and "2" but not for "0". The comparisons are
                // exact string matches, so a value such as " 1" or "01" skips this check and all
                // the following field checks.
                if (string.IsNullOrEmpty(item.id_panier)
                    && (item.clsObjetEnvoi.TYPEOPERATION == "1"
                    || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var resultat = new clsPanier()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! " + "id_panier"
                        }
                    };

                    ListeretourPanier.Add(resultat);
                    return ListeretourPanier[0];
                }

                // From here on, each field is required only for codes "0" and "1".
                if (string.IsNullOrEmpty(item.id_utilisateur)
                    && (item.clsObjetEnvoi.TYPEOPERATION == "0"
                    || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var resultat = new clsPanier()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! " + "id_utilisateur"
                        }
                    };

                    ListeretourPanier.Add(resultat);
                    return ListeretourPanier[0];
                }

                if (string.IsNullOrEmpty(item.id_sujet)
                    && (item.clsObjetEnvoi.TYPEOPERATION == "0"
                    || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var resultat = new clsPanier()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! " + "id_sujet"
                        }
                    };

                    ListeretourPanier.Add(resultat);
                    return ListeretourPanier[0];
                }

                // This checks presence only. A non-numeric quantite passes here and fails later at
                // int.Parse, inside the try.
                if (string.IsNullOrEmpty(item.quantite)
                    && (item.clsObjetEnvoi.TYPEOPERATION == "0"
                    || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var resultat = new clsPanier()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! " + "quantite"
                        }
                    };

                    ListeretourPanier.Add(resultat);
                    return ListeretourPanier[0];
                }

                if (string.IsNullOrEmpty(item.top_panier)
                    && (item.clsObjetEnvoi.TYPEOPERATION == "0"
                    || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var resultat = new clsPanier()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! " + "top_panier"
                        }
                    };

                    ListeretourPanier.Add(resultat);
                    return ListeretourPanier[0];
                }

                // created_at is checked for presence only. Its format is tested later by
                // DateTime.Parse under the fr-FR culture.
                if (string.IsNullOrEmpty(item.created_at)
                    && (item.clsObjetEnvoi.TYPEOPERATION == "0"
                    || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var resultat = new clsPanier()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! " + "created_at"
                        }
                    };

                    ListeretourPanier.Add(resultat);
                    return ListeretourPanier[0];
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    // The send object stays blank: the write gets everything it needs through the
                    // BOJ parameter, and objEnvoi carries no OE_PARAM here.
                    objEnvoi = new clsObjetEnvoi();

                    clsPanierWSBLL pobjPanier = new clsPanierWSBLL();

                    // The DTO's text fields are converted to typed BOJ values. An empty or null
                    // source falls back to 0 for the numbers and to the fixed DateTime below for
                    // created_at. That fallback can only happen for codes other than "0" and "1",
                    // because those codes require all three fields.
                    DrariRex.BOJ.clsPanier parameter = new DrariRex.BOJ.clsPanier();

                    parameter.id_panier = item.id_panier;
                    parameter.id_utilisateur = item.id_utilisateur;

                    parameter.id_sujet = item.id_sujet;
                    // int.Parse runs under fr-FR, so "3" gives 3 while "3,5" or "abc" throws
                    // FormatException. The general catch then reports that exception as the item's
                    // error, and the loop ends.
                    parameter.quantite = !string.IsNullOrEmpty(item.quantite) ? int.Parse(item.quantite) : 0;
                    parameter.top_panier = !string.IsNullOrEmpty(item.top_panier) ? int.Parse(item.top_panier) : 0;
                    // DateTime.Parse uses the thread culture set above, so a numeric date written
                    // as dd/MM/yyyy is read with the day before the month. Text that does not
                    // parse throws, and the general catch reports it.
                    parameter.created_at = !string.IsNullOrEmpty(item.created_at) ? DateTime.Parse(item.created_at) : new DateTime(1900, 1, 1);

                    // TYPEOPERATION reaches the write on the parameter object, not on objEnvoi.
                    parameter.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;

                    objRetour.SetValue(true, pobjPanier.pvgMiseajour(clsDonnee, parameter, objEnvoi), "Operation successfully completed !!!");
                    // Only a true OR_BOOLEEN adds an entry. A false result adds nothing for that
                    // item, so the returned last entry may belong to an earlier item.
                    if (objRetour.OR_BOOLEEN)
                    {
                        var resultat = new clsPanier()
                        {
                            clsResultat = new clsResultat()
                            {
                                SL_CODEMESSAGE = "SUCCESS",
                                SL_RESULTAT = "TRUE",
                                SL_MESSAGE = "Operation successfully completed !!!"
                            }
                        };
                        ListeretourPanier.Add(resultat);
                    }

                }

            }
            catch (SqlException sqlEx)
            {
                // Clearing the flag makes the finally block call pvgTerminerTransaction with true.
                // The exception entry is appended last, so it is the one the method returns.
                objRetour.OR_BOOLEEN = false;
                var resultat = new clsPanier()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = sqlEx.Message
                    }
                };

                ListeretourPanier.Add(resultat);
            }
            catch (Exception ex)
            {
                objRetour.OR_BOOLEEN = false;
                var resultat = new clsPanier()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = ex.Message
                    }
                };

                ListeretourPanier.Add(resultat);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            // The last entry is the answer: the final success, or the exception entry when one was
            // thrown.
            return ListeretourPanier[ListeretourPanier.Count - 1];
        }
        /// <summary>
        /// Lists basket rows. For each request item the OE_PARAM array goes unchanged to
        /// pvgChargerDansDataSet, and every row of the first table becomes a DTO with all six
        /// columns as text. The checks need only clsObjetEnvoi and TYPEOPERATION. The result holds
        /// one or more entries per item, in request order.
        /// </summary>
        public List<clsPanier> pvgListePanier(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;

            List<clsPanier> ListeretourPanier = new List<clsPanier> { };

            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;


            // Same pre-checks as the other handlers: the first failing item ends the call with a
            // one-entry list, before any transaction starts.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    var resultat = new clsPanier()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! " + "clsObjetEnvoi"
                        }
                    };
                    ListeretourPanier.Add(resultat);
                    return ListeretourPanier;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var resultat = new clsPanier()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! " + "TYPEOPERATION"
                        }
                    };

                    ListeretourPanier.Add(resultat);
                    return ListeretourPanier;
                }
            }

            try
            {
                // One transaction wraps every loader call in this request.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    objEnvoi = new clsObjetEnvoi();

                    clsPanierWSBLL pobjPanier = new clsPanierWSBLL();
                    objEnvoi.OE_PARAM = item.OE_PARAM;

                    objRetour.SetValue(true, pobjPanier.pvgChargerDansDataSet(clsDonnee, objEnvoi), "Operation successfully completed !!!");
                    if (objRetour.OR_BOOLEEN)
                    {
                        // An empty first table becomes a single GNE0280 entry, so the item still
                        // contributes one entry.
                        if (objRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow ligne in objRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPanier clsPanier = new clsPanier()
                                {
                                    clsResultat = new clsResultat()
                                };

                                // Values are taken as text through ToString, so numeric and date
                                // columns are formatted with the fr-FR culture. A DateTime in
                                // created_at comes out day first, and a DBNull gives an empty
                                // string.
                                clsPanier.id_panier = ligne["id_panier"].ToString();
                                clsPanier.id_utilisateur = ligne["id_utilisateur"].ToString();
                                clsPanier.id_sujet = ligne["id_sujet"].ToString();
                                clsPanier.quantite = ligne["quantite"].ToString();
                                clsPanier.top_panier = ligne["top_panier"].ToString();
                                clsPanier.created_at = ligne["created_at"].ToString();

                                clsPanier.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsPanier.clsResultat.SL_RESULTAT = "TRUE";
                                clsPanier.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                ListeretourPanier.Add(clsPanier);
                            }

                        }
                        else
                        {
                            var resultat = new clsPanier()
                            {
                                clsResultat = new clsResultat()
                                {
                                    SL_CODEMESSAGE = "GNE0280",
                                    SL_RESULTAT = "FALSE",
                                    SL_MESSAGE = "No items found !!!"
                                }
                            };

                            ListeretourPanier.Add(resultat);
                        }
                    }
                    else
                    {
                        // Same GNE0280 entry as for an empty table, so a false result and no rows
                        // look alike to the caller.
                        var resultat = new clsPanier()
                        {
                            clsResultat = new clsResultat()
                            {
                                SL_CODEMESSAGE = "GNE0280",
                                SL_RESULTAT = "FALSE",
                                SL_MESSAGE = "No items found !!!"
                            }
                        };

                        ListeretourPanier.Add(resultat);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // The loop ends at the exception. Earlier entries stay in the list, and this
                // message-only entry follows them.
                var resultat = new clsPanier()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = sqlEx.Message
                    }
                };

                ListeretourPanier.Add(resultat);
            }
            catch (Exception ex)
            {
                var resultat = new clsPanier()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = ex.Message
                    }
                };

                ListeretourPanier.Add(resultat);
            }
            finally
            {
                // The flag comes from the last SetValue. The catch blocks here do not clear it, so
                // an exception alone does not change the argument.
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            return ListeretourPanier;
        }

        /// <summary>
        /// Same flow as pvgListePanier, but through pvgChargerDansDataSetPourCombo and copying only
        /// id_panier and quantite. The other DTO fields stay at their defaults.
        /// </summary>
        public List<clsPanier> pvgListePanierCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;

            List<clsPanier> ListeretourPanier = new List<clsPanier> { };

            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;


            // An item without clsObjetEnvoi or TYPEOPERATION ends the call with a one-entry list
            // before the transaction. An empty Objets list yields an empty result.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    var resultat = new clsPanier()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! " + "clsObjetEnvoi"
                        }
                    };
                    ListeretourPanier.Add(resultat);
                    return ListeretourPanier;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var resultat = new clsPanier()
                    {
                        clsResultat = new clsResultat()
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! " + "TYPEOPERATION"
                        }
                    };

                    ListeretourPanier.Add(resultat);
                    return ListeretourPanier;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    objEnvoi = new clsObjetEnvoi();

                    clsPanierWSBLL pobjPanier = new clsPanierWSBLL();
                    objEnvoi.OE_PARAM = item.OE_PARAM;

                    // The combo loader receives the item's OE_PARAM unchanged, and only the first
                    // table of its data set is read.
                    objRetour.SetValue(true, pobjPanier.pvgChargerDansDataSetPourCombo(clsDonnee, objEnvoi), "Operation successfully completed !!!");
                    if (objRetour.OR_BOOLEEN)
                    {
                        if (objRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow ligne in objRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPanier clsPanier = new clsPanier()
                                {
                                    clsResultat = new clsResultat()
                                };

                                // quantite is copied as text under the fr-FR culture; nothing else
                                // from the row is kept.
                                clsPanier.id_panier = ligne["id_panier"].ToString();
                                clsPanier.quantite = ligne["quantite"].ToString();
                                clsPanier.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsPanier.clsResultat.SL_RESULTAT = "TRUE";
                                clsPanier.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                ListeretourPanier.Add(clsPanier);
                            }

                        }
                        else
                        {
                            var resultat = new clsPanier()
                            {
                                clsResultat = new clsResultat()
                                {
                                    SL_CODEMESSAGE = "GNE0280",
                                    SL_RESULTAT = "FALSE",
                                    SL_MESSAGE = "No items found !!!"
                                }
                            };

                            ListeretourPanier.Add(resultat);
                        }
                    }
                    else
                    {
                        // A false result is reported with the same GNE0280 code as an empty table.
                        var resultat = new clsPanier()
                        {
                            clsResultat = new clsResultat()
                            {
                                SL_CODEMESSAGE = "GNE0280",
                                SL_RESULTAT = "FALSE",
                                SL_MESSAGE = "No items found !!!"
                            }
                        };

                        ListeretourPanier.Add(resultat);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                // Message-only entry with no SL_CODEMESSAGE. Entries from earlier items stay ahead
                // of it, and the loop does not resume.
                var resultat = new clsPanier()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = sqlEx.Message
                    }
                };

                ListeretourPanier.Add(resultat);
            }
            catch (Exception ex)
            {
                var resultat = new clsPanier()
                {
                    clsResultat = new clsResultat()
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = ex.Message
                    }
                };

                ListeretourPanier.Add(resultat);
            }
            finally
            {
                // Same closing rule as the other lists: the inverse of the last SetValue result,
                // with no reset in the catch blocks.
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            return ListeretourPanier;
        }
    }
}
