/*
 * Lets the user enter or edit one IP address and its prefix in a modal dialog. The result comes
 * back through the _IPv property. The constructor sets the address family and the validator. Load
 * copies any existing address into the two text boxes, and the TextChanged handlers enable Ok once
 * both boxes hold text. The Ok click asks the AddressValidator to judge the input. On an error it
 * shows a message and sets DialogResult to None so the dialog stays open. Otherwise it writes the
 * address and prefix into _IPv and closes with OK.
 */
using System;
using System.Windows.Forms;
using NreAPI;
using ValidationResult = NreAPI.AddressValidator.ValidationResult;

namespace SoldaLin.LinkExpert
{
    public partial class EditIPAddressForm : Form
    {
        /// <summary>
        /// Overwritten by the constructor, so this default only holds until construction finishes.
        /// </summary>
        private IPvType _type = IPvType.IPV6;
        AddressValidator _addressValidator;

        public EditIPAddressForm(IPvType type, AddressValidator validator, NreAPI.IPvTempAddress address = null)
        {
            InitializeComponent();

            _type = type;
            _addressValidator = validator;
            _IPv = address;

            // Runs after InitializeComponent, because textBoxAddress only exists once that call
            // has created it.
            textBoxAddress.Notation = (_type == IPvType.IPV4) ? IPAddressTextBox.IPNotation.IPv4 : IPAddressTextBox.IPNotation.IPv6;
        }

        /// <summary>
        /// Holds the address being edited, or null when adding a new one. The caller reads it back
        /// after an OK result.
        /// </summary>
        internal IPvTempAddress _IPv
        {
            get;
            set;
        }

        internal static bool IsValideIPvAddress(string address, IPvType type)
        {
            return IPvAddress.IsValidIPvAddress(address, type);
        }

        internal static bool IsValideIPvPrefix(string prefix, IPvType type, out int nPrefix)
        {
            nPrefix = IPvAddress.Convert2IPvPrefix(prefix, type);

            // A converted value of 0 or below counts as invalid, so a prefix of 0 makes this
            // return false.
            return (nPrefix > 0);
        }

        private void textBoxPrefix_TextChanged(object sender, EventArgs e)
        {
            // Ok is enabled only when the other field also has content. Together with the address
            // handler, this means both fields must be non-empty.
            if (!textBoxAddress.GetPureIPAddress().Equals(string.Empty))
                buttonOk.Enabled = true;
        }

        private void textBoxAddress_TextChanged(object sender, EventArgs e)
        {
            if (!textBoxPrefix.Text.Equals(string.Empty))
                buttonOk.Enabled = true;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The current _IPv is passed along with the entered text so the validator can judge
            // the entry against it.
            ValidationResult result = _addressValidator.Validation(_IPv, textBoxAddress.GetPureIPAddress(), textBoxPrefix.Text);

            switch (result)
            {
                case ValidationResult.AlreadyExistsError:
                    MessageBox.Show(
				"The IP address [" + textBoxAddress.GetPureIPAddress() + "] already exists.",
                        _type.ToString(), 
				MessageBoxButtons.OK, MessageBoxIcon.Error);
                    textBoxAddress.SelectAll();
                    // The Ok button's DialogResult of OK would otherwise close the form. Resetting
                    // it to None keeps the dialog open for correction.
                    this.DialogResult = DialogResult.None;
                    break;
                case ValidationResult.InvalidPrefixError:
                    int maxPrefix = _addressValidator.MaxPrefix;
                    MessageBox.Show(
				"Prefix has to be between 0 and " + maxPrefix.ToString(),
                        _type.ToString(), 
				MessageBoxButtons.OK,MessageBoxIcon.Error);
                    textBoxPrefix.SelectAll();
                    this.DialogResult = DialogResult.None;
                    break;
                case ValidationResult.InvalidAddress:
                case ValidationResult.InvalidAddressFormat:
                    MessageBox.Show(
                        "Wrong IP Address format",
                        _type.ToString(), 
				MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    textBoxAddress.SelectAll();
                    this.DialogResult = DialogResult.None;
                    break;
                default:
			// The success path and any result not listed above both end here. An existing _IPv is
			// updated in place rather than replaced.
			int nPrefix = IPvAddress.Convert2IPvPrefix(textBoxPrefix.Text, _type);
                    if (_IPv == null)
                        _IPv = new IPvTempAddress();
                    _IPv.Address = textBoxAddress.GetPureIPAddress();
                    _IPv.Prefix = nPrefix;

                    this.DialogResult = DialogResult.OK;
                    break;
            }

        }

        private void IPAddressForm_Load(object sender, EventArgs e)
        {
            // Setting Text raises TextChanged. The address goes in first while the prefix is still
            // empty, so it is the prefix assignment that can enable Ok.
            if (_IPv != null)
            {
                textBoxAddress.Text = _IPv.Address;
			textBoxPrefix.Text = _IPv.Prefix.ToString();
            }
        }

        private void textBoxPrefix_KeyPress(object sender, KeyPressEventArgs e)
        {
            bool textSelection = (textBoxPrefix.SelectedText.Length > 0);
            int PresiceLen = (_type == IPvType.IPV4) ? 2 : 
                3;

            // Only digits and control keys such as Backspace get through. When nothing is
            // selected, a digit beyond the length cap is blocked. For example, with IPv4 and "24"
            // already typed, a third digit is rejected. If "24" is selected, the typed digit
            // replaces it and is accepted.
            e.Handled = (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar)) || 
				(!textSelection && (textBoxPrefix.Text.Length >= PresiceLen));
        }


    }
}
