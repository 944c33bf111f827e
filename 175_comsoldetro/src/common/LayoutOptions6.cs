/*
 * Holds the input read by ComponentGraphBuilder: the drawing graph, whether layout is orthogonal
 * or clipped, and a fixed set. Both constructors set orthogonal and clipped to true and the fixed
 * set to an immutable empty set.
 */
using com.soldetro.drawing;
using java.util;

namespace com.soldetro.common
{
    public class LayoutOptions6 : GraphReference
    {
		private bool orthogonal;

		private bool clipped;

		private Set fixedNodes;

		public virtual bool IsOrthogonal()
		{
			return orthogonal;
		}

		public virtual bool IsClipped()
		{
			return clipped;
		}

		/// <summary>
		/// ComponentGraphBuilder checks connectors against this set when copying nodes.
		/// </summary>
		internal virtual Set GetFixedNodes()
		{
			return fixedNodes;
		}

		public LayoutOptions6(TSDGraph tsdg)
		{
			orthogonal = true;
			clipped = true;
			fixedNodes = Collections.EMPTY_SET;
			SetGraph(tsdg);
		}

		public virtual void SetFixedNodes(Set s)
		{
			fixedNodes = s;
		}

		public virtual void SetOrthogonal(bool b)
		{
			orthogonal = b;
		}

		public virtual void SetClipped(bool b)
		{
			clipped = b;
		}

		public LayoutOptions6()
		{
			orthogonal = true;
			clipped = true;
			fixedNodes = Collections.EMPTY_SET;
		}
    }
}
