/*
 * Describes what is already installed: nothing, NewCd or OldCd.
 */
namespace InstallerUI.ViewModel
{
    public enum ExistingInstallState
    {
        NotInstalled,
        NewCd,
        OldCd
    }
}
