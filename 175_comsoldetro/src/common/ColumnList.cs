/*
 * Holds the columns that NodeColumnBuilder builds, each column being a list of nodes; the list
 * stays null until SetColumns is called.
 */
using System;
using System.Runtime.CompilerServices;

using com.soldetro.graph;
using com.soldetro.common;
using com.soldetro.util;

namespace com.soldetro.common
{
	public class ColumnList : GraphObjectBase
	{
		public virtual void SetColumns(java.util.List value)
		{
			columns = value;
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ColumnList()
		{
			GC.KeepAlive(this);
		}
		
		public virtual java.util.List GetColumns()
		{
			return columns;
		}
		
		private java.util.List columns;
	}
}
