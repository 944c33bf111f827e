/*
 * Static helpers that read and write the nodes of layout constraints and decide which constraint
 * kinds a layout style index accepts. The node helpers test a constraint's interfaces in a fixed
 * order: single node, then node list, then two node lists. They build each result in a newly
 * created NodeList rather than returning the constraint's own list. isSupported comes in an
 * instance form and a class form that check the same set of constraint types for each style index.
 * getStyleFlag and getStyle convert between small style indices and the power-of-two constants
 * declared at the end. No state is kept, so the methods can be called in any order.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;

#pragma warning disable 109

namespace com.soldetro.service.layout
{
	/// <summary>
	/// This class is used to reject certain constraints for the different layouts. eg : Symmetric Multi Constraint
	/// </summary>
	[SourceFile("TSLPM^SynoFenConstraints.java")]
	public class SynoFenConstraints : global::java.lang.Object
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.util.List buildAllNodeLists(global::com.soldetro.service.TSConstraint tsc)
		{
			// Starts from the newly built list that buildFirstNodeList returns, so appending the
			// second list below does not touch the constraint itself. For a two-list constraint
			// with first list [a, b] and second list [c], the result is [a, b, c].
			global::java.util.List arrayList = global::com.soldetro.service.layout.SynoFenConstraints.buildFirstNodeList(tsc);
			if (tsc is global::com.soldetro.service.TSHasTwoNodeListsConstraint)
			{
				((global::java.util.List)arrayList).addAll(((global::com.soldetro.service.TSHasTwoNodeListsConstraint)tsc).getSecondNodeList());
			}
			return (global::java.util.List)arrayList;
		}

		/// <summary>
		/// Maps a style index to its bit constant declared below: 4 gives CIRCULAR (1), 1 gives
		/// HIERARCHICAL (2), 2 gives ORTHOGONAL (4) and 3 gives SYMMETRIC (8). Any other index,
		/// including 6 which isSupported does accept, yields NO_STYLE (0) instead of an exception,
		/// unlike getStyle.
		/// </summary>
		public static int getStyleFlag(int i)
		{
			switch (i)
			{
			case 4:
				return 1;
			case 1:
				return 2;
			case 2:
				return 4;
			case 3:
				return 8;
			default:
				return 0;
			}
		}

		/// <summary>
		/// Answers whether a constraint object may be used with style index i, using is tests, so
		/// subclasses of a listed type also pass. Only indices 1, 2, 3, 4 and 6 have a set; any
		/// other index, or a null constraint, gives false. Index 4 allows only group kinds and is
		/// the only one accepting TSSeparateGroupConstraint. Index 3 is the only one accepting the
		/// circle fixed region and on-circle kinds, and index 2 the only one accepting route and
		/// bundle constraints.
		/// </summary>
		public static bool isSupported(global::com.soldetro.service.TSConstraint tsc, int i)
		{
			bool result = false;
			if (i == 4)
			{
				result = tsc is global::com.soldetro.service.layout.TSOpenGroupConstraint || tsc is global::com.soldetro.service.layout.TSClosedGroupConstraint || tsc is global::com.soldetro.service.layout.TSSeparateGroupConstraint;
			}
			else if (i == 1)
			{
				result = tsc is global::com.soldetro.service.layout.TSAlignmentConstraint || tsc is global::com.soldetro.service.layout.TSClosedGroupConstraint || tsc is global::com.soldetro.service.layout.TSOpenGroupConstraint || tsc is global::com.soldetro.service.layout.TSSeparationConstraint || tsc is global::com.soldetro.service.layout.TSSequenceConstraint || tsc is global::com.soldetro.service.layout.TSBandFloatingRegionConstraint;
			}
			else if (i == 2)
			{
				result = tsc is global::com.soldetro.service.layout.TSAlignmentConstraint || tsc is global::com.soldetro.service.layout.TSPointFixedRegionConstraint || tsc is global::com.soldetro.service.layout.TSSeparationConstraint || tsc is global::com.soldetro.service.layout.TSSequenceConstraint || tsc is global::com.soldetro.service.layout.TSBandFloatingRegionConstraint || tsc is global::com.soldetro.service.layout.TSRouteConstraint || tsc is global::com.soldetro.service.layout.TSBundleConstraint || tsc is global::com.soldetro.service.layout.TSOpenGroupConstraint || tsc is global::com.soldetro.service.layout.TSClosedGroupConstraint;
			}
			else if (i == 6)
			{
				result = tsc is global::com.soldetro.service.layout.TSAlignmentConstraint || tsc is global::com.soldetro.service.layout.TSPointFixedRegionConstraint || tsc is global::com.soldetro.service.layout.TSSeparationConstraint || tsc is global::com.soldetro.service.layout.TSSequenceConstraint || tsc is global::com.soldetro.service.layout.TSBandFloatingRegionConstraint;
			}
			else if (i == 3)
			{
				result = tsc is global::com.soldetro.service.layout.TSAlignmentConstraint || tsc is global::com.soldetro.service.layout.TSPointFixedRegionConstraint || tsc is global::com.soldetro.service.layout.TSSeparationConstraint || tsc is global::com.soldetro.service.layout.TSSequenceConstraint || tsc is global::com.soldetro.service.layout.TSBandFloatingRegionConstraint || tsc is global::com.soldetro.service.layout.TSCircleFixedRegionConstraint || tsc is global::com.soldetro.service.layout.TSOnCircleConstraint || tsc is global::com.soldetro.service.layout.TSOpenGroupConstraint || tsc is global::com.soldetro.service.layout.TSClosedGroupConstraint;
			}
			return result;
		}

		/// <summary>
		/// Puts tsdn1 into tsc1 at the position that tsdn2 holds in tsc2, so tsc1 can be filled to
		/// mirror tsc2 node by node. The interface tests run in the same order as in
		/// buildFirstNodeList, so a constraint matching several takes the first branch. A
		/// constraint of none of the three kinds is left unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void addMatchingNodeToConstraint(global::com.soldetro.drawing.TSDNode tsdn1, global::com.soldetro.service.TSConstraint tsc1, global::com.soldetro.drawing.TSDNode tsdn2, global::com.soldetro.service.TSConstraint tsc2)
		{
			// A single-node constraint holds one node, so setNode replaces any node already there,
			// and tsc2 and tsdn2 are not consulted.
			if (tsc1 is global::com.soldetro.service.TSHasSingleNodeConstraint)
			{
				((global::com.soldetro.service.TSHasSingleNodeConstraint)tsc1).setNode(tsdn1);
			}
			else
			{
				if (tsc1 is global::com.soldetro.service.layout.TSNodeListConstraint)
				{
					// Only circle fixed region constraints are guarded against duplicates here:
					// adding the same node twice leaves one entry. Other list constraints call
					// addNode without this check.
					if (!(tsc1 is global::com.soldetro.service.layout.TSCircleFixedRegionConstraint) || !((global::com.soldetro.service.layout.TSNodeListConstraint)tsc1).containsNode(tsdn1))
					{
						((global::com.soldetro.service.layout.TSNodeListConstraint)tsc1).addNode(tsdn1);
					}
					return;
				}
				if (tsc1 is global::com.soldetro.service.TSHasTwoNodeListsConstraint)
				{
					// On this path tsc2 must also be a two-list constraint, because it is cast
					// without a type test. If tsdn2 is in tsc2's first list, tsdn1 goes to tsc1's
					// first list. If tsdn2 is absent from that list, even when it is in neither
					// list, tsdn1 goes to the second list.
					if (((global::com.soldetro.service.TSHasTwoNodeListsConstraint)tsc2).getFirstNodeList().contains(tsdn2))
					{
						((global::com.soldetro.service.TSHasTwoNodeListsConstraint)tsc1).addNodeToFirstList(tsdn1);
					}
					else
					{
						((global::com.soldetro.service.TSHasTwoNodeListsConstraint)tsc1).addNodeToSecondList(tsdn1);
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.util.List buildFirstNodeList(global::com.soldetro.service.TSConstraint tsc)
		{
			// Returns a new list with the constraint's first group of nodes. A single-node
			// constraint gives zero or one node, and a node-list constraint gives all its nodes. A
			// two-list constraint gives its first list, and any other type gives an empty list.
			global::com.soldetro.common.NodeList nodeList = new global::com.soldetro.common.NodeList();
			if (tsc is global::com.soldetro.service.TSHasSingleNodeConstraint)
			{
				global::com.soldetro.drawing.TSDNode tsdnode = (global::com.soldetro.drawing.TSDNode)((global::com.soldetro.service.TSHasSingleNodeConstraint)tsc).getNode();
				// A single-node constraint with no node set yields an empty list rather than a
				// list containing null.
				if (tsdnode != null)
				{
					((global::java.util.List)nodeList).add(tsdnode);
				}
			}
			else if (tsc is global::com.soldetro.service.layout.TSNodeListConstraint)
			{
				((global::java.util.List)nodeList).addAll(((global::com.soldetro.service.layout.TSNodeListConstraint)tsc).getNodeList());
			}
			else if (tsc is global::com.soldetro.service.TSHasTwoNodeListsConstraint)
			{
				((global::java.util.List)nodeList).addAll(((global::com.soldetro.service.TSHasTwoNodeListsConstraint)tsc).getFirstNodeList());
			}
			return (global::java.util.List)nodeList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SynoFenConstraints()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static global::java.util.List buildSecondNodeList(global::com.soldetro.service.TSConstraint tsc)
		{
			// Only two-list constraints have a second group. Every other type, single-node and
			// node-list ones included, yields an empty list. Used together with
			// buildFirstNodeList, this covers the same nodes as buildAllNodeLists.
			global::com.soldetro.common.NodeList nodeList = new global::com.soldetro.common.NodeList();
			if (tsc is global::com.soldetro.service.TSHasTwoNodeListsConstraint)
			{
				((global::java.util.List)nodeList).addAll(((global::com.soldetro.service.TSHasTwoNodeListsConstraint)tsc).getSecondNodeList());
			}
			return (global::java.util.List)nodeList;
		}

		/// <summary>
		/// Class-based form of isSupported with the same type set for each index, so a constraint
		/// type can be checked without an instance. isAssignableFrom is true when c is the listed
		/// type or a subtype of it, matching the is tests of the instance form. For an index
		/// outside 1, 2, 3, 4 and 6, the result is false without c being examined.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool isSupported(global::java.lang.Class c, int i)
		{
			bool result = false;
			if (i == 4)
			{
				result = ClassLiteral<global::com.soldetro.service.layout.TSOpenGroupConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSClosedGroupConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSSeparateGroupConstraint>.Value.isAssignableFrom(c);
			}
			else if (i == 1)
			{
				result = ClassLiteral<global::com.soldetro.service.layout.TSAlignmentConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSClosedGroupConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSOpenGroupConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSSeparationConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSSequenceConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSBandFloatingRegionConstraint>.Value.isAssignableFrom(c);
			}
			else if (i == 2)
			{
				result = ClassLiteral<global::com.soldetro.service.layout.TSAlignmentConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSPointFixedRegionConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSSeparationConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSSequenceConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSBandFloatingRegionConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSRouteConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSBundleConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSClosedGroupConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSOpenGroupConstraint>.Value.isAssignableFrom(c);
			}
			else if (i == 6)
			{
				result = ClassLiteral<global::com.soldetro.service.layout.TSAlignmentConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSPointFixedRegionConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSSeparationConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSSequenceConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSBandFloatingRegionConstraint>.Value.isAssignableFrom(c);
			}
			else if (i == 3)
			{
				result = ClassLiteral<global::com.soldetro.service.layout.TSAlignmentConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSPointFixedRegionConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSSeparationConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSSequenceConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSBandFloatingRegionConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSCircleFixedRegionConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSOnCircleConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSClosedGroupConstraint>.Value.isAssignableFrom(c) || ClassLiteral<global::com.soldetro.service.layout.TSOpenGroupConstraint>.Value.isAssignableFrom(c);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int getStyle(int i)
		{
			int result = 0;
			// Inverse of getStyleFlag for indices 1 to 4: getStyleFlag(3) is 8 and getStyle(8) is
			// 3. NO_STYLE (0) and combined flags such as 3 (CIRCULAR plus HIERARCHICAL) throw
			// IllegalArgumentException, so callers must pass exactly one style bit.
			switch (i)
			{
			case 1:
				result = 4;
				break;
			case 2:
				result = 1;
				break;
			case 4:
				result = 2;
				break;
			case 8:
				result = 3;
				break;
			default:
				throw new IllegalArgumentException();
			}
			return result;
		}

		/// <summary>
		/// Constant used to indicate that no restrictions are to be placed on the structural properties of the layouts.
		/// @since SoldeTro Version 9.0
		/// </summary>
		public const int NO_STYLE = 0;

		/// <summary>
		/// Constant used to indicate that radial type curvilinear routing is to be used by a layout to perform its
		/// drawing.
		/// @since SoldeTro Version 9.0
		/// </summary>
		public const int CIRCULAR = 1;

		/// <summary>
		/// Constant used to indicate that hierarchical type curvilinear routing is to be used by a layout to perform its
		/// drawing.
		/// @since SoldeTro Version 9.0
		/// </summary>
		public const int HIERARCHICAL = 2;

		/// <summary>
		/// Constant used to indicate that orthogonal routing is to be used by a layout to perform its drawing.
		/// @since SoldeTro Version 9.0
		/// </summary>
		public const int ORTHOGONAL = 4;

		/// <summary>
		/// Constant used to indicate that the nodes in the graph must be distributed symmetrically by a
		/// layout.
		/// @since SoldeTro Version 9.0
		/// </summary>
		public const int SYMMETRIC = 8;
	}
}
