// Stands in for the native host's list of VARIANT parameters (CList<CComVariant>, "eq") as
// RuleInvoker walks it from managed code: a count and a chain of nodes each pointing at a VARIANT.
// Module1 sees the same list as the native struct eq (global namespace). Compiled into 153.
using System;

namespace NreAPI
{
    internal class eq
    {
        public int number;
        public CNode head;

        internal class CNode
        {
            public CNode next;
            public IntPtr value;
        }
    }
}
