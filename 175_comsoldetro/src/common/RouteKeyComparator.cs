/*
 * Gives a total order over ChainWalker routes by start endpoint id, then end endpoint id, then
 * length, then the ordinal of each direction step in turn. Each key is read only when all earlier
 * keys are equal, and 0 comes back only when every key matches.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
namespace com.soldetro.common
{
	internal class RouteKeyComparator : java.lang.Object, java.util.Comparator
	{
		internal EdgeLabelArranger Owner;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal RouteKeyComparator(EdgeLabelArranger owner)
		{
			Owner = owner;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int compare(object first, object second)
		{
			ChainWalker firstChain = (ChainWalker)first;
			ChainWalker secondChain = (ChainWalker)second;
			
			if (firstChain.GetStartEndpoint().GetId() < secondChain.GetStartEndpoint().GetId())
			{
				return -1;
			}
			else if (firstChain.GetStartEndpoint().GetId() > secondChain.GetStartEndpoint().GetId())
			{
				return 1;
			}
			else
			{
				if (firstChain.GetEndEndpoint().GetId() < secondChain.GetEndEndpoint().GetId())
				{
					return -1;
				}
				else if (firstChain.GetEndEndpoint().GetId() > secondChain.GetEndEndpoint().GetId())
				{
					return 1;
				}
				else
				{
					if (firstChain.GetLength() < secondChain.GetLength())
					{
						return -1;
					}
					else if (firstChain.GetLength() > secondChain.GetLength())
					{
						return 1;
					}
					else
					{
						// Lengths are equal here, so each index is valid for both chains. The
						// first step whose direction ordinals differ decides; for example,
						// ordinals 0,2 against 0,1 return 1 at index 1.
						int index = 0;

						while (true)
						{
							if (index >= firstChain.GetLength())
							{
								break;
							}

							if (firstChain.GetDirection(index).GetOrdinal() < secondChain.GetDirection(index).GetOrdinal())
							{
								return -1;
							}
							else if (firstChain.GetDirection(index).GetOrdinal() > secondChain.GetDirection(index).GetOrdinal())
							{
								return 1;
							}

							index++;
						}
					}
				}
			}

			return 0;
		}

		[IKVM.Attributes.HideFromJava]
		bool java.util.Comparator.equals(object other)
		{
			return java.lang.Object.instancehelper_equals(this, other);
		}
	}
}
