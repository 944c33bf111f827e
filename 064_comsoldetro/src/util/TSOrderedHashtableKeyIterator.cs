/*
 * Iterates the keys of a TSOrderedHashtable in its keys-list order, and remove deletes the latest
 * key from both map and list so they stay in step.
 */
using System;
namespace com.soldetro.util
{
	internal class TSOrderedHashtableKeyIterator : System.Object, java.util.Iterator
	{
		private java.util.Map table;
		private java.util.ListIterator listIterator;
		private System.Object currKey;
		
		public TSOrderedHashtableKeyIterator(TSOrderedHashtable orderedHT)
		{
			listIterator = orderedHT.keys.listIterator();
			table = orderedHT.table;
		}
		
		public virtual bool hasNext()
		{
			return listIterator.hasNext();
		}
		
		public virtual System.Object next()
		{
			currKey = listIterator.next();
			return currKey;
		}
		
		public virtual void  remove()
		{
			// Uses the key from the last next call, so remove must follow next.
			table.remove(currKey);
			listIterator.remove();
		}
	}
}
