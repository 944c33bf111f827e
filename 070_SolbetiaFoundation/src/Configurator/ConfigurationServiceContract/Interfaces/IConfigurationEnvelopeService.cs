/*
 * WCF service contract for envelope-based configuration. Seven GetInitial operations build a
 * ConfigurationEnvelopeResponse from different sources, and most other operations take a
 * ConfigurationEnvelopeRequest and return a ConfigurationEnvelopeResponse. Some operations instead
 * return option lists, attributes, XML, layouts or a tree node. GetFinalConfiguration and
 * GetFinalConfigurationByProductTree return the ConfigurationResponse and ProductTreeItemResponse
 * types that IBasicConfigurationService also returns. Every member carries [OperationContract]
 * without a Name, so method names are the wire operation names and must stay unique within this
 * contract.
 */
using System.ServiceModel;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Interfaces
{
    [ServiceContract]
    public interface IConfigurationEnvelopeService
    {
        /// <summary>
        /// This first initial operation is named GetInitialEnvelopeByProductID, while the other six
        /// use the GetInitialEnvelopeConfigurationBy prefix. Clients must call these exact
        /// spellings.
        /// </summary>
        [OperationContract]
        ConfigurationEnvelopeResponse GetInitialEnvelopeByProductID(ProductIDBasedRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByProductName(ProductNameBasedRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByXML(XMLBasedRequest request);

        /// <summary>
        /// Base64 counterpart of the XML variant; on the output side it pairs with
        /// TranslateEnvelopeToXMLBased64.
        /// </summary>
        [OperationContract]
        ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByXMLBased64(XMLBased64Request request);

        [OperationContract]
        ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByTree(TreeBasedRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByToken(TokenBasedRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse GetInitialEnvelopeConfigurationByProductTree(ProductTreeItemRequest request);

        /// <summary>
        /// The navigation, quantity, redundancy, attach, detach, remove, clear, validate, reset,
        /// date-range, slot and clone operations all share ConfigurationEnvelopeRequest. The
        /// request type alone does not show which of its fields each one reads.
        /// </summary>
        [OperationContract]
        ConfigurationEnvelopeResponse ChangeActiveConsolidatedTreeItem(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse ChangeActiveOptionalGroup(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse NavigateToMessageSource(ConfigurationEnvelopeRequest request);

        /// <summary>
        /// Takes an envelope request but returns an OptionListResponse rather than an updated
        /// envelope, as GetSlotOptions also does.
        /// </summary>
        [OperationContract]
        OptionListResponse GetReplaceCandidates(ConfigurationEnvelopeRequest request);

        [OperationContract]
        GetAttributesResponse GetAttributes(GetAttributesConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse SetQuantityForOption(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse SetQuantityForTreeItem(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse SetRedundancy(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse Attach(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse Detach(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse RemoveConsolidatedTreeItem(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse ClearActiveOptions(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse ValidateEnvelope(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse ResetConfiguration(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse SetDateRange(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse ModifySlot(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse Clone(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse AttachOption(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse RemoveOption(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse UpdateUnitOfMeasure(ConfigurationEnvelopeRequest request);

        /// <summary>
        /// Replace, SetAttributes, SetBooleanPropertyValue and OverridePrice each take a dedicated
        /// request type. They still return the same ConfigurationEnvelopeResponse as the
        /// shared-request operations.
        /// </summary>
        [OperationContract]
        ConfigurationEnvelopeResponse Replace(ReplaceConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse SetAttributes(SetAttributesConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse SetBooleanPropertyValue(SetBooleanConfigPropertyValueConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationEnvelopeResponse OverridePrice(OverridePriceConfigurationRequest request);

        /// <summary>
        /// The plain and Base64 translations return different types. XMLBasedConfigurationResponse
        /// is also returned by IBasicConfigurationService.TranslateToXML.
        /// </summary>
        [OperationContract]
        XMLBasedConfigurationResponse TranslateEnvelopeToXML(ConfigurationEnvelopeRequest request);

        [OperationContract]
        XMLBased64ConfigurationResponse TranslateEnvelopeToXMLBased64(ConfigurationEnvelopeRequest request);

        [OperationContract]
        ConfigurationResponse GetFinalConfiguration(FinalizeEnvelopeRequest request);

        [OperationContract]
        ProductTreeItemResponse GetFinalConfigurationByProductTree(FinalizeEnvelopeTreeItemRequest request);

        /// <summary>
        /// Has the same method name as IBasicConfigurationService.GenerateDeviceLayout but uses
        /// LayoutEnvelopRequest and LayoutEnvelopResponse. The two sit in separate contracts, so
        /// the operation names do not clash.
        /// </summary>
        [OperationContract]
        LayoutEnvelopResponse GenerateDeviceLayout(LayoutEnvelopRequest request);

        [OperationContract]
        LayoutEnvelopResponse GetProductLayout(ProductLayoutRequest request);

        /// <summary>
        /// Unlike the LibrarySyncRequest and LibrarySyncResponse pair in
        /// IBasicConfigurationService, this version takes an envelope request and returns an
        /// envelope response.
        /// </summary>
        [OperationContract]
        ConfigurationEnvelopeResponse PerformLibrarySync(ConfigurationEnvelopeRequest request);

        [OperationContract]
        OptionListResponse GetSlotOptions(ConfigurationEnvelopeRequest request);

        /// <summary>
        /// Shares ContextBasedConfigurationEnvelopeRequest with GetTreeNodeForContext; this one
        /// returns an option list and that one returns a TreeNodeResponse.
        /// </summary>
        [OperationContract]
        OptionListResponse GetComponentsForContext(ContextBasedConfigurationEnvelopeRequest request);

        [OperationContract]
        TreeNodeResponse GetTreeNodeForContext(ContextBasedConfigurationEnvelopeRequest request);

    }
}
