// Stands in for the C++/CLI runtime support every mixed assembly carries (<CrtImplementationDetails>):
// module start-up state, load exceptions and the unload handlers.
// Compiled into 153.
using System;
using System.Collections;

namespace CrtImplementationDetails
{
    internal enum Progress
    {
        Initial = 0,
        Started = 1,
        Completed = 2
    }

    /// <summary>The module's language-support record; start-up is driven by the host stand-in.</summary>
    internal struct LanguageSupport
    {
    }

    internal class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message) : base(message)
        {
        }

        public ModuleLoadException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public Exception NestedException { get; set; }
    }

    /// <summary>Handlers run when the application domain unloads, last added first.</summary>
    internal class ModuleUninitializer : Stack
    {
        internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        private ModuleUninitializer()
        {
            AppDomain.CurrentDomain.DomainUnload += (s, e) => Run(s, e);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Run(s, e);
        }

        internal void AddHandler(EventHandler handler)
        {
            lock (this) Push(handler);
        }

        private void Run(object sender, EventArgs e)
        {
            lock (this)
            {
                while (Count > 0) ((EventHandler)Pop())(sender, e);
            }
        }
    }
}
