/*
 * Builds CORE translator requests either from a product name or from an XML tree of device
 * elements, and runs them through a CORETranslator with debug mode on. The response's
 * DebugSelections and DebugOptionTree are stored in a ConfigurationToken under the keys "request"
 * and "response". GenerateToken returns that token. XMLToEnvelop and GenerateEnvelop pass it to
 * the CCWConfigurationService to get an envelope. Every translator here uses the shared
 * coreCommunicator field, so replacing it through OverideCommunicator changes all later calls.
 */
using Solbetia.CCWCrossContractTranslator;
using Solbetia.Foundation.CCWConfigurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using System;
using System.Linq;

namespace Solbetia.Foundation.Configurator.EnvelopProviders
{
    using System.Xml.Linq;
    using Solbetia.CiscoCORE.Translator.Communicator;
    using Solbetia.CiscoCORE.Translator.Contracts;
    using Solbetia.CiscoCORE.Translator.Implementation;

    public class GenerateEnvelopProviderImplementation : IGenerateEnvelopProvider
    {
        /// <summary>
        /// Set by the constructor and possibly replaced by OverideCommunicator; each method reads
        /// it at call time.
        /// </summary>
        private Communicator coreCommunicator;

        public GenerateEnvelopProviderImplementation(Communicator coreCommunicator)
        {
            this.coreCommunicator = coreCommunicator;
        }

        /// <summary>
        /// Sends a single root item with quantity 1 and the given install country. Returns null
        /// when the final response or its Items is null.
        /// </summary>
        public ConfigurationToken GenerateToken(string productName, int priceListID, string installCountry)
        {
            CORETranslatorRequest request = new CORETranslatorRequest
            {
                Root = new ConfigTreeItem
                {
                    ProductName = productName,
                    Quantity = 1,
                    InstallCountry = installCountry
                },

                PriceListId = priceListID
            };

            var translator = new CORETranslator(coreCommunicator, null)
            {
                IsCOREDebug = true
            };

            if (translator == null)
                return null;

            CORETranslatorResponse response = translator.Translate(request);

            // When the communicator reports XAAS support, the first response is replaced by the
            // result of UpdateRequestAndRerunIfRequired, which receives both the original request
            // and that response.
            if (coreCommunicator.SupportXAAS())
            {
                response = Translator.UpdateRequestAndRerunIfRequired(request, coreCommunicator, null, response, null);
            }

            // This check runs after the optional rerun, so a null returned by the rerun also
            // yields null.
            if (response == null || response.Items == null)
                return null;

            ConfigurationToken token = new ConfigurationToken();

            // The other two methods fill the token with these same two keys in the same way.
            token.SetValue("request", response.DebugSelections, true);
            token.SetValue("response", response.DebugOptionTree, true);

            return token;
        }

        /// <summary>
        /// Maps one device element to an item. For example, modelName="A", quantity="2" and
        /// engineSelected="0" give ProductName A, Quantity 2 and IsIncluded false. A missing
        /// attribute makes .Value throw a NullReferenceException, and a non-numeric quantity throws
        /// a FormatException.
        /// </summary>
        private ConfigTreeItem GenerateConfigTreeItem(XElement elem)
        {
            ConfigTreeItem item = new ConfigTreeItem()
            {
                ProductName = elem.Attribute("modelName").Value,
                Quantity = Convert.ToInt32(elem.Attribute("quantity").Value),
                IsIncluded = elem.Attribute("engineSelected").Value == "1"
            };

            // Only direct child device elements are visited, recursing depth-first. Children is
            // created on first use, so a leaf keeps a null Children list.
            foreach (var el in elem.Elements("device"))
            {

                ConfigTreeItem i = GenerateConfigTreeItem(el);

                if (i != null)
                {
                    if (item.Children == null)
                        item.Children = new ConfigTreeItemLinkedList();

                    item.Children.AddLast(i);
                }
            }

            return item;
        }

        /// <summary>
        /// Returns null on any exception, such as malformed XML or a bad attribute, and also when
        /// no device element exists.
        /// </summary>
        public ConfigurationEnvelop XMLToEnvelop(CCWConfigurationService service, string xml, int priceListID)
        {
            try
            {

                XDocument doc = XDocument.Parse(xml);

                if (doc != null)
                {
                    // Descendants runs in document order, so this is the first top-level device.
                    // Any later top-level devices are ignored.
                    var rootElem = doc.Descendants("device").FirstOrDefault();

                    if (rootElem != null)
                    {
                        ConfigTreeItem rootItem = GenerateConfigTreeItem(rootElem);

                        CORETranslatorRequest request = new CORETranslatorRequest
                        {
                            Root = rootItem,
                            PriceListId = priceListID
                        };

                        var translator = new CORETranslator(coreCommunicator, null)
                        {
                            IsCOREDebug = true
                        };

                        // Unlike GenerateToken, this path has no XAAS rerun.
                        CORETranslatorResponse response = translator.Translate(request);

                        if (response == null || response.Items == null)
                            return null;

                        ConfigurationToken token = new ConfigurationToken();

                        token.SetValue("request", response.DebugSelections, true);
                        token.SetValue("response", response.DebugOptionTree, true);

                        return service.GetIntialEnvelop(token);
                    }
                }
            }
            catch
            {
                return null;
            }

            return null;
        }
        
        public string EnvelopToXML(ConfigurationEnvelop envelop)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Builds a quantity-1 request with no install country and no XAAS rerun. Translator errors
        /// are checked before Items.
        /// </summary>
        public ConfigurationEnvelop GenerateEnvelop(CCWConfigurationService service, string productName, int priceListID, ConfigurationServiceContract.BasicRequest request)
        {
            CORETranslatorRequest translatorRequest = new CORETranslatorRequest
            {
                Root = new ConfigTreeItem
                {
                    ProductName = productName,
                    Quantity = 1
                },

                PriceListId = priceListID
            };

            var translator = new CORETranslator(coreCommunicator, null) { IsCOREDebug = true };

            if (translator == null)
                return null;

            CORETranslatorResponse response = translator.Translate(translatorRequest);

            if (response == null)
                return null;

            // An error envelope is built only for an EntierCORETranslatorError with a non-empty
            // message, and it carries the message, code and connectivity flag. Other errors fall
            // through to the Items check.
            if (response.Error != null && response.Error is EntierCORETranslatorError && !String.IsNullOrEmpty(response.Error.ErrorMessage))
            {
                return service.GetEnvelopeFromError(response.Error.ErrorMessage, response.Error.ErrorCode, response.Error.IsConnectivityError);
            }

            if (response.Items == null)
                return null;


            ConfigurationToken token = new ConfigurationToken();

            token.SetValue("request", response.DebugSelections, true);
            token.SetValue("response", response.DebugOptionTree, true);

            // The caller's BasicRequest is passed through unchanged, together with the false flag.
            return service.GetIntialEnvelopEx1(token, false, request);
        }

        public void OverideCommunicator(IBeldeTia communicator)
        {
            // The field is replaced only when the argument is a CCWConfiguratorImpl with a
            // non-null Communicator. A null or any other argument keeps the current communicator.
            if ((communicator as CCWConfiguratorImpl)?.Communicator != null)
            {
                coreCommunicator = (communicator as CCWConfiguratorImpl)?.Communicator;
            }
        }
    }
}
