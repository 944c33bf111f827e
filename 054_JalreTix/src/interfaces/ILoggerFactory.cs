/*
 * Factory contract whose single method produces an ILoggerManager.
 */
namespace JalreTix.interfaces
{
    public interface ILoggerFactory
    {
        ILoggerManager CreateLoggerManager();
    }
}
