// Stand-in for Infragistics.Win.FontData (Infragistics Windows Forms): Bold as the designer writes it ("True",
// "False" or "Default").
using System;

namespace Infragistics.Win
{
    public partial class FontData
    {
        public string BoldAsString
        {
            get { return Bold.ToString(); }
            set { Bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true); }
        }
    }
}
