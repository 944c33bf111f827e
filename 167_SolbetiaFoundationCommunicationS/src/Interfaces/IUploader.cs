using System.ServiceModel;

namespace Solbetia.Foundation.CommunicationServiceContract.Interfaces
{
    /// <summary>
    /// Upload-only contract, separate so a service can expose upload without the download
    /// operations of ICCWConnector.
    /// </summary>
    [ServiceContract]
    public interface IUploader
    {
        /// <summary>
        /// UploadToCCW or Save as Estimate
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        CCWUploadResponse UploadToCCW(CCWUploadRequest request);
    }
}
