/*
 * Declares abstract manager creation, either for a given logger type or without a type argument.
 */
using Solbetia.Foundation.Logger.Interfaces.Consts;
using Solbetia.Foundation.Logger.Interfaces;

namespace Solbetia.Foundation.Logger.Log4Net
{
    internal abstract class LoggerFactoryBase
    {
        internal abstract ILoggerManager CreateLoggerManager(LoggerType loggerType);
        internal abstract ILoggerManager CreateLoggerManager();

    }
}
