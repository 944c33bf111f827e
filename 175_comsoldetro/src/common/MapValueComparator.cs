/*
 * Orders objects by the Double each maps to in the given map, using Double.compareTo; for example,
 * values 0.5 and 2.0 give a negative result. Both objects must have entries in the map.
 */
using System.Runtime.CompilerServices;


namespace com.soldetro.common{

internal class MapValueComparator : java.lang.Object, java.util.Comparator
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal MapValueComparator(LayerOrderer owner, java.util.Map values)
	{
		this.owner = owner;
		this.values = values;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual int compare(object obj, object obj2)
	{
		java.lang.Double value = (java.lang.Double)values.@get(obj);
		java.lang.Double value2 = (java.lang.Double)values.@get(obj2);
		return value.compareTo(value2);
	}

	internal readonly java.util.Map values;
	internal readonly LayerOrderer owner;

	bool java.util.Comparator.equals(object obj)
	{
		return base.equals(obj);
	}
}

}
