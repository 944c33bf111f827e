using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// Combo box that shows one colour. Opening it shows a colour dialog instead of a list; the
    /// chosen colour becomes Color and raises Changed. Automatic and MoreColors are the captions of
    /// the automatic colour and of the custom colours choice.
    /// </summary>
    public class ColorPickerCombo : ComboBox
    {
        private Color _color = Color.Black;

        public event EventHandler Changed;

        public ColorPickerCombo()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            Automatic = string.Empty;
            MoreColors = "More Colors...";
            Items.Add(string.Empty);
            SelectedIndex = 0;
        }

        [DefaultValue("")]
        public string Automatic { get; set; }

        public string MoreColors { get; set; }

        public Color Color
        {
            get { return _color; }
            set
            {
                _color = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Asks the user for a colour, starting from the current one; true when one was chosen.
        /// </summary>
        public bool PickColor()
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = _color;
                dialog.FullOpen = !string.IsNullOrEmpty(MoreColors);
                if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
                    return false;
                Color = dialog.Color;
            }
            if (Changed != null)
                Changed(this, EventArgs.Empty);
            return true;
        }

        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            BeginInvoke((MethodInvoker)delegate
            {
                DroppedDown = false;
                PickColor();
            });
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            Rectangle swatch = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, e.Bounds.Width - 4, e.Bounds.Height - 4);
            using (SolidBrush brush = new SolidBrush(_color))
                e.Graphics.FillRectangle(brush, swatch);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
            e.DrawFocusRectangle();
        }
    }
}
