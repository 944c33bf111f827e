/*
 * Endpoint behavior that, when applied to a client endpoint, adds a logging inspector and a
 * validation inspector to the client runtime, each only when its handler was supplied.
 */
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Solbetia.PartnerServices.CDS.Utils
{
    public class ClientEndPointCustomBehavior: IEndpointBehavior
    {
        LogHandler _logHandler = null;
        RequestValidationHandler _validationHandler = null;
        public ClientEndPointCustomBehavior(LogHandler logHandler = null, RequestValidationHandler validationHandler = null)
        {
            _logHandler = logHandler;
            _validationHandler = validationHandler;
        }

        #region IEndpointBehavior Members

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters){}

        /// <summary>
        /// Logging is added first, so on send the request is logged before validation runs, and it
        /// is logged even when validation then rejects it. With both handlers null, nothing is
        /// added.
        /// </summary>
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            if(_logHandler != null)
                clientRuntime.MessageInspectors.Add(new LoggingClientMessageInspector(_logHandler));
            if (_validationHandler != null)
                clientRuntime.MessageInspectors.Add(new ValidationClientMessageInspector(_validationHandler));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher){}
        public void Validate(ServiceEndpoint endpoint){}
        #endregion
    }
}
