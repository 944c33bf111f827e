/*
 * Outcome returned by the UploadAttachment callback; None is zero, so it is the default.
 */
namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    public enum FileStatus
    {
        None,
        Completed,
        Cancelled
    };
}
