/*
 * Compares two LayoutNode objects for a SugiyamaLayout by weight: the weight difference, first
 * minus second, is passed to SugiyamaLayout.GetSign, and its value is returned.
 */
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
using IKVM.Attributes;
using IKVM.Internal;
using ikvm.@internal;

namespace com.soldetro.common
{
	[EnclosingMethod("com.soldetro.common.SugiyamaLayout", null, null)]
	[SourceFile(null)]
	[Implements(new string[] { "java.util.Comparator" })]
	[InnerClass(null, default(Modifiers))]
	internal class ValueOrderComparer : Object, Comparator
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal SugiyamaLayout ValueSortHost;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ValueOrderComparer(SugiyamaLayout host)
			: base()
		{
			this.ValueSortHost = host;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			LayoutNode val = (LayoutNode)first;
			LayoutNode val2 = (LayoutNode)second;
			// The casts throw for arguments that are not LayoutNode; weights 6 and 2 pass 4, and
			// nodes of equal weight pass zero.
			return SugiyamaLayout.GetSign(val.GetWeight() - val2.GetWeight());
		}

		[HideFromJava]
		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
