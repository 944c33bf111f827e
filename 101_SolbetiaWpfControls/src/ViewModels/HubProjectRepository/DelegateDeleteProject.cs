/*
 * Callback that deletes a project by id, receiving the sender, and returns a bool.
 */
namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    public delegate bool DelegateDeleteProject(object sender, string projId);
}
