// Stands in for the native host's memory: its heap (operator new/delete, malloc/free), the way a
// native pointer names a host object, and the host's string storage (ATL CString buffers).
// The host was a 32-bit program and the wrappers read its pointers as 32-bit ints, so on a 64-bit
// Linux the heap is taken from the low 2 GB (mmap MAP_32BIT), where such pointers still fit.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Host
{
    public static unsafe class NativeHeap
    {
        private const int Magic = 0x54534F48; // "HOST"
        private static readonly object gate = new object();
        private static readonly Dictionary<object, IntPtr> pointers = new Dictionary<object, IntPtr>(new RefEq());
        private static readonly List<object> objects = new List<object> { null };
        private static readonly HashSet<IntPtr> blocks = new HashSet<IntPtr>();
        private static readonly List<IntPtr> strings = new List<IntPtr>();
        private static byte* arena, arenaEnd;

        [DllImport("libc", SetLastError = true)]
        private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

        /// <summary>Zeroed block of the native heap (operator new / malloc). Blocks are not reused.</summary>
        public static void* Alloc(uint size)
        {
            size = (Math.Max(size, 1u) + 15u) & ~15u;
            lock (gate)
            {
                if (arena == null || arena + size > arenaEnd) NewArena(Math.Max(size, 16u << 20));
                byte* p = arena;
                arena += size;
                for (uint i = 0; i < size; i++) p[i] = 0;
                return p;
            }
        }

        /// <summary>operator delete / free: the block goes back to the host, which keeps it.</summary>
        public static void Free(void* p)
        {
        }

        private static void NewArena(uint size)
        {
            IntPtr p = IntPtr.Zero;
            if (IntPtr.Size == 8 && Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // PROT_READ|PROT_WRITE, MAP_PRIVATE|MAP_ANONYMOUS|MAP_32BIT
                try { p = mmap(IntPtr.Zero, (UIntPtr)size, 3, 0x02 | 0x20 | 0x40, -1, IntPtr.Zero); }
                catch (Exception) { p = IntPtr.Zero; }
                if (p == new IntPtr(-1)) p = IntPtr.Zero;
            }
            if (p == IntPtr.Zero) p = Marshal.AllocHGlobal((int)size);
            arena = (byte*)p;
            arenaEnd = arena + size;
        }

        /// <summary>
        /// The native pointer of a host object: one stable block per object, of the given size,
        /// whose 8-byte header (just before the pointer) names the object.
        /// </summary>
        public static void* Ptr(object o, uint size = 64)
        {
            if (o == null) return null;
            lock (gate)
            {
                IntPtr p;
                if (!pointers.TryGetValue(o, out p))
                {
                    int* block = (int*)Alloc(size + 8);
                    block[0] = Magic;
                    block[1] = objects.Count;
                    blocks.Add((IntPtr)block);
                    objects.Add(o);
                    p = (IntPtr)(block + 2);
                    pointers[o] = p;
                }
                return (void*)p;
            }
        }

        /// <summary>The host object a native pointer names, or null when it names none of type T.</summary>
        public static T Get<T>(void* p) where T : class
        {
            if (p == null) return null;
            int* block = (int*)p - 2;
            lock (gate)
            {
                if (!IsOurs(block) || block[0] != Magic || block[1] <= 0 || block[1] >= objects.Count) return null;
                return objects[block[1]] as T;
            }
        }

        private static readonly Dictionary<IntPtr, HostClass> rawClasses = new Dictionary<IntPtr, HostClass>();

        /// <summary>
        /// Records the run-time class of a native object the wrappers built in raw memory (operator
        /// new, then its constructor), so IsKindOf can answer for it.
        /// </summary>
        public static void SetClass(void* p, HostClass cls)
        {
            lock (gate) rawClasses[(IntPtr)p] = cls;
        }

        /// <summary>The run-time class of a native object: a host object's, or one recorded by SetClass.</summary>
        public static HostClass ClassOf(void* p)
        {
            HostObject o = Get<HostObject>(p);
            if (o != null) return o.Class;
            HostClass c;
            lock (gate) return rawClasses.TryGetValue((IntPtr)p, out c) ? c : null;
        }

        /// <summary>Forgets the object a pointer names (the native object was deleted).</summary>
        public static void Release(void* p)
        {
            int* block = (int*)p - 2;
            lock (gate)
            {
                if (p == null || !IsOurs(block) || block[0] != Magic) return;
                object o = objects[block[1]];
                if (o != null) pointers.Remove(o);
                objects[block[1]] = null;
                block[0] = 0;
            }
        }

        private static bool IsOurs(int* block)
        {
            return blocks.Contains((IntPtr)block);
        }

        /// <summary>Stores a string in host memory; the 32-bit handle is what a CString slot holds.</summary>
        public static int NewString(string s)
        {
            lock (gate)
            {
                if (strings.Count == 0) strings.Add(Marshal.StringToHGlobalUni(""));
                strings.Add(Marshal.StringToHGlobalUni(s ?? ""));
                return strings.Count - 1;
            }
        }

        /// <summary>The characters of a stored string; handle 0 (a slot never written) is "".</summary>
        public static char* Chars(int handle)
        {
            lock (gate)
            {
                if (strings.Count == 0) strings.Add(Marshal.StringToHGlobalUni(""));
                if (handle < 0 || handle >= strings.Count) handle = 0;
                return (char*)strings[handle];
            }
        }

        private class RefEq : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
        }
    }
}
