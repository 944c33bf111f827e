/*
 * A grid control that drives a context menu shared through GridContextMenu.Instance and carries
 * cut, copy, paste and hide flags. Outside design mode the constructor hooks Loaded and
 * right-button presses; Loaded, which unhooks itself, fetches the menu, hooks the view's
 * ShowGridMenu and enables hide. While IsRightClickMenuEnabled is set, right-button presses and
 * grid menu requests ask the menu to enable or disable its items for the current view. Key presses
 * reach the menu's KeyboardEvent after base handling, and Dispose unhooks the handlers once.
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
    public class ElterixGridControl : GridControl, IElterixControl, IDisposable
    {
        protected GridContextMenu GridContextMenu { get; set; }

        public bool IsElterixCutEnabled { get; set; }

        public bool IsElterixCopyEnabled { get; set; }

        public bool IsElterixPasteEnabled { get; set; }

        public bool IsElterixHideEnabled { get; set; }

        public bool IsRightClickMenuEnabled { get; set; }

        public ElterixGridControl()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            Loaded += ElterixGridControl_Loaded;
            PreviewMouseRightButtonDown += ElterixGridControl_PreviewMouseRightButtonDown;
        }

        protected void ElterixGridControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            Loaded -= ElterixGridControl_Loaded;
            // Every instance gets the one GridContextMenu.Instance, fetched here on load rather
            // than in the constructor.
            GridContextMenu = GridContextMenu.Instance;
            View.ShowGridMenu += View_ShowGridMenu;
            // Setting IsElterixHideEnabled here overrides any value assigned before loading, such
            // as one from XAML.
            IsElterixHideEnabled = true;
        }

        protected void ElterixGridControl_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            if (!IsRightClickMenuEnabled)
                return;
            GridContextMenu?.EnableDisableMenuItems(View);
        }

        protected void View_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            if (!IsRightClickMenuEnabled)
                return;
            GridContextMenu?.EnableDisableHeaderMenuItems(View, e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            base.OnPreviewKeyDown(e);
            // GridContextMenu is assigned in the Loaded handler, so key handling expects the
            // control to have loaded first.
            GridContextMenu.KeyboardEvent(e);
        }

        #region IDisposable Support

        private bool _disposedValue;

        protected virtual void Dispose(bool disposing)
        {
            // The flag is set before any cleanup, so repeated calls, or a call with disposing
            // false, do nothing further.
            if (_disposedValue) return;
            _disposedValue = true;
            if (!disposing) return;
            View.ShowGridMenu -= View_ShowGridMenu;
            PreviewMouseRightButtonDown -= ElterixGridControl_PreviewMouseRightButtonDown;
            // The shared menu instance is used by every control that fetched it, so only a menu
            // other than the shared one is disposed here.
            if (!ReferenceEquals(GridContextMenu, GridContextMenu.Instance))
                GridContextMenu?.Dispose();
            GC.SuppressFinalize(this);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion IDisposable Support
    }

    #region Accessibility Attribute

    /// <summary>
    /// Attribute holding a single AccessibilityEnum value fixed at construction.
    /// </summary>
    public class Accessibility : Attribute
    {
        public AccessibilityEnum Access { get; }

        public Accessibility(AccessibilityEnum pAccess)
        {
            this.Access = pAccess;
        }
    }

    #endregion Accessibility Attribute
}
