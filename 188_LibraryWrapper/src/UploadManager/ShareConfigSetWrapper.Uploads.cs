using BeldeTia;
using BeldeTia.Services;

namespace LibraryWrapper.UploadManager
{
    public partial class ShareConfigSetWrapper
    {
        /// <summary>
        /// Shares the config set ConfigSetID with the recipients listed and says how it went.
        /// </summary>
        private void UploadService()
        {
            ShowShareMessage(new ShareConfigsetService().ShareConfiguration(configSetRequestParam,
                shareConfigSetViewModel.ToShareConfigSetObjectRequest(configSetID)));
        }

        /// <summary>
        /// Shares the estimate ConfigSetID with the recipients listed and says how it went.
        /// </summary>
        private void UploadEstimate()
        {
            ShowShareMessage(new ShareEstimateService().ShareConfiguration(configSetRequestParam,
                shareConfigSetViewModel.ToShareEstimateRequest(configSetID)));
        }
    }
}
