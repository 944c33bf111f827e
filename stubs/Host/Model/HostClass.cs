// Stands in for the native host's MFC run-time classes (CRuntimeClass, IsKindOf): each host object
// names its class, and a class knows its base.
using System.Collections.Generic;

namespace Host
{
    public class HostClass
    {
        private static readonly Dictionary<string, HostClass> classes = new Dictionary<string, HostClass>();

        public string Name { get; private set; }
        public HostClass Base { get; private set; }

        private HostClass(string name, HostClass baseClass)
        {
            Name = name;
            Base = baseClass;
        }

        public static readonly HostClass CObject = Define("CObject", null);
        public static readonly HostClass NXIBase = Define("NXIBase", CObject);
        public static readonly HostClass ElterixDevice = Define("ElterixDevice", NXIBase);
        public static readonly HostClass NreDevice = Define("NreDevice", ElterixDevice);
        public static readonly HostClass NreLinkDevice = Define("NreLinkDevice", NreDevice);
        public static readonly HostClass NreLibraryDeviceBase = Define("NreLibraryDeviceBase", ElterixDevice);
        public static readonly HostClass NreLibraryDevice = Define("NreLibraryDevice", NreLibraryDeviceBase);
        /// <summary>Drawing-only objects (text, shapes) that are no devices of the project.</summary>
        public static readonly HostClass NreGraphicDevice = Define("NreGraphicDevice", ElterixDevice);
        public static readonly HostClass NreApiProperty = Define("NreApiProperty", NXIBase);
        public static readonly HostClass NreApiPropArray = Define("NreApiPropArray", NreApiProperty);
        public static readonly HostClass NreApiAttribute = Define("NreApiAttribute", NXIBase);
        public static readonly HostClass NreRuleRuntime = Define("NreRuleRuntime", NXIBase);
        public static readonly HostClass ClrRuleRuntime = Define("ClrRuleRuntime", NreRuleRuntime);
        public static readonly HostClass ClrSimpleRuleRuntime = Define("ClrSimpleRuleRuntime", NreRuleRuntime);
        public static readonly HostClass ClrNreRule = Define("ClrNreRule", CObject);

        /// <summary>
        /// A name defined before gives back its first class and ignores the base passed here. MFC
        /// has no such call: IMPLEMENT_DYNAMIC fixes each class's base in its static CRuntimeClass
        /// when the program is built.
        /// </summary>
        public static HostClass Define(string name, HostClass baseClass)
        {
            lock (classes)
            {
                HostClass c;
                if (!classes.TryGetValue(name, out c))
                {
                    c = new HostClass(name, baseClass);
                    classes[name] = c;
                }
                return c;
            }
        }

        public bool IsDerivedFrom(HostClass other)
        {
            for (HostClass c = this; c != null; c = c.Base)
                if (c == other) return true;
            return false;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>A native CObject of the host: an object with a run-time class.</summary>
    public class HostObject
    {
        public HostClass Class { get; set; }
        /// <summary>The managed API's context block attached to the object (NreApiContextWrapper*), or zero.</summary>
        public System.IntPtr ApiContextWrapper { get; set; }

        public HostObject(HostClass cls)
        {
            Class = cls;
        }

        /// <summary>
        /// An object with a null class is kind of no class here, whereas in MFC every CObject
        /// returns a run-time class to compare.
        /// </summary>
        public bool IsKindOf(HostClass cls)
        {
            return Class != null && Class.IsDerivedFrom(cls);
        }
    }
}
