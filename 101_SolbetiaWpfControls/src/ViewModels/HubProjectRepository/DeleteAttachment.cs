/*
 * Callback signature taking an attachment id string and returning a bool.
 */
namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    public delegate bool DeleteAttachment(string attachId);
}
