// Stands in for the host's managed NXAPI library: NXBO, the base of the managed objects it makes for
// native objects, which finds the managed class standing for a native one by the
// NreManagedReplaceAttribute naming the native class; NXICO, its base of managed classes over native
// shapes; the shape interfaces they implement. Compiled into DxAPI.
using System;
using System.Linq;
using System.Reflection;
using Host;

namespace NXAPI
{
    /// <summary>Names the native class a managed class stands in for.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class NreManagedReplaceAttribute : Attribute
    {
        public NreManagedReplaceAttribute(string nativeClassName)
        {
            NativeClassName = nativeClassName;
        }

        public string NativeClassName { get; private set; }
    }

    public unsafe class NXBO
    {
        protected NXBO(void* pNative)
        {
            Native = (IntPtr)pNative;
        }

        public IntPtr Native { get; private set; }

        /// <summary>
        /// The managed object of the most derived managed class standing for the native object's
        /// class (or one of its bases); null for a null pointer or a class nothing stands for.
        /// </summary>
        public static NXBO GenerateAbstract(void* pNative)
        {
            if (pNative == null) return null;
            for (HostClass cls = NativeHeap.ClassOf(pNative); cls != null; cls = cls.Base)
            {
                string name = cls.Name;
                Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(SafeTypes)
                    .FirstOrDefault(t => t.GetCustomAttributes(typeof(NreManagedReplaceAttribute), false)
                        .Cast<NreManagedReplaceAttribute>().Any(a => a.NativeClassName == name) && typeof(NXBO).IsAssignableFrom(t));
                if (type != null)
                    return (NXBO)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                        null, new object[] { Pointer.Box(pNative, typeof(void*)) }, null);
            }
            return null;
        }

        private static Type[] SafeTypes(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }
    }

    /// <summary>The base of managed classes over the host's native shapes.</summary>
    public unsafe class NXICO : NXBO
    {
        protected NXICO(void* pNative) : base(pNative)
        {
        }
    }

    /// <summary>A shape the host draws.</summary>
    public interface NXIShape_Drawable
    {
    }

    /// <summary>A shape made of other shapes.</summary>
    public interface NXIShape_ComplexShape
    {
    }
}
