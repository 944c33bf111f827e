/*
 * Layout settings that add a default node width and height and a switch for using them. Both
 * constructors start at 60 by 60 with the switch off, and the second also passes the graph and
 * constraint manager to the base.
 */
using System;
using System.Runtime.CompilerServices;
using com.soldetro.drawing;
using com.soldetro.service;

namespace com.soldetro.common
{
	public class NodeSizeSettings : LayoutSettings2
	{
		private double defaultWidth;

		private double defaultHeight;

		/// <summary>
		/// Only a stored flag; nothing here applies the default size.
		/// </summary>
		private bool useDefaultSize;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NodeSizeSettings()
		{
			defaultWidth = 60.0;
			defaultHeight = 60.0;
			useDefaultSize = false;
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NodeSizeSettings(TSDGraph tSDGraph, TSConstraintManager tSConstraintManager)
			: base(tSDGraph, tSConstraintManager)
		{
			defaultWidth = 60.0;
			defaultHeight = 60.0;
			useDefaultSize = false;
			GC.KeepAlive(this);
		}

		public virtual double GetDefaultWidth()
		{
			return defaultWidth;
		}

		public virtual void SetDefaultWidth(double value)
		{
			defaultWidth = value;
		}

		public virtual double GetDefaultHeight()
		{
			return defaultHeight;
		}

		public virtual void SetDefaultHeight(double value)
		{
			defaultHeight = value;
		}

		public virtual bool GetUseDefaultSize()
		{
			return useDefaultSize;
		}

		public virtual void SetUseDefaultSize(bool value)
		{
			useDefaultSize = value;
		}
	}
}
