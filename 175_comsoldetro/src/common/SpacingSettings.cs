/*
 * Per-graph layout settings, stored per graph by GraphSpacingMap: minimum node width and height,
 * horizontal and vertical gaps, padding, and flags for resizing, fixed spacing and compact mode,
 * all plain fields with accessors.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.service;

namespace com.soldetro.common
{
	public class SpacingSettings : LayoutSettings2
	{
		private double minWidth;

		private double minHeight;

		private double horizontalGap;

		private double verticalGap;

		private bool allowResize;

		private bool useFixedSpacing;

		private bool compact;

		private double padding;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpacingSettings(TSDGraph tSDGraph, TSConstraintManager tSConstraintManager)
			: base(tSDGraph, tSConstraintManager)
		{
			// Defaults: a 60 by 60 minimum size, gaps of 12, no padding and every flag off.
			minWidth = 60.0;
			minHeight = 60.0;
			horizontalGap = 12.0;
			this.verticalGap = 12.0;
			allowResize = false;
			useFixedSpacing = false;
			compact = false;
			padding = 0.0;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// No range checks; any value, negative included, is stored.
		/// </summary>
		public virtual void SetMinWidth(double value)
		{
			minWidth = value;
		}

		public virtual void SetMinHeight(double value)
		{
			minHeight = value;
		}

		public virtual void SetAllowResize(bool value)
		{
			allowResize = value;
		}

		public virtual void SetUseFixedSpacing(bool value)
		{
			useFixedSpacing = value;
		}

		public virtual void SetCompact(bool value)
		{
			compact = value;
		}

		public virtual void SetHorizontalGap(double value)
		{
			horizontalGap = value;
		}

		public virtual void SetVerticalGap(double value)
		{
			verticalGap = value;
		}

		public virtual void SetPadding(double value)
		{
			padding = value;
		}

		public virtual double GetMinWidth()
		{
			return minWidth;
		}

		public virtual double GetMinHeight()
		{
			return minHeight;
		}

		public virtual double GetHorizontalGap()
		{
			return horizontalGap;
		}

		public virtual double GetVerticalGap()
		{
			return verticalGap;
		}

		public virtual bool GetAllowResize()
		{
			return allowResize;
		}

		public virtual bool GetUseFixedSpacing()
		{
			return useFixedSpacing;
		}

		/// <summary>
		/// Unlike the other getters this one is internal, so compact mode can be read only inside
		/// the assembly while SetCompact is public.
		/// </summary>
		internal virtual bool IsCompact()
		{
			return compact;
		}

		public virtual double GetPadding()
		{
			return padding;
		}
	}
}
