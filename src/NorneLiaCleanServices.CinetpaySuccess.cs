/*
 * Provides three service operations over Cinetpay success records, following the same pattern as
 * the Cinetpay configuration operations: one writes a batch and two read records back, either in
 * full or reduced to two identifiers. Each operation copies OE_D and OE_X onto the shared
 * clsDonnee and sets the thread culture to fr-FR. It then validates every input item before any
 * database work and runs the clsCinetpay_successWSBLL calls inside one transaction closed in a
 * finally block. The write path converts text to DateTime and double under that culture, and
 * failures are returned as FALSE result entries.
 */
namespace DrariRex.WCF
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.SqlClient;
  using System.Globalization;
  using System.ServiceModel;
  using System.Threading;

  using DrariRex.BOJ;
  using DrariRex.DTO;
  using DrariRex.DTO.Common;
  using DrariRex.WSBLL;
  using DrariRex.WSTOOLS;

  using clsCinetpay_success = DrariRex.DTO.clsCinetpay_success;
  using clsObjetEnvoi = DrariRex.BOJ.clsObjetEnvoi;
  using clsObjetRetour = DrariRex.BOJ.clsObjetRetour;

  public partial class NorneLiaCleanServices : INorneLiaCleanServices
  {
    /// <summary>
    /// Writes a batch and returns one entry: the first validation error, or else the last entry
    /// appended during the writes. Each DTO item is converted to a BOJ.clsCinetpay_success, parsing
    /// its amount and two date strings, and passed to pvgMiseajour inside one transaction. Example:
    /// with three valid items whose third conversion throws, the list is [SUCCESS, SUCCESS, FALSE]
    /// and the FALSE entry is returned.
    /// </summary>
    public clsCinetpay_success pvgMajCinetpaySuccess(List<clsCinetpay_success> Objets)
    {
      clsObjetRetour vpiObjetRetour = new clsObjetRetour();
      clsObjetEnvoi vpiObjetEnvoi = new clsObjetEnvoi();
      vpiObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
      vpiObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
      clsDonnee.vogCleCryptage = vpiObjetEnvoi.OE_D;
      clsDonnee.vogUtilisateur = vpiObjetEnvoi.OE_X;
      List<clsCinetpay_success> vpiListeResultat = new List<clsCinetpay_success>();
      // The culture matters here because DateTime.Parse and double.Parse below use the current
      // thread culture. A montant of "12,5" parses as 12.5, and day-first date text is read day
      // first.
      var culture = new CultureInfo("fr-FR");
      Thread.CurrentThread.CurrentCulture = culture;
      // First pass, validation only. Every item is checked before the transaction starts, so one
      // bad item rejects the whole batch. Index 0 is returned because the list is still empty at
      // that point.
      foreach (var item in Objets)
      {

        // clsObjetEnvoi is checked before TYPEOPERATION because every later check dereferences it.
        if (item.clsObjetEnvoi == null)
        {
          clsCinetpay_success vpiResultat = new clsCinetpay_success();
          vpiResultat.clsResultat = new clsResultat();
          vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
          vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
          vpiResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
          vpiListeResultat.Add(vpiResultat);
          return vpiListeResultat[0];
        }



        if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
        {
          clsCinetpay_success vpiResultat = new clsCinetpay_success();
          vpiResultat.clsResultat = new clsResultat();
          vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
          vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
          vpiResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
          vpiListeResultat.Add(vpiResultat);
          return vpiListeResultat[0];
        }

        // id_cinsuc is required for "1" and "2", and the eight fields checked below are required
        // for "0" and "1". So "0" needs all fields except id_cinsuc, "1" needs all nine, "2" needs
        // only id_cinsuc, and any other code passes with just TYPEOPERATION set.
        if (string.IsNullOrEmpty(item.id_cinsuc) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
        {
          clsCinetpay_success vpiResultat = new clsCinetpay_success();
          vpiResultat.clsResultat = new clsResultat();
          vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
          vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
          vpiResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! id_cinsuc";
          vpiListeResultat.Add(vpiResultat);
          return vpiListeResultat[0];
        }

        if (string.IsNullOrEmpty(item.id_cinetrans) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
        {
          clsCinetpay_success vpiResultat = new clsCinetpay_success();
          vpiResultat.clsResultat = new clsResultat();
          vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
          vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
          vpiResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! id_cinetrans";
          vpiListeResultat.Add(vpiResultat);
          return vpiListeResultat[0];
        }

        if (string.IsNullOrEmpty(item.id_utilisateur) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
        {
          clsCinetpay_success vpiResultat = new clsCinetpay_success();
          vpiResultat.clsResultat = new clsResultat();
          vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
          vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
          vpiResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! id_utilisateur";
          vpiListeResultat.Add(vpiResultat);
          return vpiListeResultat[0];
        }

        if (string.IsNullOrEmpty(item.id_transaction) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
        {
          clsCinetpay_success vpiResultat = new clsCinetpay_success();
          vpiResultat.clsResultat = new clsResultat();
          vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
          vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
          vpiResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! id_transaction";
          vpiListeResultat.Add(vpiResultat);
          return vpiListeResultat[0];
        }

        // Presence is checked here but not format. A montant that is not a number under fr-FR
        // passes this check and only fails later inside the transaction with a FormatException,
        // which becomes a FALSE entry.
        if (string.IsNullOrEmpty(item.montant) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
        {
          clsCinetpay_success vpiResultat = new clsCinetpay_success();
          vpiResultat.clsResultat = new clsResultat();
          vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
          vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
          vpiResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! montant";
          vpiListeResultat.Add(vpiResultat);
          return vpiListeResultat[0];
        }

        if (string.IsNullOrEmpty(item.moyen_paiement) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
        {
          clsCinetpay_success vpiResultat = new clsCinetpay_success();
          vpiResultat.clsResultat = new clsResultat();
          vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
          vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
          vpiResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! moyen_paiement";
          vpiListeResultat.Add(vpiResultat);
          return vpiListeResultat[0];
        }

        if (string.IsNullOrEmpty(item.id_operateur) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
        {
          clsCinetpay_success vpiResultat = new clsCinetpay_success();
          vpiResultat.clsResultat = new clsResultat();
          vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
          vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
          vpiResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! id_operateur";
          vpiListeResultat.Add(vpiResultat);
          return vpiListeResultat[0];
        }

        // Date text is likewise only checked for presence. It is parsed later in the second pass,
        // so malformed text surfaces as an exception entry rather than a GNE0001 entry.
        if (string.IsNullOrEmpty(item.date_paiement) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
        {
          clsCinetpay_success vpiResultat = new clsCinetpay_success();
          vpiResultat.clsResultat = new clsResultat();
          vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
          vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
          vpiResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! date_paiement";
          vpiListeResultat.Add(vpiResultat);
          return vpiListeResultat[0];
        }

        if (string.IsNullOrEmpty(item.created_at) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
        {
          clsCinetpay_success vpiResultat = new clsCinetpay_success();
          vpiResultat.clsResultat = new clsResultat();
          vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
          vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
          vpiResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! created_at";
          vpiListeResultat.Add(vpiResultat);
          return vpiListeResultat[0];
        }
      }


      // Second pass, the writes. One transaction covers all items, and the finally block closes it
      // on every path.
      try
      {

        clsDonnee.pvgDemarrerTransaction();
        foreach (var item in Objets)
        {

          // A fresh, empty clsObjetEnvoi is passed with each item. The configuration values set at
          // the top live on clsDonnee.
          vpiObjetEnvoi = new clsObjetEnvoi();
          clsCinetpay_successWSBLL vpiCinetpaySuccessWSBLL = new clsCinetpay_successWSBLL();
          BOJ.clsCinetpay_success vpiObjetApp = new BOJ.clsCinetpay_success();
          vpiObjetApp.id_cinsuc = item.id_cinsuc;
          vpiObjetApp.id_cinetrans = item.id_cinetrans;
          vpiObjetApp.id_utilisateur = item.id_utilisateur;
          vpiObjetApp.id_transaction = item.id_transaction;
          vpiObjetApp.moyen_paiement = item.moyen_paiement;
          vpiObjetApp.id_operateur = item.id_operateur;
          // Empty text falls back to DateTime(1900, 1, 1), and an empty montant falls back to 0.
          // This happens only when TYPEOPERATION is neither "0" nor "1", because validation
          // rejects empty values otherwise. A "2" request, which needs only id_cinsuc, still gets
          // values for these fields.
          vpiObjetApp.created_at = !string.IsNullOrEmpty(item.created_at) ? DateTime.Parse(item.created_at) : new DateTime(1900, 1, 1);
          // Parsed under fr-FR, so "12,5" gives 12.5. Text that cannot be parsed throws
          // FormatException, and the catch below turns it into a FALSE entry.
          vpiObjetApp.montant = !string.IsNullOrEmpty(item.montant) ? double.Parse(item.montant) : 0;
          vpiObjetApp.date_paiement = !string.IsNullOrEmpty(item.date_paiement) ? DateTime.Parse(item.date_paiement) : new DateTime(1900, 1, 1);
          vpiObjetApp.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;

          // SetValue stores the pvgMiseajour result. OR_BOOLEEN is checked next, and its final
          // value decides the flag passed to pvgTerminerTransaction.
          vpiObjetRetour.SetValue(true, vpiCinetpaySuccessWSBLL.pvgMiseajour(clsDonnee, vpiObjetApp, vpiObjetEnvoi), "Operation successfully completed !!!");
          // An item adds an entry only when OR_BOOLEEN is true. A false result adds nothing, and
          // the loop continues.
          if (vpiObjetRetour.OR_BOOLEEN)
          {
            clsCinetpay_success vpiResultat = new clsCinetpay_success();
            vpiResultat.clsResultat = new clsResultat();
            vpiResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
            vpiResultat.clsResultat.SL_RESULTAT = "TRUE";
            vpiResultat.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
            vpiListeResultat.Add(vpiResultat);
          }
        }

      }
      catch (SqlException x)
      {
        // Clearing OR_BOOLEEN makes the finally block pass true to pvgTerminerTransaction after
        // any exception. The entry holds only FALSE and the exception text.
        vpiObjetRetour.OR_BOOLEEN = false;
        clsCinetpay_success vpiResultat = new clsCinetpay_success();
        vpiResultat.clsResultat = new clsResultat();
        vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
        vpiResultat.clsResultat.SL_MESSAGE = x.Message;
        vpiListeResultat.Add(vpiResultat);
      }
      catch (Exception ex)
      {
        vpiObjetRetour.OR_BOOLEEN = false;
        clsCinetpay_success vpiResultat = new clsCinetpay_success();
        vpiResultat.clsResultat = new clsResultat();
        vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
        vpiResultat.clsResultat.SL_MESSAGE = ex.Message;
        vpiListeResultat.Add(vpiResultat);
      }
      finally
      {
        // The argument is the negation of OR_BOOLEEN. It is true after a caught exception and
        // otherwise follows the last SetValue.
        clsDonnee.pvgTerminerTransaction(!vpiObjetRetour.OR_BOOLEEN);
      }
      // Returns the last entry appended, for example the success entry of the final item when
      // every write returned true.
      return vpiListeResultat[vpiListeResultat.Count - 1];
    }
    /// <summary>
    /// Reads success records. The OE_PARAM of each clsObjetEnvoiListe is passed to
    /// pvgChargerDansDataSet, every row of the first table becomes one entry, and a query with no
    /// rows adds one GNE0280 entry. Example: queries returning 2 and 0 rows give three entries.
    /// </summary>
    public List<clsCinetpay_success> pvgListeCinetpaySuccess(List<clsObjetEnvoiListe> Objets)
    {
      clsObjetRetour vpiObjetRetour = new clsObjetRetour();
      clsObjetEnvoi vpiObjetEnvoi = new clsObjetEnvoi();
      vpiObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
      vpiObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
      clsDonnee.vogCleCryptage = vpiObjetEnvoi.OE_D;
      clsDonnee.vogUtilisateur = vpiObjetEnvoi.OE_X;
      List<clsCinetpay_success> vpiListeResultat = new List<clsCinetpay_success>();
      var culture = new CultureInfo("fr-FR");
      Thread.CurrentThread.CurrentCulture = culture;
      foreach (var item in Objets)
      {
        if (item.clsObjetEnvoi == null)
        {
          clsCinetpay_success vpiResultat = new clsCinetpay_success();
          vpiResultat.clsResultat = new clsResultat();
          vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
          vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
          vpiResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
          vpiListeResultat.Add(vpiResultat);
          return vpiListeResultat;
        }
        // Only the presence of clsObjetEnvoi and TYPEOPERATION is checked, and the first failure
        // returns a one-entry list.
        if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
        {
          clsCinetpay_success vpiResultat = new clsCinetpay_success();
          vpiResultat.clsResultat = new clsResultat();
          vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
          vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
          vpiResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
          vpiListeResultat.Add(vpiResultat);
          return vpiListeResultat;
        }
      }
      try
      {
        clsDonnee.pvgDemarrerTransaction();
        foreach (var item in Objets)
        {
          vpiObjetEnvoi = new clsObjetEnvoi();
          clsCinetpay_successWSBLL vpiCinetpaySuccessWSBLL = new clsCinetpay_successWSBLL();
          // Only OE_PARAM is forwarded to the query, not TYPEOPERATION.
          vpiObjetEnvoi.OE_PARAM = item.OE_PARAM;
          vpiObjetRetour.SetValue(true, vpiCinetpaySuccessWSBLL.pvgChargerDansDataSet(clsDonnee, vpiObjetEnvoi), "Operation successfully completed !!!");
          if (vpiObjetRetour.OR_BOOLEEN)
          {
            if (vpiObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
            {
              foreach (DataRow dro in vpiObjetRetour.OR_DATASET.Tables[0].Rows)
              {
                clsCinetpay_success vpiResultat = new clsCinetpay_success();
                vpiResultat.clsResultat = new clsResultat();
                // ToString turns a DBNull value into an empty string. A column name missing from
                // the result set throws, and the catch below turns that into an error entry.
                vpiResultat.id_cinsuc = dro["id_cinsuc"].ToString();
                vpiResultat.id_cinetrans = dro["id_cinetrans"].ToString();
                vpiResultat.id_utilisateur = dro["id_utilisateur"].ToString();
                vpiResultat.montant = dro["montant"].ToString();
                vpiResultat.id_transaction = dro["id_transaction"].ToString();
                vpiResultat.moyen_paiement = dro["moyen_paiement"].ToString();
                vpiResultat.id_operateur = dro["id_operateur"].ToString();
                // If the column holds a DateTime, ToString formats date_paiement with the current
                // thread culture, fr-FR. created_at is the only field passed through
                // pvgFormaterDate.
                vpiResultat.date_paiement = dro["date_paiement"].ToString();
                vpiResultat.created_at = global::WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dro["created_at"].ToString());
                vpiResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                vpiResultat.clsResultat.SL_RESULTAT = "TRUE";
                vpiResultat.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                vpiListeResultat.Add(vpiResultat);
              }
            }
            else
            {
              clsCinetpay_success vpiResultat = new clsCinetpay_success();
              vpiResultat.clsResultat = new clsResultat();
              vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
              vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
              vpiResultat.clsResultat.SL_MESSAGE = "No items found !!!";
              vpiListeResultat.Add(vpiResultat);
            }
          }
          else
          {
            clsCinetpay_success vpiResultat = new clsCinetpay_success();
            vpiResultat.clsResultat = new clsResultat();
            vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
            vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
            vpiResultat.clsResultat.SL_MESSAGE = "No items found !!!";
            vpiListeResultat.Add(vpiResultat);
          }
        }
      }
      catch (SqlException x)
      {
        // OR_BOOLEEN is left as the last SetValue set it, and that value feeds
        // pvgTerminerTransaction. Rows added before the exception stay in the list ahead of this
        // entry.
        clsCinetpay_success vpiResultat = new clsCinetpay_success();
        vpiResultat.clsResultat = new clsResultat();
        vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
        vpiResultat.clsResultat.SL_MESSAGE = x.Message;
        vpiListeResultat.Add(vpiResultat);
      }
      catch (Exception ex)
      {
        clsCinetpay_success vpiResultat = new clsCinetpay_success();
        vpiResultat.clsResultat = new clsResultat();
        vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
        vpiResultat.clsResultat.SL_MESSAGE = ex.Message;
        vpiListeResultat.Add(vpiResultat);
      }
      finally
      {
        clsDonnee.pvgTerminerTransaction(!vpiObjetRetour.OR_BOOLEEN);
      }
      // The whole list is returned, so each entry's SL_RESULTAT must be checked. Data rows can be
      // mixed with GNE0280 or error entries.
      return vpiListeResultat;
    }
    /// <summary>
    /// Follows the same flow as pvgListeCinetpaySuccess, but calls pvgChargerDansDataSetPourCombo
    /// and fills only id_cinsuc and id_cinetrans on each entry.
    /// </summary>
    public List<clsCinetpay_success> pvgListeCinetpaySuccessCombo(List<clsObjetEnvoiListe> Objets)
    {
      clsObjetRetour vpiObjetRetour = new clsObjetRetour();
      clsObjetEnvoi vpiObjetEnvoi = new clsObjetEnvoi();
      vpiObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
      vpiObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
      clsDonnee.vogCleCryptage = vpiObjetEnvoi.OE_D;
      clsDonnee.vogUtilisateur = vpiObjetEnvoi.OE_X;
      List<clsCinetpay_success> vpiListeResultat = new List<clsCinetpay_success>();
      var culture = new CultureInfo("fr-FR");
      Thread.CurrentThread.CurrentCulture = culture;
      foreach (var item in Objets)
      {
        if (item.clsObjetEnvoi == null)
        {
          clsCinetpay_success vpiResultat = new clsCinetpay_success();
          vpiResultat.clsResultat = new clsResultat();
          vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
          vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
          vpiResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! clsObjetEnvoi";
          vpiListeResultat.Add(vpiResultat);
          return vpiListeResultat;
        }
        if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
        {
          clsCinetpay_success vpiResultat = new clsCinetpay_success();
          vpiResultat.clsResultat = new clsResultat();
          vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
          vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
          vpiResultat.clsResultat.SL_MESSAGE = "Mandatory input !!! TYPEOPERATION";
          vpiListeResultat.Add(vpiResultat);
          return vpiListeResultat;
        }
      }
      try
      {
        clsDonnee.pvgDemarrerTransaction();
        foreach (var item in Objets)
        {
          vpiObjetEnvoi = new clsObjetEnvoi();
          clsCinetpay_successWSBLL vpiCinetpaySuccessWSBLL = new clsCinetpay_successWSBLL();
          vpiObjetEnvoi.OE_PARAM = item.OE_PARAM;
          vpiObjetRetour.SetValue(true, vpiCinetpaySuccessWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, vpiObjetEnvoi), "Operation successfully completed !!!");
          if (vpiObjetRetour.OR_BOOLEEN)
          {
            if (vpiObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
            {
              foreach (DataRow dro in vpiObjetRetour.OR_DATASET.Tables[0].Rows)
              {
                clsCinetpay_success vpiResultat = new clsCinetpay_success();
                vpiResultat.clsResultat = new clsResultat();
                // Only these two columns are read. Amount, dates and the other identifiers stay
                // unset on the returned entries.
                vpiResultat.id_cinsuc = dro["id_cinsuc"].ToString();
                vpiResultat.id_cinetrans = dro["id_cinetrans"].ToString();
                vpiResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                vpiResultat.clsResultat.SL_RESULTAT = "TRUE";
                vpiResultat.clsResultat.SL_MESSAGE = "Operation successfully completed !!!";
                vpiListeResultat.Add(vpiResultat);
              }
            }
            else
            {
              clsCinetpay_success vpiResultat = new clsCinetpay_success();
              vpiResultat.clsResultat = new clsResultat();
              // An empty result and a false OR_BOOLEEN both produce this same GNE0280 entry.
              vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
              vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
              vpiResultat.clsResultat.SL_MESSAGE = "No items found !!!";
              vpiListeResultat.Add(vpiResultat);
            }


          }
          else
          {
            clsCinetpay_success vpiResultat = new clsCinetpay_success();
            vpiResultat.clsResultat = new clsResultat();
            vpiResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
            vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
            vpiResultat.clsResultat.SL_MESSAGE = "No items found !!!";
            vpiListeResultat.Add(vpiResultat);
          }
        }
      }
      catch (SqlException x)
      {
        clsCinetpay_success vpiResultat = new clsCinetpay_success();
        vpiResultat.clsResultat = new clsResultat();
        vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
        vpiResultat.clsResultat.SL_MESSAGE = x.Message;
        vpiListeResultat.Add(vpiResultat);
      }
      catch (Exception ex)
      {
        clsCinetpay_success vpiResultat = new clsCinetpay_success();
        vpiResultat.clsResultat = new clsResultat();
        vpiResultat.clsResultat.SL_RESULTAT = "FALSE";
        vpiResultat.clsResultat.SL_MESSAGE = ex.Message;
        vpiListeResultat.Add(vpiResultat);
      }
      finally
      {
        // Closes the read transaction with the negated OR_BOOLEEN flag, as in the other
        // operations.
        clsDonnee.pvgTerminerTransaction(!vpiObjetRetour.OR_BOOLEEN);
      }
      return vpiListeResultat;
    }
  }
}
