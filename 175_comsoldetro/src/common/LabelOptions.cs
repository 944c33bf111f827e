/*
 * Extends LabelStore with four per-instance switches and an exclusion list. Each is set through a
 * public setter and read back through an internal getter, and the constructor starts with
 * collapsed off and the other three switches on.
 */
using java.util;

namespace com.soldetro.common
{
	public class LabelOptions : LabelStore
	{
		private bool collapsed;

		private bool resizable;

		private bool movable;

		private bool selectable;

		private java.util.List excluded;

		public LabelOptions()
		{
			collapsed = false;
			resizable = true;
			movable = true;
			selectable = true;
			// Starts as the shared empty list, which cannot be modified; SetExcluded stores the
			// caller's list by reference.
			excluded = java.util.Collections.EMPTY_LIST;
		}

		public virtual void SetCollapsed(bool b)
		{
			collapsed = b;
		}

		public virtual void SetExcluded(java.util.List l)
		{
			excluded = l;
		}

		public virtual void SetResizable(bool b)
		{
			resizable = b;
		}

		public virtual void SetMovable(bool b)
		{
			movable = b;
		}

		public virtual void SetSelectable(bool b)
		{
			selectable = b;
		}

		internal virtual bool IsCollapsed()
		{
			return collapsed;
		}

		internal virtual bool IsResizable()
		{
			return resizable;
		}

		internal virtual bool IsMovable()
		{
			return movable;
		}

		internal virtual bool IsSelectable()
		{
			return selectable;
		}

		internal virtual java.util.List GetExcluded()
		{
			return excluded;
		}
	}
}
