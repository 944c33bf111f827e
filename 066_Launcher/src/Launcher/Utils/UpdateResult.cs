/*
 * Update outcome states; the default value, 0, is Error rather than None.
 */
namespace Launcher.Utils
{
    public enum UpdateResult
    {
        Error,
        Success,
        Processing,
        None
    }
}
