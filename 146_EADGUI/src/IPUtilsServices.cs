/*
 * Static helpers for IP address input in a WinForms UI, with no shared state. They validate and
 * normalize dotted addresses, convert between dotted strings and packed 32-bit values, and
 * range-check hop counts. They also test that a string is new to a list box. A subnet/mask pair is
 * checked through EADAPI.IPUtils, with any resulting messages shown to the user in dialogs.
 */
using EADGUI;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace EADGUI
{
    public class IPUtilsServices
    {
        /// <summary>
		/// Validate ip address
		/// </summary>
		public static bool ValidateIP(ref string addr, bool bAllowEmpty)
        {
            IPAddress ip;
            bool ret = false;
            // The literal "..." counts as an empty entry, so bAllowEmpty alone decides the result.
            if (addr.Equals("..."))
            {
                ret = bAllowEmpty;
            }
            else
            {
                ret = IPAddress.TryParse(addr, out ip);
                if (ret && (ip.Equals(IPAddress.None) || ip.Equals(IPAddress.Loopback)))
                {
                    ret = false;
                }

                if (ret == true)
                {
                    // On success addr is replaced with IPAddress's own canonical text, so callers
                    // see the normalized form.
                    addr = ip.ToString();
                }
            }

            return ret;
        }

        /// <summary>
        /// Validate ip address
        /// </summary>
        public static bool IsValidIP(string addr, bool bAllowEmpty)
        {
            // A copy is passed so the caller's string is never rewritten by the normalization in
            // ValidateIP.
            string wkaddr = addr;
            return ValidateIP(ref wkaddr, bAllowEmpty);
        }

        public static bool IsSubnetValid(string strSubnet, string strMask, ref string strResultSubnet)
        {
            if (strSubnet.Equals(string.Empty))
            {
                return false;
            }

            string strErrMsg = string.Empty, strMsg1 = string.Empty, strMsg2 = string.Empty;
            // The call returns the resulting subnet and fills three messages. A non-empty error
            // aborts. A non-empty question is asked as Yes/No and a warning as OK/Cancel, and
            // answering No or Cancel aborts.
            strResultSubnet = EADAPI.IPUtils.IsSubnetValid(strSubnet, strMask, ref strErrMsg, ref strMsg1, ref strMsg2);
            if(!strErrMsg.Equals(string.Empty))
            {
                MessageBox.Show(strErrMsg, string.Format(Resources.IDS_AD_CAPTION), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            
            if (!strMsg1.Equals(string.Empty))
            {
                if(MessageBox.Show(strMsg1, string.Format(Resources.IDS_AD_CAPTION), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return false;
                }
            }

            if (!strMsg2.Equals(string.Empty))
            {
                if (MessageBox.Show(strMsg2, string.Format(Resources.IDS_AD_CAPTION), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
		/// Determine if the passin element is distinct from the existing items in the list box
		/// </summary>
		public static bool IsDistinctInList(ref ListBox listBoxExistingItems, ref string newElem)
        {
            if (listBoxExistingItems.Items.Count == 0)
            {
                return true;
            }
            foreach (object elem in listBoxExistingItems.Items)
            {
                // Comparison is exact and case-sensitive against each item's ToString text.
                if (elem.ToString().Equals(newElem) == true)
                {
                    return false;
                }
            }
            return true;
        }

        public static bool StrToIP(ref uint ipAddr, string ip)
        {
            // ipAddr is cleared first, so every rejected input leaves it at 0.
            ipAddr = 0;
            uint retAddr = 0;

            // A null or empty string is accepted and yields 0.
            if (!string.IsNullOrEmpty(ip))
            {
                string[] splitIPAddr = ip.Split('.');
                if (splitIPAddr.Length == 4) // has 4 elements
                {
                    for (int i = 0; i < splitIPAddr.Length; i++)
                    {
                        uint num;
                        if (uint.TryParse(splitIPAddr[i], out num))
                        {
                            if (num <= 255)
                            {
                                retAddr = (retAddr << 8) | num;
                            }
                            else
                            {
                                return false; // > 255
                            }
                        }
                        else
                        {
                            return false; // not a num
                        }

                    }
                }
                else
                {
                    return false; // not 4 elements
                }

                ipAddr = retAddr;
            }

            return true;
        }

        public static string IPToStr(uint ipAddr)
        {
            string outputIPAddr = string.Empty;
            uint uIPAddr;
            int i;
            for (i = 0; i < 4; i++)
            {
                // Shifting left by 8*i drops the higher octets and the right shift by 24 keeps one
                // byte. For 0xC0A8010A with i=1, this gives 0xA8010A00 and then 168.
                uIPAddr = (ipAddr << (8 * i)) >> 24;
                outputIPAddr += uIPAddr.ToString();

                if (i != 3)
                {
                    outputIPAddr += ".";
                }
            }

            return outputIPAddr;
        }

        public static bool IsHopCountLegal(string str)
        {
            int count;
            // Only whole numbers from 0 to 20 inclusive are legal, and text that does not parse is
            // rejected.
            if (!int.TryParse(str, out count) ||
                count < 0 || count > 20)
            {
                return false;
            }
            
            return true;
        }
    }
}
