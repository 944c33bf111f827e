/*
 * Adds a createsCycle flag to the disconnected-graph context. GetDataName appends the flag on a
 * new tab-indented line after the base name.
 */
using com.soldetro.util;

namespace com.soldetro.common
{
	internal class NewCycleData : DisconnectedGraphData
	{
		private bool createsCycle;

		internal NewCycleData()
		{
		}

		internal virtual void SetCreatesCycle(bool createsCycle)
		{
			this.createsCycle = createsCycle;
		}

		internal virtual bool IsCreatesCycle()
		{
			return createsCycle;
		}

		protected internal override string GetDataName()
		{
			return new java.lang.StringBuilder().append(base.GetDataName()).append(TSSystem.eol).append("\tcreatesCycle = ").append(createsCycle).toString();
		}
	}
}
