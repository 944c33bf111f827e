/*
 * Declares a ToggleButton subclass that adds no state or behavior of its own.
 */
namespace PelreVo.Converters
{
    public class TreeListViewExpander : System.Windows.Controls.Primitives.ToggleButton
    {
        public TreeListViewExpander():base()
        {
         
        }
    }
}
