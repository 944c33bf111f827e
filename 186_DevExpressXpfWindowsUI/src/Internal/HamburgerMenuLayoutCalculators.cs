/*
 * Computes the size and placement of hamburger menu items for a panel's measure and arrange
 * passes. Both calculators share the base's visibility rule and per-item size, so measuring and
 * arranging agree on which items count and how big they are. OnMeasure returns the desired size of
 * the visible items only. OnArrange writes each item's Location and then hands the item to the
 * caller's arrangeItem callback, in the order the items are given. One calculator stacks items
 * vertically; the other lays them in a row from both edges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace DevExpress.Xpf.WindowsUI.Internal {
    /// <summary>
    /// Measures and arranges the items of a hamburger menu panel; compact mode narrows the items to the compact
    /// width and hides those not shown in compact mode.
    /// </summary>
    public interface IHamburgerMenuLayoutCalculator {
        bool IsCompact { get; set; }
        double CompactItemWidth { get; set; }
        double MinItemHeight { get; set; }
        void Reset();
        Size OnMeasure(IEnumerable<HamburgerItemMeasureInfo> items);
        Size OnArrange(Size finalSize, IEnumerable<HamburgerItemMeasureInfo> items, Action<HamburgerItemMeasureInfo> arrangeItem);
        bool IsItemVisible(HamburgerItemMeasureInfo item);
    }

    public abstract class HamburgerMenuLayoutCalculatorBase : IHamburgerMenuLayoutCalculator {
        public bool IsCompact { get; set; }
        public double CompactItemWidth { get; set; }
        public double MinItemHeight { get; set; }
        public virtual void Reset() {
        }
        /// <summary>
        /// An item counts only outside compact mode or when it is marked to show in compact mode;
        /// every measure and arrange step filters with this rule.
        /// </summary>
        public bool IsItemVisible(HamburgerItemMeasureInfo item) {
            return !IsCompact || item.ShowInCompact;
        }
        /// <summary>
        /// A NaN MinItemHeight or CompactItemWidth switches that adjustment off. Example: desired
        /// 40×20, MinItemHeight 32, compact with CompactItemWidth 48 gives 48×32 for an item that
        /// can change its height.
        /// </summary>
        protected Size ItemSize(HamburgerItemMeasureInfo item) {
            var height = item.DesiredSize.Height;
            if(item.CanChangeItemHeight && !double.IsNaN(MinItemHeight))
                height = Math.Max(height, MinItemHeight);
            var width = IsCompact && !double.IsNaN(CompactItemWidth) ? CompactItemWidth : item.DesiredSize.Width;
            return new Size(width, height);
        }
        public abstract Size OnMeasure(IEnumerable<HamburgerItemMeasureInfo> items);
        public abstract Size OnArrange(Size finalSize, IEnumerable<HamburgerItemMeasureInfo> items, Action<HamburgerItemMeasureInfo> arrangeItem);
    }

    /// <summary>Items one under another.</summary>
    public class HamburgerMenuItemsLayoutCalculator : HamburgerMenuLayoutCalculatorBase {
        public override Size OnMeasure(IEnumerable<HamburgerItemMeasureInfo> items) {
            var sizes = items.Where(IsItemVisible).Select(ItemSize).ToList();
            // DefaultIfEmpty keeps Max from throwing when no item is visible, so an empty list
            // measures 0×0.
            return new Size(sizes.Select(x => x.Width).DefaultIfEmpty(0).Max(), sizes.Sum(x => x.Height));
        }
        public override Size OnArrange(Size finalSize, IEnumerable<HamburgerItemMeasureInfo> items, Action<HamburgerItemMeasureInfo> arrangeItem) {
            double top = 0;
            foreach(var item in items) {
                var size = IsItemVisible(item) ? ItemSize(item) : new Size(0, 0);
                // Items with a nonzero width are stretched to the full panel width. Hidden items
                // still get a zero-height Location at the current top and are still passed to
                // arrangeItem.
                item.Location = new Rect(0, top, size.Width == 0 ? 0 : finalSize.Width, size.Height);
                top += size.Height;
                arrangeItem(item);
            }
            return finalSize;
        }
    }

    /// <summary>Items side by side: left-placed ones from the left edge, right-placed ones from the right edge.</summary>
    public class HamburgerMenuBottomBarItemsLayoutCalculator : HamburgerMenuLayoutCalculatorBase {
        public override Size OnMeasure(IEnumerable<HamburgerItemMeasureInfo> items) {
            var sizes = items.Where(IsItemVisible).Select(ItemSize).ToList();
            return new Size(sizes.Sum(x => x.Width), sizes.Select(x => x.Height).DefaultIfEmpty(0).Max());
        }
        public override Size OnArrange(Size finalSize, IEnumerable<HamburgerItemMeasureInfo> items, Action<HamburgerItemMeasureInfo> arrangeItem) {
            // Right-placed items are laid leftwards from the right edge in the given order, so the
            // first of them ends at the right edge.
            double left = 0, right = finalSize.Width;
            foreach(var item in items) {
                var size = IsItemVisible(item) ? ItemSize(item) : new Size(0, 0);
                if(item.Placement == HamburgerMenuBottomBarItemPlacement.Right) {
                    right -= size.Width;
                    // Every item takes the full panel height, whatever its own measured height.
                    item.Location = new Rect(right, 0, size.Width, finalSize.Height);
                } else {
                    item.Location = new Rect(left, 0, size.Width, finalSize.Height);
                    left += size.Width;
                }
                arrangeItem(item);
            }
            return finalSize;
        }
    }
}
