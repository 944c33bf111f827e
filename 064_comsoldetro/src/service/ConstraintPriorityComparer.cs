/*
 * Orders TSConstraint objects by ascending priority as a java.util.Comparator: the one with the
 * lower getPriority() value sorts first, and equal priorities compare as 0. The
 * TSConstraintManager passed to the constructor is kept in manager, but compare never reads it.
 */
using System;
namespace com.soldetro.service
{
	
	/// <exclude/>
	[IKVM.Attributes.SourceFileAttribute((string) null)]
	internal class ConstraintPriorityComparer : java.lang.Object, java.util.Comparator
	{
		
		[IKVM.Attributes.ModifiersAttribute(IKVM.Attributes.Modifiers.Synthetic | IKVM.Attributes.Modifiers.Final)]
		internal TSConstraintManager manager;
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal ConstraintPriorityComparer(TSConstraintManager tsconstraintmanager)
		{
			{
				manager = tsconstraintmanager;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int compare(object obj1, object obj2)
		{
			{
				// Both arguments are cast, so a call with any argument that is not a TSConstraint
				// fails here.
				TSConstraint constraint = (TSConstraint) obj1;
				TSConstraint other = (TSConstraint) obj2;
				if (constraint.getPriority() < other.getPriority())
				{
					return - 1;
				}
				if (constraint.getPriority() > other.getPriority())
				{
					return 1;
				}
				return 0;
			}
		}
	}
}
