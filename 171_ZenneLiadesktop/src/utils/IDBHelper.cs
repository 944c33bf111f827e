/*
 * Exposes a RuntimeId string that callers can read but cannot set here.
 */
namespace ZenneLia.desktop.utils
{
    public interface IDBHelper
    {
        string RuntimeId { get; }
    }
}
