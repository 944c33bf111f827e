/*
 * A tree-list control that drives the shared GridContextMenu.Instance and carries cut, copy, paste
 * and hide flags. Outside design mode the constructor hooks Loaded and right-button presses and
 * enables hide. Loaded, which unhooks itself, fetches the menu and hooks the view's ShowGridMenu.
 * Right-button presses and grid menu requests then ask the menu to enable or disable its items for
 * the current view, and key presses reach its KeyboardEvent after base handling. Dispose unhooks
 * the handlers once and drops the menu reference.
 */
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Base.Interfaces;
using Solbetia.WpfControls.Base.Utils;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Solbetia.WpfControls.Base.Grids
{
    public class ElterixTreeListControl : TreeListControl, IElterixControl, IDisposable
    {
        protected GridContextMenu GridContextMenu { get; set; }

        public bool IsElterixCutEnabled { get; set; }

        public bool IsElterixCopyEnabled { get; set; }

        public bool IsElterixPasteEnabled { get; set; }

        public bool IsElterixHideEnabled { get; set; }

        public ElterixTreeListControl()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            Loaded += ElterixGridControl_Loaded;
            PreviewMouseRightButtonDown += ElterixGridControl_PreviewMouseRightButtonDown;
            // IsElterixHideEnabled is set in the constructor, so a value assigned afterwards, such
            // as one from XAML, takes effect.
            IsElterixHideEnabled = true;
        }

        protected void ElterixGridControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            Loaded -= ElterixGridControl_Loaded;
            GridContextMenu = GridContextMenu.Instance;
            View.ShowGridMenu += View_ShowGridMenu;
        }

        protected void ElterixGridControl_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            // There is no IsRightClickMenuEnabled check here, so once the menu is fetched its
            // items are updated on every right-button press.
            GridContextMenu?.EnableDisableMenuItems(View);
        }

        protected void View_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            GridContextMenu?.EnableDisableHeaderMenuItems(View, e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            base.OnPreviewKeyDown(e);
            // Relies on GridContextMenu having been set in the Loaded handler before any key press
            // arrives.
            GridContextMenu.KeyboardEvent(e);
        }

        #region IDisposable Support

        private bool _disposedValue;

        protected virtual void Dispose(bool disposing)
        {
            if (_disposedValue) return;
            _disposedValue = true;
            if (!disposing) return;
            View.ShowGridMenu -= View_ShowGridMenu;
            PreviewMouseRightButtonDown -= ElterixGridControl_PreviewMouseRightButtonDown;
            // The menu instance is shared, so only this control's reference to it is released
            // here.
            GridContextMenu = null;
            GC.SuppressFinalize(this);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion IDisposable Support
    }
}
