/*
 * Callback signature: given a sender, project id and name, returns a bool.
 */
namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    public delegate bool DelegateDownloadProject(object sender, string projId, string projName);
}
