/*
 * Callback that writes a config set's URL into its ref parameter and returns a bool.
 */
namespace Solbetia.WpfControls.ViewModels.CCWOrderingSystem
{
    public delegate bool GetConfiSetUrlEvent(string configSetId, int orderType, ref string url);
}
