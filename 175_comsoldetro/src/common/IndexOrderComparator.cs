/*
 * Orders elements by the position they hold in the lists carried by a collection of pairs. The
 * constructor walks each pair's second object, a List, and records every element's zero-based
 * index. compare then looks up both arguments and ranks the smaller index first.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using com.soldetro.util;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	[SourceFile]
	[Implements(new string[]
	{
		"java.util.Comparator"
	})]
	public class IndexOrderComparator : java.lang.Object, Comparator
	{

		// Maps each element to its index within its own list, and indexes restart at 0 for every
		// list.
		private Map indexByElement;

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IndexOrderComparator(Collection collection)
		{
			this.indexByElement = new TSHashMap();
			Iterator iterator = collection.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TSPair pair = (TSPair)iterator.next();
				List list = (List)((TSConstPair)pair).getSecondObject();
				Iterator listIterator = list.iterator();
				int position = 0;
				while (true)
				{
					if (!listIterator.hasNext())
					{
						break;
					}
					object elem = listIterator.next();
					// An element that appears in more than one list keeps the index from the last
					// list iterated.
					this.indexByElement.put(elem, new Integer(position));
					position++;
				}
			}
		}

		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object obj1, object obj2)
		{
			Integer integer = (Integer)this.indexByElement.get(obj1);
			Integer integer2 = (Integer)this.indexByElement.get(obj2);
			if (integer.intValue() < integer2.intValue())
			{
				return -1;
			}
			if (integer.intValue() > integer2.intValue())
			{
				return 1;
			}
			return 0;
		}
		
		[HideFromJava]
		bool Comparator.equals(object obj)
		{
			return java.lang.Object.instancehelper_equals(this, obj);
		}
	}
}
