/*
 * Updates the tooltip of the optional-fields list as the mouse moves, but only when the pointer
 * reaches a different item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace CustomReport
{
    public partial class frmMain : Form
    {
        private void lstOptionalFields_MouseMove(object sender, MouseEventArgs e)
        {
            // IndexFromPoint returns -1 when no item is under the pointer; the string form is
            // compared with ctrlHoverIndex, which is kept on the form between events.
            string index = Conversions.ToString(lstOptionalFields.IndexFromPoint(new Point(e.X, e.Y)));
            int intIndex = 0;

            try
            {
                if (!ctrlHoverIndex.Equals(index))
                {
                    // The stored index changes even for -1, so leaving the items and coming back
                    // to the same one sets the tooltip again.
                    ctrlHoverIndex = index;
                    intIndex = Convert.ToInt32(index);

                    if (!(intIndex < 0))
                    {
                        string itemText = lstOptionalFields.Items[intIndex].ToString();
                        // Four captions get an explanatory formula text; any other item shows its
                        // own caption as the tooltip.
                        switch (itemText)
                        {
                            case "Annual Price":
                                ToolTip1.SetToolTip(lstOptionalFields, "The price of the service that was purchased, for one year (divided by 12 months)");
                                break;

                            case "Prorated Unit List Price":
                                ToolTip1.SetToolTip(lstOptionalFields, "(Unit List Price / 12 ) X Duration – Calculated By Cisco*" + Environment.NewLine + "*Please note this value is calculated via  a Cisco Web Service and is not part of the calculated formulas");
                                break;

                            case "Duration [Month]":
                                ToolTip1.SetToolTip(lstOptionalFields, "The period of time for which the service was purchased (in months)");
                                break;

                            case "Extended Price":
                                ToolTip1.SetToolTip(lstOptionalFields, "Prorated Unit List Price X Quantity");
                                break;

                            default:
                                ToolTip1.SetToolTip(lstOptionalFields, itemText);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions inside the try are recorded and then cleared, so a failure leaves the
                // current tooltip unchanged and the event returns normally.
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }
    }
}
