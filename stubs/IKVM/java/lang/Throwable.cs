// Stand-in for java.lang.Throwable and the Java exception and error classes the converted code throws and
// catches. Throwable is a global::System.Exception, as in IKVM.
using System;
using System.Runtime.Serialization;

namespace java.lang
{
    [Serializable]
    public class Throwable : global::System.Exception
    {
        private readonly string detailMessage;
        private global::System.Exception cause;
        private bool causeSet;

        public Throwable() : base() { }
        public Throwable(string message) : base(message) { detailMessage = message; }
        public Throwable(string message, global::System.Exception cause) : base(message, cause) { detailMessage = message; this.cause = cause; causeSet = true; }
        public Throwable(global::System.Exception cause) : base(cause == null ? null : instancehelper_toString(cause), cause)
        {
            detailMessage = cause == null ? null : instancehelper_toString(cause);
            this.cause = cause; causeSet = true;
        }
        protected Throwable(SerializationInfo info, StreamingContext context) : base(info, context) { detailMessage = base.Message; }

        public override string Message => getMessage() ?? "";
        public virtual string getMessage() => detailMessage;
        public virtual string getLocalizedMessage() => getMessage();
        public virtual global::System.Exception getCause() => cause ?? InnerException;
        public virtual global::System.Exception initCause(global::System.Exception c)
        {
            // Unlike Java, a cause equal to this exception is accepted rather than rejected with
            // IllegalArgumentException.
            if (causeSet) throw new IllegalStateException("Can't overwrite cause");
            cause = c; causeSet = true; return this;
        }
        public virtual string toString()
        {
            string m = getLocalizedMessage();
            return GetType().FullName + (m != null ? ": " + m : "");
        }
        public override string ToString() => toString();
        public virtual void printStackTrace() => printStackTrace(System.err);
        /// <summary>
        /// Prints the .NET stack trace text, not Java's tab-indented "at" lines, and causes follow
        /// as "Caused by:" entries.
        /// </summary>
        public virtual void printStackTrace(java.io.PrintStream s) => s.println(Describe(this));
        public virtual void printStackTrace(java.io.PrintWriter w) => w.println(Describe(this));
        /// <summary>
        /// Records nothing in this stub, where Java refills the stack trace at this point.
        /// </summary>
        public virtual global::System.Exception fillInStackTrace() => this;
        /// <summary>
        /// Frames come from where the .NET exception was thrown, so an exception not yet thrown
        /// gives an empty array, while Java captures the trace when the exception is built.
        /// </summary>
        public virtual StackTraceElement[] getStackTrace() => StackTraceElement.From(this);

        internal static string Describe(global::System.Exception x)
        {
            var sb = new global::System.Text.StringBuilder(instancehelper_toString(x));
            if (x.StackTrace != null) sb.Append(Environment.NewLine).Append(x.StackTrace);
            global::System.Exception c = instancehelper_getCause(x);
            if (c != null && c != x) sb.Append(Environment.NewLine).Append("Caused by: ").Append(Describe(c));
            return sb.ToString();
        }

        public static string instancehelper_getMessage(global::System.Exception x) => x is Throwable t ? t.getMessage() : x.Message;
        public static string instancehelper_getLocalizedMessage(global::System.Exception x) => x is Throwable t ? t.getLocalizedMessage() : x.Message;
        public static global::System.Exception instancehelper_getCause(global::System.Exception x) => x is Throwable t ? t.getCause() : x.InnerException;
        public static string instancehelper_toString(global::System.Exception x) => x is Throwable t ? t.toString() : x.GetType().FullName + (x.Message == null ? "" : ": " + x.Message);
        public static void instancehelper_printStackTrace(global::System.Exception x) => System.err.println(Describe(x));
        public static void instancehelper_printStackTrace(global::System.Exception x, java.io.PrintStream s) => s.println(Describe(x));
        public static void instancehelper_printStackTrace(global::System.Exception x, java.io.PrintWriter w) => w.println(Describe(x));
        public static StackTraceElement[] instancehelper_getStackTrace(global::System.Exception x) => StackTraceElement.From(x);
        public static global::System.Exception instancehelper_initCause(global::System.Exception x, global::System.Exception c) => x is Throwable t ? t.initCause(c) : x;
    }

    [Serializable]
    public sealed class StackTraceElement : Object
    {
        private readonly string className, methodName;
        private StackTraceElement(string c, string m) { className = c; methodName = m; }
        internal static StackTraceElement[] From(global::System.Exception x)
        {
            var frames = new global::System.Diagnostics.StackTrace(x, false).GetFrames() ?? new global::System.Diagnostics.StackFrame[0];
            var r = new StackTraceElement[frames.Length];
            for (int i = 0; i < frames.Length; i++)
            {
                var m = frames[i].GetMethod();
                r[i] = new StackTraceElement(m?.DeclaringType?.FullName, m?.Name);
            }
            return r;
        }
        public string getClassName() => className;
        public string getMethodName() => methodName;
        /// <summary>
        /// Gives only class and method; Java's form also carries file name and line number in
        /// parentheses, and this stub has no getters for them.
        /// </summary>
        public override string toString() => className + "." + methodName;
    }

    [Serializable] public class Exception : Throwable { protected Exception(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { } public Exception() { } public Exception(string m) : base(m) { } public Exception(string m, global::System.Exception c) : base(m, c) { } public Exception(global::System.Exception c) : base(c) { } }
    [Serializable] public class RuntimeException : Exception { protected RuntimeException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { } public RuntimeException() { } public RuntimeException(string m) : base(m) { } public RuntimeException(string m, global::System.Exception c) : base(m, c) { } public RuntimeException(global::System.Exception c) : base(c) { } }
    [Serializable] public class Error : Throwable { protected Error(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { } public Error() { } public Error(string m) : base(m) { } public Error(string m, global::System.Exception c) : base(m, c) { } public Error(global::System.Exception c) : base(c) { } }
    [Serializable] public class IllegalArgumentException : RuntimeException { protected IllegalArgumentException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { } public IllegalArgumentException() { } public IllegalArgumentException(string m) : base(m) { } public IllegalArgumentException(string m, global::System.Exception c) : base(m, c) { } public IllegalArgumentException(global::System.Exception c) : base(c) { } }
    [Serializable] public class IllegalStateException : RuntimeException { protected IllegalStateException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { } public IllegalStateException() { } public IllegalStateException(string m) : base(m) { } public IllegalStateException(string m, global::System.Exception c) : base(m, c) { } }
    [Serializable] public class UnsupportedOperationException : RuntimeException { protected UnsupportedOperationException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { } public UnsupportedOperationException() { } public UnsupportedOperationException(string m) : base(m) { } }
    [Serializable] public class NullPointerException : RuntimeException { public NullPointerException() { } public NullPointerException(string m) : base(m) { } }
    [Serializable] public class ClassCastException : RuntimeException { public ClassCastException() { } public ClassCastException(string m) : base(m) { } }
    [Serializable] public class ArithmeticException : RuntimeException { public ArithmeticException() { } public ArithmeticException(string m) : base(m) { } }
    [Serializable] public class ArrayStoreException : RuntimeException { public ArrayStoreException() { } public ArrayStoreException(string m) : base(m) { } }
    [Serializable] public class IndexOutOfBoundsException : RuntimeException { public IndexOutOfBoundsException() { } public IndexOutOfBoundsException(string m) : base(m) { } }
    [Serializable] public class ArrayIndexOutOfBoundsException : IndexOutOfBoundsException { public ArrayIndexOutOfBoundsException() { } public ArrayIndexOutOfBoundsException(string m) : base(m) { } public ArrayIndexOutOfBoundsException(int i) : base("Array index out of range: " + i) { } }
    [Serializable] public class StringIndexOutOfBoundsException : IndexOutOfBoundsException { public StringIndexOutOfBoundsException() { } public StringIndexOutOfBoundsException(string m) : base(m) { } public StringIndexOutOfBoundsException(int i) : base("String index out of range: " + i) { } }
    [Serializable] public class IllegalThreadStateException : IllegalArgumentException { public IllegalThreadStateException() { } public IllegalThreadStateException(string m) : base(m) { } }
    [Serializable] public class NumberFormatException : IllegalArgumentException { public NumberFormatException() { } public NumberFormatException(string m) : base(m) { } }
    [Serializable] public class SecurityException : RuntimeException { protected SecurityException(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { } public SecurityException() { } public SecurityException(string m) : base(m) { } public SecurityException(string m, global::System.Exception c) : base(m, c) { } public SecurityException(global::System.Exception c) : base(c) { } }
    [Serializable] public class CloneNotSupportedException : Exception { public CloneNotSupportedException() { } public CloneNotSupportedException(string m) : base(m) { } }
    [Serializable] public class InterruptedException : Exception { public InterruptedException() { } public InterruptedException(string m) : base(m) { } }
    [Serializable] public class ReflectiveOperationException : Exception { public ReflectiveOperationException() { } public ReflectiveOperationException(string m) : base(m) { } public ReflectiveOperationException(string m, global::System.Exception c) : base(m, c) { } }
    [Serializable] public class ClassNotFoundException : ReflectiveOperationException { public ClassNotFoundException() { } public ClassNotFoundException(string m) : base(m) { } public ClassNotFoundException(string m, global::System.Exception c) : base(m, c) { } }
    [Serializable] public class IllegalAccessException : ReflectiveOperationException { public IllegalAccessException() { } public IllegalAccessException(string m) : base(m) { } }
    [Serializable] public class InstantiationException : ReflectiveOperationException { public InstantiationException() { } public InstantiationException(string m) : base(m) { } }
    [Serializable] public class NoSuchMethodException : ReflectiveOperationException { public NoSuchMethodException() { } public NoSuchMethodException(string m) : base(m) { } }
    [Serializable] public class NoSuchFieldException : ReflectiveOperationException { public NoSuchFieldException() { } public NoSuchFieldException(string m) : base(m) { } }
    [Serializable] public class LinkageError : Error { public LinkageError() { } public LinkageError(string m) : base(m) { } }
    [Serializable] public class IncompatibleClassChangeError : LinkageError { public IncompatibleClassChangeError() { } public IncompatibleClassChangeError(string m) : base(m) { } }
    [Serializable] public class AbstractMethodError : IncompatibleClassChangeError { public AbstractMethodError() { } public AbstractMethodError(string m) : base(m) { } }
    [Serializable] public class NoClassDefFoundError : LinkageError { public NoClassDefFoundError() { } public NoClassDefFoundError(string m) : base(m) { } }
    [Serializable] public class VirtualMachineError : Error { public VirtualMachineError() { } public VirtualMachineError(string m) : base(m) { } }
    [Serializable] public class InternalError : VirtualMachineError { public InternalError() { } public InternalError(string m) : base(m) { } }
    [Serializable] public class OutOfMemoryError : VirtualMachineError { public OutOfMemoryError() { } public OutOfMemoryError(string m) : base(m) { } }
    /// <summary>
    /// Unlike Java, a Throwable passed here only becomes the message text and is not set as the
    /// cause.
    /// </summary>
    [Serializable] public class AssertionError : Error { public AssertionError() { } public AssertionError(object m) : base(String.valueOf(m)) { } }
}
