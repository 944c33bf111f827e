/*
 * Project modes numbered 1 to 6; no member is zero.
 */
namespace Solbetia.WpfControls.Utils
{
    public enum DxProjectMode
    {
        NewProject = 1,
        OpenProject = 2,
        Discovery = 3,
        DesignCentral = 4,
        KStore = 5,
        ProjectRepository= 6
    };
}
