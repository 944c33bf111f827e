/*
 * Declares a WCF service contract for changing product tree configurations: attribute, property
 * and discount updates each have their own request and response types, while cloning and the two
 * refresh operations share the base product tree list request and response.
 */
using System.ServiceModel;

namespace Solbetia.Foundation.CommunicationServiceContract.Interfaces
{
    [ServiceContract]
    public interface IUpdateConfig
    {
        [OperationContract]
        UpdateAttributeProductTreeListResponse UpdateAttributes(UpdateAttributeProductTreeListRequest request);

        [OperationContract]
        BaseProductTreeListResponse CloneConfigurations(BaseProductTreeListRequest request);

        [OperationContract]
        BaseProductTreeListResponse RefreshAttributeTree(BaseProductTreeListRequest request);

        [OperationContract]
        BaseProductTreeListResponse RefreshNAttributeList(BaseProductTreeListRequest request);

        [OperationContract]
        UpdatePropertyProductTreeListResponse UpdateProperties(UpdatePropertyProductTreeListRequest request);

        [OperationContract]
        UpdateDiscountProductTreeListResponse UpdateDiscounts(UpdateDiscountProductTreeListRequest request);
    }
}
