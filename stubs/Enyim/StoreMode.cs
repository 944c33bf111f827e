// Stand-in for Enyim.Caching.Memcached.StoreMode (EnyimMemcached): which storage command is sent.
namespace Enyim.Caching.Memcached
{
    public enum StoreMode
    {
        Add = 1,
        Replace,
        Set
    }
}
