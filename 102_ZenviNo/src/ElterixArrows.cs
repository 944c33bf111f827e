/*
 * Enumerates arrowhead styles for the left, right, both or neither line ends, and line dash
 * patterns.
 */
namespace ZenviNo
{
    public enum ElterixArrowStyles
    {
        NoArrow,
        PolygonLeft, PolygonRight, PolygonBoth, TriangleLeft, TriangleRight,
        TriangleBoth, OpenLeft, OpenRight, OpenBoth
    };

    enum ElterixLineStyle
    {
        StraightLine, Dashed, Dots, DotDashed, DotDotDashed
    }
}
