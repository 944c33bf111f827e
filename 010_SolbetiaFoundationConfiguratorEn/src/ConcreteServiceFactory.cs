/*
 * Builds the configuration service for callers. ServiceFactory wraps one core communicator in
 * CCWConfiguratorImpl, which forwards every IBeldeTia call to it. It then gives that wrapper to
 * CCWConfigurationService together with a validation provider, an envelope-generation provider
 * and, when a connection string is supplied, an external-items provider. The same communicator
 * instance is shared by the wrapper, the validation provider and the envelope provider.
 */
using BeldeTia;
using Solbetia.Foundation.CCWConfigurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;

namespace Solbetia.Foundation.Configurator.EnvelopProviders
{
    /// <summary>
    /// Passes each IBeldeTia call through to the core communicator unchanged.
    /// </summary>
    public class CCWConfiguratorImpl : IBeldeTia
    {
        /// <summary>
        /// Set only by the constructor and never replaced, so a null communicator only shows up as
        /// a NullReferenceException on the first forwarded call.
        /// </summary>
        Solbetia.CiscoCORE.Translator.Communicator.Communicator com;
        public Solbetia.CiscoCORE.Translator.Communicator.Communicator Communicator
        {
            get
            {
                return com;
            }
        }
        public CCWConfiguratorImpl(Solbetia.CiscoCORE.Translator.Communicator.Communicator src)
        {
            com = src;
        }

        public bool GetResponse(string subURL, string input, out string output)
        {
            return com.GetResponse(subURL, input, out output);
        }

        public void LogState(string prefix, string request, string response)
        {
            com.LogState(prefix, request, response);
        }

        public bool GetResponseEx(string logPrefix, string subURL, string input, out string output)
        {

            return com.GetResponseEx(logPrefix, subURL, input, out output);
        }

        public bool OnCheckSupported()
        {
            return com.OnCheckSupported();
        }

        public bool GenerateInitialBundle()
        {
            // The interface name GenerateInitialBundle maps onto the communicator's
            // IsGenerateInitialBundle; the result is passed back unchanged.
            return com.IsGenerateInitialBundle();
        }

        public bool IsLocal()
        {
            return com.IsLocal();
        }
    }

    public class ServiceFactory
    {
        public static IConfigurationService GetConfigurationService(
            IConfigSetParamProvider paramProvider, Solbetia.CiscoCORE.Translator.Communicator.Communicator coreCommunicator,
            ILogger logger, string connectionString, int excludeVendorID, IPriceProvider priceProvider, IApplicationProvider autoApplyProvider, 
            IExternalItemFilter externalFilter, IUserBasedExternalServiceProvider userBasedServiceProvider, IExtendedItemFilterEx externalItemFilterEx)
        {
            // A null or empty connectionString yields a null external-items provider. In that case
            // excludeVendorID, priceProvider, externalFilter, userBasedServiceProvider and
            // externalItemFilterEx are not used at all.
            return new CCWConfigurationService(new CCWConfiguratorImpl(coreCommunicator)
                , new ValidationProviderImlemenation(paramProvider, coreCommunicator, logger, autoApplyProvider), new GenerateEnvelopProviderImplementation(coreCommunicator)
                , string.IsNullOrEmpty(connectionString) ? null : new ExternalItemsProviderImplementation(connectionString, excludeVendorID, priceProvider, autoApplyProvider, 
                paramProvider, externalFilter, userBasedServiceProvider, externalItemFilterEx), logger);
        }
    }
}
