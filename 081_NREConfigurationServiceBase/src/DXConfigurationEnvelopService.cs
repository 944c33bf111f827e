/*
 * Builds a DX envelop service by handing the base class a DXEnvelopServiceParamProvider, the
 * settings read from that provider type, and a communicator obtained from COREInvoker.
 */
using System.Xml.Serialization;
using CCWMediator;
using Solbetia.CiscoCORE.Translator.Implementation;
using NreNgConfigConverter;
using Solbetia.Foundation.Configurator.EnvelopProviders;

namespace NREConfigurationServiceBase
{
    public class DXConfigurationEnvelopService : NreCCWConfigurationEnvelopServiceBase
    {
        /// <summary>
        /// Each setting passed to the base reads from its own newly built
        /// DXEnvelopServiceParamProvider, and the communicator is requested with both arguments
        /// null.
        /// </summary>
        public DXConfigurationEnvelopService()
            : base(new NreNgConfigConverter.DXEnvelopServiceParamProvider(),
        new NreNgConfigConverter.DXEnvelopServiceParamProvider().TokenSpan,
          CCWMediator.COREInvoker.GetCommunicator(null, null),
         new NreNgConfigConverter.DXEnvelopServiceParamProvider().Logger,
         new NreNgConfigConverter.DXEnvelopServiceParamProvider().ConnectionString,
         new NreNgConfigConverter.DXEnvelopServiceParamProvider().excludeVendorID,
         new NreNgConfigConverter.DXEnvelopServiceParamProvider().PriceProvider,
         new NreNgConfigConverter.DXEnvelopServiceParamProvider().AppProvider)
        {
        }
    }
}
