/*
 * Passes messages to a single shared logger that is set once, adding a fixed caption to each. The
 * logger is typed dynamic, so WriteDebug, WriteWarning and WriteError are looked up at run time.
 * Every write is silently dropped until a non-null logger has been registered.
 */
namespace Solbetia.AppStream
{
    internal class LoggerWrapper
    {
        private const string MessageCaption = "DesignXpert AppStream - ";
        private static readonly object Lock = new object();

        private dynamic Logger { get; }

        private LoggerWrapper(dynamic logger)
        {
            Logger = logger;
        }

        public static LoggerWrapper CreateInstance(dynamic logger)
        {
            // A null logger creates nothing and returns the current Instance, which may be null.
            // That lets a later call with a real logger still initialise it.
            if (Instance != null || logger == null)
                return Instance;

            lock (Lock)
            {
                // Checked again inside the lock so that two racing first calls make only one
                // wrapper.
                if (Instance == null)
                    Instance = new LoggerWrapper(logger);
            }

            return Instance;
        }

        private static LoggerWrapper Instance { get; set; }
        private static bool Initalized => Instance != null && Instance.Logger != null;

        public static void WriteDebug(string msg)
        {
            // Messages written before initialisation are lost, not queued.
            if (!Initalized)
                return;

            Instance.Logger.WriteDebug(MessageCaption + msg);
        }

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
