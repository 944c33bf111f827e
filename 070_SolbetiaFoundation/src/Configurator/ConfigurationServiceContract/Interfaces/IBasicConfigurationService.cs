/*
 * WCF service contract for configuration work in request/response message style: every operation
 * takes one request object and returns a typed response. The initial-configuration operations each
 * accept a different starting source, and the modifying operations mostly share
 * ModifyConfigurationRequest. Query and translation operations use GetOptionsRequest or
 * ConfigurationRequest, while the layout, error-correction and library-sync operations have their
 * own request and response pairs. Every method carries [OperationContract] with no Name override,
 * so each wire operation name equals the method name, and renaming a method changes what clients
 * must call.
 */
using System.ServiceModel;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.Interfaces
{
    [ServiceContract]
    public interface IBasicConfigurationService
    {
        /// <summary>
        /// The six GetInitialConfiguration operations differ only in the request type that carries
        /// the starting point, and all six return ConfigurationResponse.
        /// </summary>
        [OperationContract]
        ConfigurationResponse GetInitialConfigurationByProductID(ProductIDBasedRequest request);

        [OperationContract]
        ConfigurationResponse GetInitialConfigurationByProductName(ProductNameBasedRequest request);

        [OperationContract]
        ConfigurationResponse GetInitialConfigurationByXML(XMLBasedRequest request);

        [OperationContract]
        ConfigurationResponse GetInitialConfigurationByTree(TreeBasedRequest request);

        [OperationContract]
        ConfigurationResponse GetInitialConfigurationByToken(TokenBasedRequest request);

        [OperationContract]
        ConfigurationResponse GetInitialConfigurationByProductTreeItem(ProductTreeItemRequest request);

        /// <summary>
        /// Takes the same ProductNameBasedRequest as GetInitialConfigurationByProductName but
        /// returns a ProductTreeItemResponse instead of a ConfigurationResponse.
        /// </summary>
        [OperationContract]
        ProductTreeItemResponse GetProductTreeItemByProductName(ProductNameBasedRequest request);

        /// <summary>
        /// Add, Remove, Replace, ModifyQuantity, ModifySlot, the three clone operations,
        /// AddDeviceToMultipleSlots and ForcedAttach all take ModifyConfigurationRequest. The
        /// request type alone therefore does not show which of its fields each operation reads.
        /// </summary>
        [OperationContract]
        ConfigurationResponse Add(ModifyConfigurationRequest request);

        [OperationContract]
        ConfigurationResponse Remove(ModifyConfigurationRequest request);

        [OperationContract]
        ConfigurationResponse Replace(ModifyConfigurationRequest request);

        [OperationContract]
        ConfigurationResponse ModifyQuantity(ModifyConfigurationRequest request);

        [OperationContract]
        ConfigurationResponse ModifySlot(ModifyConfigurationRequest request);

        [OperationContract]
        ConfigurationResponse Validate(ConfigurationRequest request);

        /// <summary>
        /// GetOptionalItems and GetSuitableFreeSlots share both their request and their response
        /// types.
        /// </summary>
        [OperationContract]
        UnifiedConfigurationResponse GetOptionalItems(GetOptionsRequest request);

        [OperationContract]
        XMLBasedConfigurationResponse TranslateToXML(ConfigurationRequest request);

        [OperationContract]
        ProductTreeItemResponse TranslateToProductTreeItem(ConfigurationRequest request);

        [OperationContract]
        UnifiedConfigurationResponse GetSuitableFreeSlots(GetOptionsRequest request);

        [OperationContract]
        ConfigurationResponse DeepClone(ModifyConfigurationRequest request);

        [OperationContract]
        ConfigurationResponse DeepCloneToSlots(ModifyConfigurationRequest request);

        [OperationContract]
        ConfigurationResponse ShallowClone(ModifyConfigurationRequest request);

        [OperationContract]
        ConfigurationResponse AddDeviceToMultipleSlots(ModifyConfigurationRequest request);

        [OperationContract]
        ConfigurationResponse MultipleReplace(MultipleReplaceRequest request);

        [OperationContract]
        ErrorPreventionResponse GetErrorPreventionData(GetErrorPreventionDataRequest request);

        [OperationContract]
        LayoutResponse GenerateDeviceLayout(LayoutRequest request);

        [OperationContract]
        ErrorCorrectionResponse PerformAutomaticErrorCorrection(ErrorCorrectionRequest request);

        [OperationContract]
        LibrarySyncResponse PerformLibrarySync(LibrarySyncRequest request);

        [OperationContract]
        ConfigurationResponse ForcedAttach(ModifyConfigurationRequest request);
    }
}
