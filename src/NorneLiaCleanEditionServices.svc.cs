/*
 * Serves report printing over WCF: each operation takes a batch of report requests and returns a
 * list of result objects of the same type, each carrying a clsResultat status and, on success, the
 * URL_ETAT returned by the Crystal Reports renderer. Every operation follows the same order. It
 * copies OE_D and OE_X from appSettings into the shared clsDonnee, then validates every request
 * before any database work, then opens the connection (or, for the report list, a transaction),
 * then loads and renders per item, and finally disconnects in a finally block. Validation failures
 * return a single GNE0001 entry, renders return "00", and empty data or caught exceptions return
 * "99". pvpCheminEtatDansDossier resolves ET_DOSSIER and ET_NOMETAT against the Etats folder under
 * the application base directory, and rejects any request whose resolved path leaves that folder.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using DrariRex.WSTOOLS;
using DrariRex.DTO;
using DrariRex.DTO.Common;
using DrariRex.BOJ;
using DrariRex.WSBLL;
using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;

namespace DrariRex.WCF
{
    /// <summary>
    /// Implements INorneLiaCleanEditionServices. No operation lets an exception escape its data
    /// phase: errors come back as entries whose clsResultat has SL_RESULTAT "FALSE" and the
    /// exception message in SL_MESSAGE. Callers must therefore inspect the status fields of the
    /// returned list rather than rely on faults.
    /// </summary>
    public class NorneLiaCleanEditionServices : INorneLiaCleanEditionServices
    {
        /// <summary>
        /// One clsDonnee serves every operation of this service object. Each call overwrites its
        /// vogCleCryptage and vogUtilisateur, then connects or starts a transaction on it, so all
        /// calls on the same instance share this state.
        /// </summary>
        private clsDonnee _clsDonnee = new clsDonnee();
        /// <summary>
        /// Exposes the shared clsDonnee. Assigning a different object here means the next operation
        /// writes its settings into, and connects through, that new object.
        /// </summary>
        public clsDonnee clsDonnee
        {
            get { return this._clsDonnee; }
            set { this._clsDonnee = value; }
        }


        #region ETAT

        /// <summary>
        /// Returns report definitions. For each request it passes the item's OE_PARAM to
        /// clsEtatWSBLL.pvgChargerDansDataSet and turns every row of the first table into a clsEtat
        /// with code "SUCCESS". An item with no rows adds a "GNE0280" entry. Unlike the rendering
        /// operations below, it runs inside one transaction; like them, it keeps adding to a single
        /// list across all items.
        /// </summary>
        public List<clsEtat> pvgChargerDansDataSetListeEtat(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour vobjObjetRetour = new clsObjetRetour();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            // ConfigurationManager.AppSettings returns null for a missing key, so an absent OE_D
            // or OE_X reaches clsDonnee as null instead of failing here.
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // The settings go onto the shared clsDonnee because the BLL calls below receive that
            // object. The send object is rebuilt per item later and loses these two values.
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;
            // Entries from every item accumulate here. For example, two items yielding three rows
            // and zero rows give three "SUCCESS" entries followed by one "GNE0280" entry, in input
            // order.
            List<clsEtat> vlstListeEtat = new List<clsEtat>();

            // Sets French culture on the current thread so that value ToString calls below use
            // French formats: a decimal 1234.5 becomes "1234,5" and dates read day first. No other
            // operation in this class sets the culture.
            System.Globalization.CultureInfo cul = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = cul;

            // Validation pass over the whole batch before any database access. The first item
            // lacking clsObjetEnvoi or TYPEOPERATION ends the call with a single GNE0001 entry,
            // and later items are not inspected.
            foreach (clsObjetEnvoiListe item in Objets)
            {
                // A null clsObjetEnvoi must be caught before the TYPEOPERATION check below, which
                // dereferences it.
                if (item.clsObjetEnvoi == null)
                {
                    clsEtat vobjEtat = new clsEtat();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // IsNullOrEmpty rejects both null and "", but a value of only spaces passes and
                // reaches the loader.
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEtat vobjEtat = new clsEtat();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            try
            {
                // One transaction covers every item, and the finally block ends it whatever
                // happens inside the loop.
                this.clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {
                    // A fresh send object per item keeps one item's OE_PARAM from leaking into the
                    // next. Only OE_PARAM is copied; the other inputs on the item are not
                    // forwarded.
                    vobjObjetEnvoi = new clsObjetEnvoi();
                    clsEtatWSBLL vobjEtatWSBLL = new clsEtatWSBLL();
                    vobjObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // The flag is fixed at true before SetValue, which stores it with the loaded
                    // DataSet and the message; OR_BOOLEEN and OR_DATASET are read back just below.
                    vobjObjetRetour.SetValue(true, vobjEtatWSBLL.pvgChargerDansDataSet(this.clsDonnee, vobjObjetEnvoi), "Operation successfully completed !!!");
                    if (vobjObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the loaded DataSet is considered; any further
                        // tables are ignored.
                        if (vobjObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {

                            // Each row is mapped to one clsEtat. Columns are read by name, so a
                            // missing column throws ArgumentException and is reported by the
                            // generic catch. A DBNull value becomes "" through ToString.
                            foreach (DataRow drEtat in vobjObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsEtat vobjEtat = new clsEtat();
                                vobjEtat.clsResultat = new clsResultat();

                                vobjEtat.ET_INDEX = drEtat["ET_INDEX"].ToString();
                                vobjEtat.ET_NOMGROUPE = drEtat["ET_NOMGROUPE"].ToString();
                                vobjEtat.ET_NOMETAT = drEtat["ET_NOMETAT"].ToString();
                                vobjEtat.ET_LIBELLEETAT = drEtat["ET_LIBELLEETAT"].ToString();
                                vobjEtat.ET_AFFICHER = drEtat["ET_AFFICHER"].ToString();
                                vobjEtat.ET_DOSSIER = drEtat["ET_DOSSIER"].ToString();
                                // TS_CODETYPESCHEMACOMPTABLE, ET_TYPEETAT, OD_APERCU and
                                // ET_AFFICHERCOLNOMETATPORTRAIRE are copied as plain strings, with
                                // no parsing, so their format is whatever the query returns under
                                // the fr-FR culture set above.
                                vobjEtat.TS_CODETYPESCHEMACOMPTABLE = drEtat["TS_CODETYPESCHEMACOMPTABLE"].ToString();
                                vobjEtat.ET_TYPEETAT = drEtat["ET_TYPEETAT"].ToString();
                                vobjEtat.OD_APERCU = drEtat["OD_APERCU"].ToString();
                                vobjEtat.ET_AFFICHERCOLNOMETATPORTRAIRE = drEtat["ET_AFFICHERCOLNOMETATPORTRAIRE"].ToString();
                                // Every mapped row gets its own success status, so the caller can
                                // treat each entry independently.
                                vobjEtat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                                vobjEtat.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                                vlstListeEtat.Add(vobjEtat);
                            }
                        }
                        else
                        {
                            // The query succeeded but its first table is empty. This is reported
                            // with the same GNE0280 code as a false OR_BOOLEEN, so callers cannot
                            // tell the two cases apart by code.
                            clsEtat vobjEtat = new clsEtat();
                            vobjEtat.clsResultat = new clsResultat();
                            vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                            vobjEtat.clsResultat.SL_MESSAGE = "No items found !!!";
                            vlstListeEtat.Add(vobjEtat);
                        }
                    }
                    else
                    {
                        // Reached when SetValue left OR_BOOLEEN false. The entry mirrors the
                        // empty-table case above.
                        clsEtat vobjEtat = new clsEtat();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "No items found !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }

            }
            catch (SqlException lex)
            {
                clsEtat vobjEtat = new clsEtat();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {
                clsEtat vobjEtat = new clsEtat();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // The transaction is ended with the negation of the OR_BOOLEEN last stored by
                // SetValue. If an exception hit before the first SetValue, the value from the
                // object created at the top decides.
                this.clsDonnee.pvgTerminerTransaction(!vobjObjetRetour.OR_BOOLEEN);
            }

            // The returned list is never empty after a completed call: it holds row entries,
            // no-data entries or an error entry.
            return vlstListeEtat;
        }

        #endregion


        /// <summary>
        /// Prints accounting journals. After validating every request, it opens the connection and,
        /// for each item, loads data through
        /// clsEditionEtatComptabiliteWSBLL.pvgInsertIntoDatasetEtatJournal with the whole item. If
        /// the first table has rows, it renders ~/Etats/ET_DOSSIER/ET_NOMETAT through
        /// Utilities.CrystalReport.RenderReport and returns the resulting URL_ETAT with code "00".
        /// </summary>
        public List<clsEditionEtatComptabilite> pvgInsertIntoDatasetEtatJournal(List<clsEditionEtatComptabilite> Objets)
        {
            List<clsEditionEtatComptabilite> vlstListeEtat = new List<clsEditionEtatComptabilite>();
            clsEditionEtatComptabilite vobjEtat = new clsEditionEtatComptabilite();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            // The appSettings values are placed on the send object and copied to clsDonnee. The
            // send object is then reused for every loader call below, with its OE_PARAM cleared.
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;

            // The checks run in a fixed order, and only the first failure is reported. For
            // example, an item missing both AN_CODEANTENNE and AG_CODEAGENT gets only the
            // AN_CODEANTENNE message.
            foreach (clsEditionEtatComptabilite obj in Objets)
            {
                // The folder check comes first. pvpCheminEtatDansDossier returns true for empty
                // values, so an empty ET_DOSSIER or ET_NOMETAT passes here and is reported by its
                // own mandatory check further down. A non-empty pair resolving outside the Etats
                // folder stops here with "Invalid input".
                if (!pvpCheminEtatDansDossier(obj.ET_DOSSIER, obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Invalid input !!! ET_DOSSIER / ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // A missing clsObjetEnvoi is rejected before TYPEOPERATION is read from it, which
                // would otherwise throw outside any try block.
                if (obj.clsObjetEnvoi == null)
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Antenna and agent codes are mandatory for journals. The loader receives the
                // whole item, so these fields travel with it rather than through OE_PARAM.
                if (string.IsNullOrEmpty(obj.AN_CODEANTENNE))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AN_CODEANTENNE";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.AG_CODEAGENT))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AG_CODEAGENT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }

                // These two emptiness checks give the field-specific messages that the folder
                // check deliberately leaves to them.
                if (string.IsNullOrEmpty(obj.ET_DOSSIER))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DOSSIER";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Formula names and values are paired by index, so their counts must match. For
                // example, names {"Titre","Periode"} with values {"Journal"} give 2 ≠ 1 and the
                // request is rejected. Matching counts are not checked for content.
                if (obj.vappNomFormule.Length != obj.vappValeurFormule.Length)
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! vappNomFormule";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            // OE_PARAM is set to an empty array once for all items; every filter reaches the
            // loader on the item itself.
            vobjObjetEnvoi.OE_PARAM = new string[] { };
            DataSet vdsDataset = new DataSet();

            try
            {
                // A plain connection is used here, not a transaction. All validation returns
                // happen above this try, so an early exit never leaves a connection open, and the
                // finally block always closes this one.
                this.clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatComptabilite item in Objets)
                {
                    clsEditionEtatComptabiliteWSBLL vobjEtatWSBLL = new clsEditionEtatComptabiliteWSBLL();
                    // The loader receives the shared clsDonnee (with the appSettings values set
                    // above), the current item and the send object with its empty OE_PARAM.
                    vdsDataset = vobjEtatWSBLL.pvgInsertIntoDatasetEtatJournal(this.clsDonnee,item, vobjObjetEnvoi);

                    // Rendering happens only when the first table has rows, so an empty result
                    // never produces a report file.
                    if (vdsDataset.Tables[0].Rows.Count > 0)
                    {
                        // The folder is built as an application-relative virtual path: ET_DOSSIER
                        // "Compta" gives "~/Etats/Compta". pvpCheminEtatDansDossier has already
                        // resolved the same pair under the physical Etats folder.
                        string vstrDossier = "~/Etats/" + item.ET_DOSSIER;
                        string vstrNomEtatRpt = item.ET_NOMETAT;
                        string vstrFormule = string.Empty;
                        string vstrURL_ETAT = string.Empty;
                        string[] vappNomParamDataset = new string[] { };
                        DataSet[] vappParamDataset = new DataSet[] { };
                        // RenderReport receives the folder, the report name, an empty selection
                        // formula, the loaded DataSet and empty name and DataSet arrays. The
                        // caller's formula names and values go in the last two arguments. The
                        // string it returns becomes URL_ETAT.
                        vstrURL_ETAT = Utilities.CrystalReport.RenderReport(vstrDossier, vstrNomEtatRpt, vstrFormule, vdsDataset, vappNomParamDataset, vappParamDataset, item.vappNomFormule, item.vappValeurFormule);
                        vobjEtat = new clsEditionEtatComptabilite();
                        vobjEtat.URL_ETAT = vstrURL_ETAT;
                        vobjEtat.clsResultat = new clsResultat();
                        // Success uses code "00" with a French message. Validation failures use
                        // GNE0001, and both no-data and errors use "99".
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "00";
                        vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Opération réalisée avec succès !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                    else
                    {
                        // An empty first table produces a "99" entry with no URL_ETAT.
                        vobjEtat = new clsEditionEtatComptabilite();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun enregistrement trouvé !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException lex)
            {
                vobjEtat = new clsEditionEtatComptabilite();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatComptabilite>();
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {

                vobjEtat = new clsEditionEtatComptabilite();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatComptabilite>();

                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // Disconnection runs after success, after no-data and after a caught error alike,
                // so the connection opened above always closes before returning.
                this.clsDonnee.pvgDeConnectionBase();
            }
            return vlstListeEtat;
        }

        /// <summary>
        /// Prints accounting results over a period. It follows the journal flow but calls
        /// pvgInsertIntoDatasetEtatResultat, and it also requires DATEDEBUT and DATEFIN on
        /// clsObjetEnvoi, which the loader receives inside the item.
        /// </summary>
        public List<clsEditionEtatComptabilite> pvgInsertIntoDatasetEtatResultat(List<clsEditionEtatComptabilite> Objets)
        {
            List<clsEditionEtatComptabilite> vlstListeEtat = new List<clsEditionEtatComptabilite>();
            clsEditionEtatComptabilite vobjEtat = new clsEditionEtatComptabilite();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            // The same two appSettings values are read on every call, so a configuration change
            // takes effect on the next request without restarting this object.
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;

            // Each request must pass every check before any one of them is loaded. A bad fifth
            // item therefore stops the whole batch, and the first four are not rendered.
            foreach (clsEditionEtatComptabilite obj in Objets)
            {
                // The path check runs before the null check on clsObjetEnvoi because it uses only
                // ET_DOSSIER and ET_NOMETAT.
                if (!pvpCheminEtatDansDossier(obj.ET_DOSSIER, obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Invalid input !!! ET_DOSSIER / ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (obj.clsObjetEnvoi == null)
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The period bounds are only checked for presence. Their format and order (start
                // before end) are not checked here; "31/12" and "x" both pass.
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEDEBUT))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEDEBUT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEFIN))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEFIN";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }

                // Results also require antenna and agent codes, checked after the dates. A request
                // missing both a date and the agent code therefore reports the date.
                if (string.IsNullOrEmpty(obj.AN_CODEANTENNE))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AN_CODEANTENNE";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.AG_CODEAGENT))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AG_CODEAGENT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }

                if (string.IsNullOrEmpty(obj.ET_DOSSIER))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DOSSIER";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The paired-array rule matches the journal method: equal counts, compared by
                // Length, so two empty arrays pass.
                if (obj.vappNomFormule.Length != obj.vappValeurFormule.Length)
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! vappNomFormule";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            // The empty OE_PARAM array is shared by every loader call in the loop below.
            vobjObjetEnvoi.OE_PARAM = new string[] { };
            DataSet vdsDataset = new DataSet();

            try
            {
                // The connection is opened only after the whole batch has validated.
                this.clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatComptabilite item in Objets)
                {
                    clsEditionEtatComptabiliteWSBLL vobjEtatWSBLL = new clsEditionEtatComptabiliteWSBLL();
                    // Only the loader method differs from the journal flow; the rendering and
                    // status handling that follow are the same.
                    vdsDataset = vobjEtatWSBLL.pvgInsertIntoDatasetEtatResultat(this.clsDonnee, item, vobjObjetEnvoi);

                    // The row test looks only at the first table; other tables in the DataSet
                    // still reach the renderer with it.
                    if (vdsDataset.Tables[0].Rows.Count > 0)
                    {
                        string vstrDossier = "~/Etats/" + item.ET_DOSSIER;
                        string vstrNomEtatRpt = item.ET_NOMETAT;
                        string vstrFormule = string.Empty;
                        string vstrURL_ETAT = string.Empty;
                        string[] vappNomParamDataset = new string[] { };
                        DataSet[] vappParamDataset = new DataSet[] { };
                        // Report file and formulas come from the item; the rendered output is
                        // identified only by the returned string placed in URL_ETAT.
                        vstrURL_ETAT = Utilities.CrystalReport.RenderReport(vstrDossier, vstrNomEtatRpt, vstrFormule, vdsDataset, vappNomParamDataset, vappParamDataset, item.vappNomFormule, item.vappValeurFormule);
                        vobjEtat = new clsEditionEtatComptabilite();
                        vobjEtat.URL_ETAT = vstrURL_ETAT;
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "00";
                        vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Opération réalisée avec succès !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                    else
                    {
                        // A period with no matching rows is reported as "99" with "Aucun
                        // enregistrement trouvé".
                        vobjEtat = new clsEditionEtatComptabilite();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun enregistrement trouvé !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException lex)
            {
                vobjEtat = new clsEditionEtatComptabilite();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatComptabilite>();
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {

                vobjEtat = new clsEditionEtatComptabilite();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatComptabilite>();

                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // The finally block pairs with the pvgConnectionBase call above and runs on every
                // path out of the try.
                this.clsDonnee.pvgDeConnectionBase();
            }
            return vlstListeEtat;
        }

        /// <summary>
        /// Prints the chart of accounts. Validation requires only the send object, TYPEOPERATION,
        /// the report location and matching formula arrays. The loader is called without the item,
        /// so every item in a batch renders the same data.
        /// </summary>
        public List<clsEditionEtatComptabilite> pvgInsertIntoDatasetEtatPlancomptable(List<clsEditionEtatComptabilite> Objets)
        {
            List<clsEditionEtatComptabilite> vlstListeEtat = new List<clsEditionEtatComptabilite>();
            clsEditionEtatComptabilite vobjEtat = new clsEditionEtatComptabilite();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;

            // No antenna, agent or date checks apply to this report; only the fields the renderer
            // needs are required.
            foreach (clsEditionEtatComptabilite obj in Objets)
            {
                // An ET_DOSSIER such as "../Web" resolves outside the Etats folder and is rejected
                // with "Invalid input" before any other check.
                if (!pvpCheminEtatDansDossier(obj.ET_DOSSIER, obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Invalid input !!! ET_DOSSIER / ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (obj.clsObjetEnvoi == null)
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_DOSSIER))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DOSSIER";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Formula arrays are compared by Length; for example, three names with three
                // values pass even if some values are empty strings.
                if (obj.vappNomFormule.Length != obj.vappValeurFormule.Length)
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! vappNomFormule";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            // Nothing in OE_PARAM or the item filters this loader, since only clsDonnee and the
            // send object are passed.
            vobjObjetEnvoi.OE_PARAM = new string[] { };
            DataSet vdsDataset = new DataSet();

            try
            {
                this.clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatComptabilite item in Objets)
                {
                    clsEditionEtatComptabiliteWSBLL vobjEtatWSBLL = new clsEditionEtatComptabiliteWSBLL();
                    // The loader gets no item, so two requests naming different ET_NOMETAT layouts
                    // render the same DataSet into two reports.
                    vdsDataset = vobjEtatWSBLL.pvgInsertIntoDatasetEtatPlancomptable(this.clsDonnee, vobjObjetEnvoi);

                    if (vdsDataset.Tables[0].Rows.Count > 0)
                    {
                        // Folder and report name still come from each item, so the layout chosen
                        // per request is what varies across a batch.
                        string vstrDossier = "~/Etats/" + item.ET_DOSSIER;
                        string vstrNomEtatRpt = item.ET_NOMETAT;
                        string vstrFormule = string.Empty;
                        string vstrURL_ETAT = string.Empty;
                        string[] vappNomParamDataset = new string[] { };
                        DataSet[] vappParamDataset = new DataSet[] { };
                        // The formula names and values of each item still reach the renderer, so
                        // per-request titles or labels can differ even though the data is shared.
                        vstrURL_ETAT = Utilities.CrystalReport.RenderReport(vstrDossier, vstrNomEtatRpt, vstrFormule, vdsDataset, vappNomParamDataset, vappParamDataset, item.vappNomFormule, item.vappValeurFormule);
                        vobjEtat = new clsEditionEtatComptabilite();
                        vobjEtat.URL_ETAT = vstrURL_ETAT;
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "00";
                        vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Opération réalisée avec succès !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                    else
                    {
                        // With an empty chart the result is "99" and no report is rendered.
                        vobjEtat = new clsEditionEtatComptabilite();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun enregistrement trouvé !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException lex)
            {
                vobjEtat = new clsEditionEtatComptabilite();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatComptabilite>();
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {

                vobjEtat = new clsEditionEtatComptabilite();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatComptabilite>();

                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // The connection always closes here, whether rendering succeeded or not.
                this.clsDonnee.pvgDeConnectionBase();
            }
            return vlstListeEtat;
        }

        /// <summary>
        /// Prints the collective accounts of the chart. It has the same validation and flow as the
        /// chart-of-accounts method, with pvgInsertIntoDatasetEtatPlancomptableCompteCollectif as
        /// the loader.
        /// </summary>
        public List<clsEditionEtatComptabilite> pvgInsertIntoDatasetEtatPlancomptableCompteCollectif(List<clsEditionEtatComptabilite> Objets)
        {
            List<clsEditionEtatComptabilite> vlstListeEtat = new List<clsEditionEtatComptabilite>();
            clsEditionEtatComptabilite vobjEtat = new clsEditionEtatComptabilite();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;

            // Only report location, send object, TYPEOPERATION and formula pairing are required.
            foreach (clsEditionEtatComptabilite obj in Objets)
            {
                // Absolute or parent-relative folder names are rejected here because their
                // resolved path does not start with the Etats base folder.
                if (!pvpCheminEtatDansDossier(obj.ET_DOSSIER, obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Invalid input !!! ET_DOSSIER / ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (obj.clsObjetEnvoi == null)
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_DOSSIER))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DOSSIER";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // A mismatch in formula counts stops the batch before the connection is opened.
                if (obj.vappNomFormule.Length != obj.vappValeurFormule.Length)
                {
                    vobjEtat = new clsEditionEtatComptabilite();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! vappNomFormule";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            // An empty OE_PARAM is the only input this loader receives besides clsDonnee.
            vobjObjetEnvoi.OE_PARAM = new string[] { };
            DataSet vdsDataset = new DataSet();

            try
            {
                // The connection is opened once for the whole batch and closed once in finally.
                this.clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatComptabilite item in Objets)
                {
                    clsEditionEtatComptabiliteWSBLL vobjEtatWSBLL = new clsEditionEtatComptabiliteWSBLL();
                    // As with the chart of accounts, the loaded data does not depend on the item.
                    vdsDataset = vobjEtatWSBLL.pvgInsertIntoDatasetEtatPlancomptableCompteCollectif(this.clsDonnee, vobjObjetEnvoi);

                    if (vdsDataset.Tables[0].Rows.Count > 0)
                    {
                        // Each item's folder is mapped to a virtual path under ~/Etats, matching
                        // the physical folder the earlier check resolved.
                        string vstrDossier = "~/Etats/" + item.ET_DOSSIER;
                        string vstrNomEtatRpt = item.ET_NOMETAT;
                        string vstrFormule = string.Empty;
                        string vstrURL_ETAT = string.Empty;
                        string[] vappNomParamDataset = new string[] { };
                        DataSet[] vappParamDataset = new DataSet[] { };
                        // The renderer is called only when the loaded first table has rows.
                        vstrURL_ETAT = Utilities.CrystalReport.RenderReport(vstrDossier, vstrNomEtatRpt, vstrFormule, vdsDataset, vappNomParamDataset, vappParamDataset, item.vappNomFormule, item.vappValeurFormule);
                        vobjEtat = new clsEditionEtatComptabilite();
                        vobjEtat.URL_ETAT = vstrURL_ETAT;
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "00";
                        vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Opération réalisée avec succès !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                    else
                    {
                        // No collective accounts returned gives a "99" entry.
                        vobjEtat = new clsEditionEtatComptabilite();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun enregistrement trouvé !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException lex)
            {
                vobjEtat = new clsEditionEtatComptabilite();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatComptabilite>();
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {

                vobjEtat = new clsEditionEtatComptabilite();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatComptabilite>();

                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // Disconnect is unconditional and matches the single connect above.
                this.clsDonnee.pvgDeConnectionBase();
            }
            return vlstListeEtat;
        }

        /// <summary>
        /// Produces a follow-up sheet. Validation is the strictest of the cash-type reports:
        /// besides the common fields it requires AC_CODEACTEUR, CO_CODECOMPTE and both period
        /// bounds. It then connects and runs the shared render loop.
        /// </summary>
        public List<clsEditionEtatCaisse> pvgInsertIntoDatasetEtatFichedeSuivi(List<clsEditionEtatCaisse> Objets)
        {
            List<clsEditionEtatCaisse> vlstListeEtat = new List<clsEditionEtatCaisse>();
            clsEditionEtatCaisse vobjEtat = new clsEditionEtatCaisse();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;

            // The checks run in this order: path, send object, TYPEOPERATION, antenna, agent,
            // actor, account, start date, end date, folder, report name, formula pairing.
            foreach (clsEditionEtatCaisse obj in Objets)
            {
                // The path check again admits empty values so that their own checks below can name
                // the missing field.
                if (!pvpCheminEtatDansDossier(obj.ET_DOSSIER, obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Invalid input !!! ET_DOSSIER / ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (obj.clsObjetEnvoi == null)
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.AN_CODEANTENNE))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AN_CODEANTENNE";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.AG_CODEAGENT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AG_CODEAGENT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }

                // Actor and account codes are specific to this sheet. An empty string counts as
                // missing, the same as null.
                if (string.IsNullOrEmpty(obj.AC_CODEACTEUR))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AC_CODEACTEUR";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // CO_CODECOMPTE is checked after AC_CODEACTEUR, so a request missing both reports
                // only the actor.
                if (string.IsNullOrEmpty(obj.CO_CODECOMPTE))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! CO_CODECOMPTE";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The dates are read from clsObjetEnvoi, not from the item, and are only tested
                // for emptiness.
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEDEBUT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEDEBUT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEFIN))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEFIN";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }

                if (string.IsNullOrEmpty(obj.ET_DOSSIER))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DOSSIER";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Names and values for formulas must pair one-to-one before the connection is
                // opened.
                if (obj.vappNomFormule.Length != obj.vappValeurFormule.Length)
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! vappNomFormule";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            vobjObjetEnvoi.OE_PARAM = new string[] { };
            DataSet vdsDataset = new DataSet();

            try
            {
                // The connection is opened after validation, as in the other operations.
                this.clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatCaisse item in Objets)
                {
                    clsEditionEtatCaisseWSBLL vobjEtatWSBLL = new clsEditionEtatCaisseWSBLL();
                    vdsDataset = vobjEtatWSBLL.pvgInsertIntoDatasetEtatFichedeSuivi(this.clsDonnee, item, vobjObjetEnvoi);
                    if (vdsDataset.Tables[0].Rows.Count > 0)
                    {
                        string vstrDossier = "~/Etats/" + item.ET_DOSSIER;
                        string vstrNomEtatRpt = item.ET_NOMETAT;
                        string vstrFormule = string.Empty;
                        string vstrURL_ETAT = string.Empty;
                        string[] vappNomParamDataset = new string[] { };
                        DataSet[] vappParamDataset = new DataSet[] { };
                        // Render arguments follow the common pattern: virtual folder, report name,
                        // empty selection formula, the DataSet, empty auxiliary arrays, then the
                        // item's formula pairs.
                        vstrURL_ETAT = Utilities.CrystalReport.RenderReport(vstrDossier, vstrNomEtatRpt, vstrFormule, vdsDataset, vappNomParamDataset, vappParamDataset, item.vappNomFormule, item.vappValeurFormule);
                        vobjEtat = new clsEditionEtatCaisse();
                        vobjEtat.URL_ETAT = vstrURL_ETAT;
                        vobjEtat.clsResultat = new clsResultat();
                        // "00" with the French success message marks a rendered report.
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "00";
                        vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Opération réalisée avec succès !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                    else
                    {
                        vobjEtat = new clsEditionEtatCaisse();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun enregistrement trouvé !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException lex)
            {
                vobjEtat = new clsEditionEtatCaisse();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatCaisse>();
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {

                vobjEtat = new clsEditionEtatCaisse();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatCaisse>();

                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // The connection closes on every path.
                this.clsDonnee.pvgDeConnectionBase();
            }
            return vlstListeEtat;
        }

        /// <summary>
        /// Loads invoice data for each request through
        /// clsEditionEtatCaisseWSBLL.pvgInsertIntoDatasetEtatFacture. Validation requires
        /// FA_CODEFACTURATION in addition to the common fields. A request whose first table has
        /// rows gets code "00".
        /// </summary>
        public List<clsEditionEtatCaisse> pvgInsertIntoDatasetEtatFacture(List<clsEditionEtatCaisse> Objets)
        {
            List<clsEditionEtatCaisse> vlstListeEtat = new List<clsEditionEtatCaisse>();
            clsEditionEtatCaisse vobjEtat = new clsEditionEtatCaisse();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;

            // The validation loop starts with the send object; antenna, agent and date fields are
            // not required for invoices.
            foreach (clsEditionEtatCaisse obj in Objets)
            {
                // A null clsObjetEnvoi is reported before TYPEOPERATION is read from it.
                if (obj.clsObjetEnvoi == null)
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The invoicing code is the one invoice-specific requirement. It travels on the
                // item that is passed whole to the loader.
                if (string.IsNullOrEmpty(obj.FA_CODEFACTURATION))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! FA_CODEFACTURATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Folder and report name are required; the render reads them from the item,
                // although this method does not check where they resolve.
                if (string.IsNullOrEmpty(obj.ET_DOSSIER))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DOSSIER";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Formula arrays must have equal length, as everywhere in this class.
                if (obj.vappNomFormule.Length != obj.vappValeurFormule.Length)
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! vappNomFormule";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            // OE_PARAM stays empty; the invoicing code reaches the loader through the item.
            vobjObjetEnvoi.OE_PARAM = new string[] { };
            DataSet vdsDataset = new DataSet();

            try
            {
                // Connect after validation, disconnect in finally.
                this.clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatCaisse item in Objets)
                {
                    clsEditionEtatCaisseWSBLL vobjEtatWSBLL = new clsEditionEtatCaisseWSBLL();
                    // The loader takes clsDonnee, the item carrying FA_CODEFACTURATION and the
                    // send object.
                    vdsDataset = vobjEtatWSBLL.pvgInsertIntoDatasetEtatFacture(this.clsDonnee, item, vobjObjetEnvoi);

                    // Only the first table's row count decides between the "00" and "99" entries.
                    if (vdsDataset.Tables[0].Rows.Count > 0)
                    {
                        string vstrDossier = "~/Etats/" + item.ET_DOSSIER;
                        string vstrNomEtatRpt = item.ET_NOMETAT;
                        string vstrFormule = string.Empty;
                        string vstrURL_ETAT = string.Empty;
                        string[] vappNomParamDataset = new string[] { };
                        DataSet[] vappParamDataset = new DataSet[] { };
                        vstrURL_ETAT = Utilities.CrystalReport.RenderReport(vstrDossier, vstrNomEtatRpt, vstrFormule, vdsDataset, vappNomParamDataset, vappParamDataset, item.vappNomFormule, item.vappValeurFormule);
                        vobjEtat = new clsEditionEtatCaisse();
                        vobjEtat.URL_ETAT = vstrURL_ETAT;
                        vobjEtat.clsResultat = new clsResultat();
                        // The success entry carries code "00" and the French success message.
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "00";
                        vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Opération réalisée avec succès !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                    else
                    {
                        // No invoice rows gives "99" with "Aucun enregistrement trouvé".
                        vobjEtat = new clsEditionEtatCaisse();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun enregistrement trouvé !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException lex)
            {
                vobjEtat = new clsEditionEtatCaisse();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatCaisse>();
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {

                vobjEtat = new clsEditionEtatCaisse();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatCaisse>();

                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // The connection closes regardless of outcome.
                this.clsDonnee.pvgDeConnectionBase();
            }
            return vlstListeEtat;
        }

        /// <summary>
        /// Prints exam bulletins. Requests must carry id_examen, se_codessission and
        /// id_utilisateur. Data comes from
        /// clsEditionEtatCaisseWSBLL.pvgInsertIntoDatasetEtatBulletin, and the report layout
        /// actually rendered is named by the FB_NOM column of the first returned row instead of the
        /// caller's ET_NOMETAT.
        /// </summary>
        public List<clsEditionEtatBulletin> pvgInsertIntoDatasetEtatBulletin(List<clsEditionEtatBulletin> Objets)
        {
            List<clsEditionEtatBulletin> vlstListeEtat = new List<clsEditionEtatBulletin>();
            clsEditionEtatBulletin vobjEtat = new clsEditionEtatBulletin();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;

            // Exam, session and user identifiers are checked after TYPEOPERATION and before folder
            // and report name.
            foreach (clsEditionEtatBulletin obj in Objets)
            {
                // The folder check uses the ET_NOMETAT sent by the caller. The check requires only
                // a non-empty name inside Etats, even though the rendered name is later taken from
                // the data.
                if (!pvpCheminEtatDansDossier(obj.ET_DOSSIER, obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Invalid input !!! ET_DOSSIER / ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (obj.clsObjetEnvoi == null)
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // id_examen and se_codessission are tested only for emptiness; the loader receives
                // them on the item.
                if (string.IsNullOrEmpty(obj.id_examen))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! id_examen";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.se_codessission))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! se_codessission";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // id_utilisateur is also required for bulletins and is carried to the loader on
                // the item.
                if (string.IsNullOrEmpty(obj.id_utilisateur))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! id_utilisateur";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }

                // ET_NOMETAT must be supplied even though rendering replaces it with FB_NOM.
                if (string.IsNullOrEmpty(obj.ET_DOSSIER))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DOSSIER";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Formula pairing is enforced here as well; names and values reach the renderer
                // unchanged.
                if (obj.vappNomFormule.Length != obj.vappValeurFormule.Length)
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! vappNomFormule";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            // An empty OE_PARAM; all bulletin filters are on the item.
            vobjObjetEnvoi.OE_PARAM = new string[] { };
            DataSet vdsDataset = new DataSet();

            try
            {
                // The connection is opened once all bulletin requests have validated.
                this.clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatBulletin item in Objets)
                {
                    // Bulletins are loaded through the Caisse BLL class, which also provides the
                    // test-result and statement loaders used below.
                    clsEditionEtatCaisseWSBLL vobjEtatWSBLL = new clsEditionEtatCaisseWSBLL();
                    vdsDataset = vobjEtatWSBLL.pvgInsertIntoDatasetEtatBulletin(this.clsDonnee, item, vobjObjetEnvoi);

                    // Rows are required before FB_NOM is read, so an empty result never reaches
                    // the column lookup.
                    if (vdsDataset.Tables[0].Rows.Count > 0)
                    {
                        // The loop reads only the first row and breaks, taking FB_NOM as the
                        // report name. For example, if the first row's FB_NOM is "BulletinA.rpt",
                        // that layout is rendered whatever ET_NOMETAT the caller sent. The request
                        // object itself is modified.
                        foreach (DataRow dr in vdsDataset.Tables[0].Rows)
                        {
                            item.ET_NOMETAT = dr["FB_NOM"].ToString();
                            break;
                        }
                        // The folder still comes from the caller, so the data-chosen layout is
                        // looked up inside the requested ET_DOSSIER.
                        string vstrDossier = "~/Etats/" + item.ET_DOSSIER;
                        string vstrNomEtatRpt = item.ET_NOMETAT;
                        string vstrFormule = string.Empty;
                        string vstrURL_ETAT = string.Empty;
                        string[] vappNomParamDataset = new string[] { };
                        DataSet[] vappParamDataset = new DataSet[] { };
                        // The name passed here is the FB_NOM value copied into item.ET_NOMETAT
                        // above.
                        vstrURL_ETAT = Utilities.CrystalReport.RenderReport(vstrDossier, vstrNomEtatRpt, vstrFormule, vdsDataset, vappNomParamDataset, vappParamDataset, item.vappNomFormule, item.vappValeurFormule);
                        vobjEtat = new clsEditionEtatBulletin();
                        vobjEtat.URL_ETAT = vstrURL_ETAT;
                        vobjEtat.clsResultat = new clsResultat();
                        // A rendered bulletin is marked "00", and its URL is in URL_ETAT.
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "00";
                        vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Opération réalisée avec succès !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                    else
                    {
                        // No bulletin rows: "99" and no URL.
                        vobjEtat = new clsEditionEtatBulletin();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun enregistrement trouvé !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException lex)
            {
                vobjEtat = new clsEditionEtatBulletin();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatBulletin>();
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {

                vobjEtat = new clsEditionEtatBulletin();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatBulletin>();

                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // The connection closes on every exit from the try.
                this.clsDonnee.pvgDeConnectionBase();
            }
            return vlstListeEtat;
        }

        /// <summary>
        /// Prints test results. The flow matches the bulletin method, but the request must carry
        /// ts_codeTest and id_utilisateur, the data comes from
        /// pvgInsertIntoDatasetEtatResultatTest, and the first row's FB_NOM again picks the layout.
        /// </summary>
        public List<clsEditionEtatBulletin> pvgInsertIntoDatasetEtatResultatTest(List<clsEditionEtatBulletin> Objets)
        {
            List<clsEditionEtatBulletin> vlstListeEtat = new List<clsEditionEtatBulletin>();
            clsEditionEtatBulletin vobjEtat = new clsEditionEtatBulletin();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;

            // The test-result checks replace the exam and session requirements of the bulletin
            // method with ts_codeTest.
            foreach (clsEditionEtatBulletin obj in Objets)
            {
                // The caller's ET_DOSSIER and ET_NOMETAT must resolve inside Etats before anything
                // else is checked.
                if (!pvpCheminEtatDansDossier(obj.ET_DOSSIER, obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Invalid input !!! ET_DOSSIER / ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (obj.clsObjetEnvoi == null)
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // ts_codeTest identifies the test for the loader and is tested only for emptiness.
                if (string.IsNullOrEmpty(obj.ts_codeTest))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ts_codeTest";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The user identifier is mandatory here too and travels on the item.
                if (string.IsNullOrEmpty(obj.id_utilisateur))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! id_utilisateur";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_DOSSIER))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DOSSIER";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Formula names and values must have equal counts.
                if (obj.vappNomFormule.Length != obj.vappValeurFormule.Length)
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! vappNomFormule";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            // An empty OE_PARAM, as in every loader call in this class.
            vobjObjetEnvoi.OE_PARAM = new string[] { };
            DataSet vdsDataset = new DataSet();

            try
            {
                // The connection is opened after validation.
                this.clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatBulletin item in Objets)
                {
                    clsEditionEtatCaisseWSBLL vobjEtatWSBLL = new clsEditionEtatCaisseWSBLL();
                    // The loader receives the item holding ts_codeTest and id_utilisateur.
                    vdsDataset = vobjEtatWSBLL.pvgInsertIntoDatasetEtatResultatTest(this.clsDonnee, item, vobjObjetEnvoi);

                    if (vdsDataset.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row is read. Its FB_NOM overwrites item.ET_NOMETAT, so
                        // the layout comes from the data.
                        foreach (DataRow dr in vdsDataset.Tables[0].Rows)
                        {
                            item.ET_NOMETAT = dr["FB_NOM"].ToString();
                            break;
                        }
                        // The virtual folder is still built from the caller's ET_DOSSIER.
                        string vstrDossier = "~/Etats/" + item.ET_DOSSIER;
                        string vstrNomEtatRpt = item.ET_NOMETAT;
                        string vstrFormule = string.Empty;
                        string vstrURL_ETAT = string.Empty;
                        string[] vappNomParamDataset = new string[] { };
                        DataSet[] vappParamDataset = new DataSet[] { };
                        // The renderer uses the data-chosen name together with the caller's
                        // formula pairs.
                        vstrURL_ETAT = Utilities.CrystalReport.RenderReport(vstrDossier, vstrNomEtatRpt, vstrFormule, vdsDataset, vappNomParamDataset, vappParamDataset, item.vappNomFormule, item.vappValeurFormule);
                        vobjEtat = new clsEditionEtatBulletin();
                        vobjEtat.URL_ETAT = vstrURL_ETAT;
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "00";
                        vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Opération réalisée avec succès !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                    else
                    {
                        // No test-result rows gives a "99" entry.
                        vobjEtat = new clsEditionEtatBulletin();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun enregistrement trouvé !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException lex)
            {
                vobjEtat = new clsEditionEtatBulletin();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatBulletin>();
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {

                vobjEtat = new clsEditionEtatBulletin();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatBulletin>();

                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // The connection is closed on every path.
                this.clsDonnee.pvgDeConnectionBase();
            }
            return vlstListeEtat;
        }

        /// <summary>
        /// Prints statements for a period, loading through
        /// clsEditionEtatCaisseWSBLL.pvgInsertIntoDatasetEtatReleve. Validation requires the common
        /// fields plus DATEDEBUT and DATEFIN. Unlike bulletins, the caller's ET_NOMETAT is rendered
        /// as given.
        /// </summary>
        public List<clsEditionEtatBulletin> pvgInsertIntoDatasetEtatReleve(List<clsEditionEtatBulletin> Objets)
        {
            List<clsEditionEtatBulletin> vlstListeEtat = new List<clsEditionEtatBulletin>();
            clsEditionEtatBulletin vobjEtat = new clsEditionEtatBulletin();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;

            // Statements need dates but not antenna, agent or user codes.
            foreach (clsEditionEtatBulletin obj in Objets)
            {
                // The resolved report path must stay under the Etats folder.
                if (!pvpCheminEtatDansDossier(obj.ET_DOSSIER, obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Invalid input !!! ET_DOSSIER / ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (obj.clsObjetEnvoi == null)
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Start and end dates come from clsObjetEnvoi and are checked only for presence;
                // the loader receives them with the item.
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEDEBUT))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEDEBUT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEFIN))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEFIN";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }

                if (string.IsNullOrEmpty(obj.ET_DOSSIER))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DOSSIER";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Unequal formula name and value counts end the call with GNE0001.
                if (obj.vappNomFormule.Length != obj.vappValeurFormule.Length)
                {
                    vobjEtat = new clsEditionEtatBulletin();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! vappNomFormule";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            // OE_PARAM is left empty.
            vobjObjetEnvoi.OE_PARAM = new string[] { };
            DataSet vdsDataset = new DataSet();

            try
            {
                // The single connection for the batch is opened here.
                this.clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatBulletin item in Objets)
                {
                    clsEditionEtatCaisseWSBLL vobjEtatWSBLL = new clsEditionEtatCaisseWSBLL();
                    // Statement data is loaded per item with the same send object.
                    vdsDataset = vobjEtatWSBLL.pvgInsertIntoDatasetEtatReleve(this.clsDonnee, item, vobjObjetEnvoi);

                    if (vdsDataset.Tables[0].Rows.Count > 0)
                    {
                        // The report name is not overridden here, unlike the bulletin and
                        // test-result methods.
                        string vstrDossier = "~/Etats/" + item.ET_DOSSIER;
                        string vstrNomEtatRpt = item.ET_NOMETAT;
                        string vstrFormule = string.Empty;
                        string vstrURL_ETAT = string.Empty;
                        string[] vappNomParamDataset = new string[] { };
                        DataSet[] vappParamDataset = new DataSet[] { };
                        // Rendering uses the caller's ET_DOSSIER, ET_NOMETAT and formula pairs.
                        vstrURL_ETAT = Utilities.CrystalReport.RenderReport(vstrDossier, vstrNomEtatRpt, vstrFormule, vdsDataset, vappNomParamDataset, vappParamDataset, item.vappNomFormule, item.vappValeurFormule);
                        vobjEtat = new clsEditionEtatBulletin();
                        vobjEtat.URL_ETAT = vstrURL_ETAT;
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "00";
                        vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Opération réalisée avec succès !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                    else
                    {
                        // No statement lines for the period: "99".
                        vobjEtat = new clsEditionEtatBulletin();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun enregistrement trouvé !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException lex)
            {
                vobjEtat = new clsEditionEtatBulletin();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatBulletin>();
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {

                vobjEtat = new clsEditionEtatBulletin();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatBulletin>();

                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // The connection closes after every outcome.
                this.clsDonnee.pvgDeConnectionBase();
            }
            return vlstListeEtat;
        }

        /// <summary>
        /// Handles miscellaneous cash-type reports. Validation requires the common fields plus
        /// antenna, agent and both period bounds, all of which must pass for every item before the
        /// connection opens.
        /// </summary>
        public List<clsEditionEtatCaisse> pvgInsertIntoDatasetEtatAutres(List<clsEditionEtatCaisse> Objets)
        {
            List<clsEditionEtatCaisse> vlstListeEtat = new List<clsEditionEtatCaisse>();
            clsEditionEtatCaisse vobjEtat = new clsEditionEtatCaisse();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;

            // The check order matches the follow-up sheet, without the actor and account codes.
            foreach (clsEditionEtatCaisse obj in Objets)
            {
                // The folder and name must resolve inside Etats. Empty values are left to the
                // dedicated checks below.
                if (!pvpCheminEtatDansDossier(obj.ET_DOSSIER, obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Invalid input !!! ET_DOSSIER / ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (obj.clsObjetEnvoi == null)
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The antenna code is required, as it is for journals and results.
                if (string.IsNullOrEmpty(obj.AN_CODEANTENNE))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AN_CODEANTENNE";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.AG_CODEAGENT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AG_CODEAGENT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The period bounds are checked for presence only.
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEDEBUT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEDEBUT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEFIN))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEFIN";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }

                if (string.IsNullOrEmpty(obj.ET_DOSSIER))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DOSSIER";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The formula arrays must be the same length.
                if (obj.vappNomFormule.Length != obj.vappValeurFormule.Length)
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! vappNomFormule";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            vobjObjetEnvoi.OE_PARAM = new string[] { };
            DataSet vdsDataset = new DataSet();

            try
            {
                // The connection is opened after validation succeeds.
                this.clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatCaisse item in Objets)
                {
                    clsEditionEtatCaisseWSBLL vobjEtatWSBLL = new clsEditionEtatCaisseWSBLL();
                    vdsDataset = vobjEtatWSBLL.pvgInsertIntoDatasetEtatAutres(this.clsDonnee, item, vobjObjetEnvoi);
                    if (vdsDataset.Tables[0].Rows.Count > 0)
                    {
                        string vstrDossier = "~/Etats/" + item.ET_DOSSIER;
                        string vstrNomEtatRpt = item.ET_NOMETAT;
                        string vstrFormule = string.Empty;
                        string vstrURL_ETAT = string.Empty;
                        string[] vappNomParamDataset = new string[] { };
                        DataSet[] vappParamDataset = new DataSet[] { };
                        // The render call receives the item's folder, name and formula pairs.
                        vstrURL_ETAT = Utilities.CrystalReport.RenderReport(vstrDossier, vstrNomEtatRpt, vstrFormule, vdsDataset, vappNomParamDataset, vappParamDataset, item.vappNomFormule, item.vappValeurFormule);
                        vobjEtat = new clsEditionEtatCaisse();
                        vobjEtat.URL_ETAT = vstrURL_ETAT;
                        vobjEtat.clsResultat = new clsResultat();
                        // "00" signals a produced report.
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "00";
                        vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Opération réalisée avec succès !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                    else
                    {
                        vobjEtat = new clsEditionEtatCaisse();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun enregistrement trouvé !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException lex)
            {
                vobjEtat = new clsEditionEtatCaisse();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatCaisse>();
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {

                vobjEtat = new clsEditionEtatCaisse();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatCaisse>();

                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // The connection is always closed.
                this.clsDonnee.pvgDeConnectionBase();
            }
            return vlstListeEtat;
        }


        /// <summary>
        /// Handles the distribution-guide report. Its validation is identical to the miscellaneous
        /// report: path, send object, TYPEOPERATION, antenna, agent, period, folder, name and
        /// formula pairing. It then enters the same connect, render and disconnect sequence.
        /// </summary>
        public List<clsEditionEtatCaisse> pvgInsertIntoDatasetEtatGuideRepartition(List<clsEditionEtatCaisse> Objets)
        {
            List<clsEditionEtatCaisse> vlstListeEtat = new List<clsEditionEtatCaisse>();
            clsEditionEtatCaisse vobjEtat = new clsEditionEtatCaisse();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;

            // The first invalid item stops the batch with GNE0001 before any connection.
            foreach (clsEditionEtatCaisse obj in Objets)
            {
                // Report location is checked first.
                if (!pvpCheminEtatDansDossier(obj.ET_DOSSIER, obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Invalid input !!! ET_DOSSIER / ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (obj.clsObjetEnvoi == null)
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Antenna and agent codes are both mandatory.
                if (string.IsNullOrEmpty(obj.AN_CODEANTENNE))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AN_CODEANTENNE";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.AG_CODEAGENT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AG_CODEAGENT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // DATEDEBUT and DATEFIN are required on clsObjetEnvoi.
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEDEBUT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEDEBUT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEFIN))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEFIN";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }

                if (string.IsNullOrEmpty(obj.ET_DOSSIER))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DOSSIER";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The name and value arrays must pair up.
                if (obj.vappNomFormule.Length != obj.vappValeurFormule.Length)
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! vappNomFormule";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            vobjObjetEnvoi.OE_PARAM = new string[] { };
            DataSet vdsDataset = new DataSet();

            try
            {
                // A single connection is used for the batch.
                this.clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatCaisse item in Objets)
                {
                    clsEditionEtatCaisseWSBLL vobjEtatWSBLL = new clsEditionEtatCaisseWSBLL();
                    vdsDataset = vobjEtatWSBLL.pvgInsertIntoDatasetEtatGuideRepartition(this.clsDonnee, item, vobjObjetEnvoi);
                    if (vdsDataset.Tables[0].Rows.Count > 0)
                    {
                        string vstrDossier = "~/Etats/" + item.ET_DOSSIER;
                        string vstrNomEtatRpt = item.ET_NOMETAT;
                        string vstrFormule = string.Empty;
                        string vstrURL_ETAT = string.Empty;
                        string[] vappNomParamDataset = new string[] { };
                        DataSet[] vappParamDataset = new DataSet[] { };
                        // Rendering uses the same argument layout as every other report.
                        vstrURL_ETAT = Utilities.CrystalReport.RenderReport(vstrDossier, vstrNomEtatRpt, vstrFormule, vdsDataset, vappNomParamDataset, vappParamDataset, item.vappNomFormule, item.vappValeurFormule);
                        vobjEtat = new clsEditionEtatCaisse();
                        vobjEtat.URL_ETAT = vstrURL_ETAT;
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "00";
                        vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Opération réalisée avec succès !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                    else
                    {
                        // "99" marks a request with no rows.
                        vobjEtat = new clsEditionEtatCaisse();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun enregistrement trouvé !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException lex)
            {
                vobjEtat = new clsEditionEtatCaisse();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatCaisse>();
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {

                vobjEtat = new clsEditionEtatCaisse();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatCaisse>();

                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // The connection is released here.
                this.clsDonnee.pvgDeConnectionBase();
            }
            return vlstListeEtat;
        }

        /// <summary>
        /// Handles the progress-of-work report. It has the same validation and connect, render and
        /// disconnect sequence as the miscellaneous and distribution-guide reports, with antenna,
        /// agent and period required.
        /// </summary>
        public List<clsEditionEtatCaisse> pvgInsertIntoDatasetEtatAvancementDesTraveaux(List<clsEditionEtatCaisse> Objets)
        {
            List<clsEditionEtatCaisse> vlstListeEtat = new List<clsEditionEtatCaisse>();
            clsEditionEtatCaisse vobjEtat = new clsEditionEtatCaisse();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;

            // All items are validated before any connection is made.
            foreach (clsEditionEtatCaisse obj in Objets)
            {
                // A folder or name escaping Etats is refused with "Invalid input".
                if (!pvpCheminEtatDansDossier(obj.ET_DOSSIER, obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Invalid input !!! ET_DOSSIER / ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (obj.clsObjetEnvoi == null)
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The antenna and agent codes must be non-empty.
                if (string.IsNullOrEmpty(obj.AN_CODEANTENNE))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AN_CODEANTENNE";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.AG_CODEAGENT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AG_CODEAGENT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The period bounds must be present; their values are not parsed here.
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEDEBUT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEDEBUT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEFIN))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEFIN";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }

                if (string.IsNullOrEmpty(obj.ET_DOSSIER))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DOSSIER";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Formula counts must match.
                if (obj.vappNomFormule.Length != obj.vappValeurFormule.Length)
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! vappNomFormule";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            vobjObjetEnvoi.OE_PARAM = new string[] { };
            DataSet vdsDataset = new DataSet();

            try
            {
                // Connect once for the batch.
                this.clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatCaisse item in Objets)
                {
                    clsEditionEtatCaisseWSBLL vobjEtatWSBLL = new clsEditionEtatCaisseWSBLL();
                    vdsDataset = vobjEtatWSBLL.pvgInsertIntoDatasetEtatAvancementDesTraveaux(this.clsDonnee, item, vobjObjetEnvoi);
                    if (vdsDataset.Tables[0].Rows.Count > 0)
                    {
                        string vstrDossier = "~/Etats/" + item.ET_DOSSIER;
                        string vstrNomEtatRpt = item.ET_NOMETAT;
                        string vstrFormule = string.Empty;
                        string vstrURL_ETAT = string.Empty;
                        string[] vappNomParamDataset = new string[] { };
                        DataSet[] vappParamDataset = new DataSet[] { };
                        // The item's report location and formulas are passed to the renderer.
                        vstrURL_ETAT = Utilities.CrystalReport.RenderReport(vstrDossier, vstrNomEtatRpt, vstrFormule, vdsDataset, vappNomParamDataset, vappParamDataset, item.vappNomFormule, item.vappValeurFormule);
                        vobjEtat = new clsEditionEtatCaisse();
                        vobjEtat.URL_ETAT = vstrURL_ETAT;
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "00";
                        vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Opération réalisée avec succès !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                    else
                    {
                        // No rows gives "99".
                        vobjEtat = new clsEditionEtatCaisse();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun enregistrement trouvé !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException lex)
            {
                vobjEtat = new clsEditionEtatCaisse();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatCaisse>();
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {

                vobjEtat = new clsEditionEtatCaisse();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatCaisse>();

                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // Disconnect on every path.
                this.clsDonnee.pvgDeConnectionBase();
            }
            return vlstListeEtat;
        }

        /// <summary>
        /// Handles the invoicing list report. It shares the cash-report validation (antenna, agent,
        /// period) and the common render loop.
        /// </summary>
        public List<clsEditionEtatCaisse> pvgChargerDansDataSetFacturatipnListe(List<clsEditionEtatCaisse> Objets)
        {
            List<clsEditionEtatCaisse> vlstListeEtat = new List<clsEditionEtatCaisse>();
            clsEditionEtatCaisse vobjEtat = new clsEditionEtatCaisse();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;

            // Each request is checked in full before any database work.
            foreach (clsEditionEtatCaisse obj in Objets)
            {
                // The path is resolved against the Etats folder first.
                if (!pvpCheminEtatDansDossier(obj.ET_DOSSIER, obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Invalid input !!! ET_DOSSIER / ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (obj.clsObjetEnvoi == null)
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Antenna and agent codes are required.
                if (string.IsNullOrEmpty(obj.AN_CODEANTENNE))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AN_CODEANTENNE";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.AG_CODEAGENT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AG_CODEAGENT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Both period bounds are required.
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEDEBUT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEDEBUT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEFIN))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEFIN";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }

                if (string.IsNullOrEmpty(obj.ET_DOSSIER))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DOSSIER";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The formula arrays must be the same length.
                if (obj.vappNomFormule.Length != obj.vappValeurFormule.Length)
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! vappNomFormule";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            vobjObjetEnvoi.OE_PARAM = new string[] { };
            DataSet vdsDataset = new DataSet();

            try
            {
                // The connection is opened after validation.
                this.clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatCaisse item in Objets)
                {
                    clsEditionEtatCaisseWSBLL vobjEtatWSBLL = new clsEditionEtatCaisseWSBLL();
                    vdsDataset = vobjEtatWSBLL.pvgChargerDansDataSetFacturatipnListe(this.clsDonnee, item, vobjObjetEnvoi);
                    if (vdsDataset.Tables[0].Rows.Count > 0)
                    {
                        string vstrDossier = "~/Etats/" + item.ET_DOSSIER;
                        string vstrNomEtatRpt = item.ET_NOMETAT;
                        string vstrFormule = string.Empty;
                        string vstrURL_ETAT = string.Empty;
                        string[] vappNomParamDataset = new string[] { };
                        DataSet[] vappParamDataset = new DataSet[] { };
                        // The render call follows the common argument order.
                        vstrURL_ETAT = Utilities.CrystalReport.RenderReport(vstrDossier, vstrNomEtatRpt, vstrFormule, vdsDataset, vappNomParamDataset, vappParamDataset, item.vappNomFormule, item.vappValeurFormule);
                        vobjEtat = new clsEditionEtatCaisse();
                        vobjEtat.URL_ETAT = vstrURL_ETAT;
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "00";
                        vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Opération réalisée avec succès !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                    else
                    {
                        // An empty first table gives "99".
                        vobjEtat = new clsEditionEtatCaisse();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun enregistrement trouvé !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException lex)
            {
                vobjEtat = new clsEditionEtatCaisse();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatCaisse>();
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {

                vobjEtat = new clsEditionEtatCaisse();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatCaisse>();

                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // The connection always closes.
                this.clsDonnee.pvgDeConnectionBase();
            }
            return vlstListeEtat;
        }

        /// <summary>
        /// Handles the stock-situation report. Its validation (antenna, agent, period, location,
        /// formulas) and render loop are the same as the other cash-type reports.
        /// </summary>
        public List<clsEditionEtatCaisse> pvgChargerDansDataSetSituationStock(List<clsEditionEtatCaisse> Objets)
        {
            List<clsEditionEtatCaisse> vlstListeEtat = new List<clsEditionEtatCaisse>();
            clsEditionEtatCaisse vobjEtat = new clsEditionEtatCaisse();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;

            // The batch is rejected as a whole on the first failing item.
            foreach (clsEditionEtatCaisse obj in Objets)
            {
                // The requested report must resolve under Etats.
                if (!pvpCheminEtatDansDossier(obj.ET_DOSSIER, obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Invalid input !!! ET_DOSSIER / ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (obj.clsObjetEnvoi == null)
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Antenna and agent codes must be present.
                if (string.IsNullOrEmpty(obj.AN_CODEANTENNE))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AN_CODEANTENNE";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.AG_CODEAGENT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AG_CODEAGENT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The start and end dates must be present.
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEDEBUT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEDEBUT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEFIN))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEFIN";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }

                if (string.IsNullOrEmpty(obj.ET_DOSSIER))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DOSSIER";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The formula names and values must have equal counts.
                if (obj.vappNomFormule.Length != obj.vappValeurFormule.Length)
                {
                    vobjEtat = new clsEditionEtatCaisse();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! vappNomFormule";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            vobjObjetEnvoi.OE_PARAM = new string[] { };
            DataSet vdsDataset = new DataSet();

            try
            {
                // A single connection is used for all items.
                this.clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatCaisse item in Objets)
                {
                    clsEditionEtatCaisseWSBLL vobjEtatWSBLL = new clsEditionEtatCaisseWSBLL();
                    vdsDataset = vobjEtatWSBLL.pvgChargerDansDataSetSituationStock(this.clsDonnee, item, vobjObjetEnvoi);
                    if (vdsDataset.Tables[0].Rows.Count > 0)
                    {
                        string vstrDossier = "~/Etats/" + item.ET_DOSSIER;
                        string vstrNomEtatRpt = item.ET_NOMETAT;
                        string vstrFormule = string.Empty;
                        string vstrURL_ETAT = string.Empty;
                        string[] vappNomParamDataset = new string[] { };
                        DataSet[] vappParamDataset = new DataSet[] { };
                        // Rendering passes the item's folder, name and formula pairs.
                        vstrURL_ETAT = Utilities.CrystalReport.RenderReport(vstrDossier, vstrNomEtatRpt, vstrFormule, vdsDataset, vappNomParamDataset, vappParamDataset, item.vappNomFormule, item.vappValeurFormule);
                        vobjEtat = new clsEditionEtatCaisse();
                        vobjEtat.URL_ETAT = vstrURL_ETAT;
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "00";
                        vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Opération réalisée avec succès !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                    else
                    {
                        // "99" is returned when there are no rows.
                        vobjEtat = new clsEditionEtatCaisse();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun enregistrement trouvé !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException lex)
            {
                vobjEtat = new clsEditionEtatCaisse();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatCaisse>();
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {

                vobjEtat = new clsEditionEtatCaisse();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatCaisse>();

                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // The connection is closed here.
                this.clsDonnee.pvgDeConnectionBase();
            }
            return vlstListeEtat;
        }


        /// <summary>
        /// Prints establishment reports through
        /// clsEditionEtatEtablissementWSBLL.pvgInsertIntoDatasetEtatEtablissement. Validation
        /// requires agent and period. ET_CODEETABLISSEMENT is required only for TYPEOPERATION
        /// "ANT". Antenna codes are not checked.
        /// </summary>
        public List<clsEditionEtatEtablissement> pvgInsertIntoDatasetEtatEtablissement(List<clsEditionEtatEtablissement> Objets)
        {
            List<clsEditionEtatEtablissement> vlstListeEtat = new List<clsEditionEtatEtablissement>();
            clsEditionEtatEtablissement vobjEtat = new clsEditionEtatEtablissement();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;

            // The first item failing any rule ends the call with one GNE0001 entry.
            foreach (clsEditionEtatEtablissement obj in Objets)
            {
                // The report path must stay inside Etats.
                if (!pvpCheminEtatDansDossier(obj.ET_DOSSIER, obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatEtablissement();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Invalid input !!! ET_DOSSIER / ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (obj.clsObjetEnvoi == null)
                {
                    vobjEtat = new clsEditionEtatEtablissement();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    vobjEtat = new clsEditionEtatEtablissement();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The establishment code is mandatory only when TYPEOPERATION equals "ANT" in an
                // exact, case-sensitive comparison. For example, "ANT" with an empty code is
                // rejected, while "ant" or any other operation with an empty code passes on to the
                // loader.
                if (string.IsNullOrEmpty(obj.ET_CODEETABLISSEMENT) && obj.clsObjetEnvoi.TYPEOPERATION == "ANT")
                {
                    vobjEtat = new clsEditionEtatEtablissement();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_CODEETABLISSEMENT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The agent code is required for every establishment request.
                if (string.IsNullOrEmpty(obj.AG_CODEAGENT))
                {
                    vobjEtat = new clsEditionEtatEtablissement();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AG_CODEAGENT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The period bounds are required whatever the TYPEOPERATION.
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEDEBUT))
                {
                    vobjEtat = new clsEditionEtatEtablissement();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEDEBUT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEFIN))
                {
                    vobjEtat = new clsEditionEtatEtablissement();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEFIN";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }

                if (string.IsNullOrEmpty(obj.ET_DOSSIER))
                {
                    vobjEtat = new clsEditionEtatEtablissement();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DOSSIER";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatEtablissement();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Formula names and values must pair one-to-one.
                if (obj.vappNomFormule.Length != obj.vappValeurFormule.Length)
                {
                    vobjEtat = new clsEditionEtatEtablissement();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! vappNomFormule";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            vobjObjetEnvoi.OE_PARAM = new string[] { };
            DataSet vdsDataset = new DataSet();

            try
            {
                // The connection opens only after every establishment request validated.
                this.clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatEtablissement item in Objets)
                {
                    clsEditionEtatEtablissementWSBLL vobjEtatWSBLL = new clsEditionEtatEtablissementWSBLL();
                    // The loader receives the item with its establishment code (possibly empty for
                    // operations other than "ANT").
                    vdsDataset = vobjEtatWSBLL.pvgInsertIntoDatasetEtatEtablissement(this.clsDonnee, item, vobjObjetEnvoi);

                    if (vdsDataset.Tables[0].Rows.Count > 0)
                    {
                        string vstrDossier = "~/Etats/" + item.ET_DOSSIER;
                        string vstrNomEtatRpt = item.ET_NOMETAT;
                        string vstrFormule = string.Empty;
                        string vstrURL_ETAT = string.Empty;
                        string[] vappNomParamDataset = new string[] { };
                        DataSet[] vappParamDataset = new DataSet[] { };
                        // The renderer gets the item's location and formula pairs, as in the
                        // accounting reports.
                        vstrURL_ETAT = Utilities.CrystalReport.RenderReport(vstrDossier, vstrNomEtatRpt, vstrFormule, vdsDataset, vappNomParamDataset, vappParamDataset, item.vappNomFormule, item.vappValeurFormule);
                        vobjEtat = new clsEditionEtatEtablissement();
                        vobjEtat.URL_ETAT = vstrURL_ETAT;
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "00";
                        vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Opération réalisée avec succès !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                    else
                    {
                        // No establishment rows gives "99".
                        vobjEtat = new clsEditionEtatEtablissement();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun enregistrement trouvé !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException lex)
            {
                vobjEtat = new clsEditionEtatEtablissement();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatEtablissement>();
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {

                vobjEtat = new clsEditionEtatEtablissement();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatEtablissement>();

                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // The connection is closed on every path.
                this.clsDonnee.pvgDeConnectionBase();
            }
            return vlstListeEtat;
        }

        /// <summary>
        /// Prints item and service reports through
        /// clsEditionEtatArticlePrestationWSBLL.pvgInsertIntoDatasetEtatArticlePrestation. Agent
        /// and period are required, antenna is not, and the usual location and formula rules apply.
        /// </summary>
        public List<clsEditionEtatArticlePrestation> pvgInsertIntoDatasetEtatArticlePrestation(List<clsEditionEtatArticlePrestation> Objets)
        {
            List<clsEditionEtatArticlePrestation> vlstListeEtat = new List<clsEditionEtatArticlePrestation>();
            clsEditionEtatArticlePrestation vobjEtat = new clsEditionEtatArticlePrestation();
            clsObjetEnvoi vobjObjetEnvoi = new clsObjetEnvoi();
            vobjObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vobjObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            this.clsDonnee.vogCleCryptage = vobjObjetEnvoi.OE_D;
            this.clsDonnee.vogUtilisateur = vobjObjetEnvoi.OE_X;

            // Validation covers the whole batch before the connection opens.
            foreach (clsEditionEtatArticlePrestation obj in Objets)
            {
                // The folder and name are resolved against the Etats base and must not leave it.
                if (!pvpCheminEtatDansDossier(obj.ET_DOSSIER, obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatArticlePrestation();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Invalid input !!! ET_DOSSIER / ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (obj.clsObjetEnvoi == null)
                {
                    vobjEtat = new clsEditionEtatArticlePrestation();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    vobjEtat = new clsEditionEtatArticlePrestation();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The agent code is the only organisational code required for this report.
                if (string.IsNullOrEmpty(obj.AG_CODEAGENT))
                {
                    vobjEtat = new clsEditionEtatArticlePrestation();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! AG_CODEAGENT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // Both period bounds must be non-empty.
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEDEBUT))
                {
                    vobjEtat = new clsEditionEtatArticlePrestation();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEDEBUT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.DATEFIN))
                {
                    vobjEtat = new clsEditionEtatArticlePrestation();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! DATEFIN";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }

                if (string.IsNullOrEmpty(obj.ET_DOSSIER))
                {
                    vobjEtat = new clsEditionEtatArticlePrestation();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_DOSSIER";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                if (string.IsNullOrEmpty(obj.ET_NOMETAT))
                {
                    vobjEtat = new clsEditionEtatArticlePrestation();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! ET_NOMETAT";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
                // The name and value counts must match.
                if (obj.vappNomFormule.Length != obj.vappValeurFormule.Length)
                {
                    vobjEtat = new clsEditionEtatArticlePrestation();
                    vobjEtat.clsResultat = new clsResultat();
                    vobjEtat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                    vobjEtat.clsResultat.SL_MESSAGE = "Mandatory input !!! vappNomFormule";
                    vlstListeEtat.Add(vobjEtat);
                    return vlstListeEtat;
                }
            }

            vobjObjetEnvoi.OE_PARAM = new string[] { };
            DataSet vdsDataset = new DataSet();

            try
            {
                // Connect once, after validation.
                this.clsDonnee.pvgConnectionBase();
                foreach (clsEditionEtatArticlePrestation item in Objets)
                {
                    clsEditionEtatArticlePrestationWSBLL vobjEtatWSBLL = new clsEditionEtatArticlePrestationWSBLL();
                    // Each item is passed whole to the loader along with the shared send object.
                    vdsDataset = vobjEtatWSBLL.pvgInsertIntoDatasetEtatArticlePrestation(this.clsDonnee, item, vobjObjetEnvoi);

                    if (vdsDataset.Tables[0].Rows.Count > 0)
                    {
                        string vstrDossier = "~/Etats/" + item.ET_DOSSIER;
                        string vstrNomEtatRpt = item.ET_NOMETAT;
                        string vstrFormule = string.Empty;
                        string vstrURL_ETAT = string.Empty;
                        string[] vappNomParamDataset = new string[] { };
                        DataSet[] vappParamDataset = new DataSet[] { };
                        // The report is rendered from the item's folder, name and formula pairs.
                        vstrURL_ETAT = Utilities.CrystalReport.RenderReport(vstrDossier, vstrNomEtatRpt, vstrFormule, vdsDataset, vappNomParamDataset, vappParamDataset, item.vappNomFormule, item.vappValeurFormule);
                        vobjEtat = new clsEditionEtatArticlePrestation();
                        vobjEtat.URL_ETAT = vstrURL_ETAT;
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "00";
                        vobjEtat.clsResultat.SL_RESULTAT = "TRUE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Opération réalisée avec succès !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                    else
                    {
                        // An empty first table gives "99".
                        vobjEtat = new clsEditionEtatArticlePrestation();
                        vobjEtat.clsResultat = new clsResultat();
                        vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                        vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                        vobjEtat.clsResultat.SL_MESSAGE = "Aucun enregistrement trouvé !!!";
                        vlstListeEtat.Add(vobjEtat);
                    }
                }
            }
            catch (SqlException lex)
            {
                vobjEtat = new clsEditionEtatArticlePrestation();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = lex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatArticlePrestation>();
                vlstListeEtat.Add(vobjEtat);
            }
            catch (Exception ex)
            {

                vobjEtat = new clsEditionEtatArticlePrestation();
                vobjEtat.clsResultat = new clsResultat();
                vobjEtat.clsResultat.SL_CODEMESSAGE = "99";
                vobjEtat.clsResultat.SL_MESSAGE = ex.Message;
                vobjEtat.clsResultat.SL_RESULTAT = "FALSE";
                vlstListeEtat = new List<clsEditionEtatArticlePrestation>();

                vlstListeEtat.Add(vobjEtat);
            }
            finally
            {
                // The connection is released whatever happened above.
                this.clsDonnee.pvgDeConnectionBase();
            }
            return vlstListeEtat;
        }

        /// <summary>
        /// Returns true when ET_DOSSIER plus ET_NOMETAT, resolved under the Etats folder next to
        /// the application base directory, still lies inside that folder. Empty input returns true
        /// so that the callers' own mandatory checks can report the missing field. Any exception
        /// during resolution returns false.
        /// </summary>
        private static bool pvpCheminEtatDansDossier(string vstrDossierEtat, string vstrNomEtat)
        {
            // Null or empty input is deliberately accepted here. Every caller follows this check
            // with its own IsNullOrEmpty tests, which give the precise "Mandatory input" message.
            if (string.IsNullOrEmpty(vstrDossierEtat) || string.IsNullOrEmpty(vstrNomEtat))
                return true;
            try
            {
                // The base is normalised by GetFullPath, stripped of any trailing separators, and
                // then given exactly one. The trailing separator stops a sibling folder such as
                // "EtatsOld" from passing the prefix test, because "...\EtatsOld\x" does not start
                // with "...\Etats\".
                string vstrBase = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Etats")).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // Leading slashes are trimmed because Path.Combine drops everything before a
                // rooted argument, so "/Compta" would otherwise replace the base. GetFullPath then
                // collapses ".." segments. For example, with base "C:\App\Etats\", dossier
                // "Compta" and name "Journal.rpt" give "C:\App\Etats\Compta\Journal.rpt", while
                // dossier "..\Web" gives "C:\App\Web\Journal.rpt".
                string vstrChemin = Path.GetFullPath(Path.Combine(vstrBase, vstrDossierEtat.TrimStart('/', '\\'), vstrNomEtat));
                // The prefix comparison ignores case, as Windows paths do.
                // "C:\App\Etats\Compta\Journal.rpt" passes and "C:\App\Web\Journal.rpt" fails. A
                // rooted ET_NOMETAT such as "D:\x.rpt" replaces the combined path and also fails.
                return vstrChemin.StartsWith(vstrBase, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Invalid path characters or other resolution errors from Path.Combine or
                // GetFullPath make the request count as outside the folder.
                return false;
            }
        }
    }
}
