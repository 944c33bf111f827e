/*
 * Orders connectors by one coordinate of their local centers, picked when the comparer is built:
 * the Y center when the flag is set, otherwise the X center.
 */
using com.soldetro.drawing;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;

namespace com.soldetro.common
{
	[SourceFile(null)]
	[InnerClass(null, default(Modifiers))]
	[EnclosingMethod("com.soldetro.common.fd", "a", "(Ljava.util.List;Z)Lcom.soldetro.drawing.TSConnector;")]
	[Implements(new string[] { "java.util.Comparator" })]
	internal class ConnectorAxisComparer : java.lang.Object, Comparator
	{
		[Modifiers(Modifiers.Synthetic | Modifiers.Final)]
		internal bool horizontal;

		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal SideNodeLayout owner;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal ConnectorAxisComparer(SideNodeLayout layout, bool isHorizontal)
		{
			owner = layout;
			horizontal = isHorizontal;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int compare(object a, object b)
		{
			TSConnector connector = (TSConnector) a;
			TSConnector other = (TSConnector) b;
			double coordinate;
			double otherCoordinate;
			// The flag selects Y here, the reverse of MappedConnectorAxisComparer, which reads X
			// when its flag is set.
			if (horizontal)
			{
				coordinate = (double) connector.getLocalCenterY();
				otherCoordinate = (double) other.getLocalCenterY();
			}
			else
			{
				coordinate = (double) connector.getLocalCenterX();
				otherCoordinate = (double) other.getLocalCenterX();
			}
			// Explicit comparisons rather than subtraction keep the sign right for any pair of
			// coordinates. Equal centers return 0, and so does any pair involving NaN, because
			// both tests then fail.
			if (coordinate < otherCoordinate)
			{
				return -1;
			}
			if (coordinate > otherCoordinate)
			{
				return 1;
			}
			return 0;
		}

		[HideFromJava]
		bool Comparator.equals(object a)
		{
			return java.lang.Object.instancehelper_equals(this, a);
		}
	}
}
