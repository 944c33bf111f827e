/*
 * Declares a WCF service contract with two profile operations that share one request type and one
 * response type.
 */
using System.ServiceModel;

namespace Solbetia.Foundation.CommunicationServiceContract.Interfaces
{
    [ServiceContract]
    public interface IProfileService
    {
        [OperationContract]
        CCWUserProfileResponse GetCCWProfile(CCWUserProfileRequest request);

        [OperationContract]
        CCWUserProfileResponse GetCCWProfileLight(CCWUserProfileRequest request);
    }
}
