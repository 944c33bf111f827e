/*
 * Tracks a running cost while stepping through LayoutSlot contexts. Accumulated holds settled
 * cost, Pending holds the largest amount offered by UpdateMaximum until Flush adds it, and Elapsed
 * sums raw step amounts. Costs are priced from the current slot's spacing model, and Parent links
 * a state to the one it was continued from. DescendingWeightComparer orders objects by their
 * Double weights in a map, largest first.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
	public sealed class LabelState
	{
		internal double Accumulated;
		internal double Pending;
		internal double Elapsed;
		internal LayoutSlot Context;
		internal LabelState Parent;
		
		internal  double AddAccumulated(double amount)
		{
			Accumulated = Accumulated + (double) amount;
			return Accumulated;
		}
		
		internal  int Initialize(LayoutSlot slot)
		{
			Accumulated = 0;
			Pending = 0;
			Context = slot;
			Elapsed = 0;
			this.Parent = null;
			return 0;
		}
		
		/// <summary>
		/// Scales amount by the spacing model's Factor and the slot's Extent, so Factor 2, amount 3
		/// and Extent 4 give 24; Context must be non-null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal  double ComputeCost(double amount)
		{
			return Context.GetSpacingModel().Factor * amount * Context.Extent;
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal  double Flush()
		{
			AddAccumulated(Pending);
			Pending = 0;
			return Accumulated;
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LabelState()
		{
			Initialize(null);
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LabelState(LayoutSlot slot)
		{
			Initialize(slot);
		}
		
		internal  void  Clear()
		{
		}
		
		
		/// <summary>
		/// Continues from other: starts at other's total including its unflushed Pending, adds
		/// other's slot Length times Extent and records other as Parent; a null other resets to the
		/// empty state.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal  int  CopyFrom(LabelState other)
		{
			if (other != null)
			{
				Accumulated = other.Accumulated;
				AddAccumulated(other.Pending);
				Pending = 0;
				Elapsed = other.Elapsed;
				this.Parent = other;
				AddAccumulated(other.Context.GetSpacingModel().Length * other.Context.Extent);
				Context = other.Context;
			}
			else
			{
				Initialize(null);
			}
			return 0;
		}
		
		
		/// <summary>
		/// Elapsed grows by the raw amount, while the cost added is priced with other's context
		/// when other is given, else with this state's own.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal  double AddStep(double amount, LabelState other)
		{
			Elapsed = Elapsed + (double) amount;
			double result;
			if (other == null)
			{
				result = AddAccumulated(ComputeCost(amount));
			}
			else
			{
				result = AddAccumulated(other.ComputeCost(amount));
			}
			return result;
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static  double CostOf(double amount, LabelState state)
		{
			double result = 0;
			if (state != null)
			{
				result = state.ComputeCost(amount);
			}
			return result;
		}
		
		
		/// <summary>
		/// Settles Pending, then adds the spacing model's Length alone, not multiplied by Extent as
		/// in CopyFrom.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal  double Finish()
		{
			Flush();
			AddAccumulated(Context.GetSpacingModel().Length);
			return Accumulated;
		}
		
		
		/// <summary>
		/// Moves Context only when the slot reports a link for port, adding that link's span;
		/// otherwise nothing changes and false is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal  bool TryStep(Port port)
		{
			bool stepped = false;
			LayoutSlot next = Context.GetLinkedSlot(port);
			if (Context.HasSlotFor(port))
			{
				AddAccumulated(Context.GetLinkSpan(port));
				Context = next;
				stepped = true;
			}
			return stepped;
		}
		
		
		/// <summary>
		/// Pending keeps the maximum seen: with Pending 3, amounts 5 and then 4 leave it at 5.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal  double UpdateMaximum(double amount)
		{
			Pending = System.Math.Max(amount, Pending);
			return Pending;
		}
		
		/// <summary>
		/// Exact copy that keeps other's Parent and Pending, unlike CopyFrom, which makes other the
		/// Parent and folds other's Pending into Accumulated.
		/// </summary>
		internal  void  CopyStateFrom(LabelState other)
		{
			Accumulated = other.Accumulated;
			Elapsed = other.Elapsed;
			Pending = other.Pending;
			this.Parent = other.Parent;
			Context = other.Context;
		}
		
		internal  double Total()
		{
			return Accumulated + Pending;
		}
	}

	internal class DescendingWeightComparer : java.lang.Object, java.util.Comparator
	{
		internal  java.util.Map Weights;
		internal  SlackBalancer Owner;
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal DescendingWeightComparer(SlackBalancer owner, java.util.Map weights)
		{
			Owner = owner;
			Weights = weights;
		}
		
		
		/// <summary>
		/// Negates the ascending comparison so larger weights sort first: weights 5.0 and 2.0 give
		/// -1. Both objects need a weight in the map, since the first weight is dereferenced.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			java.lang.Double firstWeight = (java.lang.Double) Weights.get(first);
			java.lang.Double secondWeight = (java.lang.Double) Weights.get(second);
			return - firstWeight.compareTo(secondWeight);
		}

		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
