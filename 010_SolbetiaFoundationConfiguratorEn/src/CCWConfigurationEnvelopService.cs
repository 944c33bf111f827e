/*
 * Adapts envelope-service requests onto a CCWConfigurationService. Each supported operation either
 * builds a fresh envelope (GetInitialEnvelop) or rebuilds the envelope from the State carried by
 * the request (CallMethod via RestoreEnvelope), applies exactly one service call to it, and packs
 * the result into a ConfigurationEnvelopeResponse. Cisco credentials come from the request's
 * ConfigurationFilter first, or else from the credentials provider, keyed by an STK taken from the
 * state token or the initial request. After each successful call, CreateState runs the
 * PreCreateSate hook, asks the service for the new state, and updates price info; the filter is
 * then removed from the returned envelope. Operations not backed by the service throw
 * NotImplementedException.
 */
using Solbetia.CCWCrossContractTranslator;
using Solbetia.CiscoCORE.Translator.Communicator;
using Solbetia.CiscoCORE.Translator.Implementation;
using Solbetia.Foundation.CCWConfigurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Interfaces;
using System;
using ILogger = Solbetia.Foundation.CCWConfigurator.ILogger;

namespace Solbetia.Foundation.Configurator.EnvelopProviders
{
    /// <summary>
    /// Implements IConfigurationEnvelopeService; the service, communicator and credentials provider
    /// fields are set only in the constructors and then shared by every request.
    /// </summary>
    public class CCWConfigurationEnvelopService : IConfigurationEnvelopeService
    {
        #region Fields
        /// <summary>
        /// Result of ServiceFactory.GetConfigurationService cast with "as", so it is null if the
        /// factory returns another type; every operation calls through it.
        /// </summary>
        protected CCWConfigurationService service;
        /// <summary>
        /// Communicator handed to the service factory; the constructors that accept
        /// paramProvider.Cache and Logger pass them into a TokenBasedCommunicator here.
        /// </summary>
        protected Communicator coreCommunicator;
        /// <summary>
        /// Set only by the IEnvelopServiceParamProvider constructor; with the other constructors it
        /// stays null, and credentials can then come only from the request's filter.
        /// </summary>
        protected ICiscoCridentialsProvider ciscoCridentialsProvider;

        #endregion


        #region protected

        /// <summary>
        /// Builds a new envelope for an initial request and returns it together with its generated
        /// state. The response is empty (no Envelop, no State) when method or request is null, or
        /// when method returns null.
        /// </summary>
        protected ConfigurationEnvelopeResponse GetInitialEnvelop<T>(Func<T, ConfigurationEnvelop> method, T request) 
        {

            if (request != null)
            {
                //ENFXDEV-33267 Application Updates
                var initialRequest = request as InitialConfigurationRequest;
                // Only InitialConfigurationRequest gets credentials filled in; other request types
                // go straight to the method.
                if (initialRequest != null)
                {
                    if (initialRequest.ConfigurationFilter == null)
                    {
                        // The filter is created even when no provider exists, so method always
                        // sees a non-null ConfigurationFilter on an initial request.
                        initialRequest.ConfigurationFilter = new ConfigurationFilterInfo();
                    }
                    // Credentials already on the request win; the provider is consulted only when
                    // none were supplied.
                    if (initialRequest.ConfigurationFilter.CiscoCridentals == null && ciscoCridentialsProvider != null)
                    {
                        var ciscoCred = ciscoCridentialsProvider.GetCridentials(initialRequest.STK);
                        // Partial credentials are dropped: a provider result with user name "u"
                        // and an empty password leaves CiscoCridentals null.
                        if (ciscoCred != null && !String.IsNullOrEmpty(ciscoCred.UserName) && !String.IsNullOrEmpty(ciscoCred.Password))
                        {
                            initialRequest.ConfigurationFilter.CiscoCridentals = new CridentialsInfo()
                            {
                                UserName = ciscoCred.UserName,
                                Password = ciscoCred.Password
                            };
                        }
                    }
                }
            }

            var resp = new ConfigurationEnvelopeResponse();
            if (method != null && request != null)
            {
                var envelop = method(request);
                if (envelop != null)
                {
                    resp.Envelop = envelop;
                    // Runs before CreateState, so whatever it changes on the envelope is in place
                    // when the state is generated.
                    CCWConfigurationService.UpdateTokenFromRequest(request, envelop);
                    // A request that is not a BasicRequest reaches CreateState as null, which
                    // skips the PreCreateSate hook.
                    CreateState(request as BasicRequest, resp, envelop);
                    if (envelop != null)
                    {
                        // Cleared only after the state has been generated, so state generation
                        // still sees the filter while the caller's returned envelope does not
                        // carry it (including any credentials).
                        envelop.ConfigurationFilter = null;
                    }
                }
            }
            return resp;
        }
        #endregion
        #region private
        /// <summary>
        /// Shared path for every operation on an existing envelope: restore the envelope from the
        /// request state (not finalizing), apply method, then build the response the same way
        /// GetInitialEnvelop does.
        /// </summary>
        private ConfigurationEnvelopeResponse CallMethod(Func<ConfigurationEnvelop, ConfigurationEnvelop> method, ConfigurationEnvelopeRequest request)
        {
            var resp = new ConfigurationEnvelopeResponse();
            if (method != null && request != null)
            {
                var env = RestoreEnvelope(request, false); ;
                if (env != null)
                {
                    // Replaces whatever filter was restored with the filter of this request, which
                    // may be null, so the operation runs under the current call's filter.
                    env.ConfigurationFilter = request.ConfigurationFilter;
                }

                if (env != null)
                {
                    // method is not invoked when restoration yields null, and the response then
                    // stays empty.
                    var envelop = method(env);

                    if (envelop != null)
                    {

                        resp.Envelop = envelop;
                        CreateState(request, resp, envelop);
                        if (envelop != null)
                        {
                            // Removed after CreateState for the same reason as in
                            // GetInitialEnvelop: state is built with the filter, the returned
                            // envelope goes out without it.
                            envelop.ConfigurationFilter = null;
                        }

                    }
                }
            }
            return resp;
        }
        /// <summary>
        /// Order matters: the hook runs first so its changes to the envelope are captured in the
        /// generated state, then UpdatePriceInfo reads the response that already holds that state.
        /// </summary>
        private void CreateState(BasicRequest request, ConfigurationEnvelopeResponse resp, ConfigurationEnvelop envelop)
        {
            // TPJ-1510: support application variables when re-entering envelop
            if (request != null)
            {
                // Hook is a no-op in this class; overrides can adjust the envelope before the
                // state is generated.
                PreCreateSate(request, envelop);
            }
            resp.State = service.GenerateStateAndCleanup(envelop);
            request.UpdatePriceInfo(resp);
        }

        /// <summary>
        /// Picks State from the three request types that carry one; any other request type restores
        /// with a null state.
        /// </summary>
        protected ConfigurationEnvelop RestoreEnvelope(BasicRequest request, bool bFinalize)
        {
            String userName = null;
            String password = null;
            ConfigurationEnvelopState state = null;
            if (request is ConfigurationEnvelopeRequest)
            {
                state = ((ConfigurationEnvelopeRequest)request).State;
            }
            else if (request is FinalizeEnvelopeTreeItemRequest)
            {
                state = ((FinalizeEnvelopeTreeItemRequest)request).State;
            }
            else if (request is FinalizeEnvelopeRequest)
            {
                state = ((FinalizeEnvelopeRequest)request).State;
            }

            // Credentials are resolved from the same request and state just picked, so a token
            // inside the state can select the provider's credentials.
            GetCridentials(state, request, ref userName, ref password);
            return service.RestoreEnvelop(request, state, userName, password, bFinalize);
        }

        /// <summary>
        /// Resolution order: credentials on the request filter, else the provider keyed by the STK
        /// from the state token, else the provider keyed by the STK of an
        /// InitialConfigurationRequest. If nothing is found, the ref arguments keep the values the
        /// caller passed in.
        /// </summary>
        protected void GetCridentials (ConfigurationEnvelopState state, BasicRequest request, ref string userName, ref string password) 
        {
            if (request != null && request.ConfigurationFilter != null && request.ConfigurationFilter.CiscoCridentals != null)
            {
                userName = request.ConfigurationFilter.CiscoCridentals.UserName;
                password = request.ConfigurationFilter.CiscoCridentals.Password;

            }
            else
            {
                // New workflow: Get cridentail by token (STK or ATK) from STK from the Env Provider
                string stk = null;
                // A state token takes precedence over the STK on the request, so a restored
                // envelope uses the STK it was created with.
                if (state != null && state.Token != null)
                {
                    stk = state.Token.GetValue("STK");
                }
                else if (request != null && request is InitialConfigurationRequest)
                {
                    stk = ((InitialConfigurationRequest)request).STK;
                }
                // The provider is called even when no STK was found, in which case it receives
                // null.
                if (ciscoCridentialsProvider != null)
                {
                    var cridentials = ciscoCridentialsProvider.GetCridentials(stk);
                    // Unlike GetInitialEnvelop, empty user names or passwords from the provider
                    // are accepted here as they are.
                    if (cridentials != null)
                    {
                        userName = cridentials.UserName;
                        password = cridentials.Password;
                    }
                }
            }
        }
        #endregion

        #region ctor
        /// <summary>
        /// Builds its own TokenBasedCommunicator with null for the cache and logger arguments and
        /// sets no credentials provider.
        /// </summary>
        public CCWConfigurationEnvelopService(IConfigSetParamProvider paramProvider, TimeSpan span, ILogger logger, string connectionString, int excludeVendorID, IPriceProvider priceProvider, IApplicationProvider autoApplyProvider)
        {
            var param = paramProvider.GetParams();

            coreCommunicator = new TokenBasedCommunicator(param, span, null, null);
            // GetExtendedItemFilterEx is a virtual call from the constructor, so a subclass
            // override runs before that subclass's constructor body has run.
            service = ServiceFactory.GetConfigurationService(paramProvider, coreCommunicator, logger, connectionString, excludeVendorID, priceProvider, autoApplyProvider, null, null, GetExtendedItemFilterEx()) as CCWConfigurationService;
        }

        public CCWConfigurationEnvelopService(IConfigSetParamProvider paramProvider, TimeSpan span, ICommunicator communicator, ILogger logger, string connectionString, int excludeVendorID, IPriceProvider priceProvider, IApplicationProvider autoApplyProvider )
        {
            var param = paramProvider.GetParams();
            // The "as" cast leaves coreCommunicator null when the supplied ICommunicator is not a
            // Communicator, and the service is then built with a null communicator.
            coreCommunicator = communicator as Communicator;
            service = ServiceFactory.GetConfigurationService(paramProvider, coreCommunicator, logger, connectionString, excludeVendorID, priceProvider, autoApplyProvider, null, null, GetExtendedItemFilterEx()) as CCWConfigurationService;
        }

        /// <summary>
        /// Hook for subclasses; the null returned here is passed to the service factory.
        /// </summary>
        protected virtual IExtendedItemFilterEx GetExtendedItemFilterEx()
        {
            return null;
        }

        //Constructor for a provider that will be able to communicate with both
        //original Cisco DLL as well as with the NGC
        public CCWConfigurationEnvelopService(IEnvelopServiceParamProvider paramProvider)
        {
            // The only constructor that wires a credentials provider, an external item filter and
            // an NGCBasedExternalServiceProvider built on the same communicator.
            var param = paramProvider.GetParams();

            coreCommunicator = new TokenBasedCommunicator(param, paramProvider.TokenSpan, paramProvider.Cache, paramProvider.Logger);
            ciscoCridentialsProvider = paramProvider.CiscoCridentialsProvider;

            var connectionString = paramProvider.ConnectionString;
            if (String.IsNullOrEmpty(connectionString))
            {
                // Fallback when the parameter provider has no connection string;
                // GetConnectionString returns null unless a subclass overrides it.
                connectionString = GetConnectionString();
            }
            service = ServiceFactory.GetConfigurationService(paramProvider, coreCommunicator, paramProvider.Logger, connectionString, paramProvider.excludeVendorID, paramProvider.PriceProvider, paramProvider.AppProvider, paramProvider.ExternalItemFilter, new NGCBasedExternalServiceProvider(paramProvider, coreCommunicator), GetExtendedItemFilterEx()) as CCWConfigurationService;
        }
        #endregion
        #region IConfigurationEnvelopeService Members

        public virtual ConfigurationEnvelopeResponse GetInitialEnvelopeByProductID(ProductIDBasedRequest request)
        {
            throw new NotImplementedException();
        }

        public virtual ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByProductName(ProductNameBasedRequest request) 
        {
            // GetInitialEnvelop fills in credentials on the request before this lambda runs, so
            // GenerateEnvelopEx sees them through cur.
            return GetInitialEnvelop(cur =>
                {
                    return service.GenerateEnvelopEx(cur.ProductName, cur.PriceListID, cur);
                }, request);
        }

        public virtual ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByXML(XMLBasedRequest request) 
        {
            throw new NotImplementedException();
        }

        public virtual ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByXMLBased64(XMLBased64Request request) 
        {
            throw new NotImplementedException();
        }

        public virtual ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByTree(TreeBasedRequest request) 
        {
            throw new NotImplementedException();
        }

        public virtual ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByToken(TokenBasedRequest request) 
        {
            throw new NotImplementedException();
        }

        public virtual ConfigurationEnvelopeResponse ChangeActiveConsolidatedTreeItem(ConfigurationEnvelopeRequest request) 
        {
            // When the target is already the active tree item, the extended optional groups are
            // kept; switching to any other item clears them before the service changes the active
            // item.
            return CallMethod(cur =>
            {
                // Remove optional groups before changing an active tree item
                if (cur != null && cur.ActiveConsolidatedTreeItem != request.TargetItemID)
                {
                    cur.ExtendedOptionalGroups = null;
                }
                return service.ChangeActiveConsolidatedTreeItem(cur, request.TargetItemID);
            }, request);
        }

        public virtual ConfigurationEnvelopeResponse ChangeActiveOptionalGroup(ConfigurationEnvelopeRequest request) 
        {
            // Operations like this one change only the envelope; state handling and filter
            // clearing come from CallMethod.
            return CallMethod(cur => service.ChangeActiveOptionalGroup(cur, request.TargetItemID), request);
        }

        public virtual ConfigurationEnvelopeResponse NavigateToMessageSource(ConfigurationEnvelopeRequest request) 
        {
            return CallMethod(cur => service.NavigateToMessageSource(cur, request.TargetItemID), request);
        }

        public virtual ConfigurationEnvelopeResponse SetQuantityForOption(ConfigurationEnvelopeRequest request) 
        {
            return CallMethod(cur =>
            {
                var env = service.SetQuantityForOption(cur, request.TargetItemID, request.Quantity);
                // Revalidation depends on which keys the TargetItemID carries, so it is applied
                // after the quantity change.
                env = ValidateIfRequired(request, env);
                return env;
            }, request);
        }

        /// <summary>
        /// Revalidates only when the envelope has a consolidated tree, the TargetItemID has a
        /// non-empty "serviceLevel" or "externalProductName" value, and the tree reports
        /// RevalidateRequired for that item. For example, a target with serviceLevel set whose item
        /// needs revalidation goes through service.Validate; a target with neither key returns the
        /// envelope unchanged.
        /// </summary>
        private ConfigurationEnvelop ValidateIfRequired (ConfigurationEnvelopeRequest request, ConfigurationEnvelop envelop) 
        {
            //ENFXDEV-33303 cloud service: configurator: Validate() is invoked after changing SL or EP as part of SetQuantityForOption()
            if (envelop != null && envelop.ConsolidatedTree != null && request.TargetItemID != null)
            {
                //ENFXDEV-33569 Configurator replaces auto-applied configuration items when the Service Level or 
                //the Quantity of an Unchangeable(AutoApply) Item is changed
                //condition for Revalidation changed
                if (!string.IsNullOrEmpty(request.TargetItemID.GetValue("serviceLevel")) ||
                    !string.IsNullOrEmpty(request.TargetItemID.GetValue("externalProductName"))) 
                {
                    if (envelop.ConsolidatedTree.RevalidateRequired(request.TargetItemID) && service != null)
                    {
                        // The validated envelope replaces the original, so the caller's state is
                        // generated from the validated result.
                        envelop = service.Validate(envelop);
                    }
                }
            }
            return envelop;
        }

        public virtual ConfigurationEnvelopeResponse SetQuantityForTreeItem(ConfigurationEnvelopeRequest request) 
        {
            // Unlike SetQuantityForOption, a tree-item quantity change is never followed by
            // revalidation.
            return CallMethod(cur => service.SetQuantityForTreeItem(cur, request.TargetItemID, request.Quantity), request);
        }

        public virtual ConfigurationEnvelopeResponse SetRedundancy(ConfigurationEnvelopeRequest request) 
        {
            return CallMethod(cur => service.SetRedundancy(cur, request.TargetItemID, request.Redundancy), request);
        }

        public virtual ConfigurationEnvelopeResponse Attach(ConfigurationEnvelopeRequest request) 
        {
            // Attach and Detach both pass the request Quantity along with the target item.
            return CallMethod(cur => service.Attach(cur, request.TargetItemID, request.Quantity), request);
        }

        public virtual ConfigurationEnvelopeResponse Detach(ConfigurationEnvelopeRequest request) 
        {
            return CallMethod(cur => service.Detach(cur, request.TargetItemID, request.Quantity), request);
        }

        public virtual ConfigurationEnvelopeResponse RemoveConsolidatedTreeItem(ConfigurationEnvelopeRequest request) 
        {
            return CallMethod(cur => service.RemoveConsolidatedTreeItem(cur, request.TargetItemID), request);
        }

        public virtual ConfigurationEnvelopeResponse ClearActiveOptions(ConfigurationEnvelopeRequest request)
        {
            // Ignores TargetItemID and acts on the whole envelope.
            return CallMethod(cur => service.ClearActiveOptions(cur), request);
        }

        public virtual ConfigurationEnvelopeResponse ValidateEnvelope(ConfigurationEnvelopeRequest request) 
        {
            // Always validates, unlike ValidateIfRequired, which only validates when its
            // conditions hold.
            return CallMethod(cur => service.Validate(cur), request);
        }

        public virtual ConfigurationEnvelopeResponse ResetConfiguration(ConfigurationEnvelopeRequest request) 
        {
            return CallMethod(cur => service.ResetConfiguration(cur), request);
        }

        public virtual XMLBasedConfigurationResponse TranslateEnvelopeToXML(ConfigurationEnvelopeRequest request) 
        {
            throw new NotImplementedException();
        }

        public virtual XMLBased64ConfigurationResponse TranslateEnvelopeToXMLBased64(ConfigurationEnvelopeRequest request) 
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Throws in this class; callers get a final configuration only from a subclass override.
        /// </summary>
        public virtual ConfigurationResponse GetFinalConfiguration(FinalizeEnvelopeRequest request)
        {
            throw new NotImplementedException();
        }

        public virtual LayoutEnvelopResponse GenerateDeviceLayout(LayoutEnvelopRequest request) 
        {
            throw new NotImplementedException();
        }
        public virtual LayoutEnvelopResponse GetProductLayout(ProductLayoutRequest request) 
        {
            throw new NotImplementedException();
        }

        protected virtual String GetConnectionString()
        {
            // Default used by the IEnvelopServiceParamProvider constructor when the provider gives
            // no connection string.
            return null;
        }
        #endregion

        #region From Support to Accessorize
        public virtual ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByProductTree(ProductTreeItemRequest request)
        {
            throw new NotImplementedException();
        }
        public virtual ProductTreeItemResponse GetFinalConfigurationByProductTree(FinalizeEnvelopeTreeItemRequest request)
        {
            throw new NotImplementedException();
        }
        public virtual ConfigurationEnvelopeResponse PerformLibrarySync(ConfigurationEnvelopeRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion

        /// <summary>
        /// Not virtual, unlike the other operations; a date range change goes through the same
        /// conditional revalidation as a quantity change.
        /// </summary>
        public ConfigurationEnvelopeResponse SetDateRange(ConfigurationEnvelopeRequest request) 
        {
            return CallMethod(cur => {
                var env = service.SetDateRange(cur, request.TargetItemID, request.DateRange);
                env = ValidateIfRequired(request, env);
                return env;
            }, request);
        }

        // TPJ-1510: support Application variables -- this is custom function that used only in CCW for pricing and variables
        protected virtual void PreCreateSate(BasicRequest request, ConfigurationEnvelop envelop) {

        }
        #region ANS16 Support
        public virtual ConfigurationEnvelopeResponse ModifySlot(ConfigurationEnvelopeRequest request)
        {
            throw new NotImplementedException();
        }

        public virtual OptionListResponse GetReplaceCandidates(ConfigurationEnvelopeRequest request)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Cloned items go through the same conditional revalidation as SetQuantityForOption and
        /// SetDateRange.
        /// </summary>
        public virtual ConfigurationEnvelopeResponse Clone(ConfigurationEnvelopeRequest request)
        {
            return CallMethod(cur => {
                var env = service.CloneTreeItem(cur, request.TargetItemID, request.Quantity);
                env = ValidateIfRequired(request, env);
                return env;
            }, request);
        }

        public virtual ConfigurationEnvelopeResponse Replace(ReplaceConfigurationEnvelopeRequest request)
        {
            throw new NotImplementedException();
        }
        #endregion

        //ENFXDEV-15895 Added For Self-Healing

        #region ENFXDEV-15895 Self-Healing

        public virtual GetAttributesResponse GetAttributes(GetAttributesConfigurationEnvelopeRequest request)
        {
            throw new NotImplementedException();
        }

        public virtual ConfigurationEnvelopeResponse SetAttributes(SetAttributesConfigurationEnvelopeRequest request)
        {
            throw new NotImplementedException();
        }

        public virtual ConfigurationEnvelopeResponse SetBooleanPropertyValue(SetBooleanConfigPropertyValueConfigurationEnvelopeRequest request)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region BuildConfigurator

        public virtual OptionListResponse GetSlotOptions(ConfigurationEnvelopeRequest request)
        {
            throw new NotImplementedException();
        }

        public virtual OptionListResponse GetComponentsForContext(ContextBasedConfigurationEnvelopeRequest request)
        {
            throw new NotImplementedException();
        }

        public virtual TreeNodeResponse GetTreeNodeForContext(ContextBasedConfigurationEnvelopeRequest request)
        {
            throw new NotImplementedException();
        }

        public virtual ConfigurationEnvelopeResponse AttachOption(ConfigurationEnvelopeRequest request)
        {
            throw new NotImplementedException();
        }

        public virtual ConfigurationEnvelopeResponse RemoveOption(ConfigurationEnvelopeRequest request)
        {
            throw new NotImplementedException();
        }

        public virtual ConfigurationEnvelopeResponse UpdateUnitOfMeasure(ConfigurationEnvelopeRequest request)
        {
            throw new NotImplementedException();
        }

        //End BuildConfigurator

        public virtual ConfigurationEnvelopeResponse OverridePrice(OverridePriceConfigurationRequest request)
        {
            // Like the other operations here that throw NotImplementedException, this has no
            // behavior unless a subclass overrides it.
            throw new NotImplementedException();
        }
        #endregion

    }
}
