/*
 * Edits the line style of the shape in the open FormatShapeForm. The constructor fills the combos,
 * and InitControls copies the form's GStyle into them while m_bInit is set. All user edits pass
 * through OnLineChanged, which tells the controls apart by sender, writes into GActiveStyle and
 * enables Apply. The preview paints the form's Shape with GStyle. Each combo's index is cast
 * straight to the matching enum, so the item order in every list must follow the enum's values.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DxAPI;

namespace SoldaLin
{
    /// <summary>
    /// Line tab of the FormatShapeForm: colour, width and dash style of the line, the arrow style
    /// and size of each end, and "bring links to front". Every change is written into the active
    /// style of the open FormatShapeForm and shown in the preview.
    /// </summary>
    public class LineStyleControl : UserControl
    {
        /// <summary>
        /// The style combo's index selects from this array, so its order must match the names added
        /// to that combo.
        /// </summary>
        private static readonly DashStyle[] s_DashStyles = { DashStyle.Solid, DashStyle.Dash, DashStyle.Dot, DashStyle.DashDot, DashStyle.DashDotDot };

        /// <summary>
        /// This flag is true while InitControls fills the controls. It makes their change events
        /// neither write back nor enable Apply.
        /// </summary>
        private bool m_bInit;
        private GroupBox groupBoxLine;
        private GroupBox groupBoxArrows;
        private GroupBox groupBoxPreview;
        private PictureBox pictureBoxPreview;
        private Label labelColor;
        private Label labelWidth;
        private Label labelStyle;
        private Label labelBeginStyle;
        private Label labelEndStyle;
        private Label labelBeginSize;
        private Label labelEndSize;
        private ZenviNo.ColorPickerCombo colorPickerComboLine;
        private ComboBox comboBoxWidth;
        private ComboBox comboBoxStyle;
        private ComboBox comboBoxBeginStyle;
        private ComboBox comboBoxEndStyle;
        private ComboBox comboBoxBeginSize;
        private ComboBox comboBoxEndSize;
        private CheckBox checkBoxBring2Front;

        public LineStyleControl()
        {
            InitializeComponent();

            // GetValues returns the values sorted. The index-to-value cast in OnLineChanged holds
            // only while the values run 0, 1, 2 and so on.
            foreach (DxAPILineWidth width in Enum.GetValues(typeof(DxAPILineWidth)))
                comboBoxWidth.Items.Add(width == DxAPILineWidth.LineWidthDefault ? "Default" : ((int)width).ToString() + " pt");
            comboBoxStyle.Items.AddRange(new object[] { "Solid", "Dash", "Dot", "Dash Dot", "Dash Dot Dot" });
            foreach (ComboBox arrows in new[] { comboBoxBeginStyle, comboBoxEndStyle })
                arrows.Items.AddRange(new object[] { "None", "Arrow 1", "Arrow 2", "Arrow 3" });
            // The sizes are listed by enum name. The chosen index is cast back to DxAPIArrowSize.
            foreach (ComboBox sizes in new[] { comboBoxBeginSize, comboBoxEndSize })
                sizes.Items.AddRange(Enum.GetNames(typeof(DxAPIArrowSize)));
        }

        /// <summary>
        /// Set when the user asks to bring the links of the selection to the front on apply.
        /// </summary>
        public bool Bring2Front
        {
            get { return checkBoxBring2Front.Checked; }
            set { checkBoxBring2Front.Checked = value; }
        }

        /// <summary>
        /// Loads the controls from the style of the open FormatShapeForm; nothing is changed when
        /// no form is open.
        /// </summary>
        public void InitControls()
        {
            FormatShapeForm fso = FormatShapeForm.Init;
            if (fso == null)
                return;

            m_bInit = true;
            GraphicStyle style = fso.GStyle;
            colorPickerComboLine.Color = style.LineColor;
            // The width is clamped into the list. With 6 items, a width of 9 selects index 5, and
            // a negative width selects 0.
            comboBoxWidth.SelectedIndex = Math.Max(0, Math.Min(comboBoxWidth.Items.Count - 1, (int)style.LineWidth));
            // IndexOf returns -1 for a style not in the array, which falls back to 0 (Solid).
            comboBoxStyle.SelectedIndex = Math.Max(0, Array.IndexOf(s_DashStyles, style.LineStyle));

            bool arrows = style.SupportsArrow;
            // The arrow combos are loaded even when the style has no arrows. Only the group is
            // disabled.
            comboBoxBeginStyle.SelectedIndex = (int)style.GetLineArrowStyle(DxAPILineSide.Left);
            comboBoxEndStyle.SelectedIndex = (int)style.GetLineArrowStyle(DxAPILineSide.Right);
            comboBoxBeginSize.SelectedIndex = (int)style.GetLineArrowSize(DxAPILineSide.Left);
            comboBoxEndSize.SelectedIndex = (int)style.GetLineArrowSize(DxAPILineSide.Right);
            groupBoxArrows.Enabled = arrows;

            // Bringing links to front applies to links only.
            checkBoxBring2Front.Visible = fso.formatType == DxAPIFormatType.Format_Link;
            // The flag is cleared before the repaint, so later user edits are written through.
            m_bInit = false;
            pictureBoxPreview.Refresh();
        }

        /// <summary>
        /// Scales the preview's client size by the viewport-to-window extent ratio, like the other
        /// tabs of the form.
        /// </summary>
        public Rectangle GetCustPreviewRect()
        {
            Rectangle rect = pictureBoxPreview.ClientRectangle;
            // Inflate(-10, -10) takes 10 from each side. For example, 110 wide becomes 90, and
            // with a viewport width of 1 and a window width of 2 the result is 45.
            rect.Inflate(-10, -10);

            Size viewportExtents = DxAPI.Drawing.GetViewportExt();
            Size windowExtents = DxAPI.Drawing.GetWindowExt();

            rect.Width = (int)((float)rect.Width * (float)viewportExtents.Width / windowExtents.Width);
            rect.Height = (int)((float)rect.Height * (float)viewportExtents.Height / windowExtents.Height);
            return rect;
        }

        private void OnLineChanged(object sender, EventArgs e)
        {
            FormatShapeForm fso = FormatShapeForm.Init;
            // Edits during loading, or with no form or shape, are ignored.
            if (m_bInit || fso == null || fso.Shape == null)
                return;

            fso.ApplyButtonEnabled = true;
            GraphicStyle style = fso.GActiveStyle;
            if (sender == colorPickerComboLine)
                style.LineColor = colorPickerComboLine.Color;
            else if (sender == comboBoxWidth)
                style.LineWidth = (DxAPILineWidth)comboBoxWidth.SelectedIndex;
            else if (sender == comboBoxStyle)
                style.LineStyle = s_DashStyles[comboBoxStyle.SelectedIndex];
            else if (sender == comboBoxBeginStyle)
                style.SetLineArrowStyle((DxAPIArrowStyle)comboBoxBeginStyle.SelectedIndex, DxAPILineSide.Left);
            else if (sender == comboBoxEndStyle)
                style.SetLineArrowStyle((DxAPIArrowStyle)comboBoxEndStyle.SelectedIndex, DxAPILineSide.Right);
            else if (sender == comboBoxBeginSize)
                style.SetLineArrowSize((DxAPIArrowSize)comboBoxBeginSize.SelectedIndex, DxAPILineSide.Left);
            else if (sender == comboBoxEndSize)
                style.SetLineArrowSize((DxAPIArrowSize)comboBoxEndSize.SelectedIndex, DxAPILineSide.Right);
            pictureBoxPreview.Refresh();
        }

        private void checkBoxBring2Front_CheckedChanged(object sender, EventArgs e)
        {
            FormatShapeForm fso = FormatShapeForm.Init;
            // Only ticking the box enables Apply. Unticking it does not.
            if (!m_bInit && fso != null && checkBoxBring2Front.Checked)
                fso.ApplyButtonEnabled = true;
        }

        private void pictureBoxPreview_Paint(object sender, PaintEventArgs e)
        {
            FormatShapeForm fso = FormatShapeForm.Init;
            if (fso == null || fso.Shape == null)
                return;

            // The form's shadow is copied into GStyle, and GStyle into the shape, before drawing.
            // The preview therefore shows GStyle, not GActiveStyle.
            fso.GStyle.GShadowStyle = fso.GShadowStyle;
            fso.Shape.GStyle = fso.GStyle;
            Rectangle shapeRect = pictureBoxPreview.ClientRectangle;
            // The same 10-pixel margin as in GetCustPreviewRect.
            shapeRect.Inflate(-10, -10);
            fso.Shape.Draw(e.Graphics, shapeRect);
        }

        private Label AddLabel(Control parent, string text, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            // Moving the label 3 pixels down lines its text up with a combo placed at the same y.
            label.Location = new Point(x, y + 3);
            label.Text = text;
            parent.Controls.Add(label);
            return label;
        }

        private ComboBox AddCombo(Control parent, int x, int y, int width)
        {
            ComboBox combo = new ComboBox();
            // DropDownList allows only the listed entries, so the selected index always maps to an
            // item.
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Location = new Point(x, y);
            combo.Size = new Size(width, 21);
            // Every combo shares one handler, which tells them apart by sender.
            combo.SelectedIndexChanged += new EventHandler(OnLineChanged);
            parent.Controls.Add(combo);
            return combo;
        }

        /// <summary>
        /// The layout is built by hand with the two helpers. The colour picker's Changed event also
        /// goes to OnLineChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.groupBoxLine = new GroupBox();
            this.groupBoxLine.Text = "Line";
            this.groupBoxLine.Location = new Point(6, 3);
            this.groupBoxLine.Size = new Size(215, 110);
            this.labelColor = AddLabel(groupBoxLine, "Color:", 8, 20);
            this.colorPickerComboLine = new ZenviNo.ColorPickerCombo();
            this.colorPickerComboLine.Location = new Point(70, 20);
            this.colorPickerComboLine.Size = new Size(130, 21);
            this.colorPickerComboLine.Changed += new EventHandler(OnLineChanged);
            this.groupBoxLine.Controls.Add(this.colorPickerComboLine);
            this.labelWidth = AddLabel(groupBoxLine, "Width:", 8, 48);
            this.comboBoxWidth = AddCombo(groupBoxLine, 70, 48, 130);
            this.labelStyle = AddLabel(groupBoxLine, "Style:", 8, 76);
            this.comboBoxStyle = AddCombo(groupBoxLine, 70, 76, 130);

            this.groupBoxArrows = new GroupBox();
            this.groupBoxArrows.Text = "Arrows";
            this.groupBoxArrows.Location = new Point(6, 118);
            this.groupBoxArrows.Size = new Size(330, 80);
            this.labelBeginStyle = AddLabel(groupBoxArrows, "Begin style:", 8, 20);
            this.comboBoxBeginStyle = AddCombo(groupBoxArrows, 80, 20, 80);
            this.labelBeginSize = AddLabel(groupBoxArrows, "Begin size:", 168, 20);
            this.comboBoxBeginSize = AddCombo(groupBoxArrows, 240, 20, 80);
            this.labelEndStyle = AddLabel(groupBoxArrows, "End style:", 8, 48);
            this.comboBoxEndStyle = AddCombo(groupBoxArrows, 80, 48, 80);
            this.labelEndSize = AddLabel(groupBoxArrows, "End size:", 168, 48);
            this.comboBoxEndSize = AddCombo(groupBoxArrows, 240, 48, 80);

            this.groupBoxPreview = new GroupBox();
            this.groupBoxPreview.Text = "Preview";
            this.groupBoxPreview.Location = new Point(350, 3);
            this.groupBoxPreview.Size = new Size(110, 123);
            this.pictureBoxPreview = new PictureBox();
            this.pictureBoxPreview.BackColor = Color.White;
            this.pictureBoxPreview.Dock = DockStyle.Fill;
            this.pictureBoxPreview.Paint += new PaintEventHandler(this.pictureBoxPreview_Paint);
            this.groupBoxPreview.Controls.Add(this.pictureBoxPreview);

            this.checkBoxBring2Front = new CheckBox();
            this.checkBoxBring2Front.AutoSize = true;
            this.checkBoxBring2Front.Location = new Point(12, 206);
            this.checkBoxBring2Front.Text = "Bring links to front";
            this.checkBoxBring2Front.CheckedChanged += new EventHandler(this.checkBoxBring2Front_CheckedChanged);

            this.Controls.Add(this.groupBoxLine);
            this.Controls.Add(this.groupBoxArrows);
            this.Controls.Add(this.groupBoxPreview);
            this.Controls.Add(this.checkBoxBring2Front);
            this.Name = "LineStyleControl";
            this.Size = new Size(465, 238);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
