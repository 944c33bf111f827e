/*
 * Counts how often XML elements carrying the same attribute values are recorded, keying each count
 * by the string XmlElementIndex.GetAttributeValues builds from an element's attributes, so
 * elements with different names but equal attribute values share one count. Record starts a new
 * key at one and appends its element to the elements list, or increments an existing count; it
 * also tracks the highest count and one element that reached it.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;
using org.w3c.dom;

namespace com.soldetro.common
{
	public class ElementCounter : System.Object
	{
		public class Counter : System.Object
		{
			internal int count = 0;

			internal ElementCounter owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			public Counter(ElementCounter owner)
			{
				this.owner = owner;
				// A counter is made only on the first sight of a key, so it starts at one rather
				// than at the field's zero.
				count = 1;
			}

			public virtual void Increment()
			{
				count++;
			}

			public virtual int GetCount()
			{
				return count;
			}
		}

		private java.util.Map counters = null;

		private java.util.List elements = null;

		/// <summary>
		/// Starts at one, the count of a new key, so after the first Record that element already
		/// counts as maximal.
		/// </summary>
		private int maxCount = 1;

		private Element maxElement = null;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementCounter.Counter GetCounter(Element e)
		{
			string key = XmlElementIndex.GetAttributeValues(e);
			return (ElementCounter.Counter)counters.get(key);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void AddCounter(Element e)
		{
			string key = XmlElementIndex.GetAttributeValues(e);
			counters.put(key, new ElementCounter.Counter(this));
			elements.add(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElementCounter()
		{
			counters = new SerializableHashtable();
			elements = new TSVector();
			maxCount = 1;
			maxElement = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Record(Element e)
		{
			ElementCounter.Counter counter = GetCounter(e);
			if (counter == null)
			{
				AddCounter(e);
				if (maxElement == null)
				{
					maxElement = e;
				}
			}
			else
			{
				counter.Increment();
				// Strictly greater, so on a tie the element that reached the count first stays:
				// recording A, B, B, A makes B the max element at count 2, and A's later 2 does
				// not replace it.
				if (counter.GetCount() > maxCount)
				{
					maxCount = counter.GetCount();
					maxElement = e;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool IsMaximal(Element e)
		{
			bool rc = false;
			string key = XmlElementIndex.GetAttributeValues(e);
			object counter = counters.get(key);
			// Every key whose count equals maxCount passes, so several elements can be maximal at
			// once while GetMaxElement returns only one of them.
			if (counter != null && ((ElementCounter.Counter)counter).GetCount() == maxCount)
			{
				rc = true;
			}
			return rc;
		}

		public virtual int GetMaxCount()
		{
			return maxCount;
		}

		public virtual Element GetMaxElement()
		{
			return maxElement;
		}

		public virtual java.util.List GetElements()
		{
			// Returns the field itself, so changes by the caller show up in this counter.
			return elements;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int GetCount(Element e)
		{
			int n = 0;
			ElementCounter.Counter counter = GetCounter(e);
			if (counter != null)
			{
				n = counter.GetCount();
			}
			return n;
		}
	}
}
