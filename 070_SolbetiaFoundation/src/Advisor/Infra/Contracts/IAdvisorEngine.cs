/*
 * WCF service contract listing the advisor engine operations, each exposed as a service operation
 * exchanging the request and response contracts. Navigation calls take an AdvisorRequest or
 * FormRequest and answer with a FormResponse, field changes with an AdvisorResponse, and Save with
 * only the error and message base.
 */
using System.ServiceModel;

namespace Solbetia.Foundation.Advisor.Infra.Contracts;

[ServiceContract]
public interface IAdvisorEngine
{
    [OperationContract]
    InitialAdvisorResponse GetInitialForm(InitialAdvisorRequest request);

    [OperationContract]
    FormResponse GoToNextForm(AdvisorRequest request);

    [OperationContract]
    FormResponse GoToPreviousForm(AdvisorRequest request);

    [OperationContract]
    FormResponse GoToForm(FormRequest request);

    [OperationContract]
    FormResponse GoToSegment(AdvisorRequest request);

    [OperationContract]
    AdvisorResponse DoFieldChange(FieldRequest request);

    [OperationContract]
    AdvisorResponseBase Save(SaveRequest request);

    [OperationContract]
    ProvisioningResponse DoProvisioningAndAttach(ProvisioningRequest request);

    [OperationContract]
    ProvisioningResponse2 DoProvisioning(ProvisioningRequest2 request);

    [OperationContract]
    FormResponse ExitAdvisor(AdvisorRequest request);

    /// <summary>
    /// Returns void, so callers get no error fields back from this operation.
    /// </summary>
    [OperationContract]
    void LoadAdvisorData(AdvisorState state, ExAdvisorData data);

    [OperationContract]
    ExAdvisorData SaveAdvisorData(AdvisorState state);

    [OperationContract]
    AdvisorState LoadModelFromJson(string advisorId);
}
