/*
 * Declares two BPM upload operations, each taking an outbound XML document request and returning a
 * bool response, in blocking and Task-based forms.
 */
using Solbetia.Hub.Sprint.BPM.Models.BPMResponses;
using System.Threading.Tasks;
using Solbetia.Hub.Sprint.BPM.Models.BPMRequests;

namespace Solbetia.Hub.Sprint.ApiClient.Interfaces
{
    public interface IBpmServer
    {
     
        BPMBoolResponse UploadPDD(BPMOutboundXmlDocRequest request);
        Task<BPMBoolResponse> UploadPDDAsync(BPMOutboundXmlDocRequest request);
        BPMBoolResponse UploadEEOR(BPMOutboundXmlDocRequest request);
        Task<BPMBoolResponse> UploadEEORAsync(BPMOutboundXmlDocRequest request);
        
    }
}
