/*
 * Tree layout settings on top of LayoutSpecification: a PathFinder, a list of child nodes,
 * variable level spacing, level alignment and direction, a mode and a balanced flag. The setters
 * are public but the getters are internal, so only code in the assembly reads the values back.
 */
using System;
using System.Runtime.CompilerServices;
using java.util;

namespace com.soldetro.common
{
	public class TreeLayoutSpecification : LayoutSpecification
	{
		private PathFinder tree;

		private List childNodes;

		private bool variableLevelSpacing;

		private int levelAlignment;

		private int levelDirection;

		private int mode;

		private bool balanced;

		/// <summary>
		/// Defaults: variable level spacing on, alignment 0, direction 3, mode 2, not balanced, and
		/// no tree or child list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TreeLayoutSpecification()
		{
			variableLevelSpacing = true;
			this.levelAlignment = 0;
			levelDirection = 3;
			mode = 2;
			balanced = false;
			tree = null;
			childNodes = null;
			variableLevelSpacing = true;
			this.levelAlignment = 0;
			levelDirection = 3;
			GC.KeepAlive(this);
		}

		public virtual void SetTree(PathFinder pathFinder)
		{
			tree = pathFinder;
		}

		internal virtual PathFinder GetTree()
		{
			return tree;
		}

		public virtual void SetChildNodes(List l)
		{
			childNodes = l;
		}

		internal virtual List GetChildNodes()
		{
			return childNodes;
		}

		/// <summary>
		/// These overrides read and write only the fields declared in this class.
		/// </summary>
		public override void SetVariableLevelSpacing(bool value)
		{
			variableLevelSpacing = value;
		}

		internal override bool IsVariableLevelSpacing()
		{
			return variableLevelSpacing;
		}

		public override void SetLevelAlignment(int value)
		{
			levelAlignment = value;
		}

		internal override int GetLevelAlignment()
		{
			return levelAlignment;
		}

		public override void SetLevelDirection(int value)
		{
			levelDirection = value;
		}

		internal override int GetLevelDirection()
		{
			return levelDirection;
		}

		public override void SetMode(int value)
		{
			mode = value;
		}

		internal override int GetMode()
		{
			return mode;
		}

		public virtual void SetBalanced(bool value)
		{
			balanced = value;
		}

		internal virtual bool IsBalanced()
		{
			return balanced;
		}
	}
}
