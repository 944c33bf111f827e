using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Editors.DataPager;

namespace Solbetia.WpfControls.Base.Utils
{
    /// <summary>
    /// The behaviour that 101's Hub repository view sets on its data pager (Interaction.Behaviors);
    /// its view model pages the rows itself, so the behaviour only attaches to the pager.
    /// </summary>
    public class DataPagerBehavior : Behavior<DataPager>
    {
    }
}
