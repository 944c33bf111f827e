using System;
using System.Linq;
using System.Windows.Forms;

namespace SoldaLin.LinkExpert
{
    /// <summary>
    /// Text box for one IP address. In IPv4 notation it takes digits and dots, in IPv6 notation hex
    /// digits and colons (and dots, for an embedded IPv4 part); other keys are refused.
    /// </summary>
    public class IPAddressTextBox : TextBox
    {
        public enum IPNotation
        {
            IPv4,
            IPv6
        }

        private IPNotation _notation = IPNotation.IPv4;

        public IPNotation Notation
        {
            get { return _notation; }
            set
            {
                _notation = value;
                MaxLength = (value == IPNotation.IPv4) ? 15 : 45;
            }
        }

        public IPAddressTextBox()
        {
            MaxLength = 15;
        }

        /// <summary>
        /// The address as typed, without the blanks around or inside it.
        /// </summary>
        public string GetPureIPAddress()
        {
            return new string(Text.Where(c => !Char.IsWhiteSpace(c)).ToArray());
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            bool allowed = Char.IsControl(c) || Char.IsDigit(c) || c == '.';
            if (_notation == IPNotation.IPv6)
                allowed = allowed || c == ':' || Uri.IsHexDigit(c);
            if (!allowed)
                e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
