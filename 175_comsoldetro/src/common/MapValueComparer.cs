/*
 * Orders keys by the Double each maps to in a map given at construction, for use as a java.util
 * Comparator; the router reference is stored alongside.
 */
using System;
namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFile("(TSProcessAdjustmentsForSAHelper.java:23)")]
	[global::IKVM.Attributes.Implements(new string[]
	{
		"java.util.Comparator"
	})]
	[global::IKVM.Attributes.EnclosingMethod("com.soldetro.common.yh", "a", "(Ljava.util.List;ZD)V")]
	[global::IKVM.Attributes.InnerClass(null, default(global::IKVM.Attributes.Modifiers))]
	internal class MapValueComparer : global::java.lang.Object, global::java.util.Comparator
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
		internal global::java.util.Map valueMap;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Synthetic | global::IKVM.Attributes.Modifiers.Final)]
		internal global::com.soldetro.common.OrthogonalConnectorRouter owner;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal MapValueComparer(global::com.soldetro.common.OrthogonalConnectorRouter router, global::java.util.Map values)
		{
			this.owner = router;
			this.valueMap = values;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			// Ascending by mapped value via Double.compareTo, so NaN sorts after every number and
			// -0.0 before 0.0; both keys must map to a Double, since a missing key gives null and
			// the call fails. Example: values 2.5 and 1.0 give a positive result.
			return ((global::java.lang.Double)this.valueMap.get(first)).compareTo((global::java.lang.Double)this.valueMap.get(second));
		}
		[global::IKVM.Attributes.HideFromJava]
		bool global::java.util.Comparator.equals(object other)
		{
			return base.equals(other);
		}
	}
}
