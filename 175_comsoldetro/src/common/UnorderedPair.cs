/*
 * A pair whose equality ignores order: it equals another pair when TSPair equality holds, or when
 * its first matches the other's second and its second matches the other's first.
 */
using System.Runtime.CompilerServices;
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;

namespace com.soldetro.common
{
	public class UnorderedPair : TSPair
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UnorderedPair(object obj1, object obj2) : base(obj1, obj2)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			TSPair other = (TSPair)obj;
			return !(!base.equals(other) && (!java.lang.Object.instancehelper_equals(this.getFirstObject(), ((TSConstPair)other).getSecondObject()) || !java.lang.Object.instancehelper_equals(this.getSecondObject(), ((TSConstPair)other).getFirstObject())));
		}
	}
}
