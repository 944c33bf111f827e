// Stand-in for IPAddressControlLib.IPAddressControl: a box for an IPv4 address. It takes digits and
// dots only, at most four fields of up to three digits; Blank says that no digit is entered.
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace IPAddressControlLib
{
    public class IPAddressControl : TextBox
    {
        public IPAddressControl()
        {
            MaxLength = 15;
        }

        /// <summary>Tab moves between the four fields in the real control; here the box is one field.</summary>
        [DefaultValue(false)]
        public bool AllowInternalTab { get; set; }

        [DefaultValue(true)]
        public bool AutoHeight
        {
            get { return AutoSize; }
            set { AutoSize = value; }
        }

        [Browsable(false)]
        public bool Blank
        {
            get { return !Text.Any(char.IsDigit); }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            if (!char.IsControl(c))
            {
                string text = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, c.ToString());
                e.Handled = !IsPartialAddress(text);
            }
            base.OnKeyPress(e);
        }

        /// <summary>True for what can still become an address: up to four dot-separated fields of at most three digits.</summary>
        private static bool IsPartialAddress(string text)
        {
            string[] fields = text.Split('.');
            return fields.Length <= 4 && fields.All(f => f.Length <= 3 && f.All(char.IsDigit));
        }
    }
}
