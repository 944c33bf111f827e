using System.ServiceModel;
using Solbetia.Online.Services.DXQX.Contracts.Data;

namespace Solbetia.Online.Services.DXQX.Contracts.Services
{
    /// <summary>Takes a design's BOM XML and properties into a design bucket.</summary>
    [ServiceContract]
    public interface IBomUploadService
    {
        [OperationContract]
        void UploadBom(BomUpload upload);
    }
}
