/*
 * Gives a layout specification with no settings beyond the base class.
 */
namespace com.soldetro.common
{
    public class DefaultLayoutOptions : LayoutSpecification
    {
        public DefaultLayoutOptions()
        {
        }
    }
}
