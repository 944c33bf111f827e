/*
 * Returns a double stored for a key through a separate key-to-index map and a parallel value
 * array, both of which must be set before GetValue is called.
 */
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFile("(TSQualityGradeResult.java:1)")]
	public class EdgeValueLookup : global::com.soldetro.common.GraphObjectBase
	{
		private global::java.util.Map indexMap;
		private double[] values;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public double GetValue(object key)
		{
			// Every key passed in must be in the index map; a missing key makes get return null
			// and the unboxing call fails.
			int index = ((global::java.lang.Integer)this.indexMap.get(key)).intValue();
			return this.values[index];
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public EdgeValueLookup()
		{
		}
		internal virtual void SetIndex(global::java.util.Map map)
		{
			this.indexMap = map;
		}
		internal virtual void SetValues(double[] valueArray)
		{
			this.values = valueArray;
		}
	}
}
