/*
 * Declares the HTTP/JSON contract of a report-building service with seventeen operations, each
 * called by POST and each taking a list of report DTOs and returning a list. Most operations take
 * and return the same DTO class, so a caller sends request objects and gets back objects of that
 * class; the first operation is the one exception, taking clsObjetEnvoiListe and returning
 * clsEtat. The interface holds no state and sets no call order: the implementing class does the
 * work. The WebInvoke settings only apply when the service is hosted with the webHttp behaviour.
 */
using DrariRex.BOJ;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace DrariRex.WCF
{
    /// <summary>
    /// WCF exposes only the methods marked OperationContract, so a method added here without that
    /// attribute is not part of the service.
    /// </summary>
    [ServiceContract]
    public interface INorneLiaCleanEditionServices
    {
        /// <summary>
        /// With the Wrapped body style the request must be a JSON object whose property is named
        /// after the parameter, as {"Objets":[...]}. The reply comes back wrapped too, as
        /// {"pvgChargerDansDataSetListeEtatResult":[...]}. Renaming the parameter or the method
        /// therefore changes the JSON that clients must send and read.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetListeEtat", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEtat> pvgChargerDansDataSetListeEtat(List<DrariRex.DTO.Common.clsObjetEnvoiListe> Objets);

        /// <summary>
        /// UriTemplate is matched literally against the path after the service base address, so
        /// this operation answers at base/pvgInsertIntoDatasetEtatJournal. Each template here
        /// repeats its method name. Renaming only one of the two would split the URL from the name
        /// of the response wrapper.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatJournal", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEditionEtatComptabilite> pvgInsertIntoDatasetEtatJournal(List<DrariRex.DTO.clsEditionEtatComptabilite> Objets);

        /// <summary>
        /// Uses clsEditionEtatComptabilite, as the journal and chart-of-accounts operations around
        /// it do, so these four share one JSON shape.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatResultat", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEditionEtatComptabilite> pvgInsertIntoDatasetEtatResultat(List<DrariRex.DTO.clsEditionEtatComptabilite> Objets);

        /// <summary>
        /// Shares its DTO class with the collective-account variant below; the two differ only in
        /// URL and in the implementation behind them.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatPlancomptable", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEditionEtatComptabilite> pvgInsertIntoDatasetEtatPlancomptable(List<DrariRex.DTO.clsEditionEtatComptabilite> Objets);

        /// <summary>
        /// The longest template in the contract; clients must post to it exactly as spelled, since
        /// the match is literal.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatPlancomptableCompteCollectif", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEditionEtatComptabilite> pvgInsertIntoDatasetEtatPlancomptableCompteCollectif(List<DrariRex.DTO.clsEditionEtatComptabilite> Objets);

        /// <summary>
        /// From here through pvgInsertIntoDatasetEtatFacture, every operation takes and returns
        /// clsEditionEtatCaisse.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatFichedeSuivi", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEditionEtatCaisse> pvgInsertIntoDatasetEtatFichedeSuivi(List<DrariRex.DTO.clsEditionEtatCaisse> Objets);

        /// <summary>
        /// Same request and response shape as the follow-up sheet operation above; only the URL
        /// selects which report the implementation builds.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatAutres", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEditionEtatCaisse> pvgInsertIntoDatasetEtatAutres(List<DrariRex.DTO.clsEditionEtatCaisse> Objets);

        /// <summary>
        /// Like its neighbours, it takes clsEditionEtatCaisse in and out, so callers reuse the same
        /// client-side type.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatGuideRepartition", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEditionEtatCaisse> pvgInsertIntoDatasetEtatGuideRepartition(List<DrariRex.DTO.clsEditionEtatCaisse> Objets);

        /// <summary>
        /// The template string here is the URL clients call, letter for letter.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatAvancementDesTraveaux", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEditionEtatCaisse> pvgInsertIntoDatasetEtatAvancementDesTraveaux(List<DrariRex.DTO.clsEditionEtatCaisse> Objets);

        /// <summary>
        /// The template is spelled exactly like the method name, and that spelling is the path
        /// clients must post to.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetFacturatipnListe", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEditionEtatCaisse> pvgChargerDansDataSetFacturatipnListe(List<DrariRex.DTO.clsEditionEtatCaisse> Objets);

        /// <summary>
        /// Uses the caisse DTO class like the other operations in this group.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetSituationStock", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEditionEtatCaisse> pvgChargerDansDataSetSituationStock(List<DrariRex.DTO.clsEditionEtatCaisse> Objets);

        /// <summary>
        /// Last operation in the clsEditionEtatCaisse group.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatFacture", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEditionEtatCaisse> pvgInsertIntoDatasetEtatFacture(List<DrariRex.DTO.clsEditionEtatCaisse> Objets);

        /// <summary>
        /// Uses clsEditionEtatBulletin, the same class as pvgInsertIntoDatasetEtatBulletin and
        /// pvgInsertIntoDatasetEtatResultatTest.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatReleve", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEditionEtatBulletin> pvgInsertIntoDatasetEtatReleve(List<DrariRex.DTO.clsEditionEtatBulletin> Objets);

        /// <summary>
        /// The only operation that uses clsEditionEtatEtablissement.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatEtablissement", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEditionEtatEtablissement> pvgInsertIntoDatasetEtatEtablissement(List<DrariRex.DTO.clsEditionEtatEtablissement> Objets);

        /// <summary>
        /// The only operation that uses clsEditionEtatArticlePrestation.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatArticlePrestation", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEditionEtatArticlePrestation> pvgInsertIntoDatasetEtatArticlePrestation(List<DrariRex.DTO.clsEditionEtatArticlePrestation> Objets);

        /// <summary>
        /// Shares clsEditionEtatBulletin with the statement operation above, so both accept the
        /// same JSON objects.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatBulletin", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEditionEtatBulletin> pvgInsertIntoDatasetEtatBulletin(List<DrariRex.DTO.clsEditionEtatBulletin> Objets);

        /// <summary>
        /// Takes clsEditionEtatBulletin, while pvgInsertIntoDatasetEtatResultat takes
        /// clsEditionEtatComptabilite. The two operations therefore expect different JSON bodies,
        /// even though their names differ only by the suffix.
        /// </summary>
        [OperationContract]
        [System.ServiceModel.Web.WebInvoke(Method = "POST", RequestFormat = System.ServiceModel.Web.WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatResultatTest", ResponseFormat = System.ServiceModel.Web.WebMessageFormat.Json, BodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped)]
        List<DrariRex.DTO.clsEditionEtatBulletin> pvgInsertIntoDatasetEtatResultatTest(List<DrariRex.DTO.clsEditionEtatBulletin> Objets);
  
    }
}
