// Stand-in for Infragistics.Win.FontData (Infragistics Windows Forms): the font settings of an
// appearance; unset parts take the control's font.
using System.Drawing;

namespace Infragistics.Win
{
    public partial class FontData
    {
        public string Name { get; set; }
        public float SizeInPoints { get; set; }
        public DefaultableBoolean Bold { get; set; }
        public DefaultableBoolean Italic { get; set; }
        public DefaultableBoolean Underline { get; set; }

        /// <summary>The font these settings make from a base font.</summary>
        public Font CreateFont(Font baseFont)
        {
            FontStyle style = baseFont.Style;
            if (Bold == DefaultableBoolean.True) style |= FontStyle.Bold;
            if (Bold == DefaultableBoolean.False) style &= ~FontStyle.Bold;
            if (Italic == DefaultableBoolean.True) style |= FontStyle.Italic;
            if (Underline == DefaultableBoolean.True) style |= FontStyle.Underline;
            return new Font(string.IsNullOrEmpty(Name) ? baseFont.FontFamily.Name : Name,
                SizeInPoints > 0 ? SizeInPoints : baseFont.SizeInPoints, style, GraphicsUnit.Point);
        }

        internal bool IsSet
        {
            get { return !string.IsNullOrEmpty(Name) || SizeInPoints > 0 || Bold != DefaultableBoolean.Default || Italic != DefaultableBoolean.Default || Underline != DefaultableBoolean.Default; }
        }
    }
}
