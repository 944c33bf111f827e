/*
 * Sorts lists by the Integer at index 1, largest first, by negating Integer.compareTo. Each
 * element must be a List with an Integer at index 1, or the casts and the get call throw.
 */
namespace com.soldetro.common
{
	[global::IKVM.Attributes.ImplementsAttribute(new string[] {
		"java.util.Comparator"})]
	[global::IKVM.Attributes.EnclosingMethodAttribute("com.soldetro.common.jk", "d", "(Ljava.util.List;)Ljava.util.List;")]
	[global::IKVM.Attributes.SourceFileAttribute(null)]
	[global::IKVM.Attributes.InnerClassAttribute(null, 0)]
	internal class DescendingSecondComparer : global::java.lang.Object, global::java.util.Comparator
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal readonly global::com.soldetro.common.ConstrainedNodeLayout owner;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal DescendingSecondComparer(global::com.soldetro.common.ConstrainedNodeLayout owner)
		{
			this.owner = owner;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			global::java.util.List firstEntry = (global::java.util.List)first;
			global::java.util.List secondEntry = (global::java.util.List)second;
			return -((global::java.lang.Integer)firstEntry.get(1)).compareTo((global::java.lang.Integer)secondEntry.get(1));
		}

		[global::IKVM.Attributes.HideFromJavaAttribute]
		global::System.Boolean global::java.util.Comparator.equals(object other)
		{
			return global::java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
