/*
 * Implements the basic configuration service by turning each request into an NreDevice, using
 * loaders defined elsewhere in this partial class, and then building a response from that device.
 * Every method returns null for a null request. Otherwise it returns a response object, and
 * problems are reported as messages added to it. Several methods first copy request.State into the
 * response, so even an early return gives the caller's state back. The tree-based methods act only
 * when both State and its ConsolidatedTree are set; if either is missing they return the bare
 * response.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Interfaces;
using System;
using Solbetia.Foundation.Configurator;

namespace NreInternalConfigurationService
{
    using NreDevice = NreAPI.Device;

    public partial class NreBasicConfigurationServiceImpl : IBasicConfigurationService
    {
        public NreBasicConfigurationServiceImpl()
        {

        }
        
        #region Creation

        public virtual ConfigurationResponse GetInitialConfigurationByProductID(ProductIDBasedRequest request)
        {
            if (request == null)
            {
                return null;
            }

            Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConfigurationResponse response = new Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConfigurationResponse();

            // The loader fills the response itself; nothing here checks the result, so any error
            // reporting is left to LoadConfigurationRequestData.
            LoadConfigurationRequestData(request, request.ProductID, response, request.UseNreLibLightDevice);

            return response;
        }

        public virtual ConfigurationResponse GetInitialConfigurationByTree(TreeBasedRequest request)
        {
            if (request == null)
            {
                return null;
            }

            Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConfigurationResponse response = new Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConfigurationResponse();

            // The source tree is put into the state before the null check, so every response from
            // this method carries back whatever tree was sent, including null.
            response.State = new ConfigurationState();
            response.State.ConsolidatedTree = request.Source;

            ConsolidatedTreeItem consolidatedTreeItem = request.Source;
            if (consolidatedTreeItem == null)
            {
                response.AddMessage("No initial tree was given", MessageType.RegularError);
                return response;
            }
            
            // The device is loaded only to test that the tree can be read; on success no further
            // device data is put into the response here.
            NreDevice device = LoadDeviceFromConsolidatedTree(consolidatedTreeItem);
            if (device == null)
            {
                response.AddMessage("Failed to load the initial configuration from a tree", MessageType.RegularError);
            }

            return response;
        }

        public virtual Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConfigurationResponse GetInitialConfigurationByToken(Solbetia.Foundation.Configurator.ConfigurationServiceContract.TokenBasedRequest request)
        {
            return null; // Not implemented
        }

        public virtual ConfigurationResponse GetInitialConfigurationByProductTreeItem(ProductTreeItemRequest request)
        {
            if (request == null)
            {
                return null;
            }

            Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConfigurationResponse response = new Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConfigurationResponse();

            if (request.ProductTree == null)
            {
                return response;
            }

            // Keeping both server and client IDs lets the built tree keep the identifiers of the
            // incoming product tree; GetProductTreeItemByProductName instead uses a default
            // IDHandlerInfo.
            IDHandlerInfo idHandlerInfo = new IDHandlerInfo();
            idHandlerInfo.TakeServerID = true;
            idHandlerInfo.TakeClientID = true;

            NreDevice device = LoadConfigurationRequestData(idHandlerInfo, request.ProductTree, 0);
            if (device == null)
            {
                response.AddMessage("Could not load configuration from the given tree item", MessageType.RegularError);
                return response;
            }

            // The device is built at level 0, the top of the tree; SetConfigurationResponseData
            // returns the response it is given or a replacement, and that result is what the
            // caller receives.
            var xx = SetConfigurationResponseData(response, device, 0);

            // GC.KeepAlive keeps this instance reachable until the response has been built, so it
            // cannot be collected while the device work above is still running.
            GC.KeepAlive(this);
            return xx;
        }

        #endregion Creation

        #region Navigation

        public virtual ProductTreeItemResponse GetProductTreeItemByProductName(ProductNameBasedRequest request)
        {
            if (request == null)
            {
                return null;
            }

            ProductTreeItemResponse response = new ProductTreeItemResponse();
            // The loader's result is cast with "as", so a result of any other type leaves dev null
            // and gives an empty response rather than an exception.
            NreDevice dev = LoadDeviceFromProductName(request) as NreDevice;

            if (dev != null)
            {
                response.ProductTree = CreateConsolidatedTreeItem(new IDHandlerInfo(), dev, 0, 0);
            }

            return response;
        }
        
        #endregion Navigation

        #region Operations

        public virtual Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConfigurationResponse Replace(Solbetia.Foundation.Configurator.ConfigurationServiceContract.ModifyConfigurationRequest request)
        {
            if (request == null)
            {
                return null;
            }

            // The item is found in the tree before Remove runs, because Remove returns a new tree
            // that may no longer contain it.
            ConsolidatedTreeItem currentTreeItem = request.State == null ? null : LocateItemFromConsolidatedTree(request.State.ConsolidatedTree, request.ItemToModify);

            // Replace is a Remove followed by an Add; if Remove gives back null, no tree, or an
            // empty result, that response is returned as it is and nothing is added.
            ConfigurationResponse response = Remove(request);
            if (response != null && response.State != null && response.State.ConsolidatedTree != null && !IsEmpty(response))
            {
                // The request is updated in place, so the later Add works on the tree as it stands
                // after the removal, with the original item as its target.
                request.State.ConsolidatedTree = response.State.ConsolidatedTree;

                if (currentTreeItem != null)
                {
                    request.ItemToModify = currentTreeItem.OriginalItem;
                }

                // A request that names at least one slot is installed into each of those slots; a
                // null or empty slot list falls back to a single Add.
                if (request.Slots != null && request.Slots.Count > 0)
                    response = AddDeviceToMultipleSlots(request);
                else
                    response = Add(request);

                return response;
            }
            return response;
        }

        public virtual ConfigurationResponse Validate(ConfigurationRequest request)
        {
            if (request == null)
            {
                return null;
            }

            Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConfigurationResponse response = new Solbetia.Foundation.Configurator.ConfigurationServiceContract.ConfigurationResponse();

            // Attach context state (if any)
            response.State = request.State;

            if (request.State != null && request.State.ConsolidatedTree != null)
            {
                ConsolidatedTreeItem consTree = request.State.ConsolidatedTree;
                NreDevice device = LoadDeviceFromConsolidatedTree(consTree);
                if (device == null)
                {
                    return response;
                }

                // Messages are set before the response data, and the error prevention flag and the
                // rules to skip are passed through unchanged.
                SetMessages(response, device, request.PerformErrorPrevention, request.RulesToSkip);

                // The level stored in the root tree item's metadata sets the depth at which
                // response data is built, rather than the fixed 0 used when a configuration is
                // first created.
                var xx = SetConfigurationResponseData(response, device, GetLevelFromMetadata(consTree.Metadata));
                GC.KeepAlive(this);
                return xx;
            }

            return response;
        }

        #endregion Operations

        #region Translations

        public virtual XMLBasedConfigurationResponse TranslateToXML(ConfigurationRequest request)
        {
            if (request == null)
            {
                return null;
            }

            XMLBasedConfigurationResponse response = new XMLBasedConfigurationResponse();

            // Attach context state (if any)
            response.State = request.State;

            if (request.State != null && request.State.ConsolidatedTree != null)
            {
                NreDevice device = LoadDeviceFromConsolidatedTree(request.State.ConsolidatedTree);
                if (device == null)
                {
                    return response;
                }

                // The whole device is serialized to one string; if the tree cannot be loaded,
                // XMLData stays unset and only the state goes back.
                response.XMLData = GetAsDataString(device);

                return response;
            }

            return response;
        }

        public virtual ProductTreeItemResponse TranslateToProductTreeItem(ConfigurationRequest request)
        {
            if (request == null)
            {
                return null;
            }

            ProductTreeItemResponse response = new ProductTreeItemResponse();

            // Attach context state (if any)
            response.State = request.State;

            if (request.State != null && request.State.ConsolidatedTree != null)
            {
                NreDevice device = LoadDeviceFromConsolidatedTree(request.State.ConsolidatedTree);
                if (device == null)
                {
                    return response;
                }

                IDHandlerInfo idHandler = new IDHandlerInfo();
                idHandler.TakeServerID = true;
                idHandler.TakeClientID = true;

                // Both kinds of ID are kept, as in GetInitialConfigurationByProductTreeItem, and
                // the tree is built from level 0 and index 0.
                response.ProductTree = CreateConsolidatedTreeItem(idHandler, device, 0, 0);
                return response;
            }

            return response;
        }

        #endregion Translations

        #region OptionDialog

        public virtual UnifiedConfigurationResponse GetSuitableFreeSlots(GetOptionsRequest request)
        {
            if (request == null)
            {
                return null;
            }

            UnifiedConfigurationResponse response = new UnifiedConfigurationResponse();

            // Attach context state (if any)
            response.State = request.State;

            if (request.State != null && request.State.ConsolidatedTree != null)
            {
                NreDevice device = LoadDeviceFromConsolidatedTree(request.State.ConsolidatedTree);
                if (device == null)
                {
                    return response;
                }

                if (request.Context != null)
                {
                    // The context item is loaded against the already loaded device, so the slot
                    // search below runs on the context device as it sits in the current
                    // configuration.
                    NreDevice tmpDevice = LoadDeviceFromConsolidatedTree(request.Context, device);
                    if (tmpDevice == null)
                    {
                        return response;
                    }

                    response.UnifiedTree = new UnifiedTreeItem();

                    // The same search runs twice: with true it fills AvailableSlots and with false
                    // it fills SuitableSlots.
                    response.UnifiedTree.AvailableSlots = LocateSuitableInstallationParents(tmpDevice, true);
                    response.UnifiedTree.SuitableSlots = LocateSuitableInstallationParents(tmpDevice, false);
                }
                else
                {
                    // The error is added only when a valid tree was loaded; a missing tree returns
                    // without any message.
                    response.AddMessage("No context was supplied", MessageType.RegularError);
                }

                return response;
            }

            return response;
        }

        #endregion OptionDialog

        #region Graphical

        public virtual Solbetia.Foundation.Configurator.ConfigurationServiceContract.LayoutResponse GenerateDeviceLayout(Solbetia.Foundation.Configurator.ConfigurationServiceContract.LayoutRequest request)
        {
            if (request == null)
            {
                return null;
            }

            Solbetia.Foundation.Configurator.ConfigurationServiceContract.LayoutResponse response = new Solbetia.Foundation.Configurator.ConfigurationServiceContract.LayoutResponse();

            NreDevice configuration = null;
            // A non-empty ProductName marks the configuration as possibly a dummy. For example,
            // ProductName "X" gives 1 in the byte passed below, and a null or empty name gives 0.
            bool couldBeDummy = string.IsNullOrEmpty(request.ProductName) ? false : true;

            if (request.State != null && request.State.ConsolidatedTree != null)
            {
                // Unlike the other loaders here, this call passes level 0 and the state's
                // light-device flag.
                configuration = this.LoadDeviceFromConsolidatedTree(request.State.ConsolidatedTree, 0, request.State.UseNreLightDevice);

                // This response is not created from the local response above, so State is not
                // copied onto it here; the local response is returned only when there is no tree.
                var xx = LoadDeviceLayoutByView(request.DeviceView, request, configuration, (byte)(couldBeDummy ? 1 : 0));

                GC.KeepAlive(this);
                return xx;
            }

            return response;
        }

        #endregion Graphical

        #region LibrarySync

        public virtual Solbetia.Foundation.Configurator.ConfigurationServiceContract.LibrarySyncResponse PerformLibrarySync(Solbetia.Foundation.Configurator.ConfigurationServiceContract.LibrarySyncRequest request)
        {
            if (request == null)
            {
                return null;
            }

            Solbetia.Foundation.Configurator.ConfigurationServiceContract.LibrarySyncResponse response = new Solbetia.Foundation.Configurator.ConfigurationServiceContract.LibrarySyncResponse();

            // Attach context state (if any)
            response.State = request.State;

            if (request.State != null && request.State.ConsolidatedTree != null)
            {
                NreDevice configuration = LoadDeviceFromConsolidatedTree(request.State.ConsolidatedTree);
                if (configuration == null)
                {
                    return response;
                }

                // The compatibility data is written into the response that already holds the
                // caller's state.
                SetLibraryCompatibilityData(response, configuration);

                return response;
            }

            return response;
        }

        #endregion LibrarySync
    }
}
