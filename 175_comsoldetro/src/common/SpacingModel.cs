/*
 * Extends the anchored model with a per-separation length kept apart from the separation's own
 * weight, plus a horizontal and a vertical gap. The length-adding methods create a separation and
 * record the length under the pair it returns. GetLength falls back to the pair's weight when no
 * length was recorded. SetStepSize also resets both gaps to the step, while ApplyStepSize changes
 * only the step.
 */
using java.util;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class SpacingModel : AnchoredModel, java.lang.Cloneable.__Interface
	{
		/// <summary>Class-initialisation hook the converted callers call: calling it runs the static constructor.</summary>
		public static void InitializeClass3() { }

		private Map lengths;

		private double horizontalGap;

		private double verticalGap;

		public void AddAnchoredLength(double d1, object obj, double d2)
		{
			// The separation's weight is the length plus d2: d1 = 10 and d2 = 2 give weight 12,
			// while GetLength reports 10.
			WeightedPair2 pair = CreateSeparation(anchor, obj, d1 + d2);
			lengths.put(pair, new java.lang.Double(d1));
		}

		public void AddReversedAnchoredLength(object obj, double d1, double d2)
		{
			// Anchor and obj are swapped and the length enters negated: d1 = 10 and d2 = 2 give
			// weight −8 and stored length −10.
			WeightedPair2 pair = CreateSeparation(obj, anchor, d2 - d1);
			lengths.put(pair, new java.lang.Double(-d1));
		}

		public SpacingModel(int i)
			: base(i)
		{
			horizontalGap = 0.1;
			verticalGap = 0.1;
			lengths = new TSHashMap(i);
		}

		public override void SetStepSize(double d)
		{
			// Overwrites any gaps set earlier through SetGaps; ApplyStepSize changes the step
			// without touching them.
			SetGaps(d, d);
			base.SetStepSize(d);
		}

		public void AddWeightedLength(object obj1, object obj2, double d1, double d2)
		{
			WeightedPair2 pair = CreateSeparation(obj1, obj2, d1);
			lengths.put(pair, new java.lang.Double(d2));
		}

		public virtual void SetGaps(double d1, double d2)
		{
			horizontalGap = d1;
			verticalGap = d2;
		}

		internal double GetLength(WeightedPair2 pair)
		{
			java.lang.Double length = (java.lang.Double)lengths.get(pair);
			if ((object)length != null)
			{
				return length.doubleValue();
			}
			return pair.Weight;
		}

		public virtual double GetHorizontalGap()
		{
			return horizontalGap;
		}

		public virtual double GetVerticalGap()
		{
			return verticalGap;
		}

		internal virtual void ApplyStepSize(double d)
		{
			base.SetStepSize(d);
		}

		protected internal override void g_()
		{
			base.g_();
		}
	}
}
