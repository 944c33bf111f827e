using System.Collections.Generic;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;

namespace Solbetia.Foundation.CCWConfigurator
{
    /// <summary>
    /// Interface that you implement if you want to provide your own Basic Request generation and parsing
    /// </summary>
    public interface IGenerateEnvelopProvider
    {
        /// <summary>
        /// Generate Configuration Token - internal CCW style token
        /// </summary>
        /// <param name="productName">The Product ID</param>
        /// <param name="priceListID">The Pricelist ID</param>
        /// <param name="installCountry">The Install Country</param>
        /// <returns>The Configuration Token</returns>
        ConfigurationToken GenerateToken(string productName, int priceListID, string installCountry);

        /// <summary>
        /// Turns a xml into a Configuration Envelop
        /// </summary>
        /// <param name="xml">The XML</param>
        /// <returns>The Configuration Envelop generated</returns>
        ConfigurationEnvelop XMLToEnvelop(CCWConfigurationService service, string xml, int priceListID);

        /// <summary>
        /// Turns a Configuration Envelop into XML
        /// </summary>
        /// <param name="envelop">The Configuration Envelop generated</param>
        /// <returns>The XML</returns>
        string EnvelopToXML(ConfigurationEnvelop envelop);

        /// <summary>
        /// Full steps Configuration Envelop generation from product id and pricelist
        /// Normally you'll want to call this for a POST from the Webpage or Unified Engine to build the Tree - you could just call XMLToEnvelp in a few steps
        /// if all you want to do is mst of the calls (XMLRequest, ValidationRequest and SetDefaultsRequest) - which is usually the case, assuming you'll
        /// be passing us information after the first call (like country code or an agreement id, for example)
        /// </summary>
        /// <param name="service">The CCW Configuration Service that you need to initialize</param>
        /// <param name="productName">The product native CCW ID (FL-XX) for instance</param>
        /// <param name="priceListID">The Price List ID, in CCW Native Format</param>
        /// <param name="request">The basic request that you'll want to pass upon - sometimes you just need to pass null</param>
        ConfigurationEnvelop GenerateEnvelop(CCWConfigurationService service, string productName, int priceListID, BasicRequest request);

        /// <summary>
        /// Used to provide your own http communicator for requests for the whole engine (by default the BeldeTia will be used)
        /// </summary>
        void OverideCommunicator(IBeldeTia communicator);

    }
}
