/*
 * Defines serializable exception types for module load failures, plus a process-wide stack of
 * cleanup handlers. The single ModuleUninitializer is built by a static field initializer, and its
 * constructor subscribes one callback to both domain unload and process exit. AddHandler pushes
 * handlers under a shared lock, and the unload callback takes the same lock to run them.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Runtime.Serialization;
using System.Threading;

namespace CrtImplementationDetails {
[Serializable]
class Exception : System.Exception {
    protected Exception(SerializationInfo info, StreamingContext context) : base(info, context) {}
    public Exception(string message, System.Exception innerException) : base(message, innerException) {}
    public Exception(string message) : base(message) {}
};


[Serializable]
class ModuleLoadException : System.Exception {
    protected ModuleLoadException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    public const string Nested = @"A nested exception occurred after the primary exception that caused the C++ module to fail to load.
";
    public ModuleLoadException(string message, System.Exception innerException) : base(message, innerException) {}
    public ModuleLoadException(string message) : base(message) {}
};

[Serializable]
class ModuleLoadExceptionHandlerException : ModuleLoadException {
    /// <summary>
    /// Restores the nested exception from the value that GetObjectData stores under the key
    /// "NestedException", which is the text that nameof produces here, so both sides must keep that
    /// name.
    /// </summary>
    protected ModuleLoadExceptionHandlerException(SerializationInfo info, StreamingContext context) : base(info, context) {NestedException = (System.Exception)info.GetValue(nameof(NestedException), typeof(System.Exception));}
    System.Exception m_NestedException;
    public ModuleLoadExceptionHandlerException(string message, System.Exception innerException, System.Exception nestedException) : base(message, innerException) {NestedException = nestedException;}
    public System.Exception NestedException {
    get{return m_NestedException;}
    set{m_NestedException = value;}
    }
    /// <summary>
    /// Placeholders: {0} is the exception type, {1} the message, {2} the inner exception text and
    /// {3} the nested exception text.
    /// </summary>
    const string formatString = @"
{0}: {1}
--- Start of primary exception ---
{2}
--- End of primary exception ---

--- Start of nested exception ---
{3}
--- End of nested exception ---
";
    public override string ToString(){
        // A missing inner or nested exception becomes an empty string, so its section still
        // appears in the output, just with nothing between the markers.
        string innerExceptionText = InnerException != null ? InnerException.ToString() : string.Empty;
        string nestedExceptionText = NestedException != null ? NestedException.ToString() : string.Empty;
        return string.Format(formatString, this.GetType(), this.Message ??String.Empty, innerExceptionText ?? String.Empty, nestedExceptionText ?? String.Empty);
    }
    [SecurityCritical]
    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
        base.GetObjectData(info,context);
        // The key must match the name read back by the serialization constructor, or
        // deserialization loses the nested exception.
        info.AddValue("NestedException",NestedException,typeof(System.Exception));
    }
};

internal class ModuleUninitializer : System.Collections.Stack {
    /// <summary>
    /// Serializes handler pushes with the walk over the stack at unload time.
    /// </summary>
    volatile static object @lock = new object();
    [SecuritySafeCritical]
    internal void AddHandler(EventHandler handler) {
        bool gotLock = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            RuntimeHelpers.PrepareConstrainedRegions();
            // gotLock is set only once the lock is actually held, so the finally block releases
            // only a lock it owns, even if an exception occurs during Enter.
            Monitor.Enter(@lock, ref gotLock);
            // Prepares the handler ahead of time so it can be invoked from the constrained unload
            // path.
            RuntimeHelpers.PrepareDelegate(handler);
            Push(handler);
        } finally {
            if (gotLock) {
                Monitor.Exit(@lock);
            }
        }
    }
    /// <summary>
    /// Created once, during type initialization; constructing it is what registers the unload
    /// callbacks.
    /// </summary>
    volatile internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();
    [SecurityCritical]
    [PrePrepareMethod()]
    void SingletonDomainUnload(System.Object source, EventArgs arguments) {
        bool gotLock = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            RuntimeHelpers.PrepareConstrainedRegions();
            Monitor.Enter(@lock, ref gotLock);
            // Enumerating a Stack yields the newest item first, so handlers run in reverse order
            // of registration: if A is added and then B, B runs before A.
            foreach(EventHandler eventHandler in this) {
                eventHandler.Invoke(source,arguments);
            }
        } finally {
            if (gotLock) {
                Monitor.Exit(@lock);
            }
        }
    }
    [SecuritySafeCritical]
    ModuleUninitializer() {
        EventHandler eventHandler = new EventHandler(this.SingletonDomainUnload);
        // bind notification events to later call the singleton that was created
        AppDomain.CurrentDomain.DomainUnload += eventHandler;
        // DomainUnload is not raised for the default application domain, so ProcessExit is also
        // hooked to reach the handlers when the process ends.
        AppDomain.CurrentDomain.ProcessExit += eventHandler;
    }
};

[Serializable]
class OpenMPWithMultipleAppdomainsException : System.Exception {
    protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context) : base(info, context) {}
    public OpenMPWithMultipleAppdomainsException() {}
};

}
