/*
 * Adds clipboard handling on top of the base grid: Ctrl+V, Ctrl+C and Ctrl+X keys, plus Copy,
 * Paste and Clone Row items in the row cell context menu once the control loads. Pasting reads the
 * clipboard text and splits it into rows. It passes those rows, the focused column's index and the
 * column count to the strategy in PasteStrategy, inside one data update, and then asks the
 * strategy to report warnings. Cloning copies the focused row to the clipboard, adds a new row and
 * writes the copied values into it. Routed events around paste, per-cell paste and clone let
 * hosting code cancel or react.
 */
using System;
using System.Runtime.InteropServices;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Solbetia.WpfControls.Base.Grids;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ELTERIX.Advisors.Foundation.MisaLio
{
    public class PasteRoutedEventArgs : RoutedEventArgs
    {

    }

    public class ELTERIXExtendedDataGrid : ElterixGridControl
    {
        /// <summary>
        /// Win32 CloseClipboard, used only in the clone path, between copying the focused row and
        /// reading the clipboard back.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern bool CloseClipboard();

        #region Setup Dependency Property

        /// <summary>
        /// PasteData calls straight into this strategy, so a strategy has to be assigned before any
        /// paste runs.
        /// </summary>
        public static readonly DependencyProperty PasteStrategyProperty =
          DependencyProperty.Register("PasteStrategy", typeof(PasteStrategyBase), typeof(ELTERIXExtendedDataGrid),
                                      new FrameworkPropertyMetadata(OnPasteStrategyChanged));

        public PasteStrategyBase PasteStrategy
        {
            get
            {
                return (PasteStrategyBase)GetValue(PasteStrategyProperty);
            }
            set
            {
                SetValue(PasteStrategyProperty, value);
            }
        }

        #endregion

        #region EventSetups

        /// <summary>
        /// A handler can cancel a keyboard paste by setting Handled on PreviewPaste. AfterPaste
        /// follows completed pastes and also clones.
        /// </summary>
        public static readonly RoutedEvent PreviewPasteEvent = EventManager.RegisterRoutedEvent(
        "PreviewPaste", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ELTERIXExtendedDataGrid));

        public event RoutedEventHandler PreviewPaste
        {
            add { AddHandler(PreviewPasteEvent, value); }
            remove { RemoveHandler(PreviewPasteEvent, value); }
        }

        public static readonly RoutedEvent AfterPasteEvent = EventManager.RegisterRoutedEvent(
        "AfterPaste", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ELTERIXExtendedDataGrid));

        public event RoutedEventHandler AfterPaste
        {
            add { AddHandler(AfterPasteEvent, value); }
            remove { RemoveHandler(AfterPasteEvent, value); }
        }

        /// <summary>
        /// Setting Handled on BeforeCloneRow cancels the Clone Row menu action. AfterCloneRow is
        /// raised once per clipboard row written during a clone.
        /// </summary>
        public static readonly RoutedEvent BeforeCloneRowEvent = EventManager.RegisterRoutedEvent(
            "BeforeCloneRow", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ELTERIXExtendedDataGrid));

        public event RoutedEventHandler BeforeCloneRow
        {
            add { AddHandler(BeforeCloneRowEvent, value); }
            remove { RemoveHandler(BeforeCloneRowEvent, value); }
        }

        public static readonly RoutedEvent AfterCloneRowEvent = EventManager.RegisterRoutedEvent(
        "AfterCloneRow", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ELTERIXExtendedDataGrid));

        public event RoutedEventHandler AfterCloneRow
        {
            add { AddHandler(AfterCloneRowEvent, value); }
            remove { RemoveHandler(AfterCloneRowEvent, value); }
        }

        /// <summary>
        /// Raised by the paste strategies around each individual cell write. Setting Handled on
        /// PreviewCellPaste skips that cell.
        /// </summary>
        public static readonly RoutedEvent PreviewCellPasteEvent = EventManager.RegisterRoutedEvent(
        "PreviewCellPaste", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ELTERIXExtendedDataGrid));

        public event RoutedEventHandler PreviewCellPaste
        {
            add { AddHandler(PreviewCellPasteEvent, value); }
            remove { RemoveHandler(PreviewCellPasteEvent, value); }
        }

        public static readonly RoutedEvent AfterCellPasteEvent = EventManager.RegisterRoutedEvent(
        "AfterCellPaste", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ELTERIXExtendedDataGrid));

        public event RoutedEventHandler AfterCellPaste
        {
            add { AddHandler(AfterCellPasteEvent, value); }
            remove { RemoveHandler(AfterCellPasteEvent, value); }
        }

        #endregion

        /// <summary>
        /// Binds each newly assigned strategy to this grid through Initialize, so its cell reads
        /// and writes target the grid whose property changed.
        /// </summary>
        static void OnPasteStrategyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ELTERIXExtendedDataGrid grid = d as ELTERIXExtendedDataGrid;
            (e.NewValue as PasteStrategyBase).Initialize(grid);
        }

        public ELTERIXExtendedDataGrid()
        {
            Loaded += ELTERIXExtendedDataGrid_Loaded;
        }

        void ELTERIXExtendedDataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            BarButtonItem copyRowItem = new BarButtonItem()
            {
                Content = "Copy"
            };
            copyRowItem.ItemClick += CopyRowItemItemClick;

            BarButtonItem pasteRowItem = new BarButtonItem()
            {
                Content = "Paste"
            };
            pasteRowItem.ItemClick += PasteRowItemItemClick;

            BarButtonItem cloneRowItem = new BarButtonItem()
            {
                Content = "Clone Row"
            };
            cloneRowItem.ItemClick += CloneRowItemItemClick;

            // Paste and Clone Row act only in a TableView when the menu was opened on a row cell.
            // Copy and Paste also work in a TreeListView.
            View.RowCellMenuCustomizations.Add(copyRowItem);
            View.RowCellMenuCustomizations.Add(pasteRowItem);
            View.RowCellMenuCustomizations.Add(cloneRowItem);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);

            // Modifiers must equal Control exactly, so Ctrl+Shift+V and similar combinations are
            // not handled here.
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.V)
            {
                RoutedEventArgs pasteEvent = new RoutedEventArgs(PreviewPasteEvent);
                RaiseEvent(pasteEvent);

                // A handled PreviewPaste cancels both the paste and AfterPaste, and the key event
                // itself is left unhandled.
                if (pasteEvent.Handled)
                {
                    return;
                }

                PasteData(e);
                RoutedEventArgs afterPasteEvent = new RoutedEventArgs(AfterPasteEvent);
                RaiseEvent(afterPasteEvent);
            }

            else if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C)
            {
                // Ctrl+C is marked handled even when the view is not a TableView and nothing was
                // copied.
                var innerView = View as TableView;
                innerView?.CopySelectedCellsToClipboard();
                e.Handled = true;
            }
            else if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.X)
            {
                var innerView = View as TableView;
                innerView?.CopySelectedCellsToClipboard();
                View.CloseEditor();
#pragma warning disable IDE0019 // Use pattern matching
                var tableView = View as TableView;
#pragma warning restore IDE0019 // Use pattern matching
                if (tableView != null)
                {
                    // Clearing runs inside one data update and one selection bracket, so all the
                    // cell changes for the selection are batched together.
                    BeginDataUpdate();
                    tableView.BeginSelection();
                    foreach (GridCell gridCell in tableView.GetSelectedCells())
                    {
                        var rowHandle = gridCell.RowHandle;
                        var visibleIndex = gridCell.Column.VisibleIndex;
                        // Only columns with AllowEditing set to False are protected here. Default
                        // counts as editable, unlike the paste strategies, which write only where
                        // it is True.
                        if( gridCell.Column.AllowEditing != DevExpress.Utils.DefaultBoolean.False)
                        {
                            SetCellValue(rowHandle, gridCell.Column, null);
                        }                        
                    }
                    tableView.EndSelection();
                    EndDataUpdate();
                    e.Handled = true;
                }
            }
        }

        public void GetInitialValues(GridViewBase gridView, out int startColumnIndex, out string[] clipboardRows)
        {
            // This is the focused column's position in Columns, not its visible position, and the
            // strategies use it to pick target columns.
            startColumnIndex = Columns.IndexOf(gridView.FocusedColumn);

            // Callers check GetData for null first, since ToString on a missing value would throw.
            string clipboardString = Clipboard.GetData(DataFormats.Text).ToString();
            // Splitting on Environment.NewLine with empty entries removed drops a trailing line
            // break: "a\tb\r\nc\td\r\n" gives the two rows "a\tb" and "c\td".
            clipboardRows = clipboardString.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        void PasteData(RoutedEventArgs e)
        {
            PasteData();
            e.Handled = true;
        }

        void CloneData(RoutedEventArgs e)
        {
            CloneData();
            e.Handled = true;
        }

        void CloneData()
        {
            View.CloseEditor();
            var gridView = View as GridViewBase;
            if (gridView != null && Clipboard.GetData(DataFormats.Text) != null)
            {
                int rowHandle = gridView.FocusedRowHandle;
                var visibleIndex = GetRowVisibleIndexByHandle(rowHandle);
                // Int32.MinValue is the grid's invalid row handle, meaning no row has focus, and
                // then nothing is cloned.
                if (rowHandle == Int32.MinValue)
                {
                    return;
                }

                int startColumnIndex;
                string[] clipboardRows;

                GetInitialValues(gridView, out startColumnIndex, out clipboardRows);
                // A clone writes the whole copied row, so the focused column is ignored and values
                // start at the first visible column.
                startColumnIndex = 0;
                // The copied text follows the visible columns in their shown order.
                var visibleColumns = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();

                BeginDataUpdate();

                for (var clipboardRowIndex = 0; clipboardRowIndex < clipboardRows.Length; clipboardRowIndex++)
                {
                    var clipboardRow = clipboardRows[clipboardRowIndex];
                    var values = clipboardRow.Split('\t');

                    for (var valueIndex = 0; valueIndex < values.Length; valueIndex++)
                    {
                        // Values map to columns by position in visible order: with visible columns
                        // A, C, B and copied text "1\t2\t3", A gets 1, C gets 2 and B gets 3.
                        // Unlike the strategies, this writes without checking AllowEditing or
                        // raising cell paste events.
                        SetCellValue(rowHandle, visibleColumns[startColumnIndex + valueIndex], values[valueIndex]);
                    }

                    RoutedEventArgs afterCloneRowEventArgs = new RoutedEventArgs(AfterCloneRowEvent);
                    RaiseEvent(afterCloneRowEventArgs);

                    // Each further clipboard row goes to the next visible row down.
                    rowHandle = GetRowHandleByVisibleIndex(++visibleIndex);
                }

                EndDataUpdate();
                RoutedEventArgs newPasteEvent = new RoutedEventArgs(AfterPasteEvent);
                RaiseEvent(newPasteEvent);

            }
        }

        void PasteData()
        {
            View.CloseEditor();
            var gridView = View as GridViewBase;

            if (gridView != null && Clipboard.GetData(DataFormats.Text) != null)
            {
                int rowHandle = gridView.FocusedRowHandle;
                var visibleIndex = GetRowVisibleIndexByHandle(rowHandle);
                if (rowHandle == Int32.MinValue)
                {
                    return;
                }

                int startColumnIndex;
                string[] clipboardRows;

                GetInitialValues(gridView, out startColumnIndex, out clipboardRows);

                // This is the total column count, hidden columns included, and the strategies pass
                // it to their size check.
                var gridColCount = Columns.Count();

                // The strategy's cell writes are batched in one data update, and AfterPaste is
                // raised only after that update ends.
                BeginDataUpdate();

                PasteStrategy.Paste(gridView, startColumnIndex, clipboardRows, gridColCount);

                EndDataUpdate();
                RoutedEventArgs afterPasteEvent = new RoutedEventArgs(AfterPasteEvent);
                RaiseEvent(afterPasteEvent);

                // Warnings come last, after AfterPaste handlers have run, and reflect the error
                // state the strategy built up during this Paste call.
                PasteStrategy.ThrowWarningMessages();
            }
        }

        void CopyRowItemItemClick(object sender, ItemClickEventArgs e)
        {
            // TableView copies the selected cells only when the menu was opened over a row.
            // TreeListView copies the selected rows.
            TableView tableView = View as TableView;
            if (tableView != null)
            {
                CopyRowItemTableView(tableView);
                e.Handled = true;
            }
            else
            {
                TreeListView treeListView = View as TreeListView;
                if (treeListView != null)
                {
                    treeListView.CopySelectedRowsToClipboard();
                    e.Handled = true;
                }
            }
        }

        void CopyRowItemTableView(TableView tableView)
        {
            var cellInfo = tableView.GridMenu.MenuInfo as GridCellMenuInfo;
            if (cellInfo != null && cellInfo.Row != null)
            {
                tableView.CopySelectedCellsToClipboard();
            }
        }

        void PasteRowItemItemClick(object sender, ItemClickEventArgs e)
        {
            // The menu paste goes straight to PasteData, so PreviewPaste is not raised for it. In
            // a TreeListView it pastes without the row cell check.
            TableView tableView = View as TableView;
            if (tableView != null)
            {
                PasteRowTableView(tableView, e);
                e.Handled = true;
            }
            else
            {
                TreeListView treeListView = View as TreeListView;
                if (treeListView != null)
                {
                    PasteData(e);
                    e.Handled = true;
                }
            }
        }

        void PasteRowTableView(TableView tableView, ItemClickEventArgs e)
        {
            var cellInfo = tableView.GridMenu.MenuInfo as GridCellMenuInfo;
            if (cellInfo != null && cellInfo.Row != null)
            {
                PasteData(e);
            }
        }
        void CloneRowItemItemClick(object sender, ItemClickEventArgs e)
        {
            // Setting Handled on BeforeCloneRow cancels the whole clone.
            RoutedEventArgs newCloneRowEvent = new RoutedEventArgs(BeforeCloneRowEvent);
            RaiseEvent(newCloneRowEvent);

            if (newCloneRowEvent.Handled)
            {
                return;
            }

            TableView tableView = View as TableView;
            var cellInfo = tableView?.GridMenu.MenuInfo as GridCellMenuInfo;
            if (cellInfo != null && cellInfo.Row != null)
            {
                // The focused row is copied before the new row is added and focused. The clipboard
                // is closed before CloneData reads it back into whichever row has focus after the
                // step below.
                tableView.CopyFocusedRowToClipboard();
                tableView.AddNewRow();
                tableView.MoveLastRow();
                // Focus moves one handle past the row reached by MoveLastRow, and CloneData writes
                // into that focused row.
                View.FocusedRowHandle += 1;
                CloseClipboard();
                CloneData(e);
            }

            // The menu click is marked handled even when the menu was not opened on a row and
            // nothing was cloned.
            e.Handled = true;
        }
    }
}
