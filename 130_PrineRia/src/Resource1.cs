using System.Drawing;

namespace PrineRia
{
    /// <summary>
    /// The upload dialog's row icons (the images themselves are not among the part's files): a
    /// 16x16 tile with the kind's letter and colour, made once each.
    /// </summary>
    internal static class Resource1
    {
        internal static Bitmap icon_excel_16_16 { get; } = Tile("X", Color.SeaGreen);
        internal static Bitmap CANE { get; } = Tile("P", Color.SteelBlue);
        internal static Bitmap excelTemplate16_16Icon { get; } = Tile("T", Color.DarkGreen);
        internal static Bitmap DrawingImage { get; } = Tile("D", Color.DarkOrange);

        private static Bitmap Tile(string letter, Color color)
        {
            Bitmap bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font font = new Font(FontFamily.GenericSansSerif, 8f, FontStyle.Bold))
            {
                g.Clear(color);
                g.DrawString(letter, font, Brushes.White, 2f, 1f);
            }
            return bitmap;
        }
    }
}
