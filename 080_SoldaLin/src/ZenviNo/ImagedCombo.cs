/*
 * ComboBoxExItem pairs a caption with an index into the combo's ImageList. ImagedCombo draws each
 * item itself, placing that picture, when there is a valid one, at the left, vertically centred,
 * and the item's text after it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ZenviNo
{
    /// <summary>
    /// Item of an ImagedCombo: its text and the index of its picture in the combo's ImageList.
    /// </summary>
    public class ComboBoxExItem
    {
        public ComboBoxExItem(string text, int imageIndex)
        {
            Text = text;
            ImageIndex = imageIndex;
        }

        public string Text { get; set; }

        public int ImageIndex { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// Drop-down list that draws each item's picture from its ImageList in front of its text.
    /// </summary>
    public class ImagedCombo : ComboBox
    {
        public ImagedCombo()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public ImageList ImageList { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            // An index of -1, as for an empty selection, gets only the background and focus
            // rectangle.
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                object item = Items[e.Index];
                ComboBoxExItem exItem = item as ComboBoxExItem;
                int textLeft = e.Bounds.Left + 2;
                // The picture is drawn only for a ComboBoxExItem whose index is inside a set
                // ImageList. Otherwise the text starts 2 pixels in, with no gap.
                if (exItem != null && ImageList != null && exItem.ImageIndex >= 0 && exItem.ImageIndex < ImageList.Images.Count)
                {
                    Image image = ImageList.Images[exItem.ImageIndex];
                    // The picture is centred in the row; with a 20-pixel row and 16-pixel images,
                    // it starts 2 pixels below the top.
                    int top = e.Bounds.Top + (e.Bounds.Height - ImageList.ImageSize.Height) / 2;
                    e.Graphics.DrawImage(image, e.Bounds.Left + 2, top, ImageList.ImageSize.Width, ImageList.ImageSize.Height);
                    // The text moves past the picture plus a 4-pixel gap, so with 16-pixel images
                    // it starts 22 pixels from the left.
                    textLeft += ImageList.ImageSize.Width + 4;
                }
                // For a ComboBoxExItem, GetItemText uses ToString, which gives Text; other items
                // show their own text.
                TextRenderer.DrawText(e.Graphics, GetItemText(item), e.Font,
                    new Rectangle(textLeft, e.Bounds.Top, e.Bounds.Right - textLeft, e.Bounds.Height),
                    e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
