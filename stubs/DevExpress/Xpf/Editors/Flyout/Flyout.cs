// Stands in for DevExpress fly-out settings and placement (DevExpress.Xpf.Editors.Flyout) and the adorner fly-out
// and its position calculator (DevExpress.Xpf.Editors.Flyout.Native): the calculator places the popup beside its
// target within the screen's work area.
using System.Windows;
using DevExpress.Xpf.Controls.Primitives;
using DevExpress.Xpf.Editors.Flyout.Native;

namespace DevExpress.Xpf.Editors.Flyout
{
    public enum FlyoutPlacement
    {
        Left,
        Top,
        Right,
        Bottom
    }

    public class FlyoutSettings : DependencyObject
    {
        public bool ShowIndicator { get; set; }

        public FlyoutPlacement Placement { get; set; }

        public virtual FlyoutPositionCalculator CreatePositionCalculator()
        {
            return new FlyoutPositionCalculator();
        }
    }
}

namespace DevExpress.Xpf.Editors.Flyout.Native
{
    public class FlyoutAdornerControl : FlyoutBase
    {
    }

    public enum CalculationState
    {
        NotCalculated,
        Calculated
    }

    public class FlyoutPositionCalculationResult
    {
        public Point Location { get; set; }

        public Size Size { get; set; }

        public CalculationState State { get; set; }

        public FlyoutPlacement Placement { get; set; }
    }

    public class FlyoutPositionCalculator
    {
        public FlyoutPositionCalculator()
        {
            Result = new FlyoutPositionCalculationResult();
            AllowOutOfScreen = true;
        }

        public bool AllowOutOfScreen { get; set; }

        public FlyoutPlacement Placement { get; set; }

        public Rect TargetBounds { get; set; }

        public Size ContentSize { get; set; }

        public Rect ScreenRect { get; set; }

        public FlyoutPositionCalculationResult Result { get; private set; }

        /// <summary>Places the popup on the placement side of the target.</summary>
        public virtual void CalcLocation()
        {
            ContentSize = CalcSize();
            var size = GetPopupSize(Placement);
            var location = Placement == FlyoutPlacement.Right ? TargetBounds.TopRight
                : Placement == FlyoutPlacement.Left ? new Point(TargetBounds.Left - size.Width, TargetBounds.Top)
                : Placement == FlyoutPlacement.Top ? new Point(TargetBounds.Left, TargetBounds.Top - size.Height)
                : TargetBounds.BottomLeft;
            ScreenRect = GetScreenRect(location);
            Result.Location = location;
            Result.Size = size;
            Result.Placement = Placement;
            Result.State = CalculationState.Calculated;
        }

        protected virtual Size CalcSize()
        {
            return ContentSize;
        }

        protected Size GetPopupSize(FlyoutPlacement placement)
        {
            return ContentSize;
        }

        protected Rect GetScreenRect(Point point)
        {
            return SystemParameters.WorkArea;
        }
    }
}
