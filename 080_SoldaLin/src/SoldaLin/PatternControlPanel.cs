/*
 * Draws a pattern grid from resource bitmaps, falling back to hatch brushes in the two current
 * colours, and marks the chosen cell with a double black frame. A click on a cell, or a change of
 * either colour, writes the fill type, both colours and the chosen index into the active style of
 * FormatShapeForm.Init. It then refreshes the preview of whichever page of that form is active. If
 * no such form exists, nothing is written and only the grid repaints.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SoldaLin
{
    /// <summary>
    /// Pattern page of the fill tab: a grid of the 42 fill patterns (resources a1 to g6, row by
    /// row) with a foreground and a background colour. Clicking a pattern or changing a colour
    /// writes the pattern fill into the active style of the open FormatShapeForm.
    /// </summary>
    public class PatternControlPanel : UserControl
    {
        private const int COLUMNS = 6;
        private const int ROWS = 7;
        private static readonly HatchStyle[] s_Hatches = (HatchStyle[])Enum.GetValues(typeof(HatchStyle));

        private int m_nPatternIndex = -1;
        private Panel panelPatterns;
        private Label labelForeground;
        private Label labelBackground;
        private ZenviNo.ColorPickerCombo colorPickerComboFore;
        private ZenviNo.ColorPickerCombo colorPickerComboBack;

        public PatternControlPanel()
        {
            InitializeComponent();
        }

        public Color FGroundColor
        {
            get { return colorPickerComboFore.Color; }
            set { colorPickerComboFore.Color = value; panelPatterns.Invalidate(); }
        }

        public Color BGroundColor
        {
            get { return colorPickerComboBack.Color; }
            set { colorPickerComboBack.Color = value; panelPatterns.Invalidate(); }
        }

        /// <summary>
        /// The chosen pattern, 0 to 41 (the style's pattern resource ID); -1 for none.
        /// </summary>
        public int PatternIndex
        {
            get { return m_nPatternIndex; }
            set { m_nPatternIndex = value; panelPatterns.Invalidate(); }
        }

        private static Bitmap PatternBitmap(int index)
        {
            // Index maps row by row to a resource name: the row gives the letter and the column
            // gives the digit from 1. For example, 8 gives 'a'+1 and 8%6+1, so "b3"; 41 gives
            // "g6".
            string name = ((char)('a' + index / COLUMNS)).ToString() + (index % COLUMNS + 1).ToString();
            // A missing resource, or one that is not a Bitmap, yields null, and the caller then
            // draws a hatch instead.
            return Resource.ResourceManager.GetObject(name, Resource.Culture) as Bitmap;
        }

        private Rectangle CellBounds(int index)
        {
            // Integer division leaves the remainder pixels of the panel outside every cell. With
            // 200x196, cells are 33x28 and x 198 to 199 belongs to no column. Index 8 sits at (66,
            // 28).
            int w = panelPatterns.ClientSize.Width / COLUMNS;
            int h = panelPatterns.ClientSize.Height / ROWS;
            return new Rectangle((index % COLUMNS) * w, (index / COLUMNS) * h, w, h);
        }

        private void panelPatterns_Paint(object sender, PaintEventArgs e)
        {
            for (int i = 0; i < COLUMNS * ROWS; i++)
            {
                Rectangle cell = CellBounds(i);
                // The 3-pixel inset leaves room for the selection frame, drawn 2 pixels further
                // out, inside the cell.
                Rectangle inner = Rectangle.Inflate(cell, -3, -3);
                Bitmap bitmap = PatternBitmap(i);
                if (bitmap != null)
                {
                    e.Graphics.DrawImage(bitmap, inner);
                }
                else
                {
                    // Only these fallback cells use the current colours, which is why the colour
                    // setters and the colour handler invalidate the panel.
                    using (HatchBrush brush = new HatchBrush(s_Hatches[i % s_Hatches.Length], FGroundColor, BGroundColor))
                        e.Graphics.FillRectangle(brush, inner);
                }
                e.Graphics.DrawRectangle(i == m_nPatternIndex ? Pens.Black : SystemPens.ControlDark, inner);
                if (i == m_nPatternIndex)
                    e.Graphics.DrawRectangle(Pens.Black, Rectangle.Inflate(inner, 2, 2));
            }
        }

        private void panelPatterns_MouseClick(object sender, MouseEventArgs e)
        {
            for (int i = 0; i < COLUMNS * ROWS; i++)
            {
                // A click in the leftover strip matches no cell and changes nothing.
                if (CellBounds(i).Contains(e.Location))
                {
                    // The setter repaints the frame before the style is written.
                    PatternIndex = i;
                    ApplyPattern();
                    return;
                }
            }
        }

        private void colorPickerCombo_Changed(object sender, EventArgs e)
        {
            panelPatterns.Invalidate();
            ApplyPattern();
        }

        private void ApplyPattern()
        {
            FormatShapeForm form = FormatShapeForm.Init;
            if (form == null)
                return;

            // Any change enables the form's Apply button.
            form.ApplyButtonEnabled = true;
            form.GActiveStyle.FillType = DxAPI.DxAPIFillType.FillPattern;
            form.GActiveStyle.FillPatternForeColor = FGroundColor;
            form.GActiveStyle.FillPatternBackColor = BGroundColor;
            // With no pattern chosen (-1), the fill type and colours are still written, but the
            // style's previous resource ID is kept.
            if (m_nPatternIndex >= 0)
                form.GActiveStyle.FillPatternResourceID = (uint)m_nPatternIndex;

            // The fill page and the shadow page each have their own preview, and only the active
            // one is refreshed.
            if (form.CurActivePage == TabPageName.Fill)
                form.FillShape.Preview.Refresh();
            else
                form.ShadowFill.Preview.Refresh();
        }

        private void InitializeComponent()
        {
            this.panelPatterns = new System.Windows.Forms.Panel();
            this.labelForeground = new System.Windows.Forms.Label();
            this.labelBackground = new System.Windows.Forms.Label();
            this.colorPickerComboFore = new ZenviNo.ColorPickerCombo();
            this.colorPickerComboBack = new ZenviNo.ColorPickerCombo();
            this.SuspendLayout();
            // 
            // panelPatterns
            // 
            this.panelPatterns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPatterns.Location = new System.Drawing.Point(3, 3);
            this.panelPatterns.Name = "panelPatterns";
            this.panelPatterns.Size = new System.Drawing.Size(200, 196);
            this.panelPatterns.TabIndex = 0;
            this.panelPatterns.Paint += new System.Windows.Forms.PaintEventHandler(this.panelPatterns_Paint);
            this.panelPatterns.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelPatterns_MouseClick);
            // 
            // labelForeground
            // 
            this.labelForeground.AutoSize = true;
            this.labelForeground.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelForeground.Location = new System.Drawing.Point(215, 8);
            this.labelForeground.Name = "labelForeground";
            this.labelForeground.Text = "Foreground:";
            // 
            // colorPickerComboFore
            // 
            this.colorPickerComboFore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.colorPickerComboFore.Location = new System.Drawing.Point(215, 26);
            this.colorPickerComboFore.Name = "colorPickerComboFore";
            this.colorPickerComboFore.Size = new System.Drawing.Size(110, 21);
            this.colorPickerComboFore.TabIndex = 1;
            this.colorPickerComboFore.Changed += new System.EventHandler(this.colorPickerCombo_Changed);
            // 
            // labelBackground
            // 
            this.labelBackground.AutoSize = true;
            this.labelBackground.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBackground.Location = new System.Drawing.Point(215, 58);
            this.labelBackground.Name = "labelBackground";
            this.labelBackground.Text = "Background:";
            // 
            // colorPickerComboBack
            // 
            this.colorPickerComboBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.colorPickerComboBack.Location = new System.Drawing.Point(215, 76);
            this.colorPickerComboBack.Name = "colorPickerComboBack";
            this.colorPickerComboBack.Size = new System.Drawing.Size(110, 21);
            this.colorPickerComboBack.TabIndex = 2;
            this.colorPickerComboBack.Changed += new System.EventHandler(this.colorPickerCombo_Changed);
            // 
            // PatternControlPanel
            // 
            this.Controls.Add(this.colorPickerComboBack);
            this.Controls.Add(this.labelBackground);
            this.Controls.Add(this.colorPickerComboFore);
            this.Controls.Add(this.labelForeground);
            this.Controls.Add(this.panelPatterns);
            this.Name = "PatternControlPanel";
            this.Size = new System.Drawing.Size(341, 203);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
