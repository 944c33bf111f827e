using System.ServiceModel;
using System.ServiceModel.Channels;
using Solbetia.Online.Services.DXQX.Contracts.Data;
using Solbetia.Online.Services.DXQX.Contracts.Services;

namespace QuoteXpertConnector.QuoteXpertBomUploadService
{
    /// <summary>The client of the QuoteXpert BOM upload service, as a service reference declares it.</summary>
    public partial class BomUploadServiceClient : ClientBase<IBomUploadService>, IBomUploadService
    {
        public BomUploadServiceClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public void UploadBom(BomUpload upload)
        {
            Channel.UploadBom(upload);
        }
    }
}
