/*
 * Holds a list of items together with count and size numbers that callers set themselves, all
 * exposed through the IItemCollection accessors.
 */
namespace com.soldetro.dotnet
{
	using com.soldetro.util;

	using java.util;

	public class PathResult : object, IItemCollection
	{
		/// <summary>
		/// Starts as an empty TSArrayList; SetItems puts the caller's own list in its place.
		/// </summary>
		private List items;

		private int count;

		private int size;

		private void Init()
		{
			this.items = new TSArrayList();
			this.count = 0;
			this.size = 0;
		}

		public PathResult()
		{
			this.Init();
		}

		public virtual List GetItems()
		{
			return this.items;
		}

		public virtual void SetItems(List l)
		{
			this.items = l;
		}

		public virtual int GetCount()
		{
			return this.count;
		}

		public virtual void SetCount(int i)
		{
			this.count = i;
		}

		public virtual int GetSize()
		{
			return this.size;
		}

		/// <summary>
		/// The limit is the current list length, while count and size keep whatever was last set,
		/// so they can differ from it.
		/// </summary>
		public virtual int GetLimit()
		{
			return (this.items).size();
		}

		public virtual void SetSize(int i)
		{
			this.size = i;
		}
	}
}
