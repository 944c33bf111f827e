using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BeldeTia.Contract;
using CCWMediator;
using NreAPI;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Solbetia.Foundation.Configurator.EnvelopProviders;

namespace NreNgConfigConverter
{
    public static partial class Converter
    {
        /// <summary>
        /// Translates the device tree through CORE and opens the service's first envelope on the
        /// selections CORE answered; the devices CORE does not know, the services and the previous
        /// validation version are then added from the device. Null without a device, a service or
        /// an answer; an error envelope when CORE reports the whole translation failed.
        /// </summary>
        public static ConfigurationEnvelop GetIntialEnvelop(Device dev, IConfigurationService service, TranslateParam param, BasicRequest request = null)
        {
            if (dev == null || service == null)
                return null;
            if (param == null)
                param = new TranslateParam { ForConfiguration = true };
            var unresolved = new Dictionary<CCWLocationKey, List<Device>>(new CCWLocationKeyComparer());
            PrepareEnvelopState state = COREConfigTreeMediator.RetrivePrepareEnvelopState(dev, unresolved, param);
            CORETranslatorResponse coreResponse = state?.Response;
            if (coreResponse == null)
                return null;
            if (coreResponse.Error is EntierCORETranslatorError && !string.IsNullOrEmpty(coreResponse.Error.ErrorMessage))
                return service.GetEnvelopeFromError(coreResponse.Error.ErrorMessage, coreResponse.Error.ErrorCode, coreResponse.Error.IsConnectivityError);
            if (string.IsNullOrEmpty(coreResponse.DebugSelections) || string.IsNullOrEmpty(coreResponse.DebugOptionTree))
                return null;

            ConfigurationToken token = new ConfigurationToken();
            token.SetValue("request", coreResponse.DebugSelections, true);
            token.SetValue("response", coreResponse.DebugOptionTree, true);
            if (state.FixedItems != null && state.FixedItems.Count > 0)
            {
                // Items a fixed device stands for can't be removed: the parser reads them, with the
                // bundle they belong to, from this list.
                token.SetValue("fixedItemsInfo", new XElement("fixedItems", new XAttribute("bundleName", GetBundleName(dev)),
                    state.FixedItems.Select(cur => new XElement("item",
                        new XElement("configPath", cur.Key.ConfigPath ?? string.Empty),
                        new XElement("compoundPath", cur.Key.ContainerPath ?? string.Empty),
                        new XElement("qty", cur.Value)))).ToString(), true);
            }
            CCWLocation location = COREConfigTreeMediator.GetCCWLocation(dev);
            token.SetLocation(location);

            ConfigurationEnvelop envelop = service.GetIntialEnvelopEx1(token, param.IsFinilize, request);
            if (envelop == null || envelop.ConsolidatedTree == null)
                return envelop;
            UpdateUresolvedDevices(envelop, unresolved);
            var ccwParam = BribeTia.ParamsExplorer.GetDefaultConfigSetRequestParam();
            SetServices(ccwParam, dev, coreResponse, envelop, location);
            UpdatePrevDBVersion(dev, envelop);
            return envelop;
        }
    }
}
