using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using BeldeTia.Helpers;

namespace Elterix.Communication.Helpers
{
    /// <summary>
    /// Attaches a LogMessageInspector to the client, so each request and reply reaches the
    /// operation logger.
    /// </summary>
    public class LogEndpointBehavior : IEndpointBehavior
    {
        IOperationLogger logger;
        bool forAsync;

        public LogEndpointBehavior(IOperationLogger logger, bool forAsync = false)
        {
            this.logger = logger;
            this.forAsync = forAsync;
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(new LogMessageInspector(logger, forAsync));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

        public void Validate(ServiceEndpoint endpoint) { }
    }

    /// <summary>
    /// Sends the access token as a Bearer Authorization header with every request.
    /// </summary>
    public class HeaderFixerBehavior : IEndpointBehavior
    {
        public string AccessToken { get; set; }

        /// <summary>
        /// True when the client carries a HeaderFixerBehavior with a non-empty token.
        /// </summary>
        public static bool HasToken<T>(ClientBase<T> client) where T : class
        {
            var behavior = client?.Endpoint?.EndpointBehaviors?.OfType<HeaderFixerBehavior>().FirstOrDefault();
            return !string.IsNullOrEmpty(behavior?.AccessToken);
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(new HeaderFixerInspector() { AccessToken = AccessToken });
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

        public void Validate(ServiceEndpoint endpoint) { }
    }

    /// <summary>
    /// Keeps the raw text of the last request and reply of the client it is added to.
    /// </summary>
    public class BufferEndopintBehavior : IEndpointBehavior
    {
        public string RequestBuffer { get; set; }
        public string ResponseBuffer { get; set; }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(new BufferEndopintInspector(this));
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

        public void Validate(ServiceEndpoint endpoint) { }
    }
}
