/*
 * Assigns each horizontal constraint of a ConstraintData input a coordinate inside one of the gaps
 * between vertical constraints, and returns a map from constraint to coordinate. Constraints are
 * double[] items read as start ([0]) and end ([1]). Execute copies the input lists and spacings
 * into fields, and PrepareOrdering sorts and indexes them. ComputePositions then scores the gaps,
 * picks candidate gaps for each horizontal constraint and places it at the middle of the chosen
 * gap. PrepareOrdering must run first, because ComputePositions reads verticalIndexes and
 * sortedVerticalConstraints.
 */
using global::System;
using global::System.Collections;
using global::System.Diagnostics;
using global::System.Runtime.CompilerServices;
using global::com.soldetro.util;
using global::ikvm.@internal;
using global::ikvm.lang;
using global::java.lang;
using global::java.util;

namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFile(null)]
	public class SegmentLayout : AlgorithmBase
	{
		private List horizontalConstraints;

		private List verticalConstraints;

		private double horizontalSpacing;

		private double verticalSpacing;

		private Map verticalIndexes;

		private List sortedVerticalConstraints;

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public SegmentLayout()
		{
			GC.KeepAlive(this);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal static int ComputeSign(SegmentLayout layout, double value)
		{
			return layout.ComputeSign(value);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal static double GetStart(SegmentLayout layout, object item)
		{
			return layout.GetStart(item);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal static double GetEnd(SegmentLayout layout, object item)
		{
			return layout.GetEnd(item);
		}

		/// <summary>
		/// Returns -1, 1 or 0. NaN fails both tests and yields 0.
		/// </summary>
		private int ComputeSign(double value)
		{
			if (value < 0.0)
			{
				return -1;
			}
			if (value > 0.0)
			{
				return 1;
			}
			return 0;
		}

		private double GetStart(object item)
		{
			return ((double[])item)[0];
		}

		private double GetEnd(object item)
		{
			return ((double[])item)[1];
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private void PrepareOrdering()
		{
			TSSort.sort(this.horizontalConstraints, new MidpointComparer(this));
			this.verticalIndexes = new TSHashMap(this.verticalConstraints.size());
			int index = 0;
			while (true)
			{
				if (index >= this.verticalConstraints.size())
				{
					break;
				}
				this.verticalIndexes.put(this.verticalConstraints.@get(index), new Integer(index));
				index++;
			}
			this.sortedVerticalConstraints = new TSArrayList(this.verticalConstraints);
			TSSort.sort(this.sortedVerticalConstraints, new ValueComparer(this));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		private Map ComputePositions()
		{
			// There is one more slot than there are vertical constraints. Slot k is scored with
			// the kth entry of sortedVerticalConstraints, and slotBreaks[k] names a gap by its
			// index in the original vertical order, where gap g lies between entries g-1 and g.
			int slotCount = this.sortedVerticalConstraints.size() + 1;
			int[] slotBreaks = new int[slotCount];
			int[] slotCosts = new int[slotCount];
			int cost = 0;
			slotBreaks[0] = 0;
			int slot = 1;
			while (true)
			{
				if (slot >= slotCount)
				{
					break;
				}
				object current = this.sortedVerticalConstraints.@get(slot - 1);
				int currentIndex = ((Integer)this.verticalIndexes.@get(current)).intValue();
				double currentStart = this.GetStart(current);
				double currentEnd = this.GetEnd(current);
				int breakIndex = slotBreaks[slot - 1];
				// Each slot starts from the previous slot's break and cost. The cost drops by one
				// when the current constraint ends before the entry just before that break, and
				// rises by one otherwise.
				if (breakIndex > 0 && currentEnd < this.GetEnd(this.verticalConstraints.@get(breakIndex - 1)))
				{
					cost += -1;
				}
				else
				{
					cost++;
				}
				int runningCost = cost;
				// The break may then move forward through later gaps while the running cost stays
				// positive. Each step adds or subtracts one, and only a strictly lower cost moves
				// the break, so the earliest of several equal-cost gaps wins.
				int candidate = breakIndex + 1;
				while (true)
				{
					if (candidate >= slotCount || runningCost <= 0)
					{
						break;
					}
					object candidateItem = this.verticalConstraints.@get(candidate - 1);
					int candidateIndex = ((Integer)this.verticalIndexes.@get(candidateItem)).intValue();
					double candidateStart = this.GetStart(candidateItem);
					// A tie in start counts as -1 only for entries at or before the current one in
					// original order; later entries need a strictly smaller start.
					if (candidateIndex <= currentIndex)
					{
						if (candidateStart <= currentStart)
						{
							runningCost += -1;
						}
						else
						{
							runningCost++;
						}
					}
					else if (candidateStart < currentStart)
					{
						runningCost += -1;
					}
					else
					{
						runningCost++;
					}
					if (cost > runningCost)
					{
						cost = runningCost;
						breakIndex = candidate;
					}
					candidate++;
				}
				slotCosts[slot] = cost;
				slotBreaks[slot] = breakIndex;
				slot++;
			}
			// Gap 0 runs from horizontalSpacing to the end of the first vertical entry, inner gap
			// g from the end of entry g-1 to the end of entry g, and the last gap from the end of
			// the last entry to verticalSpacing. With no vertical constraints, the single gap runs
			// from horizontalSpacing to verticalSpacing.
			double[] lowerBounds = new double[slotCount];
			double[] upperBounds = new double[slotCount];
			if (slotCount == 1)
			{
				lowerBounds[0] = this.horizontalSpacing;
				upperBounds[0] = this.verticalSpacing;
			}
			else
			{
				lowerBounds[0] = this.horizontalSpacing;
				upperBounds[0] = this.GetEnd(this.verticalConstraints.@get(0));
			}
			int gap = 1;
			while (true)
			{
				if (gap >= slotCount - 1)
				{
					break;
				}
				object before = this.verticalConstraints.@get(gap - 1);
				object after = this.verticalConstraints.@get(gap);
				lowerBounds[gap] = this.GetEnd(before);
				upperBounds[gap] = this.GetEnd(after);
				gap++;
			}
			if (slotCount > 1)
			{
				lowerBounds[slotCount - 1] = this.GetEnd(this.verticalConstraints.@get(slotCount - 2));
				upperBounds[slotCount - 1] = this.verticalSpacing;
			}
			NodeList[] candidateSlots = new NodeList[this.horizontalConstraints.size()];
			int position = 0;
			int itemIndex = 0;
			while (true)
			{
				if (itemIndex >= this.horizontalConstraints.size())
				{
					break;
				}
				candidateSlots[itemIndex] = new NodeList();
				double[] item = (double[])this.horizontalConstraints.@get(itemIndex);
				double midpoint = (item[0] + item[1]) / 2.0;
				// Advances to the first sorted vertical entry whose start is not below the
				// midpoint, capped at the last slot. position carries over between items, so this
				// scan never goes below the previous item's best slot.
				while (true)
				{
					if (position >= slotCount - 1 || !(this.GetStart(this.sortedVerticalConstraints.@get(position)) < midpoint))
					{
						break;
					}
					position++;
				}
				candidateSlots[itemIndex].add(new Integer(slotBreaks[position]));
				int bestPosition = position;
				int bestCost = slotCosts[position];
				position = bestPosition + 1;
				while (true)
				{
					// Also considers neighbouring slots whose sorted entries start exactly at the
					// midpoint. The lowest slot cost replaces the candidates, and equal costs are
					// added to them.
					if ((position >= slotCount || midpoint != this.GetStart(this.sortedVerticalConstraints.@get(position - 1))) && (position >= slotCount - 1 || midpoint != this.GetStart(this.sortedVerticalConstraints.@get(position))))
					{
						break;
					}
					if (bestCost > slotCosts[position])
					{
						bestPosition = position;
						bestCost = slotCosts[position];
						candidateSlots[itemIndex] = new NodeList();
						candidateSlots[itemIndex].add(new Integer(slotBreaks[position]));
					}
					else if (bestCost == slotCosts[position])
					{
						candidateSlots[itemIndex].add(new Integer(slotBreaks[position]));
					}
					position++;
				}
				position = bestPosition;
				itemIndex++;
			}
			TSHashMap positions = new TSHashMap(this.horizontalConstraints.size());
			int lastSlot = 0;
			int entryIndex = 0;
			while (true)
			{
				if (entryIndex >= this.horizontalConstraints.size())
				{
					break;
				}
				object entry = this.horizontalConstraints.@get(entryIndex);
				int[] slots = new int[candidateSlots[entryIndex].size()];
				int usedCount = 0;
				int hasOpenGap = 0;
				Iterator iterator = candidateSlots[entryIndex].iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					int slotValue = ((Integer)iterator.next()).intValue();
					// Only gaps at or after the previous item's chosen gap are kept, so the chosen
					// gaps never decrease along the sorted horizontal list.
					if (lastSlot <= slotValue)
					{
						slots[usedCount] = slotValue;
						usedCount++;
						if (lowerBounds[slotValue] < upperBounds[slotValue])
						{
							hasOpenGap = 1;
						}
					}
				}
				// If any kept gap is open (lower bound below upper), the closed gaps are dropped;
				// otherwise every kept gap stays.
				if (hasOpenGap != 0)
				{
					int openCount = 0;
					int slotIndex = 0;
					while (true)
					{
						if (slotIndex >= usedCount)
						{
							break;
						}
						int openSlot = slots[slotIndex];
						if (lowerBounds[openSlot] < upperBounds[openSlot])
						{
							slots[openCount] = openSlot;
							openCount++;
						}
						slotIndex++;
					}
					usedCount = openCount;
				}
				// The fraction spreads items over their candidates by list position. With 3 items
				// the first uses 0.25, and with 3 candidates round(2 × 0.25) = round(0.5) = 1
				// picks the middle one, since java.lang.Math.round rounds halves up.
				double fraction = ((double)entryIndex + 1.0) / ((double)this.horizontalConstraints.size() + 1.0);
				int chosen = slots[(int)global::java.lang.Math.round((usedCount - 1) * fraction)];
				lastSlot = chosen;
				// The coordinate is the middle of the chosen gap; for example, bounds 10 and 30
				// give 20.
				positions.put(entry, new global::java.lang.Double((lowerBounds[chosen] + upperBounds[chosen]) / 2.0));
				entryIndex++;
			}
			return positions;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void Execute()
		{
			// The input must be a ConstraintData, and both spacings are converted to double before
			// use.
			ConstraintData constraints = (ConstraintData)this.GetInput();
			MapLayoutResult result = new MapLayoutResult();
			this.horizontalConstraints = constraints.HorizontalConstraints();
			this.verticalConstraints = constraints.VerticalConstraints();
			this.horizontalSpacing = (double)constraints.HorizontalSpacing();
			this.verticalSpacing = (double)constraints.VerticalSpacing();
			this.PrepareOrdering();
			result.SetResultMap(this.ComputePositions());
			this.SetOutput(result);
		}
	}
}
