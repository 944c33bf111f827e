namespace Solbetia.Foundation.Logger.Interfaces.Consts
{
    // Declared nowhere in the suite; written from the values Log4NetLoggerManagerImpl and LoggerFactory use.

    public enum LogMessageLevel
    {
        Debug,
        Info,
        Warning,
        Error,
        Fatal
    }

    public enum LoggerType
    {
        Log4Net
    }
}
