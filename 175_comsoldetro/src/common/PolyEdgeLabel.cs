/*
 * Label candidate box that adds a weight and the poly edge it belongs to on top of what LabelBox
 * keeps. Both extras are fixed at construction and only read afterwards.
 */
using System.Runtime.CompilerServices;

using com.soldetro.drawing.geometry;


namespace com.soldetro.common{

using TSPEdge = com.soldetro.drawing.TSPEdge;

[System.Serializable]
internal class PolyEdgeLabel : LabelBox
{
	/// <summary>Class-initialisation hook the converted callers call: calling it runs the static constructor.</summary>
	public static void ClassInitializer() { }

	internal virtual double GetWeight()
	{
		return this.weight;
	}

	internal virtual TSPEdge GetEdge()
	{
		return this.edge;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public PolyEdgeLabel(TSConstPoint point, com.soldetro.drawing.TSLabel label, TSConstPoint anchorPoint, int index, double weight, TSPEdge edge) : base(point,label,anchorPoint,index)
	{
		this.weight = weight;
		this.edge = edge;
	}

    private double weight;
    private TSPEdge edge;

    private const long serialVersionUID = 1L;
}
}
