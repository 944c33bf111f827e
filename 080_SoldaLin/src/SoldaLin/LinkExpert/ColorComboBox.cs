/*
 * Offers a fixed palette of eighteen colours in an owner-drawn, non-editable combo box, and draws
 * each item as a swatch beside its name or hex value. SelectedColor holds the current colour.
 * Setting it selects the matching item, inserting the colour first if the list lacks it, and the
 * _inSet flag keeps such selections from raising ColorChanged. User selections go through
 * OnSelectedIndexChanged, which either takes the chosen colour or, for the extra text entry, asks
 * a ColorDialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SoldaLin.LinkExpert
{
    /// <summary>
    /// Drop-down list of named colours, each drawn as a swatch with its name. Extended adds a
    /// "More colors..." entry that opens the colour dialog. Choosing a colour sets SelectedColor and
    /// raises ColorChanged.
    /// </summary>
    public class ColorComboBox : ComboBox
    {
        /// <summary>
        /// Starting palette; each entry becomes one item in this order, so Black is item 0.
        /// </summary>
        private static readonly Color[] s_Colors =
        {
            Color.Black, Color.White, Color.Red, Color.Green, Color.Blue, Color.Yellow, Color.Orange,
            Color.Purple, Color.Brown, Color.Gray, Color.Cyan, Color.Magenta, Color.Navy, Color.Olive,
            Color.Teal, Color.Maroon, Color.Lime, Color.Silver
        };
        /// <summary>
        /// Text of the only item that is not a Color; OnSelectedIndexChanged and OnDrawItem tell it
        /// apart by type, not by this text.
        /// </summary>
        private const string MORE_COLORS = "More colors...";

        private bool _extended;
        /// <summary>
        /// True only while SelectedColor changes SelectedIndex, so OnSelectedIndexChanged ignores
        /// that change and raises no ColorChanged.
        /// </summary>
        private bool _inSet;
        private Color _selectedColor = Color.Black;

        public event ColorChangedHandler ColorChanged;

        public ColorComboBox()
        {
            // Owner drawing sends every item through OnDrawItem, and DropDownList stops typed
            // text, so the selection is always an item.
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (Color color in s_Colors)
                Items.Add(color);
            // Selects Black (item 0) through the setter, so no ColorChanged is raised during
            // construction.
            SelectedColor = Color.Black;
        }

        [DefaultValue(false)]
        public bool Extended
        {
            get { return _extended; }
            set
            {
                // Unchanged values return early, so the text entry is never added twice or removed
                // when absent.
                if (value == _extended)
                    return;
                _extended = value;
                if (value)
                    Items.Add(MORE_COLORS);
                else
                    Items.Remove(MORE_COLORS);
            }
        }

        public Color SelectedColor
        {
            get { return _selectedColor; }
            set
            {
                _selectedColor = value;
                int index = IndexOfColor(value);
                if (index < 0)
                {
                    // A colour not in the list is inserted before the text entry when Extended,
                    // else appended: with the 18 colours and Extended on, Count is 19, so it goes
                    // in at 18 and the entry moves to 19.
                    index = Items.Count - (_extended ? 1 : 0);
                    Items.Insert(index, value);
                }
                _inSet = true;
                SelectedIndex = index;
                _inSet = false;
            }
        }

        private int IndexOfColor(Color color)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                // Compares by ARGB value, so Color.Red and Color.FromArgb(255, 0, 0) match the
                // same item although only one is a named colour.
                if (Items[i] is Color && ((Color)Items[i]).ToArgb() == color.ToArgb())
                    return i;
            }
            return -1;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // Skips selections made by SelectedColor and a cleared selection (-1).
            if (_inSet || SelectedIndex < 0)
                return;

            Color chosen;
            if (SelectedItem is Color)
            {
                chosen = (Color)SelectedItem;
            }
            else
            {
                using (ColorDialog dialog = new ColorDialog())
                {
                    dialog.Color = _selectedColor;
                    if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
                    {
                        // On cancel the previous colour is selected again through the setter,
                        // moving off the text entry without raising ColorChanged.
                        SelectedColor = _selectedColor;
                        return;
                    }
                    chosen = dialog.Color;
                }
                // Selects the dialog's colour, adding it to the list if new, before the event
                // below reports it.
                SelectedColor = chosen;
            }
            _selectedColor = chosen;
            if (ColorChanged != null)
                ColorChanged(this, new ColorChangeArgs(chosen));
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                int textLeft = e.Bounds.Left + 2;
                if (item is Color)
                {
                    Color color = (Color)item;
                    Rectangle swatch = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, 24, e.Bounds.Height - 4);
                    using (SolidBrush brush = new SolidBrush(color))
                        e.Graphics.FillRectangle(brush, swatch);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
                    textLeft = swatch.Right + 4;
                    // Unnamed colours show as six hex digits with alpha dropped:
                    // Color.FromArgb(255, 18, 52, 86) is drawn as #123456.
                    item = color.IsNamedColor ? color.Name : "#" + (color.ToArgb() & 0xFFFFFF).ToString("X6");
                }
                TextRenderer.DrawText(e.Graphics, item.ToString(), e.Font,
                    new Rectangle(textLeft, e.Bounds.Top, e.Bounds.Right - textLeft, e.Bounds.Height),
                    e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            e.DrawFocusRectangle();
        }
    }
}
