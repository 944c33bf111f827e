/*
 * Declares a WCF service contract with one operation that validates a product tree list request.
 */
using System.ServiceModel;

namespace Solbetia.Foundation.CommunicationServiceContract.Interfaces
{
    [ServiceContract]
    public interface IValidator
    {
        [OperationContract]
        ValidateResponse Validate(ValidateRequest request);
    }
}
