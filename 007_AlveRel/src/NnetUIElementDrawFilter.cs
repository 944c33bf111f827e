/*
 * Custom painting for the first column and read-only boolean cells of an Infragistics grid, using
 * the data rows behind the grid and the state of the owning AlveRelControl. The grid asks
 * GetPhasesToFilter which phase to intercept; only cells get BeforeDrawElement, and DrawElement
 * then either paints the cell itself and returns true or returns false to leave the default
 * drawing. For the first column it chooses indent, expand sign, help icon and dropdown arrow from
 * the row's level and the control's Static and EnhancedMode flags. Images come from embedded
 * resources found by GetResourceStream or from the grid's ImageList.
 */
using System;
using System.Linq;


namespace AlveRel
{
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;

    using ElterixAPI;
    using WelveZo;

    internal class NnetUIElementDrawFilter : IUIElementDrawFilter
    {

        /// <summary>
        /// Set to true the first time a parent row with a visible child is drawn. No method of this
        /// class clears it, so from then on the hidden-parent branch in DrawElement is never taken
        /// again.
        /// </summary>
        private bool m_bOffset;
        private ElmetecDataSource m_DataSource;
        private AlveRelControl m_Control;


        public NnetUIElementDrawFilter(ElmetecDataSource DataSource, AlveRelControl control)
        {
            this.m_DataSource = DataSource;
            this.m_Control = control;

            this.m_bOffset = false;
        }

        #region IUIElementDrawFilter interface

        /// <summary>
        /// Returning true tells the grid the cell has been fully painted here, so its default
        /// drawing for this phase is skipped; false leaves the cell to the grid.
        /// </summary>
        public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
        {
            if (drawPhase == DrawPhase.BeforeDrawElement && drawParams.Element is CellUIElement)
            {
                // GetContext yields null when the element is not tied to a grid cell, and such
                // elements get default drawing.
                UltraGridCell cell = (UltraGridCell)drawParams.Element.GetContext(typeof(UltraGridCell));
                if (cell != null)
                {
                    if (cell.Column.Index != 0)
                    {
                        // Runs on every paint of every cell outside the first column, before any
                        // drawing decision is made.
                        m_Control.HandleOnShowEvent(cell);
                    }

                    // When the control disables the hierarchy view, the first column is not custom
                    // drawn and falls through to the boolean check or default drawing.
                    if (cell.Column.Index == 0 && !m_Control.IsDisableHierarchyView())
                    {

                        ElmetecDataRow row;

                        // The grid row's ListIndex picks the matching data source row, whose Tag
                        // holds the ElmetecDataRow; a null Tag means default drawing.
                        row = (ElmetecDataRow)m_DataSource.Rows[cell.Row.ListIndex].Tag;
                        if (row == null)
                        {
                            return false;
                        }

                        // do not handle date fields
                        IDevice fld = row.GetCell(cell.Column.Index);
                        if (fld != null && fld.IsDateField())
                        {
                            return false;
                        }

                        // The background is painted first because returning true suppresses the
                        // grid's own painting; borders, text and icons are then drawn on top.
                        drawParams.DrawBackColor(drawParams.Element.Rect);

                        if (m_Control.Static)
                        {
                            drawParams.DrawBorders(UIElementBorderStyle.Rounded4, Border3DSide.All, Color.FromArgb(156, 182, 205), drawParams.Element.Rect, drawParams.Element.ClipRect);
                        }

                        int lvl = row.GetLevel();
                        if (m_Control.EnhancedMode)
                        {
                            lvl = 0;
                        }

                        // An expand/collapse sign is drawn only outside enhanced mode, for a row
                        // with children of which the control reports at least one visible.
                        if (!m_Control.EnhancedMode && row.HasChildren() && m_Control.HasVisibleChild(row))
                        {
                            // It has children and it's not hidden.
                            DrawSign(ref drawParams, row.IsExpanded(), lvl);
                            DrawText(ref drawParams, row, lvl);
                            // Text of parent rows is drawn indented by their level, after the
                            // sign.
                            m_bOffset = true;
                        }
                        else if (m_Control.EnhancedMode)
                        {
                            DrawText(ref drawParams, row, -1);
                        }
                        else if (m_Control.Static)
                        {
                            DrawText(ref drawParams, row, -1);
                            if (row.HasFieldHelp())
                            {
                                DrawHelpImage(ref drawParams, row.FieldHelp);
                            }
                        }
                        else if (!m_bOffset && row.Parent != null && row.Parent.Hidden && (lvl == 1))
                        {
                            // A level-1 row under a hidden parent is drawn with no indent, as if
                            // at the top.
                            DrawText(ref drawParams, row, -1);
                        }
                        else
                        {
                            DrawText(ref drawParams, row, lvl);
                        }

                        // Cells with optional values get a dropdown arrow, except items of type
                        // Group5Level.
                        if (fld != null && fld.HasOptionalValues() && fld.GetItemType() != ItemType.Group5Level)
                        {
                            DrawCombo(ref drawParams);
                        }

                        return true;
                    }
                    else if (cell.Column.DataType == typeof(bool) && !cell.CanEnterEditMode)
                    {
                        // Read-only boolean cells are painted manually; if the checkbox image
                        // cannot be loaded the method falls through to return false, so the grid
                        // repaints the whole cell.
                        drawParams.DrawBackColor(drawParams.Element.Rect);
                        drawParams.DrawBorders();

                        if (DrawCheckBoxImage(ref drawParams, cell))
                        {
                            return true;
                        }
                    }

                }
            }

            return false;
        }

        /// <summary>
        /// DrawElement is called only for the phases returned here, so non-cell elements are never
        /// filtered.
        /// </summary>
        public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
        {
            if (drawParams.Element is CellUIElement)
            {
                return DrawPhase.BeforeDrawElement;
            }
            return DrawPhase.None;
        }

        #endregion IUIElementDrawFilter interface


        #region Drawing methods

        /// <summary>
        /// Takes the text from the row header for static rows, otherwise from the value in the
        /// band's first column; a null source leaves the cell without text.
        /// </summary>
        public void DrawText(ref UIElementDrawParams drawParams, ElmetecDataRow dataRow, int level)
        {
            string s;
            if (dataRow == null)
            {
                return;
            }
            if (dataRow.Static)
            {
                object obj = dataRow.GetRowHeader();
                if (obj == null)
                {
                    return;
                }
                s = (obj as string);
                if (s == null)
                {
                    s = obj.ToString();
                }
            }
            else
            {
                object objVal = dataRow.GetValue(m_DataSource.Band.Columns[0].Index);
                if (objVal == null)
                {
                    return;
                }

                s = objVal as string;
                if (s == null)
                {
                    s = objVal.ToString();
                }
            }

            Rectangle r;

            // Level -1 means no indent: text starts 5 px in and 2 px down, keeping the full width
            // and height.
            if (level == -1)
            {
                r = new Rectangle(drawParams.Element.Rect.X + 5, drawParams.Element.Rect.Y + 2, drawParams.Element.Rect.Width, drawParams.Element.Rect.Height);
            }
            else
            {
                // Indent grows by 10 px per level plus 20 px to leave room for the sign: level 1
                // starts 30 px in, and the width shrinks by 34 px and the height by 4 px.
                r = new Rectangle(drawParams.Element.Rect.X + (10 * (level + 2)), drawParams.Element.Rect.Y + 2, drawParams.Element.Rect.Width - (10 * (level + 2)) - 4, drawParams.Element.Rect.Height - 4);
            }
            drawParams.DrawString(r, s, true, true);
        }

        /// <summary>
        /// Chooses the collapse image for expanded rows and the expand image otherwise; nothing is
        /// drawn if the resource is not found.
        /// </summary>
        public void DrawSign(ref UIElementDrawParams drawParams, bool IsExpanded, int level)
        {
            System.Drawing.Image img = null;
            string resource;

            if (IsExpanded)
            {
                resource = "Collapse.bmp";
            }
            else
            {
                resource = "Expand.bmp";
            }

            System.IO.Stream stream = GetResourceStream(resource);
            if (stream != null)
            {
                img = System.Drawing.Image.FromStream(stream);
            }
            else
            {
                return;
            }

            // The sign moves 8 px per level: level 0 sits 8 px from the cell's left edge, level 1
            // 16 px, always 4 px below the top.
            System.Drawing.Point p = new System.Drawing.Point(drawParams.Element.Rect.X + (8 * (level + 1)), drawParams.Element.Rect.Y + 4);

            drawParams.Graphics.DrawImage(img, p);
            // The image is disposed before the stream, because GDI+ needs the source stream open
            // for as long as the image is alive.
            img.Dispose();
            stream.Dispose();
        }

        public void DrawCombo(ref UIElementDrawParams drawParams)
        {
            // An 18 px wide arrow area that starts 20 px from the cell's right edge, leaving 2 px
            // of margin and 1 px above and below.
            Rectangle r = new System.Drawing.Rectangle(drawParams.Element.Rect.Right - 20, drawParams.Element.Rect.Top + 1, 18, drawParams.Element.Rect.Height - 2);
            drawParams.DrawArrowIndicator(ScrollButton.Down, r, Infragistics.Win.UIElementButtonState.NormalEnabled);
        }

        private void DrawHelpImage(ref UIElementDrawParams drawParams, string help)
        {
            System.Drawing.Image img;
            ImageList imgLst = m_Control.UltraGridCtrl.ImageList;
            // Help text containing "MANDATORY" selects the second ImageList image, anything else
            // including null the first; the icon sits 16 px inside the bottom-right corner.
            if (help != null && help.Contains("MANDATORY"))
            {
                img = imgLst.Images[1];
            }
            else
            {
                img = imgLst.Images[0];
            }
            System.Drawing.Point p = new System.Drawing.Point(drawParams.Element.Rect.Right - 16, drawParams.Element.Rect.Bottom - 16);
            drawParams.Graphics.DrawImage(img, p);
        }

        private bool DrawCheckBoxImage(ref UIElementDrawParams drawParams, UltraGridCell cell)
        {
            if (cell == null)
            {
                return false;
            }

            // get the check box resource
            string resource;
            // Null, false or any value that is not a bool all take the unchecked image.
            if ((cell.Value as bool?) != true)
            {
                // null or false
                resource = "checkbox_disabled2.bmp";
            }
            else
            {
                // true
                resource = "checkbox_check_disabled2.bmp";
            }

            // The using block closes the resource stream on every path, after the image built from
            // it has been disposed.
            using (System.IO.Stream resourceStream = GetResourceStream(resource))
            {
                if (resourceStream == null)
                {
                    return false;
                }

                System.Drawing.Image img = System.Drawing.Image.FromStream(resourceStream);

                // center the checkbox
                double cellWidth = drawParams.Element.Rect.Width;
                double cellHeight = drawParams.Element.Rect.Height;
                int startX = 0;
                int startY = 0;

                if (!m_Control.Static)
                {
                    // Offsets depend on whether the size is odd: a 30 px wide cell gives 15 - 7 =
                    // 8, a 31 px wide cell 15.5 - 6 = 9.5, cast down to 9.
                    startX = (int)((cellWidth % 2 != 1) ? (cellWidth / 2) - 7 : (cellWidth / 2) - 6);
                    startY = (int)((cellHeight % 2 != 1) ? (cellHeight / 2) - 7 : (cellHeight / 2) - 6);
                }
                else
                {
                    // Static mode ignores odd and even sizes: a 30 by 20 cell puts the image at 9,
                    // 3.
                    startX = (int)((cellWidth / 2) - 6);
                    startY = (int)((cellHeight / 2) - 7);
                }

                System.Drawing.Point p = new System.Drawing.Point(drawParams.Element.Rect.Left + startX, drawParams.Element.Rect.Top + startY);
                drawParams.Graphics.DrawImage(img, p);
                img.Dispose();

                return true;
            }
        }

        /// <summary>
        /// Draws a 2 px black outline around the outer edge of the selected cells, given the
        /// bounding selectionRect; a cell that is not selected, or an empty selection, draws
        /// nothing.
        /// </summary>
        public void DrawSelectionBorder(ref UIElementDrawParams drawParams, UltraGridCell cell, Rectangle selectionRect)
        {
            if (!cell.Selected)
            {
                return;
            }
            SelectedCellsCollection arrSelected = m_Control.UltraGridCtrl.Selected.Cells;
            if (arrSelected.Count < 1)
            {
                return;
            }

            Pen p = new Pen(Color.Black);
            p.Width = 2;

            for (int i = 0; i < arrSelected.Count; i++)
            {
                UltraGridCell Selcell = arrSelected[i];
                if (Selcell != null)
                {
                    // Each selected cell draws only the sides lying on selectionRect's edges, so
                    // inner borders between selected cells stay unpainted.
                    Rectangle rectSel = ((CellUIElement)Selcell.GetUIElement()).Rect;

                    if (rectSel.Top == selectionRect.Top)
                    {
                        if (rectSel.Right == selectionRect.Right)
                        {
                            drawParams.Graphics.DrawLine(p, new Point(rectSel.Left + 1, rectSel.Top + 1), new Point(rectSel.Right - 2, rectSel.Top + 1));
                        }
                        else
                        {
                            // Away from the right edge the line runs 2 px past the cell, so it
                            // joins the line of the next cell; the bottom and left branches do the
                            // same vertically.
                            drawParams.Graphics.DrawLine(p, new Point(rectSel.Left + 1, rectSel.Top + 1), new Point(rectSel.Right + 2, rectSel.Top + 1));
                        }
                    }

                    if (rectSel.Bottom == selectionRect.Bottom)
                    {
                        if (rectSel.Right == selectionRect.Right)
                        {
                            drawParams.Graphics.DrawLine(p, new Point(rectSel.Left + 1, rectSel.Bottom - 1), new Point(rectSel.Right - 2, rectSel.Bottom - 1));
                        }
                        else
                        {
                            drawParams.Graphics.DrawLine(p, new Point(rectSel.Left + 1, rectSel.Bottom - 1), new Point(rectSel.Right + 2, rectSel.Bottom - 1));
                        }
                    }

                    if (rectSel.Left == selectionRect.Left)
                    {
                        if (rectSel.Bottom == selectionRect.Bottom)
                        {
                            drawParams.Graphics.DrawLine(p, new Point(rectSel.Left + 1, rectSel.Top + 1), new Point(rectSel.Left + 1, rectSel.Bottom - 1));
                        }
                        else
                        {
                            drawParams.Graphics.DrawLine(p, new Point(rectSel.Left + 1, rectSel.Top + 1), new Point(rectSel.Left + 1, rectSel.Bottom + 2));
                        }
                    }

                    if (rectSel.Right == selectionRect.Right)
                    {
                        if (rectSel.Bottom == selectionRect.Bottom)
                        {
                            drawParams.Graphics.DrawLine(p, new Point(rectSel.Right - 2, rectSel.Top + 1), new Point(rectSel.Right - 2, rectSel.Bottom - 1));
                        }
                        else
                        {
                            drawParams.Graphics.DrawLine(p, new Point(rectSel.Right - 2, rectSel.Top + 1), new Point(rectSel.Right - 2, rectSel.Bottom + 2));
                        }
                    }
                }
            }
        }

        #endregion Drawing methods

        #region Local methods

        /// <summary>
        /// Matches by suffix, so a plain file name finds a resource whose name carries a namespace
        /// prefix; the first match in manifest order wins, null means none, and the caller owns and
        /// must dispose the returned stream.
        /// </summary>
        private System.IO.Stream GetResourceStream(string resource)
        {
            Assembly assem = Assembly.GetExecutingAssembly();

            string[] resourceList = assem.GetManifestResourceNames();

            foreach (string resourceName in resourceList)
            {
                if (resourceName.EndsWith(resource))
                {
                    return assem.GetManifestResourceStream(resourceName);
                }
            }

            return null;
        }

        #endregion
    }
}
