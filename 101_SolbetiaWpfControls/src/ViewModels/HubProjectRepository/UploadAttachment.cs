/*
 * Callback taking a project guid and a file name, returning a FileStatus value.
 */
namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    public delegate FileStatus UploadAttachment(string projGuid, string fileName);
}
