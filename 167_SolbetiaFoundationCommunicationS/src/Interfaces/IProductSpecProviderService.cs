/*
 * Declares a WCF service contract with one operation mapping a product tree list request to a
 * response.
 */
using System.ServiceModel;

namespace Solbetia.Foundation.CommunicationServiceContract.Interfaces
{
    [ServiceContract]
    public interface IProductSpecProviderService
    {
        [OperationContract]
        BaseProductTreeListResponse GetSpecs(BaseProductTreeListRequest request);
    }
}
