/*
 * Holds an unordered pair of TSNodes with running sums of three measurements; equality and hashing
 * ignore the order of the two nodes.
 */
using System.Runtime.CompilerServices;
using com.soldetro.graph;

namespace com.soldetro.common
{
	internal sealed class NodePair : java.lang.Object
	{
		private TSNode firstNode;
		
		private TSNode secondNode;
		
		/// <summary>
		/// Only AddWeight increments count, so all three averages divide by the number of AddWeight
		/// calls. Example: AddWeight(2), AddWeight(4) and AddSecondary(9) give average weight 3 and
		/// average secondary 4.5.
		/// </summary>
		private int count;
		
		private double weightSum;
		
		private double secondarySum;
		
		private double tertiarySum;
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal NodePair(TSNode first, TSNode second)
		{
			count = 0;
			weightSum = 0;
			firstNode = first;
			secondNode = second;
		}
		
		internal  double GetAverageWeight()
		{
			double result;
			if (count == 0)
			{
				result = 0;
			}
			else
			{
				result = weightSum / count;
			}
			return result;
		}
		
		internal  void  AddWeight(double value)
		{
			weightSum = weightSum + (double) value;
			count++;
		}
		
		internal  double  GetAverageSecondary()
		{
			double result;
			if (count == 0)
			{
				result = 0;
			}
			else
			{
				result = secondarySum / count;
			}
			return result;
		}
		
		internal  void  AddSecondary(double value)
		{
			secondarySum = secondarySum + (double) value;
		}
		
		internal  double  GetAverageTertiary()
		{
			double result;
			if (count == 0)
			{
				result = 0;
			}
			else
			{
				result = tertiarySum / count;
			}
			return result;
		}
		
		internal  void  AddTertiary(double value)
		{
			tertiarySum = tertiarySum + (double) value;
		}
		
		internal  TSNode  FirstNode()
		{
			return firstNode;
		}
		
		internal  TSNode  SecondNode()
		{
			return secondNode;
		}
		
		/// <summary>
		/// Equal when both hold the same two node references in either order; hashCode uses XOR,
		/// which is symmetric, so both orders hash alike.
		/// </summary>
		public  override bool equals(object other)
		{
			NodePair pair = (NodePair) other;
			return (firstNode != pair.firstNode || secondNode != pair.secondNode) && (firstNode != pair.secondNode || secondNode != pair.firstNode)?false:true;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  override int hashCode()
		{
			return java.lang.Object.instancehelper_hashCode(firstNode) ^ java.lang.Object.instancehelper_hashCode(secondNode);
		}
	}
}
