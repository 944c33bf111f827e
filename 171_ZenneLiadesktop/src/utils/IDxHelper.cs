/*
 * Exposes settable RuntimeId and BinPath strings plus a read-only temp path.
 */
namespace ZenneLia.desktop.utils
{
    public interface IDxHelper
    {
        string RuntimeId { get; set; }

        string BinPath { get; set; }

        string DesignXpertTempPath { get; }
    }
}
