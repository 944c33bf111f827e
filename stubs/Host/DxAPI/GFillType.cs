// Stands in for the host's GFillType (same values as DxAPIFillType).
public enum GFillType
{
    FillNone = -1,
    FillSolid = 0,
    FillPattern = 1,
    FillGradient = 2
}
