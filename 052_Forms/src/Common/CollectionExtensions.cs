/*
 * Adds items one at a time, so the collection raises one notification per item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Forms.Common
{
	public static class CollectionExtensions
	{
		public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
		{
			foreach (var item in items)
			{
				collection.Add(item);
			}
		}
	}
}
