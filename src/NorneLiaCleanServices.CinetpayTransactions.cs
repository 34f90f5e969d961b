/*
 * Provides three service operations over one transaction record type: one writes a batch of
 * records, and two read records back, either in full or cut down to two identifiers. Each
 * operation first copies two application settings onto the shared clsDonnee object and switches
 * the current thread to the fr-FR culture. It then checks every input item and returns a single
 * error result at the first failed check, before any database work starts. Only when all items
 * pass does it open a transaction on clsDonnee, call the matching clsCinetpay_transactionsWSBLL
 * method once per item, and wrap each outcome in result objects whose clsResultat holds a code, a
 * "TRUE" or "FALSE" flag and a message. The finally block ends the transaction with the negation
 * of ClsObjetRetour.OR_BOOLEEN.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DrariRex.DTO;
using DrariRex.WSBLL;
using DrariRex.WSTOOLS;
using DrariRex.BOJ;
using clsCinetpay_transactions = DrariRex.DTO.clsCinetpay_transactions;
using Common = DrariRex.DTO.Common;

namespace DrariRex.WCF
{
    public partial class NorneLiaCleanServices : INorneLiaCleanServices
    {
        #region Service

        /// <summary>
        /// Validates every item, then writes each one through pvgMiseajour inside one transaction
        /// and returns a single object, the last entry added to ListeRetour. With three valid items
        /// that all succeed, the caller gets the third item's success entry, whose transaction_id
        /// is the OR_STRING from the third call. If the second item throws, ListeRetour holds the
        /// first success and then the error entry, and the error entry is returned.
        /// </summary>
        public clsCinetpay_transactions pvgMajCinetpayTransactions(List<clsCinetpay_transactions> Objets)
        {
            // One instance is shared by all items of the batch, so its OR_BOOLEEN after the last
            // call, or after a catch, sets the argument passed to pvgTerminerTransaction in the
            // finally block.
            clsObjetRetour ClsObjetRetour = new clsObjetRetour();
            // This object only carries the two configuration values over to clsDonnee; the write
            // loop below replaces it with a fresh, empty clsObjetEnvoi for each item.
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi
            {
                OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"],
                OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"]
            };

            // Both values are set on clsDonnee before validation and before
            // pvgDemarrerTransaction, so every later call that receives clsDonnee sees them.
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsCinetpay_transactions> ListeRetour = new List<clsCinetpay_transactions>();
            // Under fr-FR the thread parses and formats numbers and dates with French conventions.
            // The montant conversion below depends on this, because it turns dots into commas
            // before calling Double.Parse.
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;

            // First pass, validation only, with no database access. The first item that fails any
            // check ends the method with one error result, so one bad item stops the whole batch
            // from being written. A null Objets throws here, outside the try block, and reaches
            // the caller.
            foreach (clsCinetpay_transactions item in Objets)
            {
                // Every later check dereferences item.clsObjetEnvoi, so this null check has to
                // come first.
                if (item.clsObjetEnvoi == null)
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi"
                        }
                    };
                    ListeRetour.Add(Retour);
                    // ListeRetour is still empty here, so index 0 is the error entry just added.
                    return ListeRetour[0];
                }
                // TYPEOPERATION decides which of the field checks below apply. It is compared as a
                // string against "0", "1" and "2".
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! TYPEOPERATION"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                // id_cinetrans is required only when TYPEOPERATION is "1" or "2", while every
                // check after this one applies only to "0" or "1". Tracing the checks: "1" needs
                // every field, "2" needs only id_cinetrans, "0" needs every field except
                // id_cinetrans, and any other non-empty value passes all field checks.
                if (string.IsNullOrEmpty(item.id_cinetrans) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! id_cinetrans"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                // The checks from here through cel_phone_num share one pattern. A null or empty
                // field with TYPEOPERATION "0" or "1" returns a GNE0001 error that names the
                // field. When several fields are empty, the order of these checks decides which
                // one is reported.
                if (string.IsNullOrEmpty(item.id_type_mouvement) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! id_type_mouvement"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.id_cinetpay) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! id_cinetpay"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.id_utilisateur) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! id_utilisateur"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.transaction_id) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! transaction_id"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                // montant is checked here only for presence. A value that is not a number passes
                // this check and fails later in Double.Parse, inside the try block.
                if (string.IsNullOrEmpty(item.montant) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! montant"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.payment_token) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! payment_token"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.payment_url) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! payment_url"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.statuss) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! statuss"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.code) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! code"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.messagess) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! messagess"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.payment_method) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! payment_method"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                // Like montant, created_at is checked only for presence. Its format is tested
                // later by DateTime.Parse, which reads it in fr-FR day-before-month order.
                if (string.IsNullOrEmpty(item.created_at) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! created_at"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.operator_id) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! operator_id"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.api_response_id) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! api_response_id"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                // This is the last check. ts_codeTest is never checked and is copied into the
                // record below as given.
                if (string.IsNullOrEmpty(item.cel_phone_num) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! cel_phone_num"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
            }
            // Second pass, reached only when every item passed validation. All writes for the
            // batch run between pvgDemarrerTransaction and the pvgTerminerTransaction call in
            // finally.
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsCinetpay_transactions item in Objets)
                {
                    // pvgMiseajour receives a new, empty clsObjetEnvoi for each item; the item's
                    // TYPEOPERATION travels inside OBJ instead.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsCinetpay_transactionsWSBLL clsCinetpay_transactionsWSBLL = new clsCinetpay_transactionsWSBLL();

                    // Converts the DTO's string fields into the BOJ record. An empty montant
                    // becomes 0 and an empty created_at becomes the fixed fallback date. A montant
                    // of "1500.75" becomes "1500,75", which Double.Parse under fr-FR reads as
                    // 1500.75, and "1500,75" is read the same way. "abc" throws FormatException,
                    // which the general catch turns into an error entry.
                    BOJ.clsCinetpay_transactions OBJ =
                        new BOJ.clsCinetpay_transactions
                        {
                            id_cinetrans = item.id_cinetrans,
                            id_cinetpay = item.id_cinetpay,
                            id_utilisateur = item.id_utilisateur,
                            montant = !string.IsNullOrEmpty(item.montant) ? Double.Parse(item.montant.Replace(".", ",")) : 0,
                            transaction_id = item.transaction_id,
                            payment_token = item.payment_token,
                            payment_url = item.payment_url,
                            statuss = item.statuss,
                            code = item.code,
                            operator_id = item.operator_id,
                            cel_phone_num = item.cel_phone_num,
                            api_response_id = item.api_response_id,
                            id_type_mouvement = item.id_type_mouvement,
                            payment_method = item.payment_method,
                            messagess = item.messagess,
                            created_at = !string.IsNullOrEmpty(item.created_at) ? DateTime.Parse(item.created_at) : new DateTime(1900, 1, 1),
                            ts_codeTest = item.ts_codeTest,
                            TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION,
                        };
                    // The BLL result is stored in ClsObjetRetour, and the next lines read
                    // OR_BOOLEEN and OR_STRING from it.
                    ClsObjetRetour.SetValue(true,
                        clsCinetpay_transactionsWSBLL.pvgMiseajour(clsDonnee, OBJ, clsObjetEnvoi),
                        "Operation successfully completed !!!");
                    // If the call leaves OR_BOOLEEN false without throwing, the item adds no entry
                    // to ListeRetour and the loop moves on to the next item.
                    if (ClsObjetRetour.OR_BOOLEEN)
                    {
                        // Only transaction_id, copied from OR_STRING, and the success status are
                        // set on this result; none of the item's other fields are copied back.
                        clsCinetpay_transactions Retour = new clsCinetpay_transactions
                        {
                            transaction_id = ClsObjetRetour.OR_STRING,
                            clsResultat =
                            {
                                SL_CODEMESSAGE = "SUCCESS",
                                SL_RESULTAT = "TRUE",
                                SL_MESSAGE = "Operation successfully completed !!!"
                            }
                        };
                        ListeRetour.Add(Retour);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Setting OR_BOOLEEN to false makes the finally block pass true to
                // pvgTerminerTransaction whenever a write threw, whatever earlier items returned.
                ClsObjetRetour.OR_BOOLEEN = false;
                // Error entries built from exceptions carry no SL_CODEMESSAGE, unlike the GNE0001
                // validation errors. The loop stops at the failing item, so later items are not
                // written.
                clsCinetpay_transactions Retour = new clsCinetpay_transactions
                {
                    clsResultat =
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = ex.Message
                    }
                };
                ListeRetour.Add(Retour);
            }
            catch (Exception e)
            {
                // This general catch follows the SqlException one because C# requires the more
                // specific type to be caught first. It also receives the parse failures from
                // Double.Parse and DateTime.Parse in the initializer above.
                ClsObjetRetour.OR_BOOLEEN = false;
                clsCinetpay_transactions Retour = new clsCinetpay_transactions
                {
                    clsResultat =
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = e.Message
                    }
                };
                ListeRetour.Add(Retour);
            }
            finally
            {
                // Runs after success or after either catch, so the transaction opened at the top
                // of the try is always ended. On the normal path the argument is the negation of
                // what the last item's call left in OR_BOOLEEN; after a catch it is true.
                clsDonnee.pvgTerminerTransaction(!ClsObjetRetour.OR_BOOLEEN);
            }

            // On success this is the last item's entry; after an exception it is the error entry
            // the catch just added.
            return ListeRetour[ListeRetour.Count - 1];
        }

        /// <summary>
        /// Runs one query per request item inside one transaction and returns every row found, in
        /// item order, as full result objects. For two items where the first query yields three
        /// rows and the second yields none, the list holds three SUCCESS entries followed by one
        /// GNE0280 "No items found !!!" entry.
        /// </summary>
        public List<clsCinetpay_transactions> pvgListeCinetpayTransactions(List<Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour ClsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi
            {
                OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"],
                OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"]
            };

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsCinetpay_transactions> ListeRetour = new List<clsCinetpay_transactions>();
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            // Validation here requires only clsObjetEnvoi and a non-empty TYPEOPERATION. The first
            // failure returns a one-entry list at once, before any transaction is opened.
            foreach (Common.clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi"
                        }
                    };
                    ListeRetour.Add(Retour);
                    // Nothing was added to ListeRetour before this, so the returned list holds
                    // only this error entry.
                    return ListeRetour;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! TYPEOPERATION"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (Common.clsObjetEnvoiListe item in Objets)
                {
                    // Only OE_PARAM comes from the item. The configured clsObjetEnvoi from the top
                    // is replaced, so each query gets a fresh object that carries just that item's
                    // parameters.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsCinetpay_transactionsWSBLL clsCinetpay_transactionsWSBLL = new clsCinetpay_transactionsWSBLL();

                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // pvgChargerDansDataSet fills ClsObjetRetour, and the code then reads only the
                    // first table of its OR_DATASET.
                    ClsObjetRetour.SetValue(true,
                        clsCinetpay_transactionsWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi),
                        "Operation successfully completed !!!");
                    // Each item that runs without an exception adds at least one entry: either one
                    // per row, or one GNE0280 entry when the table is empty or OR_BOOLEEN is
                    // false.
                    if (ClsObjetRetour.OR_BOOLEEN)
                    {
                        if (ClsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ClsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                // Each column goes through ToString, so a DBNull value becomes an
                                // empty string, and a numeric column such as montant, if stored as
                                // a number, is formatted under fr-FR with a comma as the decimal
                                // separator. created_at is passed through pvgFormaterDate instead
                                // of being used raw. id_type_mouvement is not copied. A missing
                                // column name throws from the DataRow indexer, and the general
                                // catch turns that into an error entry.
                                clsCinetpay_transactions Retour = new clsCinetpay_transactions
                                {
                                    id_cinetrans = dr["id_cinetrans"].ToString(),
                                    id_cinetpay = dr["id_cinetpay"].ToString(),
                                    id_utilisateur = dr["id_utilisateur"].ToString(),
                                    montant = dr["montant"].ToString(),
                                    transaction_id = dr["transaction_id"].ToString(),
                                    payment_token = dr["payment_token"].ToString(),
                                    payment_url = dr["payment_url"].ToString(),
                                    statuss = dr["statuss"].ToString(),
                                    code = dr["code"].ToString(),
                                    messagess = dr["messagess"].ToString(),
                                    payment_method = dr["payment_method"].ToString(),
                                    operator_id = dr["operator_id"].ToString(),
                                    cel_phone_num = dr["cel_phone_num"].ToString(),
                                    api_response_id = dr["api_response_id"].ToString(),
                                    created_at = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["created_at"].ToString()),
                                    clsResultat =
                                    {
                                        SL_CODEMESSAGE = "SUCCESS",
                                        SL_RESULTAT = "TRUE",
                                        SL_MESSAGE = "Operation successfully completed !!!"
                                    }
                                };
                                ListeRetour.Add(Retour);
                            }
                        }
                        else
                        {
                            clsCinetpay_transactions Retour = new clsCinetpay_transactions
                            {
                                clsResultat =
                                {
                                    SL_CODEMESSAGE = "GNE0280",
                                    SL_RESULTAT = "FALSE",
                                    SL_MESSAGE = "No items found !!!"
                                }
                            };
                            ListeRetour.Add(Retour);
                        }
                    }
                    else
                    {
                        // Reached when the call leaves OR_BOOLEEN false without throwing. It adds
                        // the same GNE0280 entry as an empty table, so the caller sees the two
                        // cases alike.
                        clsCinetpay_transactions Retour = new clsCinetpay_transactions
                        {
                            clsResultat =
                            {
                                SL_CODEMESSAGE = "GNE0280",
                                SL_RESULTAT = "FALSE",
                                SL_MESSAGE = "No items found !!!"
                            }
                        };
                        ListeRetour.Add(Retour);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Rows already added for earlier items stay in the list, followed by this error
                // entry. Items after the failing one are not queried.
                clsCinetpay_transactions Retour = new clsCinetpay_transactions
                {
                    clsResultat =
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = ex.Message
                    }
                };
                ListeRetour.Add(Retour);
            }
            catch (Exception e)
            {
                // As in pvgMajCinetpayTransactions, this general catch must follow the
                // SqlException one. Unlike there, neither catch in this method sets OR_BOOLEEN.
                clsCinetpay_transactions Retour = new clsCinetpay_transactions
                {
                    clsResultat =
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = e.Message
                    }
                };
                ListeRetour.Add(Retour);
            }
            finally
            {
                // Because the catches leave OR_BOOLEEN as it was, the argument after an exception
                // depends on the result of the last call that completed, or on ClsObjetRetour's
                // initial state if the first call threw.
                clsDonnee.pvgTerminerTransaction(!ClsObjetRetour.OR_BOOLEEN);
            }

            // ListeRetour is created at the top and never replaced, so the returned list is never
            // null; the early returns above already return a one-entry list on validation failure.
            return ListeRetour;
        }

        /// <summary>
        /// Follows the same flow as pvgListeCinetpayTransactions but calls
        /// pvgChargerDansDataSetPourCombo, and each row yields a result with only id_cinetrans and
        /// transaction_id set. The same validation, GNE0280 handling and transaction ending apply,
        /// and one query item that returns five rows produces five SUCCESS entries.
        /// </summary>
        public List<clsCinetpay_transactions> pvgListeCinetpayTransactionsCombo(List<Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour ClsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi
            {
                OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"],
                OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"]
            };

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsCinetpay_transactions> ListeRetour = new List<clsCinetpay_transactions>();
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            // Same two checks as the full listing: clsObjetEnvoi must be present and TYPEOPERATION
            // non-empty, and the first failure returns a one-entry error list before any
            // transaction starts.
            foreach (Common.clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCinetpay_transactions Retour = new clsCinetpay_transactions
                    {
                        clsResultat =
                        {
                            SL_CODEMESSAGE = "GNE0001",
                            SL_RESULTAT = "FALSE",
                            SL_MESSAGE = "Mandatory input !!! TYPEOPERATION"
                        }
                    };
                    ListeRetour.Add(Retour);
                    return ListeRetour;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (Common.clsObjetEnvoiListe item in Objets)
                {
                    // As in the full listing, the query sees a fresh clsObjetEnvoi that carries
                    // only the item's OE_PARAM.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsCinetpay_transactionsWSBLL clsCinetpay_transactionsWSBLL = new clsCinetpay_transactionsWSBLL();

                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // The result is stored in the same ClsObjetRetour used for every item, and the
                    // code then reads OR_BOOLEEN and the first table of OR_DATASET from it.
                    ClsObjetRetour.SetValue(true,
                        clsCinetpay_transactionsWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi),
                        "Operation successfully completed !!!");
                    if (ClsObjetRetour.OR_BOOLEEN)
                    {
                        if (ClsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ClsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                // Only two columns are read, so a result set that lacks other
                                // columns still works. A result set that lacks either of these two
                                // throws from the DataRow indexer, and the general catch turns
                                // that into an error entry.
                                clsCinetpay_transactions Retour = new clsCinetpay_transactions
                                {
                                    id_cinetrans = dr["id_cinetrans"].ToString(),
                                    transaction_id = dr["transaction_id"].ToString(),
                                    clsResultat =
                                    {
                                        SL_CODEMESSAGE = "SUCCESS",
                                        SL_RESULTAT = "TRUE",
                                        SL_MESSAGE = "Operation successfully completed !!!"
                                    }
                                };
                                ListeRetour.Add(Retour);
                            }
                        }
                        else
                        {
                            // An empty first table adds one GNE0280 entry for this item, so the
                            // item still appears in the output.
                            clsCinetpay_transactions Retour = new clsCinetpay_transactions
                            {
                                clsResultat =
                                {
                                    SL_CODEMESSAGE = "GNE0280",
                                    SL_RESULTAT = "FALSE",
                                    SL_MESSAGE = "No items found !!!"
                                }
                            };
                            ListeRetour.Add(Retour);
                        }
                    }
                    else
                    {
                        // Reached when OR_BOOLEEN is false without an exception, and it adds the
                        // same GNE0280 entry as an empty table.
                        clsCinetpay_transactions Retour = new clsCinetpay_transactions
                        {
                            clsResultat =
                            {
                                SL_CODEMESSAGE = "GNE0280",
                                SL_RESULTAT = "FALSE",
                                SL_MESSAGE = "No items found !!!"
                            }
                        };
                        ListeRetour.Add(Retour);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Entries already added for earlier items stay ahead of this error entry, and the
                // remaining items are not queried.
                clsCinetpay_transactions Retour = new clsCinetpay_transactions
                {
                    clsResultat =
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = ex.Message
                    }
                };
                ListeRetour.Add(Retour);
            }
            catch (Exception e)
            {
                clsCinetpay_transactions Retour = new clsCinetpay_transactions
                {
                    clsResultat =
                    {
                        SL_RESULTAT = "FALSE",
                        SL_MESSAGE = e.Message
                    }
                };
                ListeRetour.Add(Retour);
            }
            finally
            {
                // As in the full listing, neither catch sets OR_BOOLEEN, so after an exception
                // this argument reflects the last call that completed.
                clsDonnee.pvgTerminerTransaction(!ClsObjetRetour.OR_BOOLEEN);
            }

            // Returns the combined entries of every processed item, plus one error entry if an
            // exception stopped the loop.
            return ListeRetour;
        }

        #endregion
    }
}
