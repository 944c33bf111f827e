using System.ServiceModel;

namespace Solbetia.Foundation.CommunicationServiceContract.Interfaces
{
    /// <summary>
    /// Connector to the online ordering workspace; inherits UploadToCCW from IUploader, so one
    /// endpoint serves both upload and download.
    /// </summary>
    [ServiceContract]
    public interface ICCWConnector : IUploader
    {
        /// <summary>
        /// Reuses the upload request and response types for the download direction.
        /// </summary>
        [OperationContract]
        CCWUploadResponse DownloadFromCCW(CCWUploadRequest request);

        [OperationContract]
        OrderListResponse GetEstimates(OrderListRequest request);

        [OperationContract]
        OrderListResponse GetQuotes(OrderListRequest request);

        #region "Low level services"

        /// <summary>
        /// The added methods are to provide CoreAssetID(CCW AssetID) level buffers.
        /// This can be merged to one API call for getting the entire buffers
        /// should be used to either merge or slipt based on the use case
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract]
        CCWBufferResponse DownloadEstimateBuffer(CCWUploadRequest request);

        /// <summary>
        /// Quote counterpart of DownloadEstimateBuffer; returns the buffer for one core asset id.
        /// </summary>
        [OperationContract]
        CCWBufferResponse DownloadQuoteBuffer(CCWUploadRequest request);

        #endregion
    }
}
