/*
 * Provides one shared set of copy, cut, paste, hide-column and show-all-columns menu items for
 * Elterix grid and tree-list views. A single static instance builds the items once.
 * EnableDisableMenuItems and EnableDisableHeaderMenuItems receive the view that is about to show a
 * menu, and UpdateView moves the items and their click handlers from the previously tracked view
 * to that one. Menu clicks and Ctrl+C/X/V from KeyboardEvent go to virtual Event methods, which
 * act on whichever view was tracked last. Copy builds tab-separated text, and hide and show-all
 * change column visibility.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Base.Bars;
using Solbetia.WpfControls.Base.Grids;
using Solbetia.WpfControls.Base.Interfaces;
using Solbetia.WpfControls.Base.Resources;

namespace Solbetia.WpfControls.Base.Utils {
    /// <summary>
    /// Used through Instance only, since the constructor is private; every grid shares the same
    /// menu items and the same tracked GridView.
    /// </summary>
    public class GridContextMenu : IDisposable {
        bool _disposedValue;

        static GridContextMenu() {
            Instance = new GridContextMenu();
        }

        private GridContextMenu() {
            Initalize();
        }

        public static GridContextMenu Instance { get; }

        /// <summary>
        /// The view the menu items are currently attached to; it is replaced by UpdateView and
        /// cleared by Dispose.
        /// </summary>
        protected DataViewBase GridView { get; set; }
        protected ElterixBarButtonItem CutMenuItem { get; set; }
        protected ElterixBarButtonItem CopyMenuItem { get; set; }
        protected ElterixBarButtonItem PasteMenuItem { get; set; }
        protected ElterixBarButtonItem HideMenuItem { get; set; }
        protected ElterixBarButtonItem ShowAllMenuItem { get; set; }

        private void Initalize() {
            CutMenuItem = new ElterixBarButtonItem(Resource.IDS_CUT_MENU_NAME, ResourceUtils.Instance.IconCut,
                null);
            CopyMenuItem = new ElterixBarButtonItem(Resource.IDS_COPY_MENU_NAME,
                ResourceUtils.Instance.IconCopy, null);
            PasteMenuItem = new ElterixBarButtonItem(Resource.IDS_PASTE_MENU_NAME,
                ResourceUtils.Instance.IconPaste, null);
            HideMenuItem = new ElterixBarButtonItem(Resource.IDS_HIDE_MENU_NAME,
                ResourceUtils.Instance.IconHide, null);
            ShowAllMenuItem = new ElterixBarButtonItem(Resource.IDS_SHOWALL_MENU_NAME,
                ResourceUtils.Instance.IconShowAll, Resource.IDS_SHOWALL_MENU_DESC);
        }

        /// <summary>
        /// Re-passing the tracked view returns early so its handlers and menu entries are not added
        /// a second time; a null view leaves the current attachment in place.
        /// </summary>
        protected void UpdateView(DataViewBase view) {
            if (view == null || Equals(GridView, view)) {
                return;
            }

            // Detaching from the old view first keeps each item's handler subscribed once and
            // keeps one view from holding items that another view now uses.
            RemoveEventHandler();

            GridView = view;

            AddEventHandler();
        }

        /// <summary>
        /// Returns false, with selectedCells null, when the tracked view is neither an
        /// ElterixTableView nor an ElterixTreeListView. The cells are boxed as object so callers
        /// can treat both kinds alike through dynamic.
        /// </summary>
        protected bool GetGridSelectedCells(out IList<object> selectedCells) {
            selectedCells = null;
            if (GridView is ElterixTableView table) {
                selectedCells = table.GetSelectedCells().Cast<object>().ToList();
            }

            if (GridView is ElterixTreeListView list) {
                selectedCells = list.GetSelectedCells().Cast<object>().ToList();
            }

            return selectedCells != null;
        }

        /// <summary>
        /// Same pattern as GetGridSelectedCells, keyed on the view's control rather than the view
        /// itself, and returning false for any other control type.
        /// </summary>
        protected bool GetGridColumns(DataViewBase view, out IList<object> columns) {
            columns = null;
            if (view.DataControl is ElterixGridControl table) {
                columns = table.Columns.Cast<object>().ToList();
            }

            if (view.DataControl is ElterixTreeListControl list) {
                columns = list.Columns.Cast<object>().ToList();
            }

            return columns != null;
        }

        protected void AddEventHandler() {
            // Without a data control nothing is attached, so a view passed to UpdateView in that
            // state is tracked with no menu items.
            if (GridView?.DataControl == null) {
                return;
            }

            CutMenuItem.ItemClick += CutMenuItem_ItemClick;
            CopyMenuItem.ItemClick += CopyMenuItem_ItemClick;
            PasteMenuItem.ItemClick += PasteMenuItem_ItemClick;
            GridView.RowCellMenuCustomizations.Add(CutMenuItem);
            GridView.RowCellMenuCustomizations.Add(CopyMenuItem);
            GridView.RowCellMenuCustomizations.Add(PasteMenuItem);

            HideMenuItem.ItemClick += HideMenuItem_ItemClick;
            ShowAllMenuItem.ItemClick += ShowAllMenuItem_ItemClick;
            GridView.ColumnMenuCustomizations.Add(HideMenuItem);
            GridView.ColumnMenuCustomizations.Add(ShowAllMenuItem);
        }

        protected void RemoveEventHandler() {
            if (GridView == null) {
                return;
            }

            //remove eventhandler by enumerate through all barbuttomitem in the items collection
            GridView.RowCellMenuCustomizations.ToList().ForEach(item => {
                if (!(item is ElterixBarButtonItem barButtonItem)) {
                    return;
                }

                if (barButtonItem.IsCutMenu() || barButtonItem.IsCopyMenu() || barButtonItem.IsPasteMenu()) {
                    GridView.RowCellMenuCustomizations.Remove(barButtonItem);
                }

                if (barButtonItem.IsCutMenu()) {
                    barButtonItem.ItemClick -= CutMenuItem_ItemClick;
                } else if (barButtonItem.IsCopyMenu()) {
                    barButtonItem.ItemClick -= CopyMenuItem_ItemClick;
                } else if (barButtonItem.IsPasteMenu()) {
                    barButtonItem.ItemClick -= PasteMenuItem_ItemClick;
                } else if (barButtonItem.IsHideMenu()) {
                    barButtonItem.ItemClick -= HideMenuItem_ItemClick;
                } else if (barButtonItem.IsShowAllMenu()) {
                    barButtonItem.ItemClick -= ShowAllMenuItem_ItemClick;
                }
            });

            // Hide and show-all handlers are not detached in the loop above, since they live in
            // the column menu; they are detached here and clearing that collection drops them from the view.
            HideMenuItem.ItemClick -= HideMenuItem_ItemClick;
            ShowAllMenuItem.ItemClick -= ShowAllMenuItem_ItemClick;
            GridView.ColumnMenuCustomizations.Clear();
        }

        /// <summary>
        /// Grouping entries are stripped from the view's menu unless the view opts in through
        /// ElterixShowGroupOptions; views not implementing IElterixView keep them.
        /// </summary>
        protected void RemoveGroupingMenuItems() {
            if (!(GridView is IElterixView nfxview)) {
                return;
            }

            if (nfxview.ElterixShowGroupOptions) {
                return;
            }

            // The matches are collected with ToList before removal, so the Items collection is not
            // changed while it is being enumerated.
            GridView.DataControlMenu.Items.Where(
                    item => item is BarButtonItem bi && bi.IsCustomizedMenu())
                .ToList().ForEach(item => {
                    GridView.DataControlMenu.Items.Remove(item);
                });
        }

        /// <summary>
        /// Empty virtual hook, reached by the Cut menu item and by Ctrl+X.
        /// </summary>
        protected virtual void EventCut(object sender, RoutedEventArgs e) {
        }

        protected virtual void EventCopy(object sender, RoutedEventArgs e) {
            if (GridView?.DataControl == null) {
                return;
            }

            // Both a supported view type and a focused row are needed. Copy reads property
            // metadata from DataControl.SelectedItem, so it returns without touching the clipboard
            // when no item is selected.
            if (!GetGridSelectedCells(out var selectedCells)) {
                return;
            }

            GetPropertiesForEvent(AccessibilityEnum.Copy, GridView.DataControl.SelectedItem, out var properties);
            if (properties == null) {
                return;
            }

            var txt = new StringBuilder();
            var rowHandle = -1;
            // Only cells whose column FieldName matches, ignoring case, a property carrying the
            // Copy access flag are copied. Each value is followed by a tab, and a newline starts
            // whenever the row handle grows. For example, cells (row 0, A), (row 0, B), (row 1, A)
            // holding a, b, c give "a\tb\t" + NewLine + "c\t", which TrimEnd turns into "a\tb\t" +
            // NewLine + "c".
            selectedCells.ForEach((dynamic cell) => {
                if (properties.Any(p => string.Equals(p.Name, cell.Column.FieldName,
                    StringComparison.InvariantCultureIgnoreCase))) {
                    if (rowHandle != -1 && cell.RowHandle > rowHandle) {
                        txt.Append(Environment.NewLine);
                    }

                    rowHandle = cell.RowHandle;
                    // dynamic lets one call serve both grid and tree-list controls, which expose
                    // GetCellValue separately. A null value still gets its tab, so column
                    // positions stay aligned.
                    var value = ((dynamic)GridView.DataControl).GetCellValue(rowHandle, cell.Column);
                    if (value != null) {
                        txt.Append(value.ToString());
                    }

                    txt.Append("\t");
                }
            });
            Clipboard.SetText(txt.ToString().TrimEnd());
        }

        protected virtual void EventPaste(object sender, RoutedEventArgs e) {
        }

        /// <summary>
        /// The item's Tag holds the column whose header opened the menu;
        /// EnableDisableHeaderMenuItems sets it before the menu is shown.
        /// </summary>
        protected virtual void EventHide(object sender, RoutedEventArgs e, ElterixBarButtonItem item) {
            if (item == null || GridView == null) {
                return;
            }

            if (item.Tag is ElterixGridColumn column) {
                column.Visible = false;
            }

            if (item.Tag is ElterixTreeListColumn column2) {
                column2.Visible = false;
            }
        }

        protected virtual void EventShowAll(object sender, RoutedEventArgs e) {
            if (GridView == null) {
                return;
            }

            if (!GetGridColumns(GridView, out var columns)) {
                return;
            }

            columns.ToList().ForEach((dynamic c) => c.Visible = true);
        }

        /// <summary>
        /// The flag is set before the disposing check, so a later call does nothing even if the
        /// first one ran with disposing false.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (_disposedValue) {
                return;
            }

            _disposedValue = true;

            //Dispose Gui Elements
            if (!disposing) {
                return;
            }

            RemoveEventHandler();
            GridView?.RowCellMenuCustomizations?.Clear();
            GridView = null;
            GC.SuppressFinalize(this);
        }

        public void Dispose() {
            Dispose(true);
        }

        /// <summary>
        /// Runs before a column header menu opens. It attaches the shared items to this view,
        /// points Hide at the clicked column, and enables Hide and Show All from the current column
        /// visibility.
        /// </summary>
        public void EnableDisableHeaderMenuItems(DataViewBase view, GridMenuEventArgs e) {
            if (view?.DataControl == null || e.MenuInfo.Column == null) {
                return;
            }

            UpdateView(view);

            if (!GetGridColumns(GridView, out var columns)) {
                return;
            }

            GridView.ColumnMenuCustomizations.ForEach(item => {
                if (!(item is ElterixBarButtonItem barButtonItem)) {
                    return;
                }

                if (barButtonItem.IsHideMenu()) {
                    barButtonItem.Tag = e.MenuInfo.Column;
                    // Hide needs the control's hide flag, an unfixed column and at least two
                    // visible columns. With three columns of which only one is visible, the count
                    // is 1, so the last visible column cannot be hidden.
                    barButtonItem.IsEnabled = ((IElterixControl)GridView.DataControl).IsElterixHideEnabled &&
                                              !IsColumnFixed(e.MenuInfo.Column) &&
                                              columns.Count((dynamic column) => column.Visible) > 1;
                } else if (barButtonItem.IsShowAllMenu()) {
                    // Show All is enabled only when at least one column is hidden.
                    barButtonItem.IsEnabled = columns.Any((dynamic cell) => !cell.Visible);
                }
            });

            RemoveGroupingMenuItems();
        }

        private bool IsColumnFixed(ColumnBase column) {
            var nfxcolum = column as ElterixGridColumn;
            // A column counts as fixed by the standard Fixed style or by either Elterix
            // fixed-side flag.
            return !column.Fixed.Equals(FixedStyle.None) || (nfxcolum is { ElterixFixedRight: true }) ||
                   (nfxcolum is { ElterixFixedLeft: true });
        }

        /// <summary>
        /// Runs before a cell menu opens and sets each shared cell-menu item's IsEnabled. If the
        /// control is not an IElterixControl, the items keep their previous state.
        /// </summary>
        public void EnableDisableMenuItems(DataViewBase view) {
            if (view?.DataControl == null) {
                return;
            }

            UpdateView(view);

            if (!GetGridSelectedCells(out var selectedCells)) {
                return;
            }

            GridView.RowCellMenuCustomizations.ToList().ForEach(item => {
                if (!(item is ElterixBarButtonItem barButtonItem) ||
                    !(GridView.DataControl is IElterixControl nfxcontrol)) {
                    return;
                }

                barButtonItem.IsEnabled = true;

                // True when every selected cell is read-only or has AllowEditing set to False. For
                // example, one read-only cell plus one editable cell gives false, so Cut and Paste
                // stay available.
                var isCellAllowedForEditing = selectedCells.All((dynamic cell) =>
                    cell.Column.ReadOnly || cell.Column.AllowEditing == DefaultBoolean.False);

                // An item is enabled only with a non-empty selection. Cut and Paste also need some
                // editable cell, and each item also needs its own control flag (cut, copy or
                // paste) to be on.
                barButtonItem.IsEnabled = selectedCells.Count != 0 &&
                                          (!isCellAllowedForEditing || !(barButtonItem.IsCutMenu() || barButtonItem.IsPasteMenu())) &&
                                          (!barButtonItem.IsCutMenu() ||
                                           nfxcontrol.IsElterixCutEnabled) &&
                                          (!barButtonItem.IsCopyMenu() ||
                                           nfxcontrol.IsElterixCopyEnabled) &&
                                          (!barButtonItem.IsPasteMenu() || nfxcontrol.IsElterixPasteEnabled);
            });
        }

        /// <summary>
        /// Keys act on the view last passed to an EnableDisable method, not on the control that
        /// raised the event.
        /// </summary>
        public void KeyboardEvent(KeyEventArgs e) {
            // Modifiers must equal Control exactly, so combinations such as Ctrl+Shift+C are
            // ignored.
            if (Keyboard.Modifiers != ModifierKeys.Control) {
                return;
            }

            switch (e.Key) {
                case Key.C:
                    EventCopy(this, e);
                    break;
                case Key.X:
                    EventCut(this, e);
                    break;
                case Key.V:
                    EventPaste(this, e);
                    break;
                default:
                    return;
            }

            // With plain Ctrl down the event is marked handled only for C, X and V,
            // which stops further routing.
            if (e.RoutedEvent != null) {
                e.Handled = true;
            }
        }

        protected void CutMenuItem_ItemClick(object sender, ItemClickEventArgs e) {
            EventCut(sender, e);
        }

        protected void CopyMenuItem_ItemClick(object sender, ItemClickEventArgs e) {
            EventCopy(sender, e);
        }

        protected void PasteMenuItem_ItemClick(object sender, ItemClickEventArgs e) {
            EventPaste(sender, e);
        }

        /// <summary>
        /// The sender is the tagged Hide item itself, which EventHide needs in order to find the
        /// column.
        /// </summary>
        protected void HideMenuItem_ItemClick(object sender, ItemClickEventArgs e) {
            if (!(sender is ElterixBarButtonItem item)) {
                return;
            }

            EventHide(sender, e, item);
        }

        protected void ShowAllMenuItem_ItemClick(object sender, ItemClickEventArgs e) {
            EventShowAll(sender, e);
        }

        /// <summary>
        /// properties stays null when there is no data control or no item. Otherwise it is a lazy
        /// query, re-evaluated each time EventCopy tests a cell, over public properties whose
        /// Accessibility attribute includes the requested flag.
        /// </summary>
        private void GetPropertiesForEvent(AccessibilityEnum accessability, object selectItem,
            out IEnumerable<PropertyInfo> properties) {
            properties = null;
            if (GridView?.DataControl == null || selectItem == null) {
                return;
            }

            properties = selectItem.GetType().GetProperties().Where(
                prop => prop.IsDefined(typeof(Accessibility), true) && ((Accessibility)Attribute
                    .GetCustomAttribute(prop, typeof(Accessibility))).Access.HasFlag(accessability));
        }
    }
}
