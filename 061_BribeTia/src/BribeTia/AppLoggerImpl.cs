/*
 * Forwards info and error messages to the default writer of the shared ElterixLogger instance, and
 * drops them without error when that instance or its default writer is null.
 */
using BeldeTia;
using BeldeTia.Contract;

namespace BribeTia
{
    class AppLoggerImpl : IAppLogger
    {
        public virtual void Info(string message)
        {
            var logger = JalreTix.ElterixLogger.Instance;
            if (logger != null && logger.DefaultLogger != null) logger.DefaultLogger.WriteInfo(message);
        }

        public virtual void Error(string message)
        {
            var logger = JalreTix.ElterixLogger.Instance;
            if (logger != null && logger.DefaultLogger != null) logger.DefaultLogger.WriteError(message);
        }
    }
}
