namespace com.soldetro.common
{
	/// <summary>
	/// A list kept in index order (array or vector storage); the vectors and array lists of this library
	/// declare it beside IObjectList and ICapacityList.
	/// </summary>
	public interface IIndexedCollection : IObjectList, java.util.List, java.util.Collection, java.lang.Iterable
	{
	}
}
