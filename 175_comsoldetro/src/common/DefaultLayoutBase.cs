/*
 * Declares DefaultLayoutBase as an empty subclass of ItemListHolder3.
 */
namespace com.soldetro.common
{
    public class DefaultLayoutBase : ItemListHolder3
    {
        public DefaultLayoutBase()
        {
        }
    }
}
