/*
 * Walks a list from the last element to the first. collectionSize counts down and serves as the
 * index of the next element. remove deletes the element returned most recently.
 */
using java.util;

namespace com.soldetro.common
{
	public class ListCursor : java.lang.Object
	{
		protected internal List mergedCollection;

		protected internal int collectionSize;

		public virtual bool hasNext()
		{
			return this.collectionSize > 0;
		}

		protected internal virtual object getNext(int i)
		{
			return this.mergedCollection.get(i);
		}

		public ListCursor(List mergedCollection)
		{
			this.mergedCollection = mergedCollection;
			// A null list gives -1, so hasNext is false at once.
			this.collectionSize = (this.mergedCollection == null) ? -1 : this.mergedCollection.size();
		}

		public virtual object next()
		{
			object result;
			if (this.hasNext())
			{
				this.collectionSize = this.collectionSize - 1;
				result = this.getNext(this.collectionSize);
			}
			else
			{
				result = null;
			}
			return result;
		}

		public virtual void remove()
		{
			// After next(), collectionSize equals the index just returned; for example, with size
			// 3 the first next() returns index 2 and remove() deletes index 2.
			this.mergedCollection.remove(this.collectionSize);
		}
	}
}
