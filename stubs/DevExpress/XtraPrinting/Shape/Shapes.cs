// Stands in for DevExpress.XtraPrinting.Shape: the shapes a report shape control draws, each keeping the settings the
// shape smart tag edits (fillet, arrow size, sides, star points, cross line widths, bracket and brace lengths), and a
// shape turned by an angle (Shape.Native.RotatedShape). Drawing is left out.
namespace DevExpress.XtraPrinting.Shape
{
    public abstract class ShapeBase
    {
    }

    /// <summary>A closed shape whose corners can be rounded.</summary>
    public abstract class FilletShapeBase : ShapeBase
    {
        public int Fillet { get; set; }
    }

    public class ShapePolygon : FilletShapeBase
    {
        public ShapePolygon()
        {
            NumberOfSides = 5;
        }

        public int NumberOfSides { get; set; }
    }

    public class ShapeStar : FilletShapeBase
    {
        public ShapeStar()
        {
            StarPointCount = 5;
            Concavity = 50;
        }

        public int StarPointCount { get; set; }

        public int Concavity { get; set; }
    }

    public class ShapeCross : FilletShapeBase
    {
        public ShapeCross()
        {
            HorizontalLineWidth = 50;
            VerticalLineWidth = 50;
        }

        public int HorizontalLineWidth { get; set; }

        public int VerticalLineWidth { get; set; }
    }

    public class ShapeArrow : FilletShapeBase
    {
        public ShapeArrow()
        {
            ArrowHeight = 50;
            ArrowWidth = 50;
        }

        public int ArrowHeight { get; set; }

        public int ArrowWidth { get; set; }
    }

    public class ShapeEllipse : ShapeBase
    {
    }

    /// <summary>An open bracket: lines only, nothing to fill.</summary>
    public class ShapeBracket : ShapeBase
    {
        public int TipLength { get; set; }
    }

    public class ShapeBrace : ShapeBracket
    {
        public int TailLength { get; set; }
    }
}

namespace DevExpress.XtraPrinting.Shape.Native
{
    public class RotatedShape
    {
        public RotatedShape(ShapeBase shape, int angle)
        {
            Shape = shape;
            Angle = angle;
        }

        public ShapeBase Shape { get; private set; }

        public int Angle { get; private set; }
    }
}
