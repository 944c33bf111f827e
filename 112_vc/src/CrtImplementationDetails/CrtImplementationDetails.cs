/*
 * Defines the exception types raised when a module fails to load, plus a process-wide stack of
 * shutdown handlers. ModuleLoadExceptionHandlerException carries a second, nested exception
 * alongside the inner one. It saves that exception under the serialization key "NestedException"
 * and prints both exceptions in ToString. ModuleUninitializer is a singleton Stack built by its
 * static constructor, and its private constructor subscribes one method to DomainUnload and
 * ProcessExit. AddHandler pushes delegates under a shared static lock, and when either event fires
 * the stack is walked under that same lock, so handlers run newest-first and cannot be pushed
 * while they run.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

namespace CrtImplementationDetails
{
    [Serializable]
    internal class Exception : System.Exception
    {
        protected Exception(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        public Exception(string message, System.Exception innerException) : base(message, innerException)
        {
        }
        public Exception(string message) : base(message)
        {
        }
    }
    [Serializable]
    internal class ModuleLoadException : System.Exception
    {
        public const string Nested = "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n";
        protected ModuleLoadException(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
        public ModuleLoadException(string message, System.Exception innerException)
          : base(message, innerException)
        {
        }
        public ModuleLoadException(string message)
          : base(message)
        {
        }
    }
    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// Slot 0 is the runtime type, 1 the message, 2 the inner exception text and 3 the nested
        /// exception text.
        /// </summary>
        private const string formatString = "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n--- End of primary exception ---\n\n--- Start of nested exception ---\n{3}\n--- End of nested exception ---\n";
        private System.Exception nestedException;
        protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
            // Reads back the value that GetObjectData stores, so the key string here must match
            // the one used there.
            this.nestedException = (System.Exception)info.GetValue("NestedException", typeof(System.Exception));
        }
        public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException)
          : base(message, innerException)
        {
            this.nestedException = nestedException;
        }
        public System.Exception NestedException
        {
            get
            {
                return this.nestedException;
            }
            set
            {
                this.nestedException = value;
            }
        }
        public override string ToString()
        {
            // A missing inner or nested exception prints as an empty section between its start and
            // end markers rather than failing.
            string r = InnerException != null ? InnerException.ToString() : string.Empty;
            string m = NestedException != null ? NestedException.ToString() : string.Empty;
            object[] p = new object[4]
            {
        this.GetType(),
        this.Message ?? string.Empty,
        r ?? string.Empty,
        m ?? string.Empty
            };
            return string.Format(ModuleLoadExceptionHandlerException.formatString, p);
        }
        [SecurityCritical]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // Added after the base data so the protected deserializing constructor can restore the
            // nested exception.
            info.AddValue("NestedException", this.NestedException, typeof(System.Exception));
        }
    }
    internal class ModuleUninitializer : System.Collections.Stack
    {
        /// <summary>
        /// Shared by AddHandler and SingletonDomainUnload, so a push can never interleave with the
        /// loop that runs the handlers.
        /// </summary>
        private static object @lock = new object();
        /// <summary>
        /// The single instance, assigned once by the static constructor; handlers are added through
        /// it.
        /// </summary>
        internal static ModuleUninitializer _ModuleUninitializer;
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                // Passing lockTaken by ref lets the finally block release the monitor only if it
                // was actually acquired.
                Monitor.Enter(ModuleUninitializer.@lock, ref lockTaken);
                // Prepares the delegate ahead of time so invoking it during unload does not first
                // have to prepare its target.
                RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(ModuleUninitializer.@lock);
            }
        }
        [SecurityCritical]
        static ModuleUninitializer()
        {
            // Constructing the instance is what subscribes it to the domain events, so the first
            // touch of this type arms the shutdown hook.
            _ModuleUninitializer = new ModuleUninitializer();
        }
        [SecuritySafeCritical]
        private ModuleUninitializer()
        {
            EventHandler eventHandler = new EventHandler(this.SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += eventHandler;
            // One handler serves both events, and nothing is popped when it runs, so each event
            // that fires walks the whole stack.
            AppDomain.CurrentDomain.ProcessExit += eventHandler;
        }
        [PrePrepareMethod]
        [SecurityCritical]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool lockTaken = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(ModuleUninitializer.@lock, ref lockTaken);
                // A Stack enumerates from the most recently pushed item, so if A is pushed and
                // then B, B runs before A.
                IEnumerator enumerator = this.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                        ((EventHandler)enumerator.Current)(source, arguments);
                }
                finally
                {
                    // Disposes the enumerator only when it implements IDisposable; the lock is
                    // still released by the outer finally.
                    if (enumerator is IDisposable disposable)
                        disposable.Dispose();
                }
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(ModuleUninitializer.@lock);
            }
        }
    }
    [Serializable]
    internal class OpenMPWithMultipleAppdomainsException : System.Exception
    {
        protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context)
          : base(info, context)
        {
        }
        public OpenMPWithMultipleAppdomainsException()
        {
        }
    }
}
