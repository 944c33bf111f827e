/*
 * Orders double arrays by their first element only, passing the difference of the first elements
 * to NodeLaneAssigner.ToSign to get the result.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.util;
namespace com.soldetro.common
{
	internal class NodeValueComparer : object, Comparator
	{
		internal NodeLaneAssigner Owner;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NodeValueComparer(NodeLaneAssigner owner)
		{
			this.Owner = owner;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			return NodeLaneAssigner.ToSign(this.Owner, ((double[])first)[0] - ((double[])second)[0]);
		}
		[HideFromJava]
		bool Comparator.equals(object o)
		{
			return java.lang.Object.instancehelper_equals(this, o);
		}
	}
}
