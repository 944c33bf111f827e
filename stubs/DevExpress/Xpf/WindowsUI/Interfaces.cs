// Stands in for the DevExpress.Xpf.WindowsUI hamburger-menu contracts that part 186's fragment names and does not
// hold: item, glyph, selection and fly-out interfaces and the placement and visibility enums.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.WindowsUI
{
    public enum HamburgerMenuItemPlacement { Top, Bottom }

    public enum HamburgerItemCompactModeVisibility { Auto, Visible, Hidden }

    public enum HamburgerSubMenuMoreButtonVisibility { Auto, Visible, Hidden }

    public enum HamburgerMenuBottomBarItemPlacement { Left, Right }

    public enum HamburgerMenuViewState { Inline, Overlay, Compact }

    public interface IHamburgerMenuItemBase
    {
        HamburgerItemCompactModeVisibility CompactModeVisibility { get; }
    }

    public interface IHamburgerMenuItem : IHamburgerMenuItemBase
    {
        HamburgerMenuItemPlacement Placement { get; }
    }

    public interface IHamburgerMenuBottomBarItem
    {
        HamburgerMenuBottomBarItemPlacement Placement { get; }
    }

    public interface IVisualItem
    {
        UIElement Visual { get; }
    }

    public interface IGlyphElement
    {
        ImageSource Glyph { get; }
    }

    public interface ISelectable
    {
        bool IsSelected { get; set; }
    }

    public interface ISelectableHamburgerMenuItem : ISelectable
    {
        bool SelectOnClick { get; }
    }

    public interface ISupportSelection
    {
        object SelectedItem { get; }

        void SetSelectedItem(object item);

        void UpdateSelection(ISelectable item, bool? isSelected);

        void OnItemClick(ISelectable item);

        void OnItemDoubleClick(ISelectable item);
    }

    public interface ISupportStandaloneSelection
    {
        IEnumerable<ISelectable> SelectableItems { get; }

        object ItemFromContainer(object container);

        object ContainerFromItem(object item);
    }

    public interface IHamburgerMenuFlyoutItem
    {
        bool IsOpen { get; }

        void ShowFlyout();

        void HideFlyout();
    }

    public static class GlyphElementExtensions
    {
        public static bool IsIconVisible(this IGlyphElement element)
        {
            return element != null && element.Glyph != null;
        }
    }
}
