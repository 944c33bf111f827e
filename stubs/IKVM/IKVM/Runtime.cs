// Stand-in for IKVM.Runtime (ByteCodeHelper), ikvm.runtime.Util, ikvm.internal (CallerID, ClassLiteral,
// Serialization) and ikvm.lang.IterableEnumerator: the helpers ikvmc-converted code calls.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;

namespace IKVM.Runtime
{
    public static class ByteCodeHelper
    {
        [Flags]
        public enum MapFlags { None = 0, NoRemapping = 1, Unused = 2 }

        /// <summary>Gives the exception as the Java type T a catch block asks for, or null when it is not one.
        /// .NET exceptions raised by the runtime are seen as their Java counterparts.</summary>
        public static T MapException<T>(System.Exception x, MapFlags mode) where T : System.Exception
        {
            if (x is T t) return t;
            if ((mode & MapFlags.NoRemapping) != 0) return null;
            System.Exception mapped = Remap(x);
            return mapped as T;
        }

        internal static System.Exception Remap(System.Exception x)
        {
            switch (x)
            {
                case NullReferenceException _: return new java.lang.NullPointerException(x.Message);
                case InvalidCastException _: return new java.lang.ClassCastException(x.Message);
                case IndexOutOfRangeException _: return new java.lang.ArrayIndexOutOfBoundsException(x.Message);
                case ArgumentOutOfRangeException _: return new java.lang.IndexOutOfBoundsException(x.Message);
                case DivideByZeroException _: return new java.lang.ArithmeticException("/ by zero");
                case ArrayTypeMismatchException _: return new java.lang.ArrayStoreException(x.Message);
                case OutOfMemoryException _: return new java.lang.OutOfMemoryError(x.Message);
                case System.Threading.ThreadInterruptedException _: return new java.lang.InterruptedException(x.Message);
                case System.IO.IOException _: return new java.io.IOException(x.Message);
                case System.Security.SecurityException _: return new java.lang.SecurityException(x.Message);
                case NotSupportedException _: return new java.lang.UnsupportedOperationException(x.Message);
                default: return null;
            }
        }

        public static int d2i(double d)
        {
            if (double.IsNaN(d)) return 0;
            if (d >= int.MaxValue) return int.MaxValue;
            if (d <= int.MinValue) return int.MinValue;
            return (int)d;
        }

        public static long d2l(double d)
        {
            if (double.IsNaN(d)) return 0;
            if (d >= long.MaxValue) return long.MaxValue;
            if (d <= long.MinValue) return long.MinValue;
            return (long)d;
        }

        public static int f2i(float f) => d2i(f);
        public static long f2l(float f) => d2l(f);

        public static object multianewarray(RuntimeTypeHandle typeHandle, int[] lengths)
        {
            return Build(Type.GetTypeFromHandle(typeHandle), lengths, 0);
        }

        private static object Build(Type arrayType, int[] lengths, int i)
        {
            Type element = arrayType.GetElementType();
            // A negative length makes Array.CreateInstance throw ArgumentOutOfRangeException,
            // which MapException would present as IndexOutOfBoundsException, whereas a Java
            // multianewarray raises NegativeArraySizeException.
            Array a = Array.CreateInstance(element, lengths[i]);
            if (i + 1 < lengths.Length && element.IsArray)
                for (int k = 0; k < lengths[i]; k++) a.SetValue(Build(element, lengths, i + 1), k);
            return a;
        }
    }
}

namespace ikvm.runtime
{
    public static class Util
    {
        public static java.lang.Class getClassFromObject(object o) => java.lang.Object.instancehelper_getClass(o);
        public static java.lang.Class getClassFromTypeHandle(RuntimeTypeHandle handle) => java.lang.Class.of(Type.GetTypeFromHandle(handle));
        public static java.lang.Class getFriendlyClassFromType(Type type) => java.lang.Class.of(type);
    }
}

namespace ikvm.@internal
{
    /// <summary>Identifies the caller of a caller-sensitive Java method.</summary>
    public abstract class CallerID : java.lang.Object
    {
        protected CallerID() { }
        /// <summary>
        /// The type handle is ignored in this stub, so every CallerID made here carries no trace of
        /// the calling class, unlike IKVM's, which identifies the caller.
        /// </summary>
        public static CallerID create(RuntimeTypeHandle handle) => new Simple();
        private sealed class Simple : CallerID { }
    }

    /// <summary>The java.lang.Class of a type, as a Java class literal (T.class).</summary>
    public static class ClassLiteral<T>
    {
        public static java.lang.Class Value => java.lang.Class.of(typeof(T));
    }

    /// <summary>Java object serialization carried by .NET ISerializable: the fields of the converted classes go
    /// into the SerializationInfo by name; the contents of a Java collection or map go in as element arrays.</summary>
    public static class Serialization
    {
        private static bool Own(Type t) => t != null && t.Assembly != typeof(Serialization).Assembly && t != typeof(object);

        public static void writeObject(object obj, SerializationInfo info)
        {
            for (Type t = obj.GetType(); Own(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized) info.AddValue(t.FullName + ":" + f.Name, f.GetValue(obj), f.FieldType);
            if (obj is java.util.Map m)
            {
                info.AddValue("java.util.Map:keys", m.keySet().toArray());
                info.AddValue("java.util.Map:values", m.values().toArray());
            }
            else if (obj is java.util.Collection c)
                info.AddValue("java.util.Collection:elements", c.toArray());
            else if (obj is java.util.Date d)
                info.AddValue("java.util.Date:time", d.getTime());
        }

        public static void readObject(object obj, SerializationInfo info)
        {
            for (Type t = obj.GetType(); Own(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    try { f.SetValue(obj, info.GetValue(t.FullName + ":" + f.Name, f.FieldType)); }
                    catch (SerializationException) { }
                }
            try
            {
                if (obj is java.util.Map m)
                {
                    var keys = (object[])info.GetValue("java.util.Map:keys", typeof(object[]));
                    var values = (object[])info.GetValue("java.util.Map:values", typeof(object[]));
                    for (int i = 0; i < keys.Length; i++) m.put(keys[i], values[i]);
                }
                else if (obj is java.util.Collection c)
                    foreach (object o in (object[])info.GetValue("java.util.Collection:elements", typeof(object[]))) c.add(o);
                else if (obj is java.util.Date d)
                    d.setTime(info.GetInt64("java.util.Date:time"));
            }
            catch (SerializationException) { }
        }
    }
}

namespace ikvm.lang
{
    /// <summary>Lets foreach walk a java.lang.Iterable through its Java iterator.</summary>
    public sealed class IterableEnumerator : IEnumerator
    {
        private readonly java.lang.Iterable iterable;
        private java.util.Iterator iterator;
        private object current;

        public IterableEnumerator(java.lang.Iterable iterable) { this.iterable = iterable; iterator = iterable.iterator(); }

        public object Current => current;

        public bool MoveNext()
        {
            if (!iterator.hasNext()) return false;
            current = iterator.next();
            return true;
        }

        public void Reset() { iterator = iterable.iterator(); }
    }
}
