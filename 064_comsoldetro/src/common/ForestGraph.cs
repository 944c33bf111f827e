/*
 * Disconnected-graph data with one extra flag, set to true at construction and changeable through
 * SetForest, which is added to the base description as "isForest = true" or "false".
 */
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using com.soldetro.util;

namespace com.soldetro.common
{
    [SourceFile(null)]
    internal class ForestGraph : DisconnectedGraphData
    {
      private bool forest;

      private void InitializeForest()
      {
        this.forest = true;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  internal ForestGraph()
      {
        this.InitializeForest();
      }

      internal virtual bool IsForest()
      {
        return this.forest;
      }

      internal virtual void SetForest(bool p)
      {
        // The value passes through an int, but the stored flag always ends up equal to p.
        int num = p ? 1 : 0;
        this.forest = num != 0;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  protected internal override string GetDataName()
      {
        return new global::java.lang.StringBuilder().append(base.GetDataName()).append(TSSystem.eol).append("\tisForest = ").append(this.forest).toString();
      }
    }
}
