// Part of the Infragistics Windows Forms stand-in (not an Infragistics type): how an UltraGrid is laid
// out and drawn: column headers, row selectors and rows of cells, scrolled by two scroll bars; the
// elements at a point (cell, header, row selector); the grid's draw filter asked for each cell; the
// editor placed over a cell; the neighbours of a cell for the arrow keys.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Lays out and paints the grid by hand, and answers what lies at a point, where the editor
    /// goes and which cell the arrow keys lead to. It does this for the first band only, Bands[0],
    /// with no child rows, whereas the Infragistics UltraGrid also shows child bands under their
    /// parent rows. Column spans and visible rows are worked out again on each call from the
    /// layout, from firstVisible (the index of the first shown row scrolled to) and from hOffset
    /// (the pixels scrolled to the right). Arrange sizes the two scroll bars from those values.
    /// VerticalScroll, HorizontalScroll and Wheel ask the grid before they move and tell it
    /// afterwards. Fonts built from appearances are cached by name, size and style and are freed in
    /// Dispose.
    /// </summary>
    internal class GridView : IDisposable
    {
        private readonly UltraGrid grid;
        private readonly VScrollBar vScroll = new VScrollBar { Visible = false };
        private readonly HScrollBar hScroll = new HScrollBar { Visible = false };
        private readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();
        private int firstVisible;
        private int hOffset;

        public GridView(UltraGrid grid)
        {
            this.grid = grid;
            Element = new GridElement(this);
            grid.Controls.Add(vScroll);
            grid.Controls.Add(hScroll);
            vScroll.Scroll += VerticalScroll;
            hScroll.Scroll += HorizontalScroll;
        }

        public UIElement Element { get; private set; }

        private UltraGridLayout Layout
        {
            get { return grid.DisplayLayout; }
        }

        private UltraGridBand Band
        {
            get { return Layout.Bands[0]; }
        }

        public int HorizontalOffset
        {
            get { return hOffset; }
            set
            {
                hOffset = Math.Max(0, value);
                grid.Invalidate();
            }
        }

        // ---- geometry

        private int RowSelectorWidth
        {
            get { return Layout.Override.RowSelectors == DefaultableBoolean.False ? 0 : Layout.Override.RowSelectorWidth; }
        }

        private int HeaderHeight
        {
            get { return Band.ColHeadersVisible ? Band.HeaderHeight() : 0; }
        }

        /// <summary>The client area less the scroll bars.</summary>
        private Rectangle Area
        {
            get
            {
                Rectangle r = grid.ClientRectangle;
                if (vScroll.Visible) r.Width -= vScroll.Width;
                if (hScroll.Visible) r.Height -= hScroll.Height;
                return r;
            }
        }

        private struct ColumnSpan
        {
            public UltraGridColumn Column;
            public int X;
            public int Width;
        }

        private List<ColumnSpan> Columns()
        {
            List<ColumnSpan> spans = new List<ColumnSpan>();
            int x = RowSelectorWidth - hOffset;
            foreach (UltraGridColumn c in Band.ColumnsInternal)
            {
                if (c.Hidden) continue;
                spans.Add(new ColumnSpan { Column = c, X = x, Width = c.Width });
                x += c.Width;
            }
            if (spans.Count > 0 && Layout.AutoFitStyle == AutoFitStyle.ExtendLastColumn && x < Area.Right)
            {
                ColumnSpan last = spans[spans.Count - 1];
                last.Width += Area.Right - x;
                spans[spans.Count - 1] = last;
            }
            return spans;
        }

        private int TotalWidth
        {
            get { return RowSelectorWidth + Band.ColumnsInternal.Cast<UltraGridColumn>().Where(c => !c.Hidden).Sum(c => c.Width); }
        }

        private List<UltraGridRow> ShownRows()
        {
            return Layout.RowsInternal.List.Where(r => !r.Hidden).ToList();
        }

        /// <summary>The rows on screen with their tops, from the first one scrolled to.</summary>
        public List<VisibleRow> VisibleRows()
        {
            Layout.EnsureSynced();
            List<VisibleRow> rows = new List<VisibleRow>();
            List<UltraGridRow> shown = ShownRows();
            int y = HeaderHeight;
            int bottom = Math.Max(Area.Bottom, HeaderHeight + 1);
            for (int i = Math.Min(firstVisible, Math.Max(0, shown.Count - 1)); i < shown.Count && y < bottom; i++)
            {
                rows.Add(new VisibleRow(shown[i], y));
                y += shown[i].Height;
            }
            return rows;
        }

        private Rectangle CellRect(UltraGridCell cell)
        {
            if (cell.Column.Hidden) return Rectangle.Empty;
            VisibleRow row = VisibleRows().FirstOrDefault(v => v.Row == cell.Row);
            if (row == null) return Rectangle.Empty;
            foreach (ColumnSpan s in Columns())
                if (s.Column == cell.Column) return new Rectangle(s.X, row.Top, s.Width, row.Row.Height);
            return Rectangle.Empty;
        }

        public UIElement CellElement(UltraGridCell cell)
        {
            Rectangle r = CellRect(cell);
            if (r.IsEmpty) return null;
            RowUIElement row = new RowUIElement(Element, new Rectangle(0, r.Top, Area.Width, r.Height), cell.Row);
            return new CellUIElement(row, r, cell);
        }

        /// <summary>The innermost element at a point of the grid: a cell, a header, a row selector; else the grid's.</summary>
        public UIElement HitTest(Point p)
        {
            Element.Rect = grid.ClientRectangle;
            if (!Area.Contains(p)) return null;
            List<ColumnSpan> columns = Columns();
            if (p.Y < HeaderHeight)
            {
                foreach (ColumnSpan s in columns)
                    if (p.X >= s.X && p.X < s.X + s.Width)
                        return new HeaderUIElement(Element, new Rectangle(s.X, 0, s.Width, HeaderHeight), s.Column.Header);
                return Element;
            }
            foreach (VisibleRow v in VisibleRows())
            {
                if (p.Y < v.Top || p.Y >= v.Top + v.Row.Height) continue;
                RowUIElement row = new RowUIElement(Element, new Rectangle(0, v.Top, Area.Width, v.Row.Height), v.Row);
                if (p.X < RowSelectorWidth)
                    return new RowSelectorUIElement(row, new Rectangle(0, v.Top, RowSelectorWidth, v.Row.Height), v.Row);
                foreach (ColumnSpan s in columns)
                    if (p.X >= s.X && p.X < s.X + s.Width)
                        return new CellUIElement(row, new Rectangle(s.X, v.Top, s.Width, v.Row.Height), v.Row.Cells[s.Column]);
                return row;
            }
            return Element;
        }

        // ---- scrolling

        public void Arrange()
        {
            if (grid.IsDisposed) return;
            Rectangle client = grid.ClientRectangle;
            List<UltraGridRow> shown = ShownRows();
            int rowsHeight = shown.Sum(r => r.Height);
            bool needV = HeaderHeight + rowsHeight > client.Height && shown.Count > 0;
            bool needH = TotalWidth > client.Width - (needV ? vScroll.Width : 0);
            if (!needV) firstVisible = 0;
            if (!needH) hOffset = 0;
            vScroll.Visible = needV;
            hScroll.Visible = needH;
            vScroll.SetBounds(client.Right - vScroll.Width, 0, vScroll.Width, client.Height - (needH ? hScroll.Height : 0));
            hScroll.SetBounds(0, client.Bottom - hScroll.Height, client.Width - (needV ? vScroll.Width : 0), hScroll.Height);
            if (needV)
            {
                int fits = Math.Max(1, (Area.Height - HeaderHeight) / Math.Max(1, shown.Count == 0 ? 20 : shown[0].Height));
                vScroll.Maximum = Math.Max(0, shown.Count - 1);
                vScroll.LargeChange = Math.Min(fits, shown.Count);
                vScroll.Value = Math.Max(0, Math.Min(firstVisible, vScroll.Maximum));
            }
            if (needH)
            {
                hScroll.Maximum = TotalWidth;
                hScroll.LargeChange = Math.Max(1, Area.Width);
                hScroll.Value = Math.Max(0, Math.Min(hOffset, hScroll.Maximum));
            }
        }

        private void VerticalScroll(object sender, ScrollEventArgs e)
        {
            if (e.NewValue == firstVisible) return;
            if (!grid.RowsScrolling())
            {
                e.NewValue = firstVisible;
                return;
            }
            firstVisible = e.NewValue;
            grid.Invalidate();
            grid.RowsScrolled();
        }

        private void HorizontalScroll(object sender, ScrollEventArgs e)
        {
            if (e.NewValue == hOffset) return;
            if (!grid.ColumnsScrolling())
            {
                e.NewValue = hOffset;
                return;
            }
            hOffset = e.NewValue;
            grid.Invalidate();
            grid.ColumnsScrolled();
        }

        public void Wheel(int delta)
        {
            if (!vScroll.Visible) return;
            int next = Math.Max(0, Math.Min(vScroll.Maximum - vScroll.LargeChange + 1, firstVisible - Math.Sign(delta) * 3));
            if (next == firstVisible || !grid.RowsScrolling()) return;
            firstVisible = next;
            vScroll.Value = Math.Max(0, Math.Min(next, vScroll.Maximum));
            grid.Invalidate();
            grid.RowsScrolled();
        }

        public void ScrollIntoView(UltraGridCell cell)
        {
            List<UltraGridRow> shown = ShownRows();
            int index = shown.IndexOf(cell.Row);
            if (index < 0) return;
            if (index < firstVisible) firstVisible = index;
            else
            {
                while (firstVisible < index && VisibleRows().All(v => v.Row != cell.Row || v.Top + v.Row.Height > Area.Bottom))
                    firstVisible++;
            }
            Arrange();
            grid.Invalidate();
        }

        // ---- moving with the arrow keys

        public UltraGridCell Neighbour(UltraGridCell cell, UltraGridAction action)
        {
            List<UltraGridColumn> columns = Band.ColumnsInternal.Cast<UltraGridColumn>().Where(c => !c.Hidden).ToList();
            List<UltraGridRow> rows = ShownRows();
            int ci = columns.IndexOf(cell.Column), ri = rows.IndexOf(cell.Row);
            if (ci < 0 || ri < 0) return null;
            switch (action)
            {
                case UltraGridAction.AboveCell: ri--; break;
                case UltraGridAction.BelowCell: ri++; break;
                case UltraGridAction.PrevCell:
                    if (--ci < 0) { ci = columns.Count - 1; ri--; }
                    break;
                case UltraGridAction.NextCell:
                    if (++ci >= columns.Count) { ci = 0; ri++; }
                    break;
                case UltraGridAction.FirstCellInRow: ci = 0; break;
                case UltraGridAction.LastCellInRow: ci = columns.Count - 1; break;
            }
            if (ri < 0 || ri >= rows.Count || ci < 0 || ci >= columns.Count) return null;
            return rows[ri].Cells[columns[ci]];
        }

        // ---- the mouse

        public void MouseDown(MouseEventArgs e)
        {
            UIElement element = HitTest(e.Location);
            if (grid.EditCell != null)
            {
                CellUIElement onCell = element as CellUIElement;
                if (onCell == null || onCell.Cell != grid.EditCell) grid.ExitEditMode(false);
            }
            if (e.Button != MouseButtons.Left || element == null) return;
            HeaderUIElement header = element as HeaderUIElement;
            if (header != null)
            {
                grid.HeaderClicked(header.Header.Column, Control.ModifierKeys);
                return;
            }
            if (grid.BlockMouseDown) return;
            if (element is RowSelectorUIElement)
            {
                grid.SelectRowByUser((UltraGridRow)element.GetContext(typeof(UltraGridRow)));
                return;
            }
            CellUIElement cellElement = element as CellUIElement;
            if (cellElement == null) return;
            UltraGridCell cell = cellElement.Cell;
            bool wasActive = grid.ActiveCell == cell;
            grid.SelectByUser(cell, Control.ModifierKeys);
            if (grid.ActiveCell != cell || Control.ModifierKeys != Keys.None) return;
            ColumnStyle style = cell.StyleResolved;
            CellClickAction click = Layout.Override.CellClickAction;
            if (style == ColumnStyle.CheckBox || click == CellClickAction.Edit || click == CellClickAction.EditAndSelectText
                || (wasActive && (style == ColumnStyle.DropDown || style == ColumnStyle.DropDownList || style == ColumnStyle.Date)))
                grid.EnterEditMode();
        }

        public void MouseDoubleClick(MouseEventArgs e)
        {
            CellUIElement cellElement = HitTest(e.Location) as CellUIElement;
            if (e.Button != MouseButtons.Left || cellElement == null || grid.EditCell != null) return;
            if (grid.ActiveCell == cellElement.Cell && cellElement.Cell.StyleResolved != ColumnStyle.CheckBox) grid.EnterEditMode();
        }

        public void PlaceEditor(Control editor, UltraGridCell cell)
        {
            Rectangle r = CellRect(cell);
            if (r.IsEmpty)
            {
                ScrollIntoView(cell);
                r = CellRect(cell);
            }
            editor.Font = FontOf(cell);
            if (editor.Parent != grid) grid.Controls.Add(editor);
            editor.SetBounds(r.X + 1, r.Y + 1, Math.Max(20, r.Width - 2), Math.Max(editor.PreferredSize.Height, r.Height - 2));
            editor.Visible = true;
            editor.BringToFront();
            editor.Focus();
        }

        // ---- drawing

        private Font FontOf(UltraGridCell cell)
        {
            Appearance a = new[] { cell.AppearanceIfSet, cell.Column.CellAppearanceIfSet, Layout.Override.CellAppearance }
                .FirstOrDefault(x => x != null && x.FontData.IsSet);
            return a == null ? grid.Font : CachedFont(a);
        }

        private Font CachedFont(Appearance a)
        {
            string key = a.FontData.Name + "|" + a.FontData.SizeInPoints + "|" + a.FontData.Bold + a.FontData.Italic + a.FontData.Underline;
            Font f;
            if (!fonts.TryGetValue(key, out f)) fonts[key] = f = a.CreateFont(grid.Font);
            return f;
        }

        public void Paint(Graphics g, Rectangle clip)
        {
            if (grid.Updating) return;
            Element.Rect = grid.ClientRectangle;
            if (vScroll.Visible != (HeaderHeight + ShownRows().Sum(r => r.Height) > grid.ClientRectangle.Height)) Arrange();
            Color back = Appearance.Resolve(a => a.BackColor, Layout.Appearance);
            g.Clear(back.IsEmpty ? SystemColors.Window : back);
            List<ColumnSpan> columns = Columns();
            Color line = Appearance.Resolve(a => a.BorderColor, Layout.Override.CellAppearance, Layout.Override.RowAppearance);
            if (line.IsEmpty) line = Color.FromArgb(214, 215, 231);
            int headerHeight = HeaderHeight;
            if (headerHeight > 0)
            {
                if (RowSelectorWidth > 0) DrawHeaderBack(g, new Rectangle(0, 0, RowSelectorWidth, headerHeight), Layout.Override.HeaderAppearance);
                foreach (ColumnSpan s in columns) DrawHeader(g, s.Column, new Rectangle(s.X, 0, s.Width, headerHeight));
            }
            Region old = g.Clip;
            g.SetClip(new Rectangle(0, headerHeight, Area.Width, Math.Max(0, Area.Height - headerHeight)));
            using (Pen pen = new Pen(line))
            {
                foreach (VisibleRow v in VisibleRows())
                {
                    RowUIElement rowElement = new RowUIElement(Element, new Rectangle(0, v.Top, Area.Width, v.Row.Height), v.Row);
                    if (RowSelectorWidth > 0) DrawRowSelector(g, v.Row, new Rectangle(0, v.Top, RowSelectorWidth, v.Row.Height));
                    foreach (ColumnSpan s in columns)
                    {
                        Rectangle r = new Rectangle(s.X, v.Top, s.Width, v.Row.Height);
                        if (r.Right < 0 || r.Left > Area.Right) continue;
                        DrawCell(g, v.Row.Cells[s.Column], r, rowElement);
                        g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
                    }
                }
            }
            g.Clip = old;
        }

        private void DrawHeaderBack(Graphics g, Rectangle r, Appearance a)
        {
            Color c1 = a.BackColor.IsEmpty ? SystemColors.Control : a.BackColor;
            Color c2 = a.BackColor2.IsEmpty ? c1 : a.BackColor2;
            using (Brush b = new LinearGradientBrush(new Rectangle(r.X, r.Y, Math.Max(1, r.Width), Math.Max(1, r.Height)), c1, c2, LinearGradientMode.Vertical))
                g.FillRectangle(b, r);
            using (Pen p = new Pen(a.BorderColor.IsEmpty ? SystemColors.ControlDark : a.BorderColor))
                g.DrawRectangle(p, r.X, r.Y, r.Width - 1, r.Height - 1);
        }

        private void DrawHeader(Graphics g, UltraGridColumn column, Rectangle r)
        {
            Appearance a = column.Header.HasAppearance && !column.Header.Appearance.BackColor.IsEmpty ? column.Header.Appearance : Layout.Override.HeaderAppearance;
            DrawHeaderBack(g, r, a);
            Color fore = a.ForeColor.IsEmpty ? SystemColors.ControlText : a.ForeColor;
            Font font = a.FontData.IsSet ? CachedFont(a) : grid.Font;
            Rectangle text = new Rectangle(r.X + 3, r.Y + 2, r.Width - 16, r.Height - 4);
            TextRenderer.DrawText(g, column.Header.Caption, font, text, fore,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
            if (column.SortIndicator == SortIndicator.Ascending || column.SortIndicator == SortIndicator.Descending)
            {
                int cx = r.Right - 9, cy = r.Y + r.Height / 2;
                Point[] glyph = column.SortIndicator == SortIndicator.Ascending
                    ? new[] { new Point(cx - 4, cy + 2), new Point(cx + 4, cy + 2), new Point(cx, cy - 3) }
                    : new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 3) };
                using (Brush b = new SolidBrush(fore)) g.FillPolygon(b, glyph);
            }
        }

        private void DrawRowSelector(Graphics g, UltraGridRow row, Rectangle r)
        {
            DrawHeaderBack(g, r, Layout.Override.RowSelectorAppearance ?? Layout.Override.HeaderAppearance);
            if (grid.ActiveRow != row) return;
            int cy = r.Y + r.Height / 2;
            using (Brush b = new SolidBrush(SystemColors.ControlText))
                g.FillPolygon(b, new[] { new Point(r.X + 4, cy - 4), new Point(r.X + 4, cy + 4), new Point(r.X + 8, cy) });
        }

        private void DrawCell(Graphics g, UltraGridCell cell, Rectangle r, RowUIElement rowElement)
        {
            bool disabled = cell.ActivationResolved == Activation.Disabled;
            bool selected = cell.Selected || cell.Row.Selected;
            Appearance[] chain = { cell.AppearanceIfSet, cell.Column.CellAppearanceIfSet, Layout.Override.CellAppearance, Layout.Override.RowAppearance };
            Color back = selected ? Appearance.Resolve(a => a.BackColor, Layout.Override.SelectedCellAppearance, Layout.Override.SelectedRowAppearance) : Color.Empty;
            if (back.IsEmpty && selected) back = SystemColors.Highlight;
            if (back.IsEmpty && disabled) back = Appearance.Resolve(a => a.BackColorDisabled, chain);
            if (back.IsEmpty) back = Appearance.Resolve(a => a.BackColor, chain);
            if (back.IsEmpty) back = SystemColors.Window;
            Color back2 = selected ? Color.Empty : Appearance.Resolve(a => disabled ? a.BackColorDisabled2 : a.BackColor2, chain);
            GradientStyle gradient = chain.Where(a => a != null).Select(a => a.BackGradientStyle).FirstOrDefault(s => s != GradientStyle.Default);
            Color fore = selected ? Appearance.Resolve(a => a.ForeColor, Layout.Override.SelectedCellAppearance, Layout.Override.SelectedRowAppearance) : Color.Empty;
            if (fore.IsEmpty && selected && back == SystemColors.Highlight) fore = SystemColors.HighlightText;
            if (fore.IsEmpty && disabled) fore = Appearance.Resolve(a => a.ForeColorDisabled, chain);
            if (fore.IsEmpty) fore = Appearance.Resolve(a => a.ForeColor, chain);
            if (fore.IsEmpty) fore = disabled ? SystemColors.GrayText : SystemColors.WindowText;
            Color border = Appearance.Resolve(a => a.BorderColor, chain);
            Font font = FontOf(cell);
            CellUIElement element = new CellUIElement(rowElement, r, cell);
            UIElementDrawParams drawParams = new UIElementDrawParams(element, g, back, back2, gradient, fore, border, font);
            // Only cells go through the grid's draw filter here, and only for its
            // BeforeDrawElement phase. Headers, row selectors and the other phases are never
            // offered to it, unlike the Infragistics grid, which offers each element it draws for
            // the phases the filter asks for.
            IUIElementDrawFilter filter = grid.DrawFilter;
            if (filter != null && (filter.GetPhasesToFilter(ref drawParams) & DrawPhase.BeforeDrawElement) != 0
                && filter.DrawElement(DrawPhase.BeforeDrawElement, ref drawParams))
            {
                DrawFocus(g, cell, r);
                return;
            }
            drawParams.DrawBackColor(r);
            if (cell.IsInEditMode) return;
            if (cell.StyleResolved == ColumnStyle.CheckBox)
            {
                object v = cell.Value;
                bool on = v is bool ? (bool)v : string.Equals(Convert.ToString(v), "True", StringComparison.OrdinalIgnoreCase);
                Rectangle box = new Rectangle(r.X + (r.Width - 13) / 2, r.Y + (r.Height - 13) / 2, 13, 13);
                ControlPaint.DrawCheckBox(g, box, (on ? ButtonState.Checked : ButtonState.Normal) | (disabled ? ButtonState.Inactive : ButtonState.Flat));
            }
            else
            {
                HAlign align = chain.Where(a => a != null).Select(a => a.TextHAlign).FirstOrDefault(h => h != HAlign.Default);
                TextFormatFlags flags = TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis | TextFormatFlags.VerticalCenter
                    | (align == HAlign.Right ? TextFormatFlags.Right : align == HAlign.Center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left);
                string text = cell.Text;
                flags |= text.IndexOf('\n') >= 0 ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine;
                TextRenderer.DrawText(g, text, font, new Rectangle(r.X + 3, r.Y + 1, r.Width - 6, r.Height - 2), fore, flags);
            }
            DrawFocus(g, cell, r);
        }

        private void DrawFocus(Graphics g, UltraGridCell cell, Rectangle r)
        {
            if (grid.ActiveCell != cell) return;
            using (Pen p = new Pen(Color.Black) { DashStyle = DashStyle.Dot })
                g.DrawRectangle(p, r.X + 1, r.Y + 1, r.Width - 3, r.Height - 3);
        }

        public void Dispose()
        {
            foreach (Font f in fonts.Values) f.Dispose();
            fonts.Clear();
        }

        /// <summary>The element of the whole grid: what is at a point is found by GridView.HitTest.</summary>
        private class GridElement : UIElement
        {
            private readonly GridView view;

            public GridElement(GridView view) : base(null, Rectangle.Empty, null)
            {
                this.view = view;
                Control = view.grid;
            }

            public override UIElement ElementFromPoint(Point point)
            {
                Rect = view.grid.ClientRectangle;
                return view.HitTest(point);
            }
        }
    }
}
