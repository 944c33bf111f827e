/*
 * Orders keys by the connectors they map to in the owner's connector map, comparing local center X
 * when the flag is set and local center Y otherwise. ConnectorAxisComparer differs: it takes
 * connectors directly and reads the other axis for the same flag value.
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
	[EnclosingMethod("com.soldetro.common.fd", "b", "(Ljava.util.List;Z)V")]
	[Implements(new string[] { "java.util.Comparator" })]
	internal class MappedConnectorAxisComparer : java.lang.Object, Comparator
	{
		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal bool horizontal;

		[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
		internal SideNodeLayout owner;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal MappedConnectorAxisComparer(SideNodeLayout layout, bool isHorizontal)
		{
			bool flag = isHorizontal;
			owner = layout;
			horizontal = flag;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int compare(object a, object b)
		{
			// Both keys must be present in the map. The map is fetched through the static accessor
			// on every comparison, so it is read at compare time, not when the comparer is built.
			TSConnector connectorA = (TSConnector)SideNodeLayout.GetConnectorMap(owner).get(a);
			TSConnector connectorB = (TSConnector)SideNodeLayout.GetConnectorMap(owner).get(b);
			double positionA;
			double positionB;
			if (horizontal)
			{
				positionA = (double) connectorA.getLocalCenterX();
				positionB = (double) connectorB.getLocalCenterX();
			}
			else
			{
				positionA = (double) connectorA.getLocalCenterY();
				positionB = (double) connectorB.getLocalCenterY();
			}
			// Equal positions, or any pair involving NaN, return 0.
			if (positionA < positionB)
			{
				return -1;
			}
			if (positionA > positionB)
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
