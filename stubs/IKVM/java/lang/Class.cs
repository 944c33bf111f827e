// Stand-in for java.lang.Class, java.lang.ClassLoader, java.lang.Package and java.lang.reflect (Method,
// Constructor, Field, Modifier, Array, Proxy, InvocationHandler, InvocationTargetException) over .NET reflection.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace java.lang
{
    [Serializable]
    public sealed class Class : Object
    {
        private static readonly ConcurrentDictionary<Type, Class> classes = new ConcurrentDictionary<Type, Class>();
        internal readonly Type type;
        private Class(Type type) { this.type = type; }

        public static Class of(Type t)
        {
            if (t == typeof(String)) t = typeof(string);
            else if (t == typeof(Object)) t = typeof(object);
            return classes.GetOrAdd(t, x => new Class(x));
        }

        internal Type Type => type;
        public static implicit operator Class(Type t) => t == null ? null : of(t);

        public string getName()
        {
            if (type == typeof(string)) return "java.lang.String";
            if (type == typeof(object)) return "java.lang.Object";
            if (type == typeof(int)) return "int";
            if (type == typeof(long)) return "long";
            if (type == typeof(double)) return "double";
            if (type == typeof(float)) return "float";
            if (type == typeof(bool)) return "boolean";
            if (type == typeof(short)) return "short";
            if (type == typeof(byte)) return "byte";
            if (type == typeof(char)) return "char";
            if (type.IsArray) return "[" + ArrayCode(type.GetElementType());
            return (type.FullName ?? type.Name).Replace('+', '$');
        }

        private static string ArrayCode(Type e)
        {
            if (e == typeof(int)) return "I";
            if (e == typeof(long)) return "J";
            if (e == typeof(double)) return "D";
            if (e == typeof(float)) return "F";
            if (e == typeof(bool)) return "Z";
            if (e == typeof(short)) return "S";
            if (e == typeof(byte)) return "B";
            if (e == typeof(char)) return "C";
            if (e.IsArray) return "[" + ArrayCode(e.GetElementType());
            return "L" + of(e).getName() + ";";
        }

        public string getSimpleName()
        {
            string n = getName();
            int i = global::System.Math.Max(n.LastIndexOf('.'), n.LastIndexOf('$'));
            return i < 0 ? n : n.Substring(i + 1);
        }

        /// <summary>
        /// Array descriptors such as "[I" are not mapped here and end in ClassNotFoundException,
        /// while Java's forName returns the array class for them.
        /// </summary>
        public static Class forName(string name)
        {
            if (name == null) throw new NullPointerException();
            if (name == "java.lang.String") return of(typeof(string));
            if (name == "java.lang.Object") return of(typeof(object));
            string clr = name.Replace('$', '+');
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(clr, false);
                if (t != null) return of(t);
            }
            throw new ClassNotFoundException(name);
        }
        public static Class forName(string name, ikvm.@internal.CallerID caller) => forName(name);
        public static Class forName(string name, bool initialize, ClassLoader loader) => forName(name);
        public static Class forName(string name, bool initialize, ClassLoader loader, ikvm.@internal.CallerID caller) => forName(name);

        /// <summary>
        /// Activator is told to accept non-public constructors, so a private no-argument
        /// constructor is used here, where Java's newInstance throws IllegalAccessException.
        /// </summary>
        public object newInstance()
        {
            try { return Activator.CreateInstance(type, true); }
            catch (MissingMethodException x) { throw new InstantiationException(x.Message); }
            catch (TargetInvocationException x) { throw x.InnerException; }
        }
        public object newInstance(ikvm.@internal.CallerID caller) => newInstance();
        public bool isInstance(object o) => o != null && type.IsInstanceOfType(o);
        public bool isAssignableFrom(Class c) => type.IsAssignableFrom(c.type);
        public bool isInterface() => type.IsInterface;
        public bool isArray() => type.IsArray;
        public bool isPrimitive() => type.IsPrimitive;
        /// <summary>
        /// For a primitive this gives the .NET base type ValueType, and for an array System.Array,
        /// where Java returns null and Object respectively.
        /// </summary>
        public Class getSuperclass() => type.BaseType == null || type.IsInterface ? null : of(type.BaseType);
        public Class getComponentType() => type.IsArray ? of(type.GetElementType()) : null;
        /// <summary>
        /// Only the public, abstract, final and interface bits are set; Java also reports private,
        /// protected and static for nested classes.
        /// </summary>
        public int getModifiers() => (type.IsPublic || type.IsNestedPublic ? 1 : 0) | (type.IsAbstract ? 0x400 : 0) | (type.IsSealed ? 0x10 : 0) | (type.IsInterface ? 0x200 : 0);
        public ClassLoader getClassLoader() => ClassLoader.getSystemClassLoader();
        public ClassLoader getClassLoader(ikvm.@internal.CallerID caller) => getClassLoader();
        public Package getPackage() => new Package(type.Namespace);
        /// <summary>
        /// The leading slash is dropped and the name is always resolved from the root, whereas Java
        /// resolves a name without a leading slash against the class's package.
        /// </summary>
        public java.io.InputStream getResourceAsStream(string name) => getClassLoader().getResourceAsStream(name.TrimStart('/'));
        public java.io.InputStream getResourceAsStream(string name, ikvm.@internal.CallerID caller) => getResourceAsStream(name);
        public java.net.URL getResource(string name) => getClassLoader().getResource(name.TrimStart('/'));
        public bool desiredAssertionStatus() => false;

        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        private static Type[] Types(Class[] p) => p == null ? Type.EmptyTypes : p.Select(c => c.type).ToArray();

        public reflect.Method getMethod(string name, Class[] parameterTypes)
        {
            MethodInfo m = type.GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static, null, Types(parameterTypes), null);
            if (m == null) throw new NoSuchMethodException(getName() + "." + name);
            return new reflect.Method(m);
        }
        public reflect.Method getMethod(string name, Class[] parameterTypes, ikvm.@internal.CallerID caller) => getMethod(name, parameterTypes);
        public reflect.Method getDeclaredMethod(string name, Class[] parameterTypes)
        {
            MethodInfo m = type.GetMethod(name, All | BindingFlags.DeclaredOnly, null, Types(parameterTypes), null);
            if (m == null) throw new NoSuchMethodException(getName() + "." + name);
            return new reflect.Method(m);
        }
        public reflect.Method getDeclaredMethod(string name, Class[] parameterTypes, ikvm.@internal.CallerID caller) => getDeclaredMethod(name, parameterTypes);
        public reflect.Method[] getMethods() => type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Select(m => new reflect.Method(m)).ToArray();
        public reflect.Constructor getConstructor(Class[] parameterTypes)
        {
            ConstructorInfo c = type.GetConstructor(BindingFlags.Public | BindingFlags.Instance, null, Types(parameterTypes), null);
            if (c == null) throw new NoSuchMethodException(getName() + ".<init>");
            return new reflect.Constructor(c);
        }
        public reflect.Constructor getConstructor(Class[] parameterTypes, ikvm.@internal.CallerID caller) => getConstructor(parameterTypes);
        public reflect.Constructor getDeclaredConstructor(Class[] parameterTypes)
        {
            ConstructorInfo c = type.GetConstructor(All & ~BindingFlags.Static, null, Types(parameterTypes), null);
            if (c == null) throw new NoSuchMethodException(getName() + ".<init>");
            return new reflect.Constructor(c);
        }
        public reflect.Constructor getDeclaredConstructor(Class[] parameterTypes, ikvm.@internal.CallerID caller) => getDeclaredConstructor(parameterTypes);
        public reflect.Field[] getFields() => type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Select(f => new reflect.Field(f)).ToArray();
        public reflect.Field[] getFields(ikvm.@internal.CallerID caller) => getFields();
        public reflect.Field getField(string name)
        {
            FieldInfo f = type.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            if (f == null) throw new NoSuchFieldException(name);
            return new reflect.Field(f);
        }
        public reflect.Field getField(string name, ikvm.@internal.CallerID caller) => getField(name);

        public override string toString() => (type.IsInterface ? "interface " : type.IsPrimitive ? "" : "class ") + getName();
        public override bool equals(object o) => ReferenceEquals(this, o);
        public override int hashCode() => type.GetHashCode();
    }

    public sealed class Package : Object
    {
        private readonly string name;
        internal Package(string name) { this.name = name ?? ""; }
        public string getName() => name;
        public string getImplementationVersion() => null;
    }

    /// <summary>Loads resources from the application folder and the loaded assemblies' manifest resources.</summary>
    public class ClassLoader : Object
    {
        private static readonly ClassLoader system = new ClassLoader();
        protected ClassLoader() { }
        public static ClassLoader getSystemClassLoader() => system;
        public Class loadClass(string name) => Class.forName(name);
        /// <summary>
        /// Unlike getResourceAsStream below, this looks only in the application folder and not in
        /// manifest resources, while Java's two methods search the same places.
        /// </summary>
        public java.net.URL getResource(string name)
        {
            string path = global::System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
            return global::System.IO.File.Exists(path) ? new java.net.URL("file", "", path) : null;
        }
        public java.io.InputStream getResourceAsStream(string name)
        {
            string path = global::System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
            if (global::System.IO.File.Exists(path)) return new java.io.FileInputStream(path);
            string dotted = name.Replace('/', '.');
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic) continue;
                // A resource is matched by name suffix, ignoring case, so the first manifest
                // resource ending with the dotted name wins; Java matches the full resource name.
                string res = a.GetManifestResourceNames().FirstOrDefault(r => r.EndsWith(dotted, StringComparison.OrdinalIgnoreCase));
                if (res != null) return new java.io.InputStreamWrapper(a.GetManifestResourceStream(res));
            }
            return null;
        }
        public static java.io.InputStream getSystemResourceAsStream(string name) => system.getResourceAsStream(name);
    }
}

namespace java.lang.reflect
{
    public static class Modifier
    {
        public const int PUBLIC = 1, PRIVATE = 2, PROTECTED = 4, STATIC = 8, FINAL = 0x10, ABSTRACT = 0x400, INTERFACE = 0x200;
        public static bool isStatic(int m) => (m & STATIC) != 0;
        public static bool isPublic(int m) => (m & PUBLIC) != 0;
        public static bool isFinal(int m) => (m & FINAL) != 0;
        public static bool isAbstract(int m) => (m & ABSTRACT) != 0;
    }

    public abstract class AccessibleObject : Object
    {
        public void setAccessible(bool flag) { }
    }

    public sealed class Method : AccessibleObject
    {
        internal readonly MethodInfo method;
        internal Method(MethodInfo m) { method = m; }
        public string getName() => method.Name;
        public int getModifiers() => (method.IsPublic ? Modifier.PUBLIC : 0) | (method.IsStatic ? Modifier.STATIC : 0) | (method.IsAbstract ? Modifier.ABSTRACT : 0);
        public Class getReturnType() => Class.of(method.ReturnType);
        public Class[] getParameterTypes() => method.GetParameters().Select(p => Class.of(p.ParameterType)).ToArray();
        public Class getDeclaringClass() => Class.of(method.DeclaringType);
        public object invoke(object target, object[] args)
        {
            ParameterInfo[] ps = method.GetParameters();
            object[] a = args == null ? new object[0] : (object[])args.Clone();
            for (int i = 0; i < a.Length && i < ps.Length; i++) a[i] = Unbox(a[i], ps[i].ParameterType);
            try { return Box(method.Invoke(target, a)); }
            catch (TargetInvocationException x) { throw new InvocationTargetException(x.InnerException); }
            catch (ArgumentException x) { throw new IllegalArgumentException(x.Message); }
        }
        public object invoke(object target, object[] args, ikvm.@internal.CallerID caller) => invoke(target, args);

        /// <summary>
        /// Only boolean, int, long, double, float and char targets are converted, and any Number
        /// goes to any of the numeric ones, so a Double passed for an int is truncated here where
        /// Java rejects narrowing with IllegalArgumentException; short and byte parameters get no
        /// conversion.
        /// </summary>
        internal static object Unbox(object v, Type t)
        {
            switch (v)
            {
                case Boolean b when t == typeof(bool): return b.booleanValue();
                case Number n when t == typeof(int): return n.intValue();
                case Number n when t == typeof(long): return n.longValue();
                case Number n when t == typeof(double): return n.doubleValue();
                case Number n when t == typeof(float): return n.floatValue();
                case Character c when t == typeof(char): return c.charValue();
                default: return v;
            }
        }

        internal static object Box(object v)
        {
            switch (v)
            {
                case bool b: return Boolean.valueOf(b);
                case int i: return Integer.valueOf(i);
                case long l: return Long.valueOf(l);
                case double d: return Double.valueOf(d);
                case float f: return Float.valueOf(f);
                case char c: return Character.valueOf(c);
                default: return v;
            }
        }
        public override string toString() => method.ToString();
    }

    public sealed class Constructor : AccessibleObject
    {
        private readonly ConstructorInfo ctor;
        internal Constructor(ConstructorInfo c) { ctor = c; }
        public object newInstance(object[] args)
        {
            ParameterInfo[] ps = ctor.GetParameters();
            object[] a = args == null ? new object[0] : (object[])args.Clone();
            for (int i = 0; i < a.Length && i < ps.Length; i++) a[i] = Method.Unbox(a[i], ps[i].ParameterType);
            try { return ctor.Invoke(a); }
            catch (TargetInvocationException x) { throw new InvocationTargetException(x.InnerException); }
        }
        public object newInstance(object[] args, ikvm.@internal.CallerID caller) => newInstance(args);
        public Class[] getParameterTypes() => ctor.GetParameters().Select(p => Class.of(p.ParameterType)).ToArray();
    }

    public sealed class Field : AccessibleObject
    {
        private readonly FieldInfo field;
        internal Field(FieldInfo f) { field = f; }
        public string getName() => field.Name;
        public int getModifiers() => (field.IsPublic ? Modifier.PUBLIC : 0) | (field.IsStatic ? Modifier.STATIC : 0) | (field.IsInitOnly || field.IsLiteral ? Modifier.FINAL : 0);
        public Class getType() => Class.of(field.FieldType);
        public object get(object target) => Method.Box(field.GetValue(target));
        public object get(object target, ikvm.@internal.CallerID caller) => get(target);
        public int getInt(object target) => Convert.ToInt32(field.GetValue(target));
        public int getInt(object target, ikvm.@internal.CallerID caller) => getInt(target);
        public long getLong(object target) => Convert.ToInt64(field.GetValue(target));
        public long getLong(object target, ikvm.@internal.CallerID caller) => getLong(target);
        public void set(object target, object value) => field.SetValue(target, Method.Unbox(value, field.FieldType));
        public void set(object target, object value, ikvm.@internal.CallerID caller) => set(target, value);
    }

    public static class Array
    {
        public static object newInstance(Class componentType, int length) => global::System.Array.CreateInstance(componentType.Type, length);
        public static object get(object array, int index) => Method.Box(((global::System.Array)array).GetValue(index));
        public static int getLength(object array) => ((global::System.Array)array).Length;
        /// <summary>
        /// The value is stored without unboxing, so putting an Integer into an int[] fails here
        /// with a .NET InvalidCastException, whereas Java's Array.set unwraps it.
        /// </summary>
        public static void set(object array, int index, object value) => ((global::System.Array)array).SetValue(value, index);
    }

    public interface InvocationHandler
    {
        object invoke(object proxy, Method method, object[] args);
    }

    public static class Proxy
    {
        /// <summary>Dynamic proxies of Java interfaces are not made here; the Java runtime's IllegalArgumentException
        /// for an interface it can't proxy is what the callers (Mac OS application hooks) get.</summary>
        public static object newProxyInstance(ClassLoader loader, Class[] interfaces, InvocationHandler h)
            => throw new IllegalArgumentException("interface " + (interfaces.Length > 0 ? interfaces[0].getName() : "") + " is not visible from class loader");
    }

    [Serializable]
    public class InvocationTargetException : ReflectiveOperationException
    {
        private readonly global::System.Exception target;
        public InvocationTargetException(global::System.Exception target) : base(null, target) { this.target = target; }
        public global::System.Exception getTargetException() => target;
        public override global::System.Exception getCause() => target;
    }
}
