/*
 * Declares the HTTP contract for a service class, with one POST operation per entity action; WCF
 * routes each request by the literal path in its UriTemplate. Most entities get a trio: one
 * operation takes a list of the entity and returns a single instance, and a list operation and a
 * combo operation each take a list of clsObjetEnvoiListe and return a list of the entity. Nothing
 * here holds state or requires a call order. Every body is JSON and wrapped, so clients send and
 * receive objects keyed by parameter and result names rather than bare values.
 */
using DrariRex.DTO;
using DrariRex.DTO.Common;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace DrariRex.WCF
{
    /// <summary>
    /// With no Name or Namespace set, the contract takes the interface name. The WebInvoke
    /// attributes below take effect only on an endpoint configured with the web HTTP behavior; a
    /// plain SOAP endpoint would expose the same operations without these routes.
    /// </summary>
    [ServiceContract]
    public interface INorneLiaCleanServices
    {
        /// <summary>
        /// Worked example of the wrapped JSON shape. A client posts {"Objets":[{...clsEtablissement
        /// members...}]} to the base address plus /pvgMajEtablissement and gets back
        /// {"pvgMajEtablissementResult":{...}}. The request key comes from the parameter name and
        /// the response key is the method name plus Result. Renaming either one changes the JSON
        /// that clients must use, even though the URI itself stays fixed by UriTemplate.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajEtablissement", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsEtablissement pvgMajEtablissement(List<clsEtablissement> Objets);

        /// <summary>
        /// List operations take a list of clsObjetEnvoiListe, the same request type used by every
        /// list, combo, login and dashboard operation in this contract. They are declared POST like
        /// the others, so a GET to this path matches the template but not the method, and WCF
        /// answers with 405.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeEtablissement", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEtablissement> pvgListeEtablissement(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// The signature is identical to pvgListeEtablissement; only the route and the method name
        /// differ. Any difference in which rows or members come back is decided by the implementing
        /// class, not by the contract.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeEtablissementCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEtablissement> pvgListeEtablissementCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Follows the same trio shape as the operations above. Each UriTemplate here is exactly
        /// the method name, and two operations with equivalent POST templates make the service host
        /// throw when it opens. A new entity therefore needs its own distinct route strings.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajAntenne", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsAntenne pvgMajAntenne(List<clsAntenne> Objets);

        /// <summary>
        /// Returns List&lt;clsAntenne&gt;, which is serialized as a JSON array under
        /// pvgListeAntenneResult. An empty result is an empty array, not a missing member.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeAntenne", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsAntenne> pvgListeAntenne(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Same input and output types as pvgListeAntenne, reached through its own route.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeAntenneCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsAntenne> pvgListeAntenneCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Takes a list of clsExercice but declares a single clsExercice as its result. The
        /// contract sets no minimum or maximum on how many elements Objets may hold.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajExercice", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsExercice pvgMajExercice(List<clsExercice> Objets);

        /// <summary>
        /// Reads clsExercice records using a clsObjetEnvoiListe list as the request body. There are
        /// no URI variables, so every input must travel in that body.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeExercice", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsExercice> pvgListeExercice(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo counterpart of pvgListeExercice, with the same parameter and return types.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeExerciceCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsExercice> pvgListeExerciceCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// The route and the method spell JourneeTravail, while the DTO is clsJourneetravail.
        /// Clients address the route and the JSON keys, so only those spellings matter to them.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajJourneeTravail", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsJourneetravail pvgMajJourneeTravail(List<clsJourneetravail> Objets);

        /// <summary>
        /// Lists clsJourneetravail records. The response key is pvgListeJourneeTravailResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeJourneeTravail", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsJourneetravail> pvgListeJourneeTravail(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsJourneetravail, with the same shape as the list route above.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeJourneeTravailCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsJourneetravail> pvgListeJourneeTravailCombo(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Trio for clsComptecollectif. The single-instance result comes back under
        /// pvgMajCompteCollectifResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajCompteCollectif", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsComptecollectif pvgMajCompteCollectif(List<clsComptecollectif> Objets);

        /// <summary>
        /// Lists clsComptecollectif records from a clsObjetEnvoiListe request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCompteCollectif", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsComptecollectif> pvgListeCompteCollectif(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsComptecollectif.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCompteCollectifCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsComptecollectif> pvgListeCompteCollectifCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Start of the account group, which has four operations instead of three: the usual trio
        /// plus a combo variant suffixed SelonNatureTiers.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajCompte", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCompte pvgMajCompte(List<clsCompte> Objets);

        /// <summary>
        /// Lists clsCompte records. The request is a JSON object whose Objets member is an array of
        /// clsObjetEnvoiListe.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCompte", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompte> pvgListeCompte(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsCompte, with the same signature as pvgListeCompte.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCompteCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompte> pvgListeCompteCombo(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// The only parameter is the shared clsObjetEnvoiListe list, so any value that picks out
        /// which accounts to return must be carried inside those objects. Nothing in the route or
        /// signature distinguishes it from pvgListeCompteCombo.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCompteComboSelonNatureTiers", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompte> pvgListeCompteComboSelonNatureTiers(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// clsServices appears in this contract only through this combo route. No operation here
        /// receives clsServices objects.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeServiceCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsServices> pvgListeServiceCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Like the service combo, clsProfilutilisateur is only returned here and never accepted by
        /// any operation in this contract.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeProfilCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsProfilutilisateur> pvgListeProfilCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// The DTO is clsPays1. The wrapper keys still follow the parameter and method names, for
        /// example pvgMajPaysResult for the returned object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajPays", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsPays1 pvgMajPays(List<clsPays1> Objets);

        /// <summary>
        /// Lists clsPays1 records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListePays", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPays1> pvgListePays(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsPays1.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListePaysCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPays1> pvgListePaysCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsVilles. This operation takes a clsVilles list and returns one clsVilles.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajVille", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsVilles pvgMajVille(List<clsVilles> Objets);

        /// <summary>
        /// Lists clsVilles records under pvgListeVilleResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeVille", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsVilles> pvgListeVille(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsVilles.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeVilleCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsVilles> pvgListeVilleCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Start of the user-account group, all typed on clsCompteutilisateur: the write-style
        /// operation, three list routes and two login routes.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajUtilisateurs", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCompteutilisateur pvgMajUtilisateurs(List<clsCompteutilisateur> Objets);

        /// <summary>
        /// Lists clsCompteutilisateur records from a clsObjetEnvoiListe request.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeUtilisateurs", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompteutilisateur> pvgListeUtilisateurs(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Has the same signature as pvgListeUtilisateurs. As with the SelonNatureTiers route, any
        /// selection value must travel inside the clsObjetEnvoiListe objects.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeUtilisateursSelonTypeCompte", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompteutilisateur> pvgListeUtilisateursSelonTypeCompte(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsCompteutilisateur.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeUtilisateursCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompteutilisateur> pvgListeUtilisateursCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Login inputs travel in the POST body inside Objets, because the template has no URI
        /// variables. The result is a list, not one account, so clients read a JSON array under
        /// pvgLoginResult that may hold zero or several elements as far as the contract goes.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgLogin", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompteutilisateur> pvgLogin(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Has the same input and output types as pvgLogin. The two routes differ only by the ID
        /// suffix, so they are separate templates, and a client must post to the one it intends.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgLoginID", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompteutilisateur> pvgLoginID(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Trio for clsAdministrateurs. This operation returns one clsAdministrateurs from a list
        /// of them.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajAdministrateurs", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsAdministrateurs pvgMajAdministrateurs(List<clsAdministrateurs> Objets);

        /// <summary>
        /// Lists clsAdministrateurs records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeAdministrateurs", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsAdministrateurs> pvgListeAdministrateurs(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsAdministrateurs.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeAdministrateursCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsAdministrateurs> pvgListeAdministrateursCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsCelpay. Its transaction records are a separate type with their own trio
        /// below.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajCelpay", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCelpay pvgMajCelpay(List<clsCelpay> Objets);

        /// <summary>
        /// Lists clsCelpay records under pvgListeCelpayResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCelpay", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCelpay> pvgListeCelpay(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsCelpay.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCelpayCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCelpay> pvgListeCelpayCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsCelpay_transactions. The route drops the underscore that the DTO name keeps.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajCelpayTransactions", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCelpay_transactions pvgMajCelpayTransactions(List<clsCelpay_transactions> Objets);

        /// <summary>
        /// Lists clsCelpay_transactions records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCelpayTransactions", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCelpay_transactions> pvgListeCelpayTransactions(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsCelpay_transactions.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCelpayTransactionsCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCelpay_transactions> pvgListeCelpayTransactionsCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsCinetpay, followed by separate trios for clsCinetpay_success and
        /// clsCinetpay_transactions.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajCinetpay", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCinetpay pvgMajCinetpay(List<clsCinetpay> Objets);

        /// <summary>
        /// Lists clsCinetpay records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCinetpay", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCinetpay> pvgListeCinetpay(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsCinetpay.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCinetpayCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCinetpay> pvgListeCinetpayCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Takes a list of clsCinetpay_success and returns one. The route spells it
        /// CinetpaySuccess, without the underscore.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajCinetpaySuccess", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCinetpay_success pvgMajCinetpaySuccess(List<clsCinetpay_success> Objets);

        /// <summary>
        /// Lists clsCinetpay_success records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCinetpaySuccess", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCinetpay_success> pvgListeCinetpaySuccess(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsCinetpay_success.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCinetpaySuccessCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCinetpay_success> pvgListeCinetpaySuccessCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsCinetpay_transactions. It is distinct from the clsCelpay_transactions trio
        /// even though the route names differ by only a few letters.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajCinetpayTransactions", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCinetpay_transactions pvgMajCinetpayTransactions(List<clsCinetpay_transactions> Objets);

        /// <summary>
        /// Lists clsCinetpay_transactions records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCinetpayTransactions", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCinetpay_transactions> pvgListeCinetpayTransactions(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsCinetpay_transactions.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCinetpayTransactionsCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCinetpay_transactions> pvgListeCinetpayTransactionsCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsMontant. This operation returns a single clsMontant under
        /// pvgMajMontantResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajMontant", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsMontant pvgMajMontant(List<clsMontant> Objets);

        /// <summary>
        /// Lists clsMontant records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeMontant", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsMontant> pvgListeMontant(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsMontant.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeMontantCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsMontant> pvgListeMontantCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsType_mouvement. Its detail type has its own trio right after.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTypeMouvement", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsType_mouvement pvgMajTypeMouvement(List<clsType_mouvement> Objets);

        /// <summary>
        /// Lists clsType_mouvement records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeMouvement", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsType_mouvement> pvgListeTypeMouvement(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsType_mouvement.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeMouvementCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsType_mouvement> pvgListeTypeMouvementCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Takes a list of clsType_mouvement_detail and returns one.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTypeMouvementDetail", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsType_mouvement_detail pvgMajTypeMouvementDetail(List<clsType_mouvement_detail> Objets);

        /// <summary>
        /// Lists clsType_mouvement_detail records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeMouvementDetail", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsType_mouvement_detail> pvgListeTypeMouvementDetail(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsType_mouvement_detail.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeMouvementDetailCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsType_mouvement_detail> pvgListeTypeMouvementDetailCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsPanier. The request key is Objets, as in every single-parameter operation
        /// here.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajPanier", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsPanier pvgMajPanier(List<clsPanier> Objets);

        /// <summary>
        /// Lists clsPanier records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListePanier", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPanier> pvgListePanier(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsPanier.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListePanierCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPanier> pvgListePanierCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// clsTypeutilisateur appears only in this combo route and is never accepted as input by
        /// the contract.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeUtilisateurCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTypeutilisateur> pvgListeTypeUtilisateurCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Breaks the trio pattern. It takes a list of clsMouvement and returns one clsMouvement,
        /// and no list or combo route exists for this type.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMouvement", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsMouvement pvgMouvement(List<clsMouvement> Objets);

        /// <summary>
        /// Has the same signature as pvgMouvement. Whatever it produces comes back as a single
        /// clsMouvement object under pvgChargerDansDataSetSoldeCompteResult, so any result data
        /// must fit that type's members.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetSoldeCompte", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsMouvement pvgChargerDansDataSetSoldeCompte(List<clsMouvement> Objets);

        /// <summary>
        /// Trio for clsCleaoptionprestation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajOptionPrestation", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCleaoptionprestation pvgMajOptionPrestation(List<clsCleaoptionprestation> Objets);

        /// <summary>
        /// Lists clsCleaoptionprestation records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeOptionPrestation", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleaoptionprestation> pvgListeOptionPrestation(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsCleaoptionprestation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeOptionPrestationCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleaoptionprestation> pvgListeOptionPrestationCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsCleaparnatureprestations. The route says NaturePrestation while the DTO name
        /// differs, so clients rely on the route string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajNaturePrestation", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCleaparnatureprestations pvgMajNaturePrestation(List<clsCleaparnatureprestations> Objets);

        /// <summary>
        /// Lists clsCleaparnatureprestations records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeNaturePrestation", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleaparnatureprestations> pvgListeNaturePrestation(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsCleaparnatureprestations.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeNaturePrestationCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleaparnatureprestations> pvgListeNaturePrestationCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsCleapartypeprestations.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTypePrestation", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCleapartypeprestations pvgMajTypePrestation(List<clsCleapartypeprestations> Objets);

        /// <summary>
        /// Lists clsCleapartypeprestations records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypePrestation", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleapartypeprestations> pvgListeTypePrestation(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsCleapartypeprestations.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypePrestationCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleapartypeprestations> pvgListeTypePrestationCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsPartypeacteur, routed as TypeActeur.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTypeActeur", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsPartypeacteur pvgMajTypeActeur(List<clsPartypeacteur> Objets);

        /// <summary>
        /// Lists clsPartypeacteur records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeActeur", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPartypeacteur> pvgListeTypeActeur(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsPartypeacteur.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeActeurCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPartypeacteur> pvgListeTypeActeurCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsCleaprestationfrequence, routed as FrequencePrestation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajFrequencePrestation", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCleaprestationfrequence pvgMajFrequencePrestation(List<clsCleaprestationfrequence> Objets);

        /// <summary>
        /// Lists clsCleaprestationfrequence records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeFrequencePrestation", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleaprestationfrequence> pvgListeFrequencePrestation(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsCleaprestationfrequence.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeFrequencePrestationCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleaprestationfrequence> pvgListeFrequencePrestationCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsCleaprestations. The route keeps the plural Prestations, unlike the singular
        /// OptionPrestation and TypePrestation routes.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajPrestations", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCleaprestations pvgMajPrestations(List<clsCleaprestations> Objets);

        /// <summary>
        /// Lists clsCleaprestations records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListePrestations", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleaprestations> pvgListePrestations(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsCleaprestations.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListePrestationsCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleaprestations> pvgListePrestationsCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsCleaprestationsgalerie, routed as Galerie.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajGalerie", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCleaprestationsgalerie pvgMajGalerie(List<clsCleaprestationsgalerie> Objets);

        /// <summary>
        /// Lists clsCleaprestationsgalerie records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeGalerie", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleaprestationsgalerie> pvgListeGalerie(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsCleaprestationsgalerie.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeGalerieCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleaprestationsgalerie> pvgListeGalerieCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsCleaprestationsgalerietypeimage. Its route shares the Galerie prefix but is
        /// a separate literal template, so it does not collide with pvgMajGalerie.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajGalerieTypeImage", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCleaprestationsgalerietypeimage pvgMajGalerieTypeImage(List<clsCleaprestationsgalerietypeimage> Objets);

        /// <summary>
        /// Lists clsCleaprestationsgalerietypeimage records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeGalerieTypeImage", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleaprestationsgalerietypeimage> pvgListeGalerieTypeImage(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsCleaprestationsgalerietypeimage.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeGalerieTypeImageCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleaprestationsgalerietypeimage> pvgListeGalerieTypeImageCombo(List<clsObjetEnvoiListe> Objets);

        
        /// <summary>
        /// Start of the invoicing group, which has four routes: this operation plus three
        /// list-style routes.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajFacturation", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsFacturation pvgMajFacturation(List<clsFacturation> Objets);

        /// <summary>
        /// Lists clsFacturation records under pvgListeFacturationResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeFacturation", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsFacturation> pvgListeFacturation(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// A third list-style route for clsFacturation with the same signature as the other two.
        /// Its response key is pvgListeFacturationListResult, so a client switching between these
        /// routes must also switch the key it reads.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeFacturationList", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsFacturation> pvgListeFacturationList(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsFacturation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeFacturationCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsFacturation> pvgListeFacturationCombo(List<clsObjetEnvoiListe> Objets);

        
        /// <summary>
        /// The only operation that returns clsTableauDeBord, and it returns a list. No operation
        /// accepts that type, so it flows out of the service only.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgTableauDeBords", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTableauDeBord> pvgTableauDeBords(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsCleaparstar, routed as CommentaireStar.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajCommentaireStar", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCleaparstar pvgMajCommentaireStar(List<clsCleaparstar> Objets);

        /// <summary>
        /// Lists clsCleaparstar records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCommentaireStar", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleaparstar> pvgListeCommentaireStar(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsCleaparstar.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCommentaireStarCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleaparstar> pvgListeCommentaireStarCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsCleaparstarcommentaire. The route pvgMajCommentaire is a distinct literal
        /// from pvgMajCommentaireStar, so the two do not overlap.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajCommentaire", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCleaparstarcommentaire pvgMajCommentaire(List<clsCleaparstarcommentaire> Objets);

        /// <summary>
        /// Lists clsCleaparstarcommentaire records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCommentaire", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleaparstarcommentaire> pvgListeCommentaire(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsCleaparstarcommentaire.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCommentaireCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCleaparstarcommentaire> pvgListeCommentaireCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// Trio for clsNouscontacter, routed as NousContacter.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajNousContacter", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsNouscontacter pvgMajNousContacter(List<clsNouscontacter> Objets);

        /// <summary>
        /// Lists clsNouscontacter records.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeNousContacter", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsNouscontacter> pvgListeNousContacter(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// Combo route for clsNouscontacter.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeNousContacterCombo", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsNouscontacter> pvgListeNousContacterCombo(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// The only operation with several parameters, and the only one not prefixed pvg. A bare
        /// body can carry just one parameter, so wrapping is what lets these five strings travel
        /// together: the client posts
        /// {"txt_name":"...","txt_message":"...","txt_email":"...","mp":"...","Template":"..."}.
        /// The return type is void, so the caller gets no result object to read.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "SendEmail", ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        void SendEmail(string txt_name, string txt_message, string txt_email, string mp, string Template);

    }
}
