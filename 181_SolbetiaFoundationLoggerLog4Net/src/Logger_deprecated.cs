/*
 * Provides an obsolete singleton logger that writes through two named log4net loggers:
 * ProgrammerLogger for the Write methods and OneMessageLogger for single messages. Each path first
 * checks a per-logger on/off flag in the static _toLog table, which Stop and Resume flip by the
 * logger's enum name. Write calls prefix the message with the calling method found on the stack.
 * CreateOneMessageLogger reconfigures log4net with the given log name and writes the message
 * unchanged. All failures inside the write paths are swallowed.
 */
using System;
using System.Collections.Generic;
using log4net;
using log4net.Config;
using log4net.Core;
using log4net.Util;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace Solbetia.Foundation.Logger.Log4Net
{
    [Obsolete]
    public class Logger_deprecated
    {
        /// <summary>
        /// Only CreateOneMessageLogger uses these; each maps to the log4net method of the same
        /// severity, with Warning mapping to Warn.
        /// </summary>
        public enum LogMessageLevel
        {
            Debug,
            Info,
            Warning,
            Error,
            Fatal
        };

        /// <summary>
        /// The names double as the keys of _toLog through ToString.
        /// </summary>
        public enum LoggerTypes
        {
            DefaultLogger,
            OneMessageLogger
        }

        private const string LoggerSeparator = ",";
        private const string ConfigLoggerName = "log4net.config";

        /// <summary>
        /// Looked up again on every access; log4net returns the logger registered under this name.
        /// </summary>
        private static ILog ProgrammerLogger
        {
            get { return LogManager.GetLogger("ProgrammerLogger"); }
        }

        public void Stop(LoggerTypes loggerType)
        {
            // Takes effect at once for all callers, because _toLog is static and shared.
            _toLog[loggerType.ToString()] = false;
        }

        public void Resume(LoggerTypes loggerType)
        {
            _toLog[loggerType.ToString()] = true;
        }

        private static void Initialize(string logName)
        {
            if (!string.IsNullOrEmpty(logName))
                GlobalContext.Properties["LogName"] = logName;


            var currentDate = DateTime.Now;

            var strDateNow = currentDate.Day + "-" + currentDate.Month + "-" +
                             currentDate.Year;

            GlobalContext.Properties["TheDate"] = strDateNow;


            var fileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);

            // The path is the assembly's directory plus "\log4net.config"; if that file is absent,
            // log4net is not reconfigured. Only CreateOneMessageLogger calls this method.
            var xmlFile = fileInfo.Directory + @"\" + ConfigLoggerName;

            if (File.Exists(xmlFile))
                XmlConfigurator.ConfigureAndWatch(new FileInfo(xmlFile));
        }

        public void CreateOneMessageLogger(string logName, object message, LogMessageLevel level)
        {
            bool enabled;
            // Returns without configuring anything when the flag is missing or false.
            if (!_toLog.TryGetValue(LoggerTypes.OneMessageLogger.ToString(), out enabled) || !enabled) return;
            Initialize(logName);
            var log = LogManager.GetLogger("OneMessageLogger");

            if (log == null) return;

            try
            {
                if (level == LogMessageLevel.Debug)
                    log.Debug(GenerateLog4NetMessageOneLoggerMessage(message, null));
                else if (level == LogMessageLevel.Info)
                    log.Info(GenerateLog4NetMessageOneLoggerMessage(message, null));
                else if (level == LogMessageLevel.Warning)
                    log.Warn(GenerateLog4NetMessageOneLoggerMessage(message, null));
                else if (level == LogMessageLevel.Error)
                    log.Error(GenerateLog4NetMessageOneLoggerMessage(message, null));
                else if (level == LogMessageLevel.Fatal)
                    log.Fatal(GenerateLog4NetMessageOneLoggerMessage(message, null));
                else log.Error(GenerateLog4NetMessageOneLoggerMessage(message, null));
            }
            catch { }
        }


        public static Logger_deprecated Instance
        {
            get
            {
                if (_me == null)
                    _me = new Logger_deprecated();

                return _me;
            }
        }

        private void WriteLog4NetMessage(object obj, Level level, string calledMethod)
        {
            try
            {
                // A stopped DefaultLogger flag drops the message before any stack walk is done.
                if (!_toLog[LoggerTypes.DefaultLogger.ToString()]) return;

                if (level == Level.Debug)
                    ProgrammerLogger.Debug(GenerateLog4NetMessage(obj, calledMethod));
                else if (level == Level.Info)
                    ProgrammerLogger.Info(GenerateLog4NetMessage(obj, calledMethod));
                else if (level == Level.Warn)
                    ProgrammerLogger.Warn(GenerateLog4NetMessage(obj, calledMethod));
                else if (level == Level.Error)
                    ProgrammerLogger.Error(GenerateLog4NetMessage(obj, calledMethod));
                else if (level == Level.Fatal)
                    ProgrammerLogger.Fatal(GenerateLog4NetMessage(obj, calledMethod));
                else ProgrammerLogger.Error(GenerateLog4NetMessage(obj, calledMethod));
            }
            catch { }
        }

        /// <summary>
        /// Frame 0 is this method, 1 is WriteLog4NetMessage and 2 is the public Write method, so
        /// frame 3 is the logger's caller and at least 4 frames are needed. With fewer frames, obj
        /// is returned without a caller name. The namespace is always included, the caller goes on
        /// its own line, and every message line is indented by "\r\n\t\t\t  ". For example, "a\nb"
        /// from Ns.Cls.Run becomes "Ns.Cls.Run\r\n\t\t\t  a\r\n\t\t\t  b".
        /// </summary>
        private static object GenerateLog4NetMessage(object obj, string calledMethod)
        {
            try
            {
                var stackTrace = new StackTrace();
                var stackFrame = stackTrace.GetFrames();

                if (stackFrame != null && stackFrame.Length >= 4)
                {
                    var index = 3;
                    if (string.IsNullOrEmpty(calledMethod))
                    {
                        calledMethod = stackFrame[index].GetMethod().DeclaringType.FullName + "." +
                                       stackFrame[index].GetMethod().Name;
                    }
                    var message = obj.ToString();
                    message = message.Replace("\n", "\r\n\t\t\t  ");

                    var returnMessage = calledMethod + "\r\n\t\t\t  " + message;
                    return returnMessage;
                }
                return obj;
            }
            catch { }

            return obj;
        }

        /// <summary>
        /// Passes the message through unchanged; calledMethod has no effect on the result.
        /// </summary>
        private static object GenerateLog4NetMessageOneLoggerMessage(object obj, string calledMethod)
        {
            try
            {
                return obj;
            }
            catch { }

            return obj;
        }

        /// <summary>
        /// Each Write method passes null as calledMethod, so the caller is always taken from the
        /// stack.
        /// </summary>
        public void WriteFatal(object obj)
        {
            WriteLog4NetMessage(obj, Level.Fatal, null);
        }

        public void WriteError(object obj)
        {
            WriteLog4NetMessage(obj, Level.Error, null);
        }

        public void WriteWarning(object obj)
        {
            WriteLog4NetMessage(obj, Level.Warn, null);
        }

        public void WriteInfo(object obj)
        {
            WriteLog4NetMessage(obj, Level.Info, null);
        }

        public void WriteDebug(object obj)
        {
            WriteLog4NetMessage(obj, Level.Debug, null);
        }

        private static Logger_deprecated _me = null;

        /// <summary>
        /// Both loggers write until Stop is called for them.
        /// </summary>
        private static Dictionary<string, bool> _toLog = new Dictionary<string, bool>
        {
            { LoggerTypes.DefaultLogger.ToString(), true },
            { LoggerTypes.OneMessageLogger.ToString(), true }
        };
    }
}
