using Solbetia.Foundation.Configurator.ConfigurationServiceContract;

namespace NREConfigurationServiceBase
{
    public partial class NreEnvelopeService
    {
        /// <summary>
        /// The engine makes no configuration from a token (its basic configuration service answers
        /// none), so the answer holds no envelope.
        /// </summary>
        public static ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByToken(TokenBasedRequest request)
        {
            return new ConfigurationEnvelopeResponse();
        }

        /// <summary>The item a message names becomes the active one.</summary>
        public static ConfigurationEnvelopeResponse NavigateToMessageSource(ConfigurationEnvelopeRequest request)
        {
            return Invoke((req, index) => new ConfigurationEnvelopState()
            {
                ActiveConsolidatedTreeItem = request.TargetItemID,
                ActiveOptionalGroup = request.State.ActiveOptionalGroup
            }, request, true);
        }

        public static ConfigurationEnvelopeResponse SetQuantityForTreeItem(ConfigurationEnvelopeRequest request)
        {
            return Invoke((req, index) =>
            {
                EnvelopeHandler.SetQuantityForTreeItem(index, req);
                return req.State;
            }, request);
        }

        public static ConfigurationEnvelopeResponse SetRedundancy(ConfigurationEnvelopeRequest request)
        {
            return Invoke((req, index) =>
            {
                EnvelopeHandler.SetRedundancy(index, req);
                return req.State;
            }, request);
        }
    }
}
