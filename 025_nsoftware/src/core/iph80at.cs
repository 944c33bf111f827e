/*
 * Holds one pending receive: its callback, the destination buffer, and positions c (start), d
 * (next byte, advanced as data arrives) and e (offset plus size).
 */
using System;

namespace nsoftware.core
{
	internal class iph80at : iph80ad
	{
		internal AsyncCallback a;
		internal byte[] b;
		internal int c;
		internal int d;
		internal int e;

        internal iph80at(object state) : base(state) {}
		internal iph80at(AsyncCallback callback, object state, byte[] buffer, int offset, int size) : base(state)
		{
			a = callback;
			b = buffer;
			c = d = offset;
			e = offset + size;
		}
	}
}
