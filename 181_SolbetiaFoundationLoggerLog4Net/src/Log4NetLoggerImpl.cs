/*
 * Wraps one log4net ILog so that each Fatal, Error, Warning, Info or Debug call becomes a
 * formatted text line sent to the matching log4net method. Every public overload funnels into
 * WriteLog4NetMessage, which picks the log4net method by level and asks GenerateLog4NetMessage for
 * the text. The text is the calling method's name, taken from the stack or supplied by the caller,
 * then the message and, optionally, the exception. LoggerSettings decides whether the caller is
 * looked up and how it is named, and it can be replaced at any time.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Util;
using Solbetia.Foundation.Logger.Interfaces;
using System;
using System.Diagnostics;
using System.Reflection;
using IL = Solbetia.Foundation.Logger.Interfaces;

namespace Solbetia.Foundation.Logger.Log4Net
{
    public class Log4NetLoggerImpl : IL.ILogger
    {
        private readonly ILog _log4netLogger;

        public Log4NetLoggerImpl(ILog log4netlogger)
        {
            _log4netLogger = log4netlogger;
            // GenerateLog4NetMessage reads CallingMethodLevel and the ShouldAdd flags from this
            // object on every call, so assigning a new LoggerSettings changes the format of all
            // later messages.
            LoggerSettings = new GlobalSettings(0, true, false, false);
        }

        public void WriteFatal(object obj)
        {
            // Passing null as calledMethod lets GenerateLog4NetMessage take the caller from the
            // stack when the settings allow it.
            WriteLog4NetMessage(obj, log4net.Core.Level.Fatal, null);
        }

        public void WriteFatal(object obj, Exception exception)
        {
            WriteLog4NetMessage(obj, log4net.Core.Level.Fatal, null, exception);
        }

        public void WriteFatal(string message, string assemblyName, string className, string methodName)
        {
            // An explicit name such as "Core.Parser.Run" (from Core, Parser and Run) makes
            // calledMethod non-empty, so no stack lookup is done for this message.
            WriteLog4NetMessage(
                message,
            log4net.Core.Level.Fatal,
                string.Format(@"{0}.{1}.{2}", assemblyName, className, methodName));
        }

        public void WriteError(object obj)
        {
            WriteLog4NetMessage(obj, log4net.Core.Level.Error, null);
        }

        public void WriteError(object obj, Exception exception)
        {
            WriteLog4NetMessage(obj, log4net.Core.Level.Error, null, exception);
        }

        public void WriteError(string message, string assemblyName,
            string className, string methodName)
        {
            WriteLog4NetMessage(
                message,
                log4net.Core.Level.Error,
                string.Format(@"{0}.{1}.{2}", assemblyName, className, methodName));
        }

        public void WriteWarning(object obj)
        {
            WriteLog4NetMessage(obj, log4net.Core.Level.Warn, null);
        }

        public void WriteWarning(object obj, Exception exception)
        {
            WriteLog4NetMessage(obj, log4net.Core.Level.Warn, null, exception);
        }

        public void WriteWarning(string message, string assemblyName,
            string className, string methodName)
        {
            WriteLog4NetMessage(
                message,
                log4net.Core.Level.Warn,
                string.Format(@"{0}.{1}.{2}", assemblyName, className, methodName));
        }

        public void WriteInfo(object obj)
        {
            WriteLog4NetMessage(obj, log4net.Core.Level.Info, null);
        }

        public void WriteInfo(object obj, Exception exception)
        {
            WriteLog4NetMessage(obj, log4net.Core.Level.Info, null, exception);
        }

        public void WriteInfo(string message, string assemblyName,
            string className, string methodName)
        {
            WriteLog4NetMessage(
                   message,
                log4net.Core.Level.Info,
                string.Format(@"{0}.{1}.{2}", assemblyName, className, methodName));
        }

        public void WriteDebug(object obj)
        {
            WriteLog4NetMessage(obj, log4net.Core.Level.Debug, null);
        }

        public void WriteDebug(object obj, Exception exception)
        {
            WriteLog4NetMessage(obj, log4net.Core.Level.Debug, null, exception);
        }

        public void WriteDebug(string message, string assemblyName,
            string className, string methodName)
        {
            WriteLog4NetMessage(
                message,
                log4net.Core.Level.Debug,
                string.Format(@"{0}.{1}.{2}", assemblyName, className, methodName));
        }

        public GlobalSettings LoggerSettings { get; set; }

        #region helper methods
        /// <summary>
        /// Every level branch passes ex into the message text.
        /// </summary>
        private void WriteLog4NetMessage(object obj, log4net.Core.Level level, string calledMethod, Exception ex = null)
        {
            // Any exception from formatting or from log4net is swallowed, so a failed log call
            // never reaches the caller.
            try
            {
                if (level == log4net.Core.Level.Debug)
                {
                    _log4netLogger.Debug(GenerateLog4NetMessage(obj, calledMethod, ex));
                }
                else if (level == log4net.Core.Level.Info)
                {
                    _log4netLogger.Info(GenerateLog4NetMessage(obj, calledMethod, ex));
                }
                else if (level == log4net.Core.Level.Warn)
                {
                    _log4netLogger.Warn(GenerateLog4NetMessage(obj, calledMethod, ex));
                }
                else if (level == log4net.Core.Level.Error)
                {
                    _log4netLogger.Error(GenerateLog4NetMessage(obj, calledMethod, ex));
                }
                else if (level == log4net.Core.Level.Fatal)
                {
                    _log4netLogger.Fatal(GenerateLog4NetMessage(obj, calledMethod, ex));
                }
                else
                {
                    // Any level other than the five above is written at Error, and this branch
                    // leaves ex out of the text.
                    _log4netLogger.Error(GenerateLog4NetMessage(obj, calledMethod));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds "&lt;caller&gt; &lt;message&gt;" and turns every newline in the message into
        /// "\r\n\t\t" so that continuation lines are indented. For example, caller "Ns.Cls.Run" and
        /// message "a\nb" give "Ns.Cls.Run a\r\n\t\tb". When calledMethod stays null, the text
        /// starts with a single space. If anything throws, for example on a null obj, obj itself is
        /// returned unformatted.
        /// </summary>
        private object GenerateLog4NetMessage(object obj,
            string calledMethod, Exception ex = null)
        {
            try
            {
                //1 :Log4netMessage
                //2 :WriteLog4NetMessage
                //3 :CallingMethod
                //so total frame will be 1 + 2 + callingMethodLevel in settings
                if (LoggerSettings.ShouldAddCallingMethod)
                {
                    // Frame 0 is this method, 1 is WriteLog4NetMessage and 2 is the public Write
                    // overload, so index 3 is the code that called the logger. CallingMethodLevel
                    // walks further up the stack: level 1 gives index 4, the caller's caller.
                    int methodFrameIndex = 2 + 1;
                    // Passing true captures file information, which GetFileLineNumber needs;
                    // without it the line number reads 0.
                    System.Diagnostics.StackTrace st =
                        new System.Diagnostics.StackTrace(true);

                    StackFrame[] stackFrame = st.GetFrames();
                    // The whole environment stack text is searched. When it contains
                    // CppElterixLogger.Write, the stack lookup is skipped and only the calledMethod
                    // passed in is used.
                    bool isCppCall = System.Environment.StackTrace.Contains("CppElterixLogger.Write");

                    // The length test keeps the index inside the array, so with CallingMethodLevel
                    // 0 at least 4 frames are needed. When the test fails, calledMethod stays as
                    // it was passed.
                    if (!isCppCall && stackFrame != null && stackFrame.Length >= LoggerSettings.CallingMethodLevel + methodFrameIndex + 1)
                    {
                        // A failure while reading a frame is ignored, and formatting continues
                        // with whatever calledMethod holds.
                        try
                        {
                            //ignore method name if uesr explicitely calls(like Cpp call)
                            if (string.IsNullOrEmpty(calledMethod))
                            {
                                int index = methodFrameIndex + LoggerSettings.CallingMethodLevel;

                                if (LoggerSettings.ShouldAddNameSpace)
                                {
                                    calledMethod = stackFrame[index].GetMethod().DeclaringType.FullName;
                                }
                                else
                                {
                                    calledMethod = stackFrame[index].GetMethod().DeclaringType.Name;
                                }
                                // The result looks like "Cls.Run", or "Ns.Cls.Run" when namespaces
                                // are on.
                                calledMethod = calledMethod + "." + stackFrame[index].GetMethod().Name;

                                if (LoggerSettings.ShouldAddLineNumber)
                                {
                                    // Appends the source line, for example " [line # 42]".
                                    calledMethod = calledMethod + " [line # " + stackFrame[index].GetFileLineNumber() + "]";
                                }

                            }
                        }
                        catch
                        {
                        }
                    }
                }

                var message = obj.ToString();
                message = message.Replace("\n", "\r\n\t\t");

                message = calledMethod + " " + message;

                // The exception's full text follows a "Stack Trace:" marker on a new line, with
                // its own newlines indented the same way.
                if (ex != null)
                {
                    var stackTrace = ex.ToString();
                    stackTrace = stackTrace.Replace("\n", "\r\n\t\t");

                    message = message + "\n\t\tStack Trace:" + stackTrace;
                }
                return message;
            }
            catch
            {
            }

            return obj;
        }
        #endregion
    }
}
