/*
 * Shows a record's name/value pairs in a two-column details list above a Close button. The XML is
 * parsed in the constructor, so malformed XML, or an attribute element without a Name or Value
 * child, throws there.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using RenveRix.common;

namespace QuaraVo.ui
{
    /// <summary>
    /// Read-only list of a linked record's properties. The xml holds one
    /// &lt;attribute&gt;&lt;Name/&gt;&lt;Value/&gt;&lt;/attribute&gt; element per property, in the order shown.
    /// </summary>
    public class FormEntityDetails : Form
    {
        public FormEntityDetails(Context context, string caption, string xml)
        {
            Text = caption;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(480, 320);

            // The two columns (180 + 280 = 460) fit inside the 480-wide client area.
            ListView list = new ListView { View = View.Details, FullRowSelect = true, GridLines = true, Dock = DockStyle.Fill };
            list.Columns.Add("Name", 180);
            list.Columns.Add("Value", 280);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // Only direct children of the root element are matched, in document order.
            foreach (XmlNode attribute in doc.DocumentElement.SelectNodes("attribute"))
                list.Items.Add(new ListViewItem(new[] { attribute["Name"].InnerText, attribute["Value"].InnerText }));
            Button close = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // The Fill list is added before the Bottom button, so the button takes its strip first
            // and the list fills the rest.
            Controls.Add(list);
            Controls.Add(close);
            // Enter and Esc both close through the same button with DialogResult.OK.
            AcceptButton = close;
            CancelButton = close;
        }
    }
}
