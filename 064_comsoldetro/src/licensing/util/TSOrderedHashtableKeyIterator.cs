/*
 * Walks a TSOrderedHashtable's keys in the order kept by its orderedKeys list. On remove it
 * deletes the last returned key from both the hashtable and that list, so the two stay in step.
 */
using System;
using System.Runtime.CompilerServices;


namespace com.soldetro.licensing.util
{
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "java.util.Iterator" })]
	[global::IKVM.Attributes.SourceFile(null)]
	internal class TSOrderedHashtableKeyIterator : global::java.lang.Object, global::java.util.Iterator
	{
		private global::java.util.Hashtable table;

		private global::java.util.ListIterator keyIterator;

		private object lastKey;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TSOrderedHashtableKeyIterator(global::com.soldetro.licensing.util.TSOrderedHashtable orderedTable)
		{
			keyIterator = orderedTable.orderedKeys.listIterator();
			table = orderedTable.hashtable;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool hasNext()
		{
			return keyIterator.hasNext();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual object next()
		{
			lastKey = keyIterator.next();
			return lastKey;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void remove()
		{
			// Relies on next having been called first, since lastKey is the key last returned; the
			// list iterator's remove then drops that same entry.
			table.remove(lastKey);
			keyIterator.remove();
		}
	}
}
