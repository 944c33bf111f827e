/*
 * Keeps one shared forwarder to a dynamically typed logger and sends warnings and errors through
 * it, with the fixed caption prefixed. CreateInstance must first be called with a non-null logger.
 * Until then WriteWarning and WriteError return without doing anything.
 */
namespace Solbetia.Documents.Utils
{
    /// <summary>
    /// Forwards messages to the logger object handed to ElterixDocument.CreateInstance, adding a fixed caption;
    /// messages are dropped until a logger is given.
    /// </summary>
    internal class LoggerWrapper
    {
        private const string MessageCaption = "DesignXpert Documents - ";
        private static readonly object Lock = new object();

        private dynamic Logger { get; }

        private LoggerWrapper(dynamic logger)
        {
            Logger = logger;
        }

        public static LoggerWrapper CreateInstance(dynamic logger)
        {
            // Once an instance exists, any later logger is ignored and the first one stays. A null
            // logger creates nothing and returns the current instance, which may itself be null.
            if (Instance != null || logger == null)
                return Instance;

            lock (Lock)
            {
                if (Instance == null)
                    Instance = new LoggerWrapper(logger);
            }

            return Instance;
        }

        private static LoggerWrapper Instance { get; set; }
        private static bool Initalized => Instance != null && Instance.Logger != null;

        public static void WriteWarning(string msg)
        {
            if (!Initalized)
                return;

            Instance.Logger.WriteWarning(MessageCaption + msg);
        }

        public static void WriteError(string msg)
        {
            if (!Initalized)
                return;

            Instance.Logger.WriteError(MessageCaption + msg);
        }
    }
}
