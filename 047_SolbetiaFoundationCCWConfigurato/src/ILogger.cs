/*
 * Defines a logging contract that takes one message string per call, for either informational or
 * error output.
 */
namespace Solbetia.Foundation.CCWConfigurator
{
    public interface ILogger
    {
        void Info(string message);
        void Error(string message);
    }
}
