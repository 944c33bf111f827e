/*
 * Records each logging call as a level tag followed by the message text, so tests can assert both
 * on what was logged and on text that must never appear.
 */
using System;
using System.Collections.Generic;
using JalreTix.interfaces;

namespace Solbetia.Security.Tests
{
    /// <summary>Keeps what the service logs, one line per call, as "LEVEL text".</summary>
    class ListLogger : ILogger
    {
        public readonly List<string> Lines = new List<string>();
        /// <summary>
        /// Concatenation uses the object's string form, so a null message leaves just the level and
        /// a space; exceptions passed to the overloads are dropped.
        /// </summary>
        void Add(string level, object obj) => Lines.Add(level + " " + obj);
        public void WriteFatal(object obj) => Add("FATAL", obj);
        public void WriteFatal(object obj, Exception exception) => Add("FATAL", obj);
        public void WriteError(object obj) => Add("ERROR", obj);
        public void WriteError(object obj, Exception exception) => Add("ERROR", obj);
        public void WriteWarning(object obj) => Add("WARN", obj);
        public void WriteWarning(object obj, Exception exception) => Add("WARN", obj);
        public void WriteInfo(object obj) => Add("INFO", obj);
        public void WriteInfo(object obj, Exception exception) => Add("INFO", obj);
        public void WriteDebug(object obj) => Add("DEBUG", obj);
        public void WriteDebug(object obj, Exception exception) => Add("DEBUG", obj);
        /// <summary>
        /// The overloads that carry assembly, class and method names keep only the message, so a
        /// line looks the same whichever overload the code used.
        /// </summary>
        public void WriteFatal(string message, string assemblyName, string className, string methodName) => Add("FATAL", message);
        public void WriteError(string message, string assemblyName, string className, string methodName) => Add("ERROR", message);
        public void WriteWarning(string message, string assemblyName, string className, string methodName) => Add("WARN", message);
        public void WriteInfo(string message, string assemblyName, string className, string methodName) => Add("INFO", message);
        public void WriteDebug(string message, string assemblyName, string className, string methodName) => Add("DEBUG", message);
    }
}
