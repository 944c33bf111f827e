/*
 * Routes each configuration-envelope operation either to NreEnvelopeService or to the inherited
 * CCWConfigurationEnvelopService behavior, choosing per request by IsNreRequest, the state's
 * IsNreMode flag, or a vendor ID lookup compared with 88. Non-NRE creation paths build a device
 * through DeviceGenerator, keep its integer index, and turn that device into a
 * ConfigurationEnvelop with NreNgConfigConverter. Finalize and XML paths go the other way: they
 * restore the envelope, rebuild a device from the envelope's root name, sync the envelope into it
 * by index, and read a tree or XML back from that index. Most delegated calls pass through the
 * virtual InvokeRequest, and prices of collected items are refreshed from Device.GetPriceByName
 * before state creation.
 */
using BeldeTia;
using CCWMediator;
using Solbetia.CiscoCORE.Translator.Implementation;
using Solbetia.Foundation.CCWConfigurator;
using Solbetia.Foundation.Configurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Solbetia.Foundation.Configurator.EnvelopProviders;
using NreAPI;
using NreInternalConfigurationService;
using Option = Solbetia.Foundation.Configurator.ConfigurationServiceContract.Option;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NREConfigurationServiceBase
{
    /// <summary>
    /// Adds NRE dispatch on top of CCWConfigurationEnvelopService; overrides without an NRE branch
    /// defer to the base class or return null.
    /// </summary>
    public class NreCCWConfigurationEnvelopServiceBase : CCWConfigurationEnvelopService
    {
        /// <summary>
        /// Hands the provider straight to the base constructor; this class adds no state of its
        /// own.
        /// </summary>
        public NreCCWConfigurationEnvelopServiceBase(IEnvelopServiceParamProvider provider) : base(provider)
        {

        }

        /// <summary>
        /// Lets subclasses supply every dependency explicitly; all arguments are forwarded
        /// unchanged to the base constructor.
        /// </summary>
        protected NreCCWConfigurationEnvelopServiceBase(IConfigSetParamProvider paramProvider, TimeSpan span, ICommunicator communicator, ILogger logger, string connectionString, int excludeVendorID, IPriceProvider priceProvider, IApplicationProvider autoApplyProvider) : base(paramProvider, span, communicator, logger, connectionString, excludeVendorID, priceProvider, autoApplyProvider)
        {
        }

        /// <summary>
        /// Most dispatches below run through this one method, so a subclass override can wrap each
        /// call in its own handling; here it only invokes the delegate with the given request.
        /// </summary>
        protected virtual Response InvokeRequest<Request, Response>(Func<Request, Response> method, Request req)
        {
            return method(req);
        }

        public override ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByTree(TreeBasedRequest request)
        {
            // The null check comes first, so a null request skips the NRE branch and goes to
            // GetInitialEnvelop with GenerateEnvelopFromTreeRequest as the envelope builder.
            if (request != null && request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.GetInitialEnvelopeConfigurationByTree, request);
            return InvokeRequest(cur => GetInitialEnvelop(GenerateEnvelopFromTreeRequest, cur), request);
        }

        public override ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByProductTree(ProductTreeItemRequest request)
        {
            if (request != null && request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.GenerateEnvelopFromProductTreeItemRequest, request);
            return InvokeRequest(cur =>
            {
                // The local builder runs when the request or its tree is missing, or when the
                // tree's product ID maps to vendor ID 88; any other vendor goes to
                // NreEnvelopeService.
                if (cur == null || cur.ProductTree == null || ApplicationUtils.GetVendorIDByProductId(request.ProductTree.ProductID) == 88)     //do not create from the product name because it could be different
                    return GetInitialEnvelop(GenerateEnvelopFromProductTreeItemRequest, cur);
                else
                    return NreEnvelopeService.GenerateEnvelopFromProductTreeItemRequest(cur); //this will handle third party report generation
            }
            , request);
        }

        public override ProductTreeItemResponse GetFinalConfigurationByProductTree(FinalizeEnvelopeTreeItemRequest request)
        {
            // The lambda ignores its argument and finalizes the captured request, so the result
            // matches calling ProceedFinalizeForTreeItem directly on the request.
            return InvokeRequest(cur => ProceedFinalizeForTreeItem(request), request);
        }

        public override ConfigurationResponse GetFinalConfiguration(FinalizeEnvelopeRequest request)
        {
            return InvokeRequest(cur => ProceedFinalize(request), request);
        }

        public override LayoutEnvelopResponse GenerateDeviceLayout(LayoutEnvelopRequest request)
        {
            // Only a state flagged IsNreMode gets a direct layout; a null request or state falls
            // through to the finalize path below.
            if (request != null && request.State != null && request.State.IsNreMode)
                return InvokeRequest(NreEnvelopeService.GenerateDeviceLayout, request);

            return InvokeRequest(cur =>
            {
                // The synthetic finalize request carries only the state, so InitialTree is null
                // and GenerateTreeFromEnvelop rebuilds the tree from the envelope's root name.
                FinalizeEnvelopeRequest req = new FinalizeEnvelopeRequest();
                req.State = request.State;
                var res = ProceedFinalize(req);
                if (res == null)
                    return null;

                // Layout is built from the finalized consolidated tree, or from null when
                // finalizing produced no state.
                return NreEnvelopeService.GenerateLayout(request, res.State != null ? res.State.ConsolidatedTree : null);
            }, request);
        }

        public override ConfigurationEnvelopeResponse Attach(ConfigurationEnvelopeRequest request)
        {
            // Same pattern as the overrides that follow: NRE requests go to the matching
            // NreEnvelopeService call, all others keep the base behavior.
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.Attach, request);
            return base.Attach(request);
        }

        public override ConfigurationEnvelopeResponse ChangeActiveConsolidatedTreeItem(ConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.ChangeActiveConsolidatedTreeItem, request);
            return base.ChangeActiveConsolidatedTreeItem(request);
        }

        public override ConfigurationEnvelopeResponse ChangeActiveOptionalGroup(ConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.ChangeActiveOptionalGroup, request);
            return base.ChangeActiveOptionalGroup(request);
        }

        public override ConfigurationEnvelopeResponse ClearActiveOptions(ConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.ClearActiveOptions, request);
            return base.ClearActiveOptions(request);
        }

        public override ConfigurationEnvelopeResponse Detach(ConfigurationEnvelopeRequest request)
        {
            // No NRE branch here; every request, NRE or not, takes the base Detach.
            return base.Detach(request);
        }

        public override ConfigurationEnvelopeResponse GetInitialEnvelopeByProductID(ProductIDBasedRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.GetInitialEnvelopeByProductID, request);

            // Both locals are captured by the lambda below and read after it returns, which is how
            // the vendor decision leaves the delegate.
            bool IsCisco = false;
            string productName = string.Empty;
            var resp = InvokeRequest((cur) =>
            {
                // For a vendor ID other than 88 the NRE service builds the response and the flag
                // stays false; otherwise the flag is set and the product name is looked up for the
                // retry below.
                if (cur != null && ApplicationUtils.GetVendorIDByProductId(cur.ProductID) != 88)
                    return NreEnvelopeService.GetInitialEnvelopeByProductID(cur);
                IsCisco = true;
                productName = ApplicationUtils.GetProductNameByID(cur.ProductID);
                return null;
            }, request);

            // A false flag means the lambda already produced the final answer, including a null
            // one.
            if (!IsCisco)
                return resp;

            // The ID request is rebuilt as a name request with the same filter, country and price
            // list, then sent through the by-name override, which runs its own vendor check on the
            // name.
            var prodNameReq = new ProductNameBasedRequest() { ConfigurationFilter = request.ConfigurationFilter, CountryCode = request.CountryCode, PriceListID = request.PriceListID, ProductName = productName };
            return GetInitialEnvelopeConfigurationByProductName(prodNameReq);
        }

        public override ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByProductName(ProductNameBasedRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.GetInitialEnvelopeConfigurationByProductName, request);

            bool IsCisco = false;
            var resp = InvokeRequest((cur) =>
            {
                // A null request or a name that maps to vendor ID 88 sets the flag, sending the
                // request on to the base by-name handling.
                if (cur != null && ApplicationUtils.GetVendorIDByProductName(cur.ProductName) != 88)
                    return NreEnvelopeService.GetInitialEnvelopeConfigurationByProductName(cur);
                IsCisco = true;
                return null;
            }, request);

            if (!IsCisco)
                return resp;

            // Reached only when the flag was set inside the lambda.
            return base.GetInitialEnvelopeConfigurationByProductName(request);
        }

        public override ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByToken(TokenBasedRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.GetInitialEnvelopeConfigurationByToken, request);
            return base.GetInitialEnvelopeConfigurationByToken(request);
        }

        public override ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByXML(XMLBasedRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.GetInitialEnvelopeConfigurationByXML, request);

            return InvokeRequest(cur =>
            {
                // Missing or empty XML yields a null response instead of an attempt to build a
                // device.
                if (cur == null || string.IsNullOrEmpty(cur.XMLData))
                    return null;

                // GenerateFromXML returns a device index; when no device can be fetched for it,
                // the response is null.
                int index = DeviceGenerator.GenerateFromXML(cur.XMLData);
                var device = Device.GetDevice(index);
                if (device == null)
                    return null;

                // When the device's own type check returns true, an envelope is generated for the
                // index (not finalized) and wrapped by GetInitialEnvelop; otherwise
                // EnvelopeHandler builds the response straight from the index.
                if (device.IsCiscoDevice())
                {
                    return GetInitialEnvelop(cur1 => GenerateEnvelop(cur.PriceListID, cur1, false, cur), index);
                }
                else
                {
                    //index can be <=0 for independant non cisco devices (ND)
                    return EnvelopeHandler.GenerateEnvelopResponse(index, null, null, cur, false, true);
                }
            }, request);
        }

        public override ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByXMLBased64(XMLBased64Request request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.GetInitialEnvelopeConfigurationByXMLBased64, request);

            return InvokeRequest(cur =>
            {
                if (cur == null || string.IsNullOrEmpty(cur.XMLBased64Data))
                    return null;
                // The payload is base64-decoded first; from here on the steps match the plain XML
                // override.
                string xmlFile = CCWEngineOAGI.DecodeFrom64(cur.XMLBased64Data);

                int index = DeviceGenerator.GenerateFromXML(xmlFile);
                var device = NreAPI.Device.GetDevice(index);
                if (device == null)
                    return null;

                if (device.IsCiscoDevice())
                {
                    return GetInitialEnvelop(cur1 => GenerateEnvelop(cur.PriceListID, cur1, false, cur), index);
                }
                else
                {
                    //index can be <=0 for independant non cisco devices (ND)
                    return EnvelopeHandler.GenerateEnvelopResponse(index, null, null, cur, false, true);
                }
            }, request);
        }

        public override ConfigurationEnvelopeResponse NavigateToMessageSource(ConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.NavigateToMessageSource, request);
            return base.NavigateToMessageSource(request);
        }

        public override OptionListResponse GetReplaceCandidates(ConfigurationEnvelopeRequest request)
        {
            // Non-NRE requests get null; there is no base fallback for this operation.
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.GetRepaceCandidates, request);
            return null;
        }

        public override GetAttributesResponse GetAttributes(GetAttributesConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.GetAttributes, request);
            // As with replace candidates, attributes exist only on the NRE path; other requests
            // get null.
            return null;
        }

        public override ConfigurationEnvelopeResponse RemoveConsolidatedTreeItem(ConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.RemoveConsolidatedTreeItem, request);
            return base.RemoveConsolidatedTreeItem(request);
        }

        public override ConfigurationEnvelopeResponse ResetConfiguration(ConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.ResetConfiguration, request);
            return base.ResetConfiguration(request);
        }

        public override ConfigurationEnvelopeResponse SetQuantityForOption(ConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.SetQuantityForOption, request);
            return base.SetQuantityForOption(request);
        }

        public override ConfigurationEnvelopeResponse SetQuantityForTreeItem(ConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.SetQuantityForTreeItem, request);
            return base.SetQuantityForTreeItem(request);
        }

        public override ConfigurationEnvelopeResponse SetRedundancy(ConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.SetRedundancy, request);
            return base.SetRedundancy(request);
        }

        public override XMLBasedConfigurationResponse TranslateEnvelopeToXML(
            ConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.TranslateEnvelopeToXML, request);

            return InvokeRequest(cur =>
            {
                int index = -1;
                // cur.State is read without a null check; in NRE mode the device index is restored
                // from the state and no envelope is rebuilt.
                if (cur.State.IsNreMode)
                {
                    index = NreEnvelopeService.RestoreDeviceIndex(request.State);
                }
                else
                {
                    // The price list is read from the state before the envelope is restored, since
                    // the regenerated envelope must use the same list.
                    int priceListID = cur.State.GetPriceList();
                    var env = RestoreEnvelope(cur, true);
                    if (env != null)
                    {
                        var handleInfo = new IDHandlerInfo();
                        ProductTreeItem crestProductTreeItem = null;

                        if (crestProductTreeItem == null)
                        {
                            // Without a root tree item or a root name there is no way to rebuild
                            // the device, so the whole call returns null rather than an empty XML
                            // response.
                            if (env.ConsolidatedTree == null)
                                return null;
                            if (string.IsNullOrEmpty(env.ConsolidatedTree.Name))
                                return null;
                            // A product tree item is generated from the root product name, and
                            // that item is used to build a fresh device.
                            crestProductTreeItem = DeviceGenerator.GenerateProductTreeItemFromProductName(env.ConsolidatedTree.Name);
                            if (crestProductTreeItem == null)
                                return null;
                        }

                        // A return value of -1 from GenerateFromProductTreeItem means no device
                        // was built; that case skips the sync and the -1 is passed on to
                        // TranslateToXML.
                        index = DeviceGenerator.GenerateFromProductTreeItem(handleInfo, crestProductTreeItem);
                        // A finalized envelope must be generated for the device before the
                        // restored envelope is synced into it by index; a null result skips the
                        // sync.
                        if (index != -1 && GenerateEnvelop(priceListID, index, true, request) != null)
                        {
                            var conv = NreNgConfigConverter.Converter.SyncByIndex(index, env);
                        }
                    }
                }

                // The XML is read from whatever device index this path ended with; only XMLData is
                // set on the response.
                return new XMLBasedConfigurationResponse()
                {
                    XMLData = DeviceGenerator.TranslateToXML(index)
                };
            }, request);
        }

        public override XMLBased64ConfigurationResponse TranslateEnvelopeToXMLBased64(
            ConfigurationEnvelopeRequest request)
        {
            // Reuses the XML translation and only re-encodes it: for example, a null response
            // gives null data, messages, error and state, and empty XML gives null data.
            var resp = TranslateEnvelopeToXML(request);
            var ret = new XMLBased64ConfigurationResponse()
            {
                XMLBased64Data = resp != null && !string.IsNullOrEmpty(resp.XMLData) ? CCWEngineOAGI.EncodeTo64(resp.XMLData) : null
                    ,
                ConfigurationMessages = resp == null ? null : resp.ConfigurationMessages,
                OperationError = resp == null ? null : resp.OperationError,
                State = resp == null ? null : resp.State
            };
            return ret;
        }

        public override ConfigurationEnvelopeResponse ModifySlot(ConfigurationEnvelopeRequest request)
        {
            // Slot changes, option attach and removal, attribute setting, boolean properties and
            // library sync exist only on the NRE path; non-NRE requests get null.
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.ModifySlot, request);
            return null;
        }

        public override ConfigurationEnvelopeResponse AttachOption(ConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.AttachOption, request);
            return null;
        }

        public override ConfigurationEnvelopeResponse RemoveOption(ConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.RemoveOption, request);
            return null;
        }

        public override ConfigurationEnvelopeResponse Clone(ConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.Clone, request);
            // Cloning, unit of measure, price override, replace and validation fall back to the
            // base class for non-NRE requests.
            return base.Clone(request);
        }

        public override ConfigurationEnvelopeResponse UpdateUnitOfMeasure(ConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.UpdateUnitOfMeasure, request);
            return base.UpdateUnitOfMeasure(request);
        }

        public override ConfigurationEnvelopeResponse OverridePrice(OverridePriceConfigurationRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.OverridePrice, request);
            return base.OverridePrice(request);
        }

        public override ConfigurationEnvelopeResponse Replace(ReplaceConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.Replace, request);
            return base.Replace(request);
        }

        public override ConfigurationEnvelopeResponse SetAttributes(SetAttributesConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.SetAttributes, request);
            return null;
        }

        public override ConfigurationEnvelopeResponse SetBooleanPropertyValue(
            SetBooleanConfigPropertyValueConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.SetBooleanPropertyValue, request);
            return null;
        }

        public override ConfigurationEnvelopeResponse ValidateEnvelope(ConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.ValidateEnvelope, request);
            return base.ValidateEnvelope(request);
        }

        public override ConfigurationEnvelopeResponse PerformLibrarySync(ConfigurationEnvelopeRequest request)
        {
            if (request.IsNreRequest())
                return InvokeRequest(NreEnvelopeService.PerformLibrarySync, request);
            return null;
        }

        protected override void PreCreateSate(BasicRequest request, ConfigurationEnvelop envelop)
        {
            // service is inherited; without it the collectors cannot run, so prices are left as
            // they are.
            if (service == null)
                return;

            // These lists are filled by the two collectors below and then repriced in place.
            List<ConsolidatedTreeItem> issueItems = new List<ConsolidatedTreeItem>();
            List<Option> optionIssueItems = new List<Option>();
            if (envelop == null || envelop.ConsolidatedTree == null)
                return;
            service.CollectPrivateContentItems(envelop.ConsolidatedTree, issueItems);
            service.CollectExternalOptions(envelop, optionIssueItems);
            
            // When neither collector found anything there is nothing to reprice, so no device
            // price lookups are made.
            if (issueItems.Count == 0 && optionIssueItems.Count == 0)
                return;
            // With the rule engine already started the prices are updated directly; otherwise the
            // update runs through InvokeRequest, and the lambda returns true only to fit its Func
            // signature.
            if (ApplicationUtils.IsRuleEngineStarted())
            {
                UpdatePrices(issueItems, optionIssueItems);
                return;
            }
            InvokeRequest((cur) =>
            {
                UpdatePrices(issueItems, optionIssueItems);
                return true;
            }, request);
        }

        private void UpdatePrices(List<ConsolidatedTreeItem> list, List<Option> options)
        {
            foreach (var item in list)
            {
                // Extended price is quantity times unit price; for example UserQty 3 and a
                // looked-up price of 10.5 give 31.5.
                item.ExtendedPrice = item.UserQty * Convert.ToDecimal(Device.GetPriceByName(item.Name));
            }

            foreach (var item in options)
            {
                // Options get the unit price alone, with no quantity factor.
                item.Price = Convert.ToDecimal(Device.GetPriceByName(item.ProductName));
            }
        }

        private ConfigurationEnvelop GenerateEnvelopFromTreeRequest(TreeBasedRequest cur)
        {
            // Unpacks the tree request so GetInitialEnvelop can call a single-argument builder.
            return GenerateEnvelopFromTree(cur.Source, cur.PriceListID, cur);
        }

        private ConfigurationEnvelop GenerateEnvelopFromTree(ConsolidatedTreeItem source, int priceListID, BasicRequest request)
        {
            ConfigurationEnvelop envelop = null;
            if (source != null)
            {
                // An index of -1 means no device was built, and the envelope stays null.
                int index = GenerateDeviceFromTree(source, request);
                if (index != -1)  // this should already create a device
                    envelop = GenerateEnvelop(priceListID, index, false, request);
            }
            return envelop;
        }

        private ConfigurationEnvelop GenerateEnvelopFromProductTreeItemRequest(ProductTreeItemRequest source)
        {
            ConfigurationEnvelop env = null;
            if (source == null)
                return env;
            // Unpacks the request and builds from its product tree and price list, passing the
            // request on for credentials and token.
            ProductTreeItem tree = source.ProductTree;
            int priceListID = source.PriceListID;
            env = GenerateEnvelopFromProductTree(tree, priceListID, source);

            return env;
        }

        private ConfigurationEnvelop GenerateEnvelopFromProductTree(ProductTreeItem sourceTree, int priceListID, BasicRequest request)
        {
            ConfigurationEnvelop envelop = null;
            if (sourceTree != null)
            {
                // A fresh IDHandlerInfo is used per call; nothing outside this method reads it.
                int index = DeviceGenerator.GenerateFromProductTreeItem(new IDHandlerInfo(), sourceTree);
                if (index != -1)  // this should already create a device
                    envelop = GenerateEnvelop(priceListID, index, false, request);
            }

            // Revalidation runs only when the envelope has a root tree that RevalidateRequired
            // flags and a service exists to validate it.
            if (envelop != null && envelop.ConsolidatedTree != null && EnvelopExtensions.RevalidateRequired(envelop.ConsolidatedTree, null) && service != null)
			{
				   string sUserName = null;
				   string sPassword = null;
				   // The request is cast with as, so a request that is not an
				   // InitialConfigurationRequest is passed as null here.
				   GetCridentials(null, request as InitialConfigurationRequest, ref sUserName, ref sPassword);
				   // Credentials and the token are written into the envelope before validation,
				   // and the validated envelope replaces the generated one.
				   CCWConfigurationService.UpdateCridentials(sUserName, sPassword, envelop);
				   CCWConfigurationService.UpdateTokenFromRequest(request, envelop);
				   envelop = service.Validate(envelop);
			}
            return envelop;
        }

        
        private ConfigurationEnvelop GenerateEnvelop(int priceListID, int devIndex, bool bFinilize, BasicRequest request)
        {
            // Every envelope built here is for configuration; only the price list and the finalize
            // flag vary between callers.
            TranslateParam translationParams = new TranslateParam();
            translationParams.PriceListID = priceListID;
            translationParams.Communicator = coreCommunicator;
            translationParams.ForConfiguration = true;
            translationParams.IsFinilize = bFinilize;

            // The device is fetched from its index here, so callers pass only the index returned
            // by a DeviceGenerator call.
            return NreNgConfigConverter.Converter.GetIntialEnvelop(Device.GetDevice(devIndex), service, translationParams, request);
        }

        /// <summary>
        /// Rebuilds a consolidated tree for a restored envelope: it takes a starting tree (or
        /// creates one from the envelope's root name), builds a device, syncs the envelope into it
        /// by index and reads the tree back.
        /// </summary>
        protected ConsolidatedTreeItem GenerateTreeFromEnvelop(ConsolidatedTreeItem initialTree, ConfigurationEnvelop envelop, int priceListId, BasicRequest request)
        {
            if (envelop == null)    //should not happen
                return null;
            if (initialTree == null)
            {
                if (envelop.ConsolidatedTree == null)
                    return null;
                if (string.IsNullOrEmpty(envelop.ConsolidatedTree.Name))
                    return null;
                initialTree = DeviceGenerator.GenerateConsolidateTreeFromProductName(envelop.ConsolidatedTree.Name);
                if (initialTree == null)
                    return null;
            }
            ConsolidatedTreeItem consTree = null;

            int index = GenerateDeviceFromTree(initialTree, request);
            // The generated envelope is used only as a success check; a -1 index or a null
            // envelope leaves the result null and skips the sync.
            if (index != -1 && GenerateEnvelop(priceListId, index, false, request) != null)
            {
                NreNgConfigConverter.Converter.SyncByIndex(index, envelop);

                // The tree is read from the device after the sync, so it reflects the restored
                // envelope's choices.
                consTree = DeviceGenerator.GenerateConsolidateTree(index);
            }

            return consTree;
        }

        /// <summary>
        /// Product-tree counterpart of GenerateTreeFromEnvelop; the same IDHandlerInfo is passed to
        /// both DeviceGenerator calls, and the caller decides whether the generated envelope is
        /// finalized.
        /// </summary>
        protected ProductTreeItem GenerateProductTreeFromEnvelop(ProductTreeItem initialTree, ConfigurationEnvelop envelop, int priceListId, bool bFinilize)
        {
            if (envelop == null)    //should not happen
                return null;
            IDHandlerInfo handleInfo = new IDHandlerInfo();
            if (initialTree == null)
            {
                if (envelop.ConsolidatedTree == null)
                    return null;
                if (string.IsNullOrEmpty(envelop.ConsolidatedTree.Name))
                    return null;
                initialTree = DeviceGenerator.GenerateProductTreeItemFromProductName(envelop.ConsolidatedTree.Name);
                if (initialTree == null)
                    return null;
            }
            ProductTreeItem consTree = null;

            int index = DeviceGenerator.GenerateFromProductTreeItem(handleInfo, initialTree);
            // A null request is passed, so GenerateEnvelop receives no request context on this
            // path.
            if (index != -1 && GenerateEnvelop(priceListId, index, bFinilize, null) != null)
            {
                NreNgConfigConverter.Converter.SyncByIndex(index, envelop);

                consTree = DeviceGenerator.GenerateProductTreeItem(handleInfo, index);
            }

            return consTree;
        }



        private static int GenerateDeviceFromTree(ConsolidatedTreeItem initialTree, BasicRequest request)
        {
            // Tree-based device generation always passes false for the flag; the request is
            // forwarded as given.
            return DeviceGenerator.GenerateDevice(initialTree, false, request);
        }

        /// <summary>
        /// Always returns a response object; State is set only when the request has a state and the
        /// envelope can be restored.
        /// </summary>
        private ConfigurationResponse ProceedFinalize(FinalizeEnvelopeRequest request)
        {
            ConfigurationResponse response = new ConfigurationResponse();
            if (request.State != null)
            {
                int priceID = request.State.GetPriceList();
                var env = RestoreEnvelope(request, true);
                if (env != null)
                    response.State = new ConfigurationState
                    {
                        ConsolidatedTree = GenerateTreeFromEnvelop(request.InitialTree, env, priceID, null)
                    };
            }
            return response;
        }

        private ProductTreeItemResponse ProceedFinalizeForTreeItem(FinalizeEnvelopeTreeItemRequest request)
        {
            // As with ProceedFinalize, the response is never null, but ProductTree stays null if
            // there is no state or restore fails.
            ProductTreeItemResponse response = new ProductTreeItemResponse();
            if (request.State != null)
            {
                if (request.State.IsNreMode)
                {
                    // In NRE mode the device already exists behind the restored index, so the
                    // product tree is read from it without syncing an envelope.
                    var index = NreEnvelopeService.RestoreDeviceIndex(request.State);
                    response.ProductTree = DeviceGenerator.GenerateProductTreeItem(new IDHandlerInfo(), index);
                }
                else
                {
                    int priceID = request.State.GetPriceList();
                    var env = RestoreEnvelope(request, true);
                    // Outside NRE mode the envelope is restored and replayed into a new device
                    // with finalize set, using the state's price list.
                    if (env != null)
                        response.ProductTree = GenerateProductTreeFromEnvelop(request.InitialTree, env, priceID, true);
                }
            }
            return response;
        }
    }
}
