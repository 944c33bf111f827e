/*
 * Orders nodes for the owning ShortestPathAlgorithm2: the smaller current distance comes first,
 * and equal distances fall back to the smaller node ID, so two nodes compare as equal only when
 * both their distance and ID match.
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using com.soldetro.graph;

namespace com.soldetro.common
{
    [SourceFile(null)]
    [InnerClass(null, 0)]
    [EnclosingMethod(
        "com.soldetro.common.ShortestPathAlgorithm2",
        "Begin",
        "()V")]
    [Implements(new string[] {"java.util.Comparator"})]
    internal class NodeComparer : global::java.lang.Object, global::java.util.Comparator
    {
      [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
	  internal ShortestPathAlgorithm2 owner;

      [MethodImpl(MethodImplOptions.NoInlining)]
	  internal NodeComparer(ShortestPathAlgorithm2 algorithm)
      {
        this.owner = algorithm;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public virtual int compare(object first, object second)
      {
        TSNode tsNode1 = (TSNode) first;
        TSNode tsNode2 = (TSNode) second;
        // Distances are read from the owner on every comparison and are not stored in the
        // comparer.
        int distance1 = ShortestPathAlgorithm2.GetDistance(this.owner, tsNode1);
        int distance2 = ShortestPathAlgorithm2.GetDistance(this.owner, tsNode2);
        if (distance1 < distance2)
          return -1;
        if (distance1 > distance2)
          return 1;
        // Tie-break example: distances 4 and 4 with IDs 7 and 9 give -1, and with IDs 9 and 9 give
        // 0.
        if (tsNode1.getID() < tsNode2.getID())
          return -1;
        return tsNode1.getID() <= tsNode2.getID() ? 0 : 1;
      }

	[HideFromJava]
	bool global::java.util.Comparator.equals(object other)
		{
			// Equality with another comparator is plain reference identity.
			return global::java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
