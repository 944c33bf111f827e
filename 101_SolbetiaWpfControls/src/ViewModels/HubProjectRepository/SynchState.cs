/*
 * Three synchronization modes; NoSynch is zero and so the enum's default value.
 */
namespace Solbetia.WpfControls.ViewModels.HubProjectRepository
{
    public enum SynchState
    {
        NoSynch, DxOverrideRepository, RepositoryOverrideDx
    }
}
