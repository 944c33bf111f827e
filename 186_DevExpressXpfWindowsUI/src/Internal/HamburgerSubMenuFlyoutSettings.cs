/*
 * Flyout settings that hide the indicator and hand out one cached position calculator. The
 * calculator places the popup with its top-left at the target's top-left, using the size from
 * GetPopupSize, and always reports Right placement.
 */
using System.Windows;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors.Flyout;
using DevExpress.Xpf.Editors.Flyout.Native;

namespace DevExpress.Xpf.WindowsUI.Internal {
    public class HamburgerSubMenuFlyoutSettings : FlyoutSettings {
        private HamburgerSubMenuFlyoutPositionCalculator calculator;
        public HamburgerSubMenuFlyoutSettings() {
            ShowIndicator = false;
        }
        public override FlyoutPositionCalculator CreatePositionCalculator() {
            // Created on first request and then reused for every later call on the same settings
            // instance.
            return calculator ?? (calculator = new HamburgerSubMenuFlyoutPositionCalculator());
        }
    }
    public class HamburgerSubMenuFlyoutPositionCalculator : FlyoutPositionCalculator {
        public HamburgerSubMenuFlyoutPositionCalculator() {
            AllowOutOfScreen = false;
        }
        public override void CalcLocation() {
            ContentSize = CalcSize();
            var popupSize = GetPopupSize(Placement);
            // The rectangle starts at the target's own location, so the popup overlaps the target
            // instead of sitting beside it. Its center picks the screen rectangle.
            var rectBounds = new Rect(TargetBounds.Location, popupSize);
            ScreenRect = GetScreenRect(rectBounds.Center());
            Result.Location = rectBounds.Location;
            Result.Size = rectBounds.Size;
            Result.State = CalculationState.Calculated;
            Result.Placement = FlyoutPlacement.Right;
        }
    }
}
