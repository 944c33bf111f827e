/*
 * Declares a WCF service contract with two pricing operations, each taking one request object and
 * returning one response.
 */
using System.ServiceModel;

namespace Solbetia.Foundation.CommunicationServiceContract.Interfaces
{
    [ServiceContract]
    public interface IPricing
    {
        [OperationContract]
        CCWPricingResponse GetCCWPricing(CCWPricingRequest request);

        [OperationContract]
        PricingResponse GetPricing(PricingRequest request);
    }
}
