/*
 * Carries a java.util.Map as a layout result; SegmentLayout.Execute fills it with each horizontal
 * constraint's computed coordinate. The map is null until SetResultMap is called, and it is stored
 * and returned as the same instance.
 */
using global::System;
using global::System.Collections;
using global::System.Diagnostics;
using global::System.Runtime.CompilerServices;
using global::ikvm.@internal;
using global::ikvm.lang;
using global::java.lang;
using global::java.util;

namespace com.soldetro.common
{
	[global::IKVM.Attributes.SourceFile(null)]
	public class MapLayoutResult : GraphObjectBase
	{
		private Map resultMap;

		public virtual Map GetResultMap()
		{
			return this.resultMap;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
		public MapLayoutResult()
		{
			GC.KeepAlive(this);
		}

		public virtual void SetResultMap(Map map)
		{
			this.resultMap = map;
		}
	}
}
