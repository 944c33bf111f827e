// Stand-in for Infragistics.Win.Appearance (Infragistics Windows Forms): the colours, font, image
// and alignment an element is drawn with. A colour left empty takes the one of the next appearance
// that applies (see Resolve).
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public class Appearance
    {
        public Appearance()
        {
            FontData = new FontData();
        }

        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public Color BackColorDisabled { get; set; }
        public Color BackColorDisabled2 { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public GradientAlignment BackGradientAlignment { get; set; }
        public Color BorderColor { get; set; }
        public Color BorderColor2 { get; set; }
        public Color BorderColor3DBase { get; set; }
        public Alpha BorderAlpha { get; set; }
        public Color ForeColor { get; set; }
        public Color ForeColorDisabled { get; set; }
        public FontData FontData { get; private set; }
        public Alpha ThemedElementAlpha { get; set; }
        /// <summary>An Image, or the index of one in the control's image list.</summary>
        public object Image { get; set; }
        public Cursor Cursor { get; set; }
        public HAlign TextHAlign { get; set; }
        public VAlign TextVAlign { get; set; }
        public TextTrimming TextTrimming { get; set; }

        public string TextHAlignAsString
        {
            get { return TextHAlign.ToString(); }
            set { TextHAlign = (HAlign)System.Enum.Parse(typeof(HAlign), value, true); }
        }

        /// <summary>The font of this appearance over a base font.</summary>
        public Font CreateFont(Font baseFont)
        {
            return FontData.CreateFont(baseFont);
        }

        /// <summary>The first colour set, in the order of the appearances given (the most specific first).</summary>
        internal static Color Resolve(System.Func<Appearance, Color> colour, params Appearance[] appearances)
        {
            foreach (Appearance a in appearances)
                if (a != null && !colour(a).IsEmpty) return colour(a);
            return Color.Empty;
        }
    }
}
