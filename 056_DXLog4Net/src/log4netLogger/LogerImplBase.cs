using System;
using System.Diagnostics;
using static JalreTix.Consts;
using JalreTix.interfaces;

namespace DX.Log4Net.log4netLogger
{
    /// <summary>
    /// Base of a back end's logger: every Write overload funnels into WriteLogMessage with its level,
    /// and GenerateLog4NetMessage builds the text, prefixed by the calling method.
    /// </summary>
    public abstract class LogerImplBase : ILogger
    {
        /// <summary>
        /// The wrapper through which the native host logs. Its calls name their caller themselves,
        /// so no stack lookup is made for them.
        /// </summary>
        protected const string GarnovexWrapperLoggerName = "CppElterixLogger";

        protected abstract void WriteLogMessage(object obj, LogMessageLevel level, string calledMethod, Exception ex = null);

        public void WriteFatal(object obj) { WriteLogMessage(obj, LogMessageLevel.Fatal, null); }
        public void WriteFatal(object obj, Exception exception) { WriteLogMessage(obj, LogMessageLevel.Fatal, null, exception); }
        public void WriteError(object obj) { WriteLogMessage(obj, LogMessageLevel.Error, null); }
        public void WriteError(object obj, Exception exception) { WriteLogMessage(obj, LogMessageLevel.Error, null, exception); }
        public void WriteWarning(object obj) { WriteLogMessage(obj, LogMessageLevel.Warning, null); }
        public void WriteWarning(object obj, Exception exception) { WriteLogMessage(obj, LogMessageLevel.Warning, null, exception); }
        public void WriteInfo(object obj) { WriteLogMessage(obj, LogMessageLevel.Info, null); }
        public void WriteInfo(object obj, Exception exception) { WriteLogMessage(obj, LogMessageLevel.Info, null, exception); }
        public void WriteDebug(object obj) { WriteLogMessage(obj, LogMessageLevel.Debug, null); }
        public void WriteDebug(object obj, Exception exception) { WriteLogMessage(obj, LogMessageLevel.Debug, null, exception); }

        /// <summary>
        /// These overloads take an explicit caller, "assembly.class.method", which skips the stack
        /// lookup.
        /// </summary>
        public void WriteFatal(string message, string assemblyName, string className, string methodName)
        {
            WriteLogMessage(message, LogMessageLevel.Fatal, CalledMethod(assemblyName, className, methodName));
        }

        public void WriteError(string message, string assemblyName, string className, string methodName)
        {
            WriteLogMessage(message, LogMessageLevel.Error, CalledMethod(assemblyName, className, methodName));
        }

        public void WriteWarning(string message, string assemblyName, string className, string methodName)
        {
            WriteLogMessage(message, LogMessageLevel.Warning, CalledMethod(assemblyName, className, methodName));
        }

        public void WriteInfo(string message, string assemblyName, string className, string methodName)
        {
            WriteLogMessage(message, LogMessageLevel.Info, CalledMethod(assemblyName, className, methodName));
        }

        public void WriteDebug(string message, string assemblyName, string className, string methodName)
        {
            WriteLogMessage(message, LogMessageLevel.Debug, CalledMethod(assemblyName, className, methodName));
        }

        private static string CalledMethod(string assemblyName, string className, string methodName)
        {
            return string.Format("{0}.{1}.{2}", assemblyName, className, methodName);
        }

        /// <summary>
        /// "Class.Method message": the caller is taken from the stack (the frame above the public
        /// Write method) unless given, or unless the call came through the wrapper named. Lines after
        /// the first are indented; an exception's text is appended. If building the text fails, the
        /// raw object is returned.
        /// </summary>
        protected object GenerateLog4NetMessage(string wrapperLoggerName, object obj, string calledMethod, Exception ex = null)
        {
            try
            {
                if (string.IsNullOrEmpty(calledMethod) && !Environment.StackTrace.Contains(wrapperLoggerName + ".Write"))
                {
                    // Frames: 0 this method, 1 WriteLogMessage, 2 the public Write method, 3 its caller.
                    StackFrame[] frames = new StackTrace(false).GetFrames();
                    if (frames != null && frames.Length > 3)
                    {
                        var method = frames[3].GetMethod();
                        calledMethod = method.DeclaringType.Name + "." + method.Name;
                    }
                }

                string message = obj.ToString().Replace("\n", "\r\n\t\t");
                message = calledMethod + " " + message;
                if (ex != null)
                {
                    message = message + "\n\t\tStack Trace:" + ex.ToString().Replace("\n", "\r\n\t\t");
                }
                return message;
            }
            catch
            {
            }
            return obj;
        }
    }
}
