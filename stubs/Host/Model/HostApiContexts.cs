// Stands in for how the native host attaches the managed API's context (NreApiContextWrapper) to a
// device or to the rules engine: a 16-byte block (20 for the engine) whose slots at +4, +8 and +12
// (and +16) hold GCHandles of managed objects: the Variable, the bound objects, the bound entities
// (and the engine's bound relations).
using System;
using System.Runtime.InteropServices;

namespace Host
{
    public static unsafe class HostApiContexts
    {
        /// <summary>The context block attached to a device or the engine, or null.</summary>
        public static void* Get(void* obj)
        {
            HostObject o = NativeHeap.Get<HostObject>(obj);
            return o == null ? null : (void*)o.ApiContextWrapper;
        }

        /// <summary>Constructor of a context block, in place: each managed slot gets an empty handle.</summary>
        public static void* Construct(void* memory)
        {
            *(int*)memory = 1;
            for (int offset = 4; offset <= 12; offset += 4)
                *(int*)((byte*)memory + offset) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
            return memory;
        }

        /// <summary>Attaches a context block; the engine's gets its fourth slot here.</summary>
        public static void Attach(void* obj, void* wrapper)
        {
            HostObject o = NativeHeap.Get<HostObject>(obj);
            if (o == null) return;
            if (o is HostRuleEngine && wrapper != null)
                *(int*)((byte*)wrapper + 16) = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
            o.ApiContextWrapper = (IntPtr)wrapper;
        }

        /// <summary>The context block of a device or the engine, made when missing.</summary>
        public static void* GetOrCreate(void* obj)
        {
            void* wrapper = Get(obj);
            if (wrapper == null && NativeHeap.Get<HostObject>(obj) != null)
            {
                wrapper = Construct(NativeHeap.Alloc(32));
                Attach(obj, wrapper);
            }
            return wrapper;
        }

        /// <summary>The managed object a slot's handle holds, or null.</summary>
        public static object Target(void* slot)
        {
            int handle = *(int*)slot;
            return handle == 0 ? null : GCHandle.FromIntPtr(new IntPtr(handle)).Target;
        }

        public static void SetTarget(void* slot, object value)
        {
            if (*(int*)slot == 0) *(int*)slot = (int)GCHandle.ToIntPtr(GCHandle.Alloc(value));
            else
            {
                GCHandle h = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
                h.Target = value;
            }
        }
    }
}
