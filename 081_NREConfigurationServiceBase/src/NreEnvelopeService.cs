/*
 * Each request carries a state that is restored into an integer device index, an operation then
 * runs against that index through EnvelopeHandler, and a fresh envelope response is built from the
 * result. Most calls go through Invoke, which restores the index, runs a lambda and chooses the
 * active tree item and optional group before generating the response. Query methods such as
 * GetSlotOptions also use Invoke, but they capture their real result in a local through the
 * closure and discard the envelope it returns. The initial-envelope builders and
 * TranslateEnvelopeToXML skip Invoke entirely. Layout generation builds a consolidated tree from
 * the index and forwards it to NreBasicConfigurationServiceImpl, returning the image as base64.
 */
using System;
using System.Linq;
using Solbetia.Foundation.Configurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using NreInternalConfigurationService;

namespace NREConfigurationServiceBase
{
    public partial class NreEnvelopeService
    {


        /// <summary>
        /// Turns the state sent with a request into the index that the EnvelopeHandler operations
        /// take; nothing in this class keeps the index between requests, so each call restores it
        /// again from the state it receives.
        /// </summary>
        public static int RestoreDeviceIndex(ConfigurationEnvelopState state)
        {
            return EnvelopeHandler.RestoreState(state);
        }

        /// <summary>
        /// Shared pipeline: restore the index, run the operation, then build the response from the
        /// index and the chosen active item and group; bSetNewActiveGroup is passed through
        /// unchanged and is true only when ChangeActiveConsolidatedTreeItem asks for it.
        /// </summary>
        private static ConfigurationEnvelopeResponse Invoke(Func<ConfigurationEnvelopeRequest, int, ConfigurationEnvelopState> method,
            ConfigurationEnvelopeRequest req, bool bSetNewActiveGroup = false)
        {
            var ind = RestoreDeviceIndex(req.State);
            var state = method(req,ind);
            // Values from the lambda win when non-null; otherwise the request's own active item
            // and group are kept, so operations that just return req.State leave both unchanged.
            var active = state?.ActiveConsolidatedTreeItem != null
                ? state.ActiveConsolidatedTreeItem
                : req.State.ActiveConsolidatedTreeItem;
            var activeG = state?.ActiveOptionalGroup != null ? state.ActiveOptionalGroup : req.State.ActiveOptionalGroup;
            return EnvelopeHandler.GenerateEnvelopResponse(ind, active, activeG, req, bSetNewActiveGroup);
        }

        public static ConfigurationEnvelopeResponse ChangeActiveConsolidatedTreeItem(ConfigurationEnvelopeRequest request)
        {
            // True when there is no target, no current active item, or the target differs from it;
            // for active item A, target A gives false and target B gives true. The result becomes
            // bSetNewActiveGroup in Invoke.
            var toApply = request != null && request.State != null &&
                          (request.TargetItemID == null ||
                           (request.State.ActiveConsolidatedTreeItem == null ||
                            !request.TargetItemID.EqualsTo(request.State.ActiveConsolidatedTreeItem)));
            // The lambda ignores the index and only swaps the target in as the active item,
            // keeping the current optional group.
            return Invoke((req, index) => new ConfigurationEnvelopState()
            {
                ActiveConsolidatedTreeItem = request.TargetItemID,
                ActiveOptionalGroup = request.State.ActiveOptionalGroup

            }, request, toApply);
        }


        public static ConfigurationEnvelopeResponse ChangeActiveOptionalGroup(ConfigurationEnvelopeRequest request)
        {
            // Mirror of ChangeActiveConsolidatedTreeItem: the target becomes the active optional
            // group while the active tree item stays, and no new-group flag is passed.
            return Invoke((req, index) => new ConfigurationEnvelopState()
            {
                ActiveConsolidatedTreeItem = request.State.ActiveConsolidatedTreeItem,
                ActiveOptionalGroup = request.TargetItemID

            }, request);

        }

        public static ConfigurationEnvelopeResponse ClearActiveOptions(ConfigurationEnvelopeRequest request)
        {
            return Invoke((req, index) =>
                {
                    // The change is made through the index; returning req.State keeps the active
                    // selection as the request had it.
                    EnvelopeHandler.ClearActiveOptions(index, req);
                    return req.State;
                },


                request);
        }



        /// <summary>
        /// The initial-envelope builders create a new envelope rather than editing one, so no state
        /// is restored and Invoke is not used.
        /// </summary>
        public static ConfigurationEnvelopeResponse GetInitialEnvelopeByProductID(ProductIDBasedRequest request)
        {
            return EnvelopeHandler.GetInitialEnvelopeByProductID(request);
        }

        public static ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByProductName(ProductNameBasedRequest request)
        {
            return EnvelopeHandler.GetInitialEnvelopeConfigurationByProductName(request);
        }

        public static ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByXML(XMLBasedRequest request)
        {
            return EnvelopeHandler.GetInitialEnvelopeConfigurationByXML(request);
        }

        public static ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByXMLBased64(XMLBased64Request request)
        {

            return EnvelopeHandler.GetInitialEnvelopeConfigurationByXMLBase64(request);
        }

    

        public static ConfigurationEnvelopeResponse RemoveConsolidatedTreeItem(ConfigurationEnvelopeRequest request)
        {
            return Invoke((req, index) =>
            {
                EnvelopeHandler.Remove(index, req);
                return req.State;
            }, request);
        }

        public static ConfigurationEnvelopeResponse ResetConfiguration(ConfigurationEnvelopeRequest request)
        {

            return Invoke((req, index) =>
            {
                EnvelopeHandler.ResetConfiguration(index, req);
                return req.State;
            }, request);
        }

        public static ConfigurationEnvelopeResponse SetQuantityForOption(ConfigurationEnvelopeRequest request)
        {
            return Invoke((req, index) =>
            {
                EnvelopeHandler.SetQuantityForOption(index, req);
                return req.State;
            }, request);
        }



        public static ConfigurationEnvelopeResponse Attach(ConfigurationEnvelopeRequest request)
        {
            return Invoke((req, index) =>
            {
                // Unlike the other mutators, Attach gets the target, quantity and autoprovision
                // info as separate arguments instead of the whole request.
                EnvelopeHandler.Attach(index, req.TargetItemID, req.Quantity,req.GetAutoprovisionInfo());
                return req.State;
            }, request);
        }

        public static ConfigurationEnvelopeResponse AttachOption(ConfigurationEnvelopeRequest request)
        {
            return Invoke((req, index) =>
            {
                EnvelopeHandler.AttachOption(index, req);
                return req.State;
            }, request);
        }

        public static ConfigurationEnvelopeResponse RemoveOption(ConfigurationEnvelopeRequest request)
        {
            return Invoke((req, index) =>
            {
                EnvelopeHandler.RemoveOption(index, req);
                return req.State;
            }, request);
        }

        public static XMLBasedConfigurationResponse TranslateEnvelopeToXML(ConfigurationEnvelopeRequest request)
        {
            // Goes straight to the index without Invoke, so no envelope response is regenerated;
            // only the XML form is returned.
            var index = RestoreDeviceIndex(request.State);
            return EnvelopeHandler.TranslateToXML(index);
        }

        public static LayoutEnvelopResponse GenerateDeviceLayout(LayoutEnvelopRequest request)
        {
            var ind = RestoreDeviceIndex(request.State);
            // The consolidated tree is rebuilt from the restored index and then rendered by
            // GenerateLayout.
            var ti = DeviceGenerator.GenerateConsolidateTree(ind);
            return GenerateLayout(request, ti);
        }

        /// <summary>
        /// Copies the display settings into a LayoutRequest whose state holds only the given tree,
        /// then asks the basic configuration service for the image.
        /// </summary>
        public static LayoutEnvelopResponse GenerateLayout(LayoutEnvelopRequest request, ConsolidatedTreeItem ti)
        {
            LayoutRequest req = new LayoutRequest();
            req.BackgroundColor = request.BackgroundColor;
            req.DeviceView = request.DeviceView;
            req.Dimensions = request.Dimensions;
            req.ImageQuality = request.ImageQuality;
            req.VectorGraphics = request.VectorGraphics;
            req.State = new ConfigurationState() { ConsolidatedTree = ti };
            var serv = new NreBasicConfigurationServiceImpl();
                var result = serv.GenerateDeviceLayout(req);

            var envRez = new LayoutEnvelopResponse();
            // A missing result and a missing image are treated alike; the same message, naming the
            // tree item and the device view, fills both the short and the long error text.
            if (result == null || result.Image == null)
            {
                var err = "Cannot load image, Product = " + ti.Name + " Device View = " + request.DeviceView.ToString();
                envRez.OperationError = new ErrorInfo();
                envRez.OperationError.ShortErrorText = err;
                envRez.OperationError.LongErrorText = err;
            }
            else
            {
                

                // Any OperationError from the service is passed on even when an image came back.
                envRez.OperationError = result.OperationError;
                envRez.GraphicalSlots = result.GraphicalSlots;
                // The image bytes are turned into an array and base64-encoded so the envelope
                // response carries them as text.
                envRez.ImageB64 = Convert.ToBase64String(result.Image.ToArray());
            }

            return envRez;
        }

        public static ConfigurationEnvelopeResponse ValidateEnvelope(ConfigurationEnvelopeRequest request)
        {

            // Saves the caller's flag, then forces validation on so that the state handed to
            // Invoke, and through it to GenerateEnvelopResponse, has validation enabled.
            var performValidation = request.State != null ? request.State.PerformValidation : false;
            if (request.State != null)
                request.State.PerformValidation = true;

            // The lambda changes nothing; the call exists only to regenerate the envelope with
            // validation on.
            var rez= Invoke((req, index) => req.State,request);
            // Puts the saved flag back on both the response state and the request; a caller who
            // sent false gets false back, although validation ran.
            if(rez.State!=null)
                rez.State.PerformValidation = performValidation;
            if (request.State != null)
                request.State.PerformValidation= performValidation;
            return rez;
        }

        public static ConfigurationEnvelopeResponse GenerateEnvelopFromProductTreeItemRequest(ProductTreeItemRequest source)
        {
            var env= EnvelopeHandler.GetInitialEnvelopeConfigurationByProductTree(source);
            return env;
        }

        public static ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByTree(TreeBasedRequest request)
        {
            var ret=EnvelopeHandler.GetInitialEnvelopeConfigurationByTree(request);
            return ret;
        }

        public static ConfigurationEnvelopeResponse PerformLibrarySync(ConfigurationEnvelopeRequest request)
        {
            return Invoke((req, index) =>
            {
                // Note the argument order here: request first, then index, and the outer request
                // rather than the lambda's req.
                EnvelopeHandler.PerformLibrarySync(request, index);
                return req.State;
            }, request);
        }

        public static ConfigurationEnvelopeResponse ModifySlot(ConfigurationEnvelopeRequest request)
        {
            return Invoke((req, index) =>
            {
                EnvelopeHandler.ModifySlot(index, req);
                return req.State;
            }, request);
        }

        public static ConfigurationEnvelopeResponse Clone(ConfigurationEnvelopeRequest request)
        {
            return Invoke((req, index) =>
            {
                EnvelopeHandler.Clone(index, req);
                return req.State;
            }, request);
        }

        public static ConfigurationEnvelopeResponse UpdateUnitOfMeasure(ConfigurationEnvelopeRequest request)
        {
            return Invoke((req, index) =>
            {
                EnvelopeHandler.UpdateUnitOfMeasure(index, req);
                return req.State;
            }, request);
        }

        public static ConfigurationEnvelopeResponse OverridePrice(OverridePriceConfigurationRequest request)
 {
     return Invoke((req, index) =>
     {
          // The cast holds because Invoke hands the lambda the same object it was given; the same
          // applies to the other derived request types below.
          EnvelopeHandler.OverridePrice(index, (OverridePriceConfigurationRequest) req);
         return req.State;
     }, request);
        }

        public static OptionListResponse GetRepaceCandidates(ConfigurationEnvelopeRequest request)
        {
            // The envelope response from Invoke is discarded; the candidate list is captured
            // through the closure and is null if the lambda never assigns it.
            OptionListResponse ret = null;
            Invoke((req, index) =>
            {
                ret = EnvelopeHandler.GetRepaceCandidates(index, req);
                return req.State;
            }, request);
            return ret;
        }

        public static ConfigurationEnvelopeResponse Replace(ReplaceConfigurationEnvelopeRequest request)
        {
            return Invoke((req, index) =>
            {
                EnvelopeHandler.Replace(index, (ReplaceConfigurationEnvelopeRequest) req);
                return req.State;
            }, request);
        }

        public static GetAttributesResponse GetAttributes(GetAttributesConfigurationEnvelopeRequest request)
        {
            GetAttributesResponse ret = null;
            Invoke((req, index) =>
            {
                ret = EnvelopeHandler.GetAttributes(index, (GetAttributesConfigurationEnvelopeRequest) req);
                return req.State;
            }, request);
            return ret;
        }

        public static ConfigurationEnvelopeResponse SetAttributes(SetAttributesConfigurationEnvelopeRequest request)
        {
            return Invoke((req, index) =>
            {
                EnvelopeHandler.SetAttributes(index, (SetAttributesConfigurationEnvelopeRequest) req);
                return req.State;
            }, request);
        }

        public static ConfigurationEnvelopeResponse SetBooleanPropertyValue(
            SetBooleanConfigPropertyValueConfigurationEnvelopeRequest request)
        {
            return Invoke((req, index) =>
            {
                EnvelopeHandler.SetBooleanPropertyValue(index, (SetBooleanConfigPropertyValueConfigurationEnvelopeRequest) req);
                return req.State;
            }, request);
        }

        public static OptionListResponse GetSlotOptions(ConfigurationEnvelopeRequest request)
        {
            OptionListResponse ret = null;
            Invoke((req, index) =>
            {
                ret = EnvelopeHandler.GetSlotOptions(index, req);
                return req.State;
            }, request);
            return ret;
        }

        public static OptionListResponse GetComponentsForContext(ContextBasedConfigurationEnvelopeRequest request)
        {
            OptionListResponse ret = null;
            Invoke((req, index) =>
            {
                // Uses the typed outer request directly instead of casting the lambda's argument.
                ret = EnvelopeHandler.GetComponentsForContext(index, request);
                return req.State;
            }, request);
            return ret;
        }

        public static TreeNodeResponse GetTreeNodeForContext(ContextBasedConfigurationEnvelopeRequest request)
        {
            ConfigurationEnvelop envelop = null;
            Invoke((req, index) =>
            {
                // Only the context envelope is kept; the response Invoke builds is thrown away.
                envelop = EnvelopeHandler.GenerateEnvelopForContext(index, request);
                return req.State;
            }, request);

            ConsolidatedTreeItem ret = null;
            if (envelop != null && envelop.ExtendedOptionalGroups != null)
            {
                // Flattens the children of every extended optional group that has children and
                // takes the first whose OriginalItem matches ContextNodeID.
                var foundGroup = envelop.ExtendedOptionalGroups.Where(cur => cur.Children != null)
                    .SelectMany(cur => cur.Children)
                    .FirstOrDefault(cur =>
                        cur.OriginalItem != null &&
                        cur.OriginalItem.EqualsTo(request.ContextNodeID));
                if (foundGroup != null && foundGroup.SlotsTree != null)
                {
                    // Within that child's slot tree the node for TargetItemID is looked up.
                    ret = foundGroup.SlotsTree.GetConsolidatedTreeItem(request.TargetItemID);
                }
            }

            // When no group, child or node is found, TreeNode is null and no error is set.
            return new TreeNodeResponse() {TreeNode = ret};
        }
    }
}
