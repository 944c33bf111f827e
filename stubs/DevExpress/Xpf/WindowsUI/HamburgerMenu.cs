// Stands in for DevExpress.Xpf.WindowsUI.HamburgerMenu as part 186's fragment uses it: the menu keeps its view
// state, compact width, split view and selected item, and takes the selection its items report.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.WindowsUI
{
    public class HamburgerMenuSplitView : ContentControl
    {
        public object Pane { get; set; }
    }

    public class HamburgerMenuTemplateSettings
    {
        public double HeaderHeight { get; set; }
    }

    public class HamburgerMenuSelectedItemChangedEventArgs : RoutedEventArgs
    {
        public HamburgerMenuSelectedItemChangedEventArgs(object source, object oldItem, object newItem)
            : base(FindSelectedItemChangedEvent(source), source)
        {
            OldItem = oldItem;
            NewItem = newItem;
        }

        public object OldItem { get; private set; }

        public object NewItem { get; private set; }

        /// <summary>The SelectedItemChanged event of the raising control's own type (the menu's or a sub-menu's).</summary>
        private static RoutedEvent FindSelectedItemChangedEvent(object source)
        {
            for (var type = source == null ? null : source.GetType(); type != null; type = type.BaseType)
            {
                var routedEvent = EventManager.GetRoutedEventsForOwner(type)?.FirstOrDefault(e => e.Name == "SelectedItemChanged");
                if (routedEvent != null) return routedEvent;
            }
            return HamburgerMenu.SelectedItemChangedEvent;
        }
    }

    public class HamburgerMenu : ContentControl, ISupportSelection
    {
        public static readonly RoutedEvent SelectedItemChangedEvent = EventManager.RegisterRoutedEvent("SelectedItemChanged", RoutingStrategy.Direct, typeof(EventHandler<HamburgerMenuSelectedItemChangedEventArgs>), typeof(HamburgerMenu));
        /// <summary>
        /// No change callback is registered, so setting SelectedItem raises no SelectedItemChanged
        /// here, unlike DevExpress, which raises that event when the selection changes.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(HamburgerMenu), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty IsMenuVisibleProperty = DependencyProperty.Register("IsMenuVisible", typeof(bool), typeof(HamburgerMenu));
        public static readonly DependencyProperty TemplateSettingsProperty = DependencyProperty.RegisterAttached("TemplateSettings", typeof(HamburgerMenuTemplateSettings), typeof(HamburgerMenu), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public HamburgerMenu()
        {
            CompactWidth = 48;
            ViewState = HamburgerMenuViewState.Inline;
        }

        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }

        public bool IsMenuVisible { get { return (bool)GetValue(IsMenuVisibleProperty); } set { SetValue(IsMenuVisibleProperty, value); } }

        public bool IsCompact { get; set; }

        public double CompactWidth { get; set; }

        public HamburgerMenuViewState ViewState { get; set; }

        public HamburgerMenuSplitView SplitView { get; set; }

        public static HamburgerMenuTemplateSettings GetTemplateSettings(DependencyObject d)
        {
            return (HamburgerMenuTemplateSettings)d.GetValue(TemplateSettingsProperty);
        }

        public static void SetTemplateSettings(DependencyObject d, HamburgerMenuTemplateSettings value)
        {
            d.SetValue(TemplateSettingsProperty, value);
        }

        public void CloseMenu()
        {
            IsMenuVisible = false;
        }

        /// <summary>Drops a selection whose item no longer reports itself selected.</summary>
        public void ValidateSelection()
        {
            var selectable = SelectedItem as ISelectable;
            if (selectable != null && !selectable.IsSelected) SelectedItem = null;
        }

        public void SetSelectedItem(object item)
        {
            SelectedItem = item;
        }

        public void UpdateSelection(ISelectable item, bool? isSelected)
        {
            if (item == null || !isSelected.HasValue) return;
            if (isSelected.Value)
                SelectedItem = item;
            else if (Equals(SelectedItem, item))
                SelectedItem = null;
        }

        public void OnItemClick(ISelectable item)
        {
            if (item != null && !item.IsSelected) item.IsSelected = true;
        }

        public void OnItemDoubleClick(ISelectable item)
        {
        }
    }
}
