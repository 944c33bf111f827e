/*
 * Project upload and processing states numbered 0 to 4. Each Description is the display text that
 * ToName returns; for example, UploadFailed shows as "Upload Failed".
 */
using System.ComponentModel;

namespace Solbetia.WpfControls.Model.HubProjectRepository
{
    public enum ProjectStatusOptions
    {
        [Description("Waiting Upload")]
        WaitingUpload = 0,

        [Description("Uploading")]
        Uploading = 1,

        [Description("Upload Completed")]
        UploadCompleted = 2,

        [Description("Upload Failed")]
        UploadFailed = 3,

        [Description("Processing Completed")]
        ProcessingCompleted = 4
    }
}
