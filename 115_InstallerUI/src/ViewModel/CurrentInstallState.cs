/*
 * Progress stages of an apply run, including rollback, up to completion.
 */
namespace InstallerUI.ViewModel
{
    public enum CurrentInstallState
    {
        NotStarted,
        ApplyStarted,
        InRollback,
        ApplyCompleted
    }
}
