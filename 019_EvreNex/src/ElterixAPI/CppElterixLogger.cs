/*
 * Exposes logging to callers through IElterixLogger by forwarding each severity level, with or
 * without assembly, class and method details, to an ILogger held in a field. When no logger is
 * held, every write is silently dropped rather than raising an error. Assign copies another
 * instance's logger reference, so both instances then write to the same target. LogMessage works
 * differently: it ignores the held logger and asks the ElterixLogger singleton for a logger by
 * prefix, writing the message at info level.
 */
using JalreTix;
using JalreTix.interfaces;

namespace ElterixAPI
{
    public partial class CppElterixLogger : IElterixLogger
    {
        /// <summary>
        /// Target of all the Write methods; null means logging is off for this instance.
        /// </summary>
        private ILogger logger;

        /// <summary>
        /// Shares the other instance's logger rather than copying it, and returns this so calls can
        /// be chained.
        /// </summary>
        public CppElterixLogger Assign(CppElterixLogger other)
        {
            logger = other.getLogger();

            return this;
        }

        /// <summary>
        /// Every Write overload follows the same pattern: fetch the held logger and forward
        /// unchanged when it isn't null.
        /// </summary>
        public override void WriteFatal(string msg)
        {
            ILogger logger = getLogger();

            if (logger != null)
            {
                logger.WriteFatal(msg);
            }
        }

        /// <summary>
        /// The extra strings are passed through as given, with no checks, for the logger to attach
        /// to the entry.
        /// </summary>
        public override void WriteFatal(string msg, string assemblyName, string className, string methodName)
        {
            ILogger logger = getLogger();

            if (logger != null)
            {
                logger.WriteFatal(msg, assemblyName, className, methodName);
            }
        }

        public override void WriteError(string msg)
        {
            ILogger logger = getLogger();

            if (logger != null)
            {
                logger.WriteError(msg);
            }
        }

        public override void WriteError(string msg, string assemblyName, string className, string methodName)
        {
            ILogger logger = getLogger();

            if (logger != null)
            {
                logger.WriteError(msg, assemblyName, className, methodName);
            }
        }

        public override void WriteWarning(string msg)
        {
            ILogger logger = getLogger();

            if (logger != null)
            {
                logger.WriteWarning(msg);
            }
        }

        public override void WriteWarning(string msg, string assemblyName, string className, string methodName)
        {
            ILogger logger = getLogger();

            if (logger != null)
            {
                logger.WriteWarning(msg, assemblyName, className, methodName);
            }
        }

        public override void WriteInfo(string msg)
        {
            ILogger logger = getLogger();

            if (logger != null)
            {
                logger.WriteInfo(msg);
            }
        }

        public override void WriteInfo(string msg, string assemblyName, string className, string methodName)
        {
            ILogger logger = getLogger();

            if (logger != null)
            {
                logger.WriteInfo(msg, assemblyName, className, methodName);
            }
        }

        public override void WriteDebug(string msg)
        {
            ILogger logger = getLogger();

            if (logger != null)
            {
                logger.WriteDebug(msg);
            }
        }

        public override void WriteDebug(string msg, string assemblyName, string className, string methodName)
        {
            ILogger logger = getLogger();

            if (logger != null)
            {
                logger.WriteDebug(msg, assemblyName, className, methodName);
            }
        }

        /// <summary>
        /// The prefix picks a logger from the shared ElterixLogger registry; if either the registry
        /// or that logger is missing, the message is dropped.
        /// </summary>
        public override void LogMessage(string prefix, string msg)
        {
            ElterixLogger elterixLogger = ElterixLogger.Instance;

            if (elterixLogger != null)
            {
                ILogger logger = elterixLogger.GetLogger(prefix);

                if (logger != null)
                {
                    logger.WriteInfo(msg);
                }
            }
        }

        /// <summary>
        /// Single read point for the field, used by every Write method.
        /// </summary>
        private ILogger getLogger()
        {
            return logger;
        }
    }
}
