/*
 * Wraps a device as an IPv4 address field. Validation first checks the text against a dotted-quad
 * pattern and confirms the family with IPAddress.TryParse. It then rejects any address that starts
 * with an excluded prefix. On failure it shows a message and rolls the value back. On success it
 * records the value as the old value for later rollbacks.
 */
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public static class IPFieldExtensions
    {
        //---------------------------------------------------

        public static IPField AsIPField(this Device ipField)
        {
            return new IPField(ipField);
        }
    }

    public class IPField : Field
    {
        //---------------------------------------------------

        internal IPField(Device ipField) : base(ipField)
        {
        }

        //---------------------------------------------------

        public class ExcludeIPAddresses
        {
            /// <summary>
            /// Holds the prefixes to refuse and the single message shown for any of them.
            /// </summary>
            public ExcludeIPAddresses(string[] excludedAdresses, string message)
            {
                ExcludedIPAddresses = excludedAdresses;
                Message = message;
            }
            public string[] ExcludedIPAddresses { get; private set; }
            public string Message { get; private set; }
        }

        public bool IsValidIPV4(ExcludeIPAddresses excludedAddresses = null)
        {
            // Empty or whitespace text passes this check, so a blank field is accepted.
            if (!IPIsAddressValid(Value.ToString(), AddressFamily.InterNetwork))
            {
                MessageBox.Show("Please keep the correct IPv4 address format.", "Wrong IP Format", MessageBoxButtons.OK, MessageBoxIcon.Error);

                RollBackIPValue();
                return false;
            }

            if (excludedAddresses != null)
            {
                foreach (var excludedAddress in excludedAddresses.ExcludedIPAddresses)
                {
                    if (Value.ToString().StartsWith(excludedAddress))
                    {
                        MessageBox.Show(excludedAddresses.Message, "Reserved IP Addresses", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        RollBackIPValue();
                        return false;
                    }
                }
            }

            // The accepted value becomes the rollback point for later checks.
            ResetOldValue();
            return true;
        }

        private void RollBackIPValue()
        {
            RollBackValue();
            int numericValue;
            // After the rollback, a value that parses as the integer 0 is cleared to empty text.
            if (int.TryParse(Value.ToString(), out numericValue) && numericValue == 0)
            {
                Value = string.Empty;
            }
        }

        /// <summary>
        /// Validates an IPv4 address or IPv6 address
        /// </summary>
        /// <param name="address">The IPv4 or IPv6 address to validate</param>
        /// <param name="ipType">The type of the IP</param>
        /// <returns><see langword="true"/> if the address is empty or a valid address of the given type; otherwise, <see langword="false"/></returns>
        private bool IPIsAddressValid(string address, AddressFamily ipType)
        {
            // Confirm valid argument
            if (string.IsNullOrWhiteSpace(address)) return true;

            // The pattern is not anchored, so it only requires a dotted quad somewhere in the
            // text. IPAddress.TryParse below then has to accept the whole string.
            Regex regex = new Regex(@"\b(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b");
            if (!regex.IsMatch(address))
                return false;

            // Confirm that the address 
            return IPGetTypeOfAddress(address) == ipType;
        }

        private AddressFamily IPGetTypeOfAddress(string adrress)
        {
            IPAddress validatedIpAddress;
            AddressFamily _ipType = AddressFamily.Unknown;
            // Text that IPAddress.TryParse rejects leaves the result as Unknown, which never
            // equals InterNetwork.
            if (IPAddress.TryParse(adrress, out validatedIpAddress))
            {
                switch (validatedIpAddress.AddressFamily)
                {
                    case AddressFamily.InterNetwork:
                        _ipType = AddressFamily.InterNetwork;
                        break;
                    case AddressFamily.InterNetworkV6:
                        _ipType = AddressFamily.InterNetworkV6;
                        break;
                    default:
                        _ipType = AddressFamily.Unknown;
                        break;
                }
            }
            return _ipType;
        }
    }
}
