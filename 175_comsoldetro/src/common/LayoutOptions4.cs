/*
 * Holds three layout settings behind plain accessors: a root LayeredGraph, an iteration count and
 * a level direction, starting as null, 1 and 3.
 */
using System;
using com.soldetro.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;

namespace com.soldetro.common
{
	[SourceFile(null)]
	public class LayoutOptions4 : LayoutSpecification
	{
		private LayeredGraph layoutRoot;

		private int iterations;

		private int levelDirection;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LayoutOptions4()
		{
			layoutRoot = null;
			iterations = 1;
			levelDirection = 3;
			GC.KeepAlive(this);
		}

		public override LayeredGraph GetLayoutRoot()
		{
			return layoutRoot;
		}

		public virtual int GetIterations()
		{
			return iterations;
		}

		/// <summary>
		/// The value is stored as given, with no range check here.
		/// </summary>
		public override void SetLevelDirection(int i)
		{
			levelDirection = i;
		}

		internal override int GetLevelDirection()
		{
			return levelDirection;
		}

		public override void SetLayoutRoot(LayeredGraph e)
		{
			layoutRoot = e;
		}

		public virtual void SetIterations(int i)
		{
			iterations = i;
		}
	}
}
