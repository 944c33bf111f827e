/*
 * Structs with sequential layout, so each field sits in memory in declaration order, linked by raw
 * pointers: iph80a1 points to iph80ci pointers, iph80ci to iph80cx pointers, iph80cx to iph80a4
 * and iph80ct, iph80a4 to iph80bo, and iph80bo to iph80x. Small structs such as iph80e, iph80s,
 * iph80ar and iph80ba are embedded by value, so their size adds directly to the struct that holds
 * them. Reordering, adding or retyping any field moves every offset after it.
 */
using System;
using System.Runtime.InteropServices;

namespace nsoftware.core {

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80a1
    {
        internal int a;
        internal iph80s b;
        internal int c;
        /// <summary>
        /// Pointer to pointer: reaching an iph80ci takes two dereferences.
        /// </summary>
        internal unsafe iph80ci** d;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80a4
    {
        internal int a;
        internal unsafe byte* b;
        internal uint c;
        internal unsafe iph80bo* d;
        internal unsafe void* e;
    }

    /// <summary>
    /// Field sizes 1, 1, 2 and 4 line up with no padding under default packing, giving 8 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80am
    {
        internal byte a;
        internal byte b;
        internal short c;
        internal int d;
    }

    /// <summary>
    /// Takes and returns plain object, so a value-type state is boxed and the caller must cast the
    /// result.
    /// </summary>
    internal delegate object iph80aq(object state);

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80ar
    {
        internal unsafe byte* a;
        internal iph80e b;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80as
    {
        internal int a;
        internal iph80e b;
        internal iph80bx c;
        internal int d;
        internal unsafe void* e;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80av
    {
        internal int a;
        internal int b;
        internal int c;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80ba
    {
        internal int a;
        internal unsafe byte* b;
        internal int c;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80bo
    {
        internal uint a;
        internal iph80e b;
        internal iph80ar c;
        internal iph80e d;
        /// <summary>
        /// Written in full because nsoftware.Sys.Internal.Private is not imported here; each
        /// embedded iph80g adds two uints, 8 bytes.
        /// </summary>
        internal nsoftware.Sys.Internal.Private.iph80g e;
        internal nsoftware.Sys.Internal.Private.iph80g f;
        internal iph80e g;
        internal iph80bx h;
        internal iph80ba i;
        internal iph80ba j;
        internal uint k;
        internal unsafe iph80x* l;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80bx
    {
        internal iph80ar a;
        internal iph80ba b;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80by
    {
        internal int a;
        internal unsafe sbyte* b;
        internal unsafe char* c;
        internal int d;
        internal int e;
        internal iph80e f;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80cg
    {
        internal uint a;
        internal iph80ct b;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80ci
    {
        internal int a;
        internal iph80s b;
        internal int c;
        internal unsafe iph80cx** d;
        internal unsafe void* e;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80ct
    {
        internal uint a;
        internal unsafe sbyte** b;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80cx
    {
        internal int a;
        internal unsafe iph80a4* b;
        internal iph80s c;
        internal nint d;
        internal unsafe iph80ct* e;
        internal unsafe iph80ct* f;
        internal unsafe char* g;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80dh
    {
        internal int a;
        internal iph80cg b;
    }

    /// <summary>
    /// nint follows the process word size, so with default packing this struct is 8 bytes in a
    /// 32-bit process and 16 in a 64-bit one (4 for a, 4 padding, 8 for b), and every struct
    /// embedding it changes size with it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80e
    {
        internal int a;
        internal nint b;
    }

    /// <summary>
    /// Size = 512 fixes the struct at 512 bytes whatever its fields add up to, leaving extra space
    /// after g.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 512)]
    internal struct iph80n
    {
        internal unsafe char* a;
        internal unsafe char* b;
        internal uint c;
        internal uint d;
        internal uint e;
        internal unsafe void* f;
        internal uint g;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80s
    {
        internal int a;
        internal int b;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct iph80x
    {
        internal unsafe byte* a;
        internal bool b;
        internal iph80e c;
    }
}
