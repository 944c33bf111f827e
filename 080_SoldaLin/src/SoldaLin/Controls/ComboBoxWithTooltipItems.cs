/*
 * Read-only drop-down combo box that paints both its closed face and its list entries itself and
 * can show the text of an item or of the current selection in a tooltip. The constructor builds a
 * cached tooltip, two brushes and a StringFormat, then switches to owner-drawn items and user
 * painting. OnPaint draws the closed face through PaintComboBox, while OnDrawItem draws each list
 * entry through CreateComboBoxItem and CreateComboBoxItemText and then may raise the item tooltip.
 * The cached brushes and format are rebuilt by the ForeColor, BackColor and RightToLeft setters
 * and released in Dispose.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace SoldaLin.Controls
{
    class ComboBoxWithTooltipItems : ComboBox
    {
        /// <summary>
        /// Index of the last item whose tooltip was shown, or -1 for none; it keeps the tooltip
        /// from reappearing on every redraw of the same highlighted item.
        /// </summary>
        int _prevDrawIndex;
        ToolTip _toolTip;
        /// <summary>
        /// Brushes owned by this control; the color property setters replace them and Dispose
        /// releases them.
        /// </summary>
        Brush _default_foreColorBrush;
        Brush _default_backColorBrush;
        StringFormat _formatString;

        public ComboBoxWithTooltipItems()
        {
            InitToolTip();
            InitComboBoxBrushes();
            InitStringFormat();

            _prevDrawIndex = -1;
            // Items are shown by their Key property and valued by their Value property, which fits
            // entries such as KeyValuePair instances.
            DisplayMember = "Key";
            ValueMember = "Value";
            // DropDownList removes the editable text box, so Text always reflects the selected
            // item.
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;

            // UserPaint routes painting of the closed control to OnPaint, Opaque skips the
            // background erase, and double buffering reduces flicker.
            SetStyle(ControlStyles.UserPaint | ControlStyles.Opaque | ControlStyles.OptimizedDoubleBuffer, true);            

            // Without visual-style rendering, list items are left to system drawing; UserPaint
            // stays on because SetStyle with true only adds flags.
            if (!ComboBoxRenderer.IsSupported)
            {
                DrawMode = DrawMode.Normal;

                SetStyle(ControlStyles.Opaque | ControlStyles.OptimizedDoubleBuffer, true);
            }
        }

        private void InitStringFormat()
        {
            _formatString = new StringFormat();
            _formatString.FormatFlags |= StringFormatFlags.NoWrap;

            if (RightToLeft == RightToLeft.Yes)
            {
                _formatString.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            }
        }

        private void InitToolTip()
        {
            _toolTip = new ToolTip();
            // Setting AutomaticDelay also resets the other three delays, so it has to come first
            // or it would overwrite the explicit values that follow.
            _toolTip.AutomaticDelay = 0;
            _toolTip.AutoPopDelay = 3000;
            _toolTip.InitialDelay = 50;
            _toolTip.IsBalloon = false;
            _toolTip.ReshowDelay = 25;
        }

        private void InitComboBoxBrushes()
        {
            _default_foreColorBrush = new SolidBrush(ForeColor);
            _default_backColorBrush = new SolidBrush(BackColor);
        }

        /// <summary>
        /// Opt-in flags, false unless set: one for list-item tooltips, one for the hover tooltip on
        /// the closed control.
        /// </summary>
        public bool ShowToolTipOnItem { get; set; }

        public bool ShowToolTipOnComboBox { get; set; }

        /// <summary>
        /// OnPaint passes its enlarged full-client rectangle as button and its 21-pixel right strip
        /// as buttonCombo, so the whole face is drawn as a push button and the drop-down arrow sits
        /// in the right strip.
        /// </summary>
        private void PaintComboBox(Graphics g, PushButtonState btnState, ComboBoxState comboState, Rectangle button, Rectangle buttonCombo)
        {
            ButtonRenderer.DrawButton(g, button, btnState);
            
            if (SelectedIndex != -1)
            {
                // Selected text is drawn with the fixed black brush 3 pixels in from the client
                // origin, and only when an item is selected.
                g.DrawString(Text, Font, Brushes.Black, new Point(ClientRectangle.X + 3, ClientRectangle.Y + 3));
            }

            // Fallback maps the styled state to the classic button state: Pressed becomes Pushed,
            // Disabled becomes Inactive, and anything else is Normal.
            if (!ComboBoxRenderer.IsSupported)
            {
                ButtonState buttonState = ButtonState.Normal;

                if (comboState == ComboBoxState.Pressed) buttonState = ButtonState.Pushed;
                else if (comboState == ComboBoxState.Disabled) buttonState = ButtonState.Inactive;

                ControlPaint.DrawComboButton(g, buttonCombo, buttonState);
            }
            else
            {
                ComboBoxRenderer.DrawDropDownButton(g, buttonCombo, comboState);
            }
        }

        /// <summary>
        /// Returns shared brushes, either the cached fields or system brushes, so callers must not
        /// dispose them; highlight colors apply only while the list is open and the item is
        /// selected.
        /// </summary>
        private void SetForeAndBackColorBrushes(DrawItemEventArgs e, out Brush brushBackColor, out Brush brushForeColor)
        {
            brushBackColor = _default_backColorBrush;
            brushForeColor = Enabled ? _default_foreColorBrush : SystemBrushes.GrayText;

            if (DroppedDown && ((e.State & DrawItemState.Selected) == DrawItemState.Selected))
            {
                brushBackColor = SystemBrushes.Highlight;
                brushForeColor = SystemBrushes.HighlightText;
            }
        }

        private void CreateComboBoxItem(DrawItemEventArgs e)
        {
            object item;

            // An index past the end of Items falls back to the control's Text; negative indexes
            // have already been filtered out by OnDrawItem.
            if (e.Index < this.Items.Count)
            {
                item = this.Items[e.Index];  
            }
            else
            {
                item = this.Text;
            }            

            Rectangle bounds = e.Bounds;
            int border = 1;

            // Insets the text two pixels from the left edge: bounds X 0 and width 100 give X 2 and
            // width 98.
            Rectangle textBounds = new Rectangle((bounds.X + (border * 2)), bounds.Y, (bounds.Width - (border * 2)), bounds.Height);

            if (RightToLeft == RightToLeft.Yes)
            {
                // In right-to-left mode X returns to the left edge while the width stays reduced,
                // so the two-pixel gap moves to the right side.
                textBounds.X = bounds.X;
            }
            
            Brush backColorBrush;
            Brush foreColorBrush;
            SetForeAndBackColorBrushes(e, out backColorBrush, out foreColorBrush);
            CreateComboBoxItemText(e, item, border, ref textBounds, ref backColorBrush, ref foreColorBrush);
        }

        private void CreateComboBoxItemText(DrawItemEventArgs e, object item, int border, ref Rectangle textBounds, ref Brush backColorBrush, ref Brush foreColorBrush)
        {
            // No item background or text is painted while the control lacks keyboard focus.
            if (!this.Focused)
                return;

            // FilterItemOnProperty reads the DisplayMember property, Key here; a non-string result
            // becomes null through the as cast and is then replaced by an empty string.
            string text = FilterItemOnProperty(item) as string;
            
            if (string.IsNullOrEmpty(text))
                text = string.Empty;

            e.Graphics.FillRectangle(backColorBrush, textBounds);

            // Text box is one pixel in from the left and shrunk by the border on top and bottom: a
            // height of 16 gives 14.
            Rectangle rectText = new Rectangle(textBounds.X + 1, textBounds.Y + border, textBounds.Width - 1, textBounds.Height - (border * 2));
            e.Graphics.DrawString(text, Font, foreColorBrush, rectText, _formatString);

            SolidBrush solidBackBrush = backColorBrush as SolidBrush;
            SolidBrush solidForeBrush = foreColorBrush as SolidBrush;

            // DrawFocusRectangle needs Color values, which can be read only from SolidBrush
            // instances, so the focus rectangle is drawn only when both brushes are SolidBrush and
            // the item has focus without the NoFocusRect flag.
            if (solidBackBrush != null && solidForeBrush != null && (e.State & DrawItemState.Focus) == DrawItemState.Focus && (e.State & DrawItemState.NoFocusRect) != DrawItemState.NoFocusRect)
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, textBounds, solidForeBrush.Color, solidBackBrush.Color);
            }
        }

        private void ShowComboBoxItemTooltip(DrawItemEventArgs e)
        {
            if (!ShowToolTipOnItem)
                return;

            // The tooltip appears once per newly highlighted item while the list is open and
            // outside the designer, and stays for 3000 ms.
            if (!DesignMode && e.Index != -1 && ((e.State & DrawItemState.Selected) == DrawItemState.Selected) && this.DroppedDown && _prevDrawIndex != e.Index)
            {
                _toolTip.Show(GetItemText(Items[e.Index]), this, 3000);
                _prevDrawIndex = e.Index;
            }
        }

        #region override properties

        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }

            set
            {
                base.BackColor = value;

                // The null check covers a call made before InitComboBoxBrushes has created the
                // brush.
                if (_default_backColorBrush != null)
                {
                    _default_backColorBrush.Dispose();
                }

                _default_backColorBrush = new SolidBrush(value);
            }
        }

        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }

            set
            {
                base.ForeColor = value;

                if (_default_foreColorBrush != null)
                {
                    _default_foreColorBrush.Dispose();
                }
                
                _default_foreColorBrush = new SolidBrush(value);
            }
        }

        public override RightToLeft RightToLeft
        {
            get
            {
                return base.RightToLeft;
            }

            set
            {
                base.RightToLeft = value;

                // Rebuilds the format with the same flags as InitStringFormat, so text drawing
                // follows the new direction.
                _formatString = new StringFormat(0);
                _formatString.FormatFlags |= StringFormatFlags.NoWrap;

                if (RightToLeft == RightToLeft.Yes)
                {
                    _formatString.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                }
            }
        }
        #endregion

        protected override void OnMouseHover(EventArgs e)
        {
            // Shows the current Text for 3000 ms when the pointer rests on the closed control;
            // base.OnMouseHover is not called.
            if (ShowToolTipOnComboBox && !this.DroppedDown)
            {
                _toolTip.Show(this.Text, this, 3000);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The first rectangle is one pixel larger than the client area on every side; the
            // second is a 21-pixel strip at the right edge, so with a client width of 120 it spans
            // X 99 to 120.
            Rectangle buttonCombo = new Rectangle((this.ClientRectangle.X - 1), (this.ClientRectangle.Y - 1), (this.ClientRectangle.Width + 2), (this.ClientRectangle.Height + 2));
            Rectangle button = new Rectangle((this.ClientRectangle.Width - 21), (this.ClientRectangle.Y), 21, (this.ClientRectangle.Height));

            // Painting errors are shown in a message box instead of propagating out of OnPaint.
            try
            {
                if (!Enabled)
                {
                    PaintComboBox(e.Graphics, PushButtonState.Disabled, ComboBoxState.Disabled, buttonCombo, button);
                }
                else if (DroppedDown)
                {
                    PaintComboBox(e.Graphics, PushButtonState.Pressed, ComboBoxState.Pressed, buttonCombo, button);
                }
                else
                {
                    PaintComboBox(e.Graphics, PushButtonState.Normal, ComboBoxState.Normal, buttonCombo, button);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        protected override void OnDropDownClosed(EventArgs e)
        {
            base.OnDropDownClosed(e);
            // Hides any item tooltip so it does not stay visible after the list closes.
            _toolTip.Hide(this);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Index -1 is raised when there is no item to draw and is skipped.
            if (e.Index < 0)
            {
                return;
            }

            CreateComboBoxItem(e);
            ShowComboBoxItemTooltip(e);
        }

        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only on an explicit dispose, not during finalization.
            if (disposing)
            {
                _toolTip.Dispose();
                _default_foreColorBrush.Dispose();
                _default_backColorBrush.Dispose();
                _formatString.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
