// Stand-in for java.lang.Object, the Java "ghost" interfaces (Cloneable, Comparable, CharSequence, Iterable,
// Runnable) and the instance helpers IKVM gives code that calls Java methods on plain .NET objects.
using System;
using System.Runtime.CompilerServices;

namespace java.lang
{
    [Serializable]
    public class Object
    {
        public Object() { }

        public virtual bool equals(object o) => ReferenceEquals(this, o);
        public virtual int hashCode() => RuntimeHelpers.GetHashCode(this);
        public virtual string toString() => getClass().getName() + "@" + Integer.toHexString(hashCode());
        public virtual object clone()
        {
            if (!(this is Cloneable.__Interface)) throw new CloneNotSupportedException(getClass().getName());
            return MemberwiseClone();
        }
        protected internal virtual void finalize() { }
        public Class getClass() => Class.of(GetType());
        public void notify() { global::System.Threading.Monitor.Pulse(this); }
        public void notifyAll() { global::System.Threading.Monitor.PulseAll(this); }
        public void wait() { global::System.Threading.Monitor.Wait(this); }
        /// <summary>
        /// A timeout of 0 makes Monitor.Wait return at once unless the object is pulsed. Java's
        /// Object.wait(0) instead waits until notified, with no time limit.
        /// </summary>
        public void wait(long ms) { global::System.Threading.Monitor.Wait(this, TimeSpan.FromMilliseconds(ms)); }

        public override bool Equals(object o) => equals(o);
        public override int GetHashCode() => hashCode();
        public override string ToString() => toString();

        public static bool instancehelper_equals(object o, object other)
        {
            if (o is Object jo) return jo.equals(other);
            if (o is global::System.Exception) return ReferenceEquals(o, other);
            return o.Equals(other);
        }

        public static int instancehelper_hashCode(object o)
        {
            if (o is Object jo) return jo.hashCode();
            if (o is string s) return String.instancehelper_hashCode(s);
            if (o is global::System.Exception) return RuntimeHelpers.GetHashCode(o);
            return o.GetHashCode();
        }

        public static string instancehelper_toString(object o)
        {
            switch (o)
            {
                case Object jo: return jo.toString();
                case Throwable t: return t.toString();
                case global::System.Exception x: return x.GetType().FullName + (x.Message == null ? "" : ": " + x.Message);
                case bool b: return b ? "true" : "false";
                case double d: return Double.toString(d);
                case float f: return Float.toString(f);
                default: return o.ToString();
            }
        }

        public static Class instancehelper_getClass(object o)
        {
            if (o == null) throw new NullPointerException();
            return Class.of(o.GetType());
        }

        public static object instancehelper_clone(object o)
        {
            if (o is Object jo) return jo.clone();
            if (o is Array a) return a.Clone();
            throw new CloneNotSupportedException();
        }

        public static void instancehelper_notify(object o) { global::System.Threading.Monitor.Pulse(o); }
        public static void instancehelper_notifyAll(object o) { global::System.Threading.Monitor.PulseAll(o); }
        public static void instancehelper_wait(object o) { global::System.Threading.Monitor.Wait(o); }
    }

    /// <summary>java.lang.Cloneable as IKVM shows it: a value holding the object, with the marker interface inside.</summary>
    public struct Cloneable
    {
        public object __n419d09ce27d40ccf8a2fb2a7;
        public interface __Interface { }
        public static bool IsInstance(object o) => o is __Interface || o is Array;
        public static Cloneable Cast(object o)
        {
            if (o != null && !IsInstance(o)) throw new ClassCastException(o.GetType().FullName);
            Cloneable c; c.__n419d09ce27d40ccf8a2fb2a7 = o; return c;
        }
        public object ToObject() => __n419d09ce27d40ccf8a2fb2a7;
        public static implicit operator Cloneable(Array a) { Cloneable c; c.__n419d09ce27d40ccf8a2fb2a7 = a; return c; }
    }

    /// <summary>java.lang.CharSequence as IKVM shows it (strings are char sequences).</summary>
    public struct CharSequence
    {
        public object __n419d09ce27d40ccf8a2fb2a7;
        public interface __Interface { string toString(); }
        public static CharSequence Cast(object o)
        {
            if (o != null && !(o is string) && !(o is __Interface)) throw new ClassCastException(o.GetType().FullName);
            CharSequence c; c.__n419d09ce27d40ccf8a2fb2a7 = o; return c;
        }
        public object ToObject() => __n419d09ce27d40ccf8a2fb2a7;
        public override string ToString() => Object.instancehelper_toString(__n419d09ce27d40ccf8a2fb2a7);
        public static implicit operator CharSequence(string s) { CharSequence c; c.__n419d09ce27d40ccf8a2fb2a7 = s; return c; }
    }

    /// <summary>java.lang.Comparable; IKVM makes it global::System.IComparable, and __Helper compares any comparable.</summary>
    public interface Comparable : IComparable
    {
        public static class __Helper
        {
            public static int compareTo(IComparable c, object o)
            {
                if (c is string s) return String.instancehelper_compareTo(s, (string)o);
                return c.CompareTo(o);
            }
        }
    }

    public interface Iterable
    {
        java.util.Iterator iterator();
    }

    public interface Runnable
    {
        void run();
    }

    public interface AutoCloseable
    {
        void close();
    }
}
