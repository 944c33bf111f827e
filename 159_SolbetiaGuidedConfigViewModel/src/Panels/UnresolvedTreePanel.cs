/*
 * A DeviceTreePanel subtype that adds no members or behavior.
 */
namespace Solbetia.Guided.Config.ViewModel.Panels
{
    public class UnresolvedTreePanel : DeviceTreePanel
    {
        public UnresolvedTreePanel()
        {


        }
    }
}
