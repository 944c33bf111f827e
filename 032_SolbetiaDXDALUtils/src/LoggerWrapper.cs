/*
 * Sends debug, warning and error messages to a single logger object held in one process-wide
 * instance. CreateInstance must run first. Until it does, or if it was given a null logger, every
 * Write call returns without doing anything.
 */
using System;

public class LoggerWrapper
{
    private dynamic _logger { get; set; }

    private static LoggerWrapper _instance = null;
    private static readonly object _lock = new object();

    private LoggerWrapper(dynamic log)
    {
        _logger = log;
    }

    /// <summary>
    /// Uses double-checked locking, so only the first call's logger is kept. Later calls return
    /// that same instance and ignore their argument.
    /// </summary>
    public static LoggerWrapper CreateInstance(dynamic logger)
    {
        if (_instance == null)
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = new LoggerWrapper(logger);
                }
            }
        }

        return _instance;
    }

    private static LoggerWrapper Instance
    {
        get
        {
            return _instance;
        }
    }

    public static void WriteDebug(string msg)
    {
        if (Instance == null || Instance._logger==null)
            return;
        
        // The call is resolved at run time through dynamic, so a logger without a matching
        // WriteDebug(string) method throws a binder exception here.
        Instance._logger.WriteDebug(msg);
    }

    public static void WriteWarning(string msg)
    {
        if (Instance == null || Instance._logger == null)
            return;

        Instance._logger.WriteWarning(msg);
    }

    public static void WriteError(string msg, Exception ex)
    {
        if (Instance == null || Instance._logger == null)
            return;

        Instance._logger.WriteError(msg,ex);
    }
}
