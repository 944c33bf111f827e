/*
 * Declares a WCF service contract with one operation that maps an extended product info request to
 * its response.
 */
using System.ServiceModel;

namespace Solbetia.Foundation.CommunicationServiceContract.Interfaces
{
    [ServiceContract]
    public interface IProductInfo
    {
        [OperationContract]
        ExtendedProductInfoResponse GetExtendedProductInfo(ExtendedProductInfoRequest request);
    }
}
