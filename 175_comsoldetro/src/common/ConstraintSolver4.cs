/*
 * Builds a quadratic objective over arbitrary objects, each mapped to an array index the first
 * time it is used. Weights hold the squared-term coefficients, offsets the linear coefficients,
 * and terms the cross coefficients of index pairs. Separations and equalities are kept as separate
 * pair lists, and positions hold the current value for each index. Every Add method only
 * accumulates, the internal getters hand out the arrays and lists themselves, and ResetWeights
 * clears the objective while keeping constraints, positions and the index map.
 */
using java.util;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class ConstraintSolver4 : GraphObjectBase
	{
		/// <summary>Class-initialisation hook the converted callers call: calling it runs the static constructor.</summary>
		public static void InitializeClass() { }

		/// <summary>
		/// Set once in the static constructor from debug level 3; here it only changes
		/// SetPosition's range check.
		/// </summary>
		protected internal static bool DebugEnabled;

		private double[] weights;

		private double[] offsets;

		private double[] positions;

		private List terms;

		private List separations;

		private List equalities;

		private Map indexMap;

		private int nextIndex;

		/// <summary>
		/// Fixed length of all three arrays; GetIndex does not check it, so registering more than
		/// size distinct objects makes later array writes throw.
		/// </summary>
		private int size;

		private double stepSize;

		private bool converged;

		private bool enabled;

		public virtual void SetStepSize(double d)
		{
			stepSize = d;
		}

		public void SetConverged(bool b)
		{
			converged = b;
		}

		public virtual void AddSquaredTerm(object obj, double target, double weight)
		{
			int index = GetIndex(obj);
			// Adds weight·(x − target)² without its constant: weight goes to the square
			// coefficient and −2·weight·target to the linear one.
			weights[index] += weight;
			offsets[index] += -2.0 * weight * target;
		}

		public void SetPosition(object obj, double d)
		{
			int index = GetIndex(obj);
			// With debugging on, an out-of-range index is ignored silently; otherwise the array
			// write throws.
			if (DebugEnabled && (index < 0 || index >= positions.Length))
			{
				return;
			}
			positions[index] = d;
		}

		public void AddEquality(object obj1, object obj2, double d)
		{
			int index1 = GetIndex(obj1);
			int index2 = GetIndex(obj2);
			equalities.add(new WeightedPair2(index1, index2, d));
		}

		public ConstraintSolver4(int i)
		{
			enabled = true;
			size = i;
			indexMap = new TSHashMap(i);
			weights = new double[i];
			offsets = new double[i];
			positions = new double[i];
			terms = new TSVector();
			separations = new TSVector(i);
			equalities = new TSVector();
			stepSize = 0.1;
			converged = false;
		}

		public void AddPairWeight(object obj1, object obj2, double d)
		{
			int index1 = GetIndex(obj1);
			int index2 = GetIndex(obj2);
			weights[index1] += d;
			weights[index2] += d;
			// Expands d·(x1 − x2)²: d on both squares and −2d on the cross term.
			terms.add(new WeightedPair2(index1, index2, -2.0 * d));
		}

		public void AddWeight(object obj, double d)
		{
			int index = GetIndex(obj);
			weights[index] += d;
		}

		public void AddDifference(object obj1, object obj2, double d)
		{
			AddOffset(obj1, -d);
			AddOffset(obj2, d);
		}

		public void AddOffset(object obj, double d)
		{
			int index = GetIndex(obj);
			offsets[index] += d;
		}

		public void AddSeparation(object obj1, object obj2, double d)
		{
			CreateSeparation(obj1, obj2, d);
		}

		public double GetMaxViolation(bool b)
		{
			// Starting far below zero makes the result −100000000 when no constraint is checked.
			double maxViolation = -100000000.0;
			Iterator iterator = separations.iterator();
			while (iterator.hasNext())
			{
				WeightedPair2 pair = (WeightedPair2)iterator.next();
				// Positive when the High position falls short of Low plus the weight; e.g. High 3,
				// Low 1, weight 5 gives −(3 − 1 − 5) = 3.
				double violation = -(positions[pair.High] - positions[pair.Low] - pair.Weight);
				maxViolation = java.lang.Math.max(maxViolation, violation);
			}
			// Equalities count only when b is true, and by absolute deviation, so a miss in either
			// direction can raise the maximum.
			if (b)
			{
				iterator = equalities.iterator();
				while (iterator.hasNext())
				{
					WeightedPair2 pair = (WeightedPair2)iterator.next();
					double violation = positions[pair.High] - positions[pair.Low] - pair.Weight;
					maxViolation = java.lang.Math.max(maxViolation, java.lang.Math.abs(violation));
				}
			}
			return maxViolation;
		}

		public virtual void ResetWeights()
		{
			Arrays.fill(weights, 0.0);
			Arrays.fill(offsets, 0.0);
			// Separations, equalities, positions and index assignments survive, so the same
			// objects keep their indexes across rebuilds.
			terms.clear();
		}

		public void AddTerm(object obj1, object obj2, double d)
		{
			int index1 = GetIndex(obj1);
			int index2 = GetIndex(obj2);
			terms.add(new WeightedPair2(index1, index2, d));
		}

		public virtual void AddCoupling(object obj1, object obj2, double d1, double d2)
		{
			int index1 = GetIndex(obj1);
			int index2 = GetIndex(obj2);
			// Expands d2·((x1 + x2)/2 − d1)² without its constant.
			weights[index1] += d2 * 0.25;
			weights[index2] += d2 * 0.25;
			terms.add(new WeightedPair2(index1, index2, 0.5 * d2));
			offsets[index1] -= d1 * d2;
			offsets[index2] -= d1 * d2;
		}

		protected internal int GetIndex(object obj)
		{
			object value = indexMap.get(obj);
			int index;
			if (value == null)
			{
				// Indexes are handed out in first-use order starting at 0 and never reused.
				index = nextIndex;
				nextIndex = index + 1;
				indexMap.put(obj, new java.lang.Integer(index));
			}
			else
			{
				index = ((java.lang.Integer)value).intValue();
			}
			return index;
		}

		protected internal WeightedPair2 CreateSeparation(object obj1, object obj2, double d)
		{
			int index1 = GetIndex(obj1);
			int index2 = GetIndex(obj2);
			WeightedPair2 pair = new WeightedPair2(index1, index2, d);
			separations.add(pair);
			return pair;
		}

		public virtual void AddFourWayCluster(object obj1, object obj2, object obj3, object obj4, double d)
		{
			// Expands d/4·(x1 + x2 − x3 − x4)²: for d = 4 each square gets 1, the same-side pairs
			// get +2 and the opposite-side pairs get −2.
			d *= 0.25;
			int index1 = GetIndex(obj1);
			int index2 = GetIndex(obj2);
			int index3 = GetIndex(obj3);
			int index4 = GetIndex(obj4);
			weights[index1] += d;
			weights[index2] += d;
			weights[index3] += d;
			weights[index4] += d;
			d *= 2.0;
			terms.add(new WeightedPair2(index1, index2, d));
			terms.add(new WeightedPair2(index3, index4, d));
			terms.add(new WeightedPair2(index1, index3, -d));
			terms.add(new WeightedPair2(index1, index4, -d));
			terms.add(new WeightedPair2(index2, index3, -d));
			terms.add(new WeightedPair2(index2, index4, -d));
		}

		public virtual void ClearSeparations()
		{
			separations.clear();
		}

		public virtual bool IsEnabled()
		{
			return enabled;
		}

		public virtual void SetEnabled(bool b)
		{
			enabled = b;
		}

		internal double[] GetWeights()
		{
			return weights;
		}

		internal double[] GetOffsets()
		{
			return offsets;
		}

		internal double[] GetPositions()
		{
			return positions;
		}

		internal List GetTerms()
		{
			return terms;
		}

		internal List GetSeparations()
		{
			return separations;
		}

		internal List GetEqualities()
		{
			return equalities;
		}

		internal int GetSize()
		{
			return size;
		}

		internal Map GetIndexMap()
		{
			return indexMap;
		}

		public double GetStepSize()
		{
			return stepSize;
		}

		public bool IsConverged()
		{
			return converged;
		}

		static ConstraintSolver4()
		{
			DebugEnabled = TSSystem.isDebugLevelOn(3);
		}
	}
}
