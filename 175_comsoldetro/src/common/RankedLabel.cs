/*
 * Label candidate box that adds a second integer index, fixed at construction, to what LabelBox
 * keeps.
 */
using System.Runtime.CompilerServices;

using com.soldetro.drawing.geometry;


namespace com.soldetro.common{

[System.Serializable]
internal class RankedLabel : LabelBox
{
	public virtual int GetIndex2()
	{
		return this.index2;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public RankedLabel(TSConstPoint point, com.soldetro.drawing.TSLabel label, TSConstPoint anchorPoint, int index, int index2) : base(point,label,anchorPoint,index)
	{
		this.index2 = index2;
	}

    private int index2;
    private const long serialVersionUID = 1L;
}
}
