/*
 * Adapts webHttp hosting: configuration creates MonoWebHttpBehavior through MonoWebHttpElement.
 * For operations with several body parts, LecteurParametres reads the JSON body as XML and fills
 * each parameter slot by name. Other operations, and every reply, use the base formatters.
 * ReponseErreur turns an escaping exception into a JSON string body with HTTP 500.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace DrariRex.WCF
{
    /// <summary>
    /// Host glue: webHttp as .NET's WCF runs it, for Mono's WCF, which reads only one wrapped body parameter and,
    /// for an exception that leaves an operation, writes a fault that stops the whole server. This behavior reads
    /// every wrapped parameter (SendEmail has five) and answers such an exception with HTTP 500 and its message.
    /// </summary>
    public class MonoWebHttpBehavior : WebHttpBehavior
    {
        protected override IDispatchMessageFormatter GetRequestDispatchFormatter(OperationDescription operationDescription, ServiceEndpoint endpoint)
        {
            // Messages[0] is the request. Two or more body parts, such as SendEmail's five, use
            // the custom reader, and a single part uses the base formatter.
            if (operationDescription.Messages[0].Body.Parts.Count > 1)
                return new LecteurParametres(operationDescription.Messages[0].Body.Parts);
            return base.GetRequestDispatchFormatter(operationDescription, endpoint);
        }

        protected override void AddServerErrorHandlers(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            // Added before the base call, so it sits ahead of whatever handlers the base adds.
            endpointDispatcher.ChannelDispatcher.ErrorHandlers.Add(new ReponseErreur());
            base.AddServerErrorHandlers(endpoint, endpointDispatcher);
        }

        private class LecteurParametres : IDispatchMessageFormatter
        {
            /// <summary>
            /// Each part supplies the Name matched against body members and the Index of its
            /// parameter slot.
            /// </summary>
            private readonly Collection<MessagePartDescription> _Parties;

            public LecteurParametres(Collection<MessagePartDescription> vppParties)
            {
                _Parties = vppParties;
            }

            public void DeserializeRequest(Message message, object[] parameters)
            {
                XmlDictionaryReader vloLecteur = message.GetReaderAtBodyContents();
                // WCF's JSON-to-XML mapping wraps the top object in a root element, and any other
                // outer element makes this call throw.
                vloLecteur.ReadStartElement("root");
                while (vloLecteur.IsStartElement())
                {
                    // The match is exact and case-sensitive. Unmatched members are skipped, and a
                    // part missing from the body leaves its slot unchanged.
                    MessagePartDescription vloPartie = _Parties.FirstOrDefault(p => p.Name == vloLecteur.LocalName);
                    if (vloPartie == null)
                        vloLecteur.Skip();
                    else
                        parameters[vloPartie.Index] = new DataContractJsonSerializer(vloPartie.Type, vloPartie.Name).ReadObject(vloLecteur, true);
                }
            }

            public Message SerializeReply(MessageVersion messageVersion, object[] parameters, object result)
            {
                throw new NotSupportedException();
            }
        }

        private class ReponseErreur : IErrorHandler
        {
            public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
            {
                // The body is the exception message serialized as a JSON string. For example, a
                // message of Timeout gives "Timeout".
                fault = Message.CreateMessage(version, null, error.Message, new DataContractJsonSerializer(typeof(string)));
                fault.Properties.Add(WebBodyFormatMessageProperty.Name, new WebBodyFormatMessageProperty(WebContentFormat.Json));
                fault.Properties.Add(HttpResponseMessageProperty.Name, new HttpResponseMessageProperty { StatusCode = HttpStatusCode.InternalServerError });
            }

            public bool HandleError(Exception error)
            {
                // Returning false leaves WCF's own error handling in place.
                return false;
            }
        }
    }

    public class MonoWebHttpElement : BehaviorExtensionElement
    {
        public override Type BehaviorType
        {
            get { return typeof(MonoWebHttpBehavior); }
        }

        protected override object CreateBehavior()
        {
            return new MonoWebHttpBehavior();
        }
    }
}
