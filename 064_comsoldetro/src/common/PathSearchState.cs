/*
 * Mutable holder for an entries list and two integers, each exposed through an overloaded getter
 * and setter pair. It starts with an empty ObjectLinkedList and both integers at zero.
 */
namespace com.soldetro.common
{
	public class PathSearchState : java.lang.Object
	{
		
		
		private java.util.List components;
		
		
		private int numberOfNodes;
		
		
		private int numberOfEdges;
		
		
		private void initialize()
		{
			components = new ObjectLinkedList();
			numberOfNodes = 0;
			numberOfEdges = 0;
		}
		
		
		public PathSearchState()
		{
			initialize();
		}
		
		
		public virtual java.util.List Entries()
		{
			return components;
		}
		
		
		/// <summary>
		/// Replaces the list reference itself, so later EntryCount calls report the size of the
		/// list passed here.
		/// </summary>
		public virtual void Entries(java.util.List paramList)
		{
			components = paramList;
		}
		
		
		public virtual int FirstValue()
		{
			return numberOfNodes;
		}
		
		
		public virtual void FirstValue(int paramInt)
		{
			numberOfNodes = paramInt;
		}
		
		
		public virtual int SecondValue()
		{
			return numberOfEdges;
		}
		
		
		public virtual int EntryCount()
		{
			return components.size();
		}
		
		
		public virtual void SecondValue(int paramInt)
		{
			numberOfEdges = paramInt;
		}
	}

}
