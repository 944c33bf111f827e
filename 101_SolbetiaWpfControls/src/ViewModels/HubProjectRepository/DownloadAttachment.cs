/*
 * Callback signature taking an attachment id and a file name, returning a bool.
 */
namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    public delegate bool DownloadAttachment(string attachId, string fileName);
}
