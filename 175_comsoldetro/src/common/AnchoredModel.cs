/*
 * Adds one extra variable, an anchor object registered in the constructor, so that targets,
 * offsets and couplings are measured from it instead of from absolute zero. The overrides expand
 * their squared expressions into the base weight, offset and pair-term accumulators, with the
 * anchor as one more participant.
 */
namespace com.soldetro.common
{
	public class AnchoredModel : ConstraintSolver4
	{
		/// <summary>Class-initialisation hook the converted callers call: calling it runs the static constructor.</summary>
		public static void InitializeClass2() { }

		internal object anchor;

		public sealed override void AddSquaredTerm(object obj, double target, double weight)
		{
			// Together with the next line this expands weight·(obj − anchor − target)², so the
			// target is measured from the anchor.
			AddPairWeight(anchor, obj, weight);
			AddDifference(obj, anchor, 2.0 * weight * target);
		}

		public void AddAnchorTerm(object obj, double d)
		{
			AddEquality(anchor, obj, d);
		}

		public AnchoredModel(int i)
			: base(i + 1)
		{
			anchor = new java.lang.Object();
			// The anchor is registered before any other object, so it gets index 0, and the extra
			// slot from i + 1 keeps room for i other objects.
			GetIndex(anchor);
		}

		public void AddAnchorOffset(object obj, double d)
		{
			AddSeparation(anchor, obj, d);
		}

		public void AddNegatedAnchorOffset(object obj, double d)
		{
			AddSeparation(obj, anchor, -d);
		}

		public sealed override void AddCoupling(object obj1, object obj2, double d1, double d2)
		{
			// Expands d2·((obj1 + obj2)/2 − anchor − d1)², the anchored form of the base coupling,
			// without its constant.
			double product = d2 * d1;
			AddOffset(anchor, 2.0 * product);
			AddOffset(obj1, -product);
			AddOffset(obj2, -product);
			AddWeight(anchor, d2);
			AddWeight(obj1, 0.25 * d2);
			AddWeight(obj2, 0.25 * d2);
			AddTerm(anchor, obj1, -d2);
			AddTerm(anchor, obj2, -d2);
			AddTerm(obj1, obj2, 0.5 * d2);
		}
	}
}
