/*
 * Open-dialog outcomes; Canceled is -1 and nothing is 0, so default(DxOpenSelection) matches no
 * member.
 */
namespace Solbetia.WpfControls.Utils
{
    public enum DxOpenSelection
    {
        Canceled = -1,
        NewProj = 1,
        NewEadProj = 2,
        OpenProj = 3,
        OpenTemplate = 4,
        DesignCentral = 5,
        ProjectRepository = 6
    };
}
