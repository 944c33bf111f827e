/*
 * Collects a hand-entered customer through four text boxes and five drop-down lists, laid out as
 * label and field pairs in a two-column table above a button strip. The lists stay empty until
 * InitComboBox loads the XML file into _xDoc. Filling the country list selects a country, and each
 * country selection refills the state list from the same document. Save closes nothing by itself,
 * so the window stays open until the subscriber acts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace CDSGUI
{
    /// <summary>
    /// Form for a customer the search did not find: name and address typed in, country, state or province, theater,
    /// vertical market and market segment chosen from the registration data file (the lists of
    /// registrationData/generalData). Save raises SaveButtonClick; the search dialog then reads GetCustomerData.
    /// </summary>
    public class NewCustomerForm : Form
    {
        readonly TextBox tbName = new TextBox(), tbAddress = new TextBox(), tbCity = new TextBox(), tbPostalCode = new TextBox();
        /// <summary>
        /// DropDownList style means Text is always the selected item's text, or "" when nothing is
        /// selected, which is what GetCustomerData copies.
        /// </summary>
        readonly ComboBox cbCountry = Combo(), cbState = Combo(), cbTheater = Combo(), cbVertical = Combo(), cbSegment = Combo();
        /// <summary>
        /// Null until InitComboBox succeeds; while null, Items yields nothing, so any list filled
        /// then is emptied.
        /// </summary>
        XDocument _xDoc;

        public event EventHandler SaveButtonClick;

        public SearchForm SearchForm { get; set; }

        public NewCustomerForm()
        {
            Text = "New Customer";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowIcon = ShowInTaskbar = false;
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8), AutoSize = true };
            Add(layout, "Customer Name:", tbName);
            Add(layout, "Address Line:", tbAddress);
            Add(layout, "City:", tbCity);
            Add(layout, "Country:", cbCountry);
            Add(layout, "State/Province:", cbState);
            Add(layout, "Postal Code:", tbPostalCode);
            Add(layout, "Theater:", cbTheater);
            Add(layout, "Vertical Market:", cbVertical);
            Add(layout, "Market Segment:", cbSegment);
            // DialogResult.None keeps a click from closing a modal dialog, so the SaveButtonClick
            // subscriber decides whether and when to close; Cancel closes with DialogResult.Cancel
            // and, through CancelButton, also answers Esc.
            var save = new Button { Text = "Save", DialogResult = DialogResult.None };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            save.Click += (s, e) => { if (SaveButtonClick != null) SaveButtonClick(this, e); };
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom, Height = 36 };
            // With right-to-left flow, the first control added sits at the right edge, so Cancel
            // ends up to the right of Save.
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(save);
            // WinForms docks from the back of the z-order, so adding the Fill table before the
            // Bottom strip lets the buttons claim their 36 pixels first and the table take the
            // rest.
            Controls.Add(layout);
            Controls.Add(buttons);
            CancelButton = cancel;
            ClientSize = new System.Drawing.Size(380, 330);
            // Subscribed here, so FillStates runs whenever InitComboBox's Fill or its "UNITED
            // STATES" assignment changes the country selection.
            cbCountry.SelectedIndexChanged += (s, e) => FillStates();
        }

        static ComboBox Combo() { return new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 }; }

        static void Add(TableLayoutPanel layout, string label, Control field)
        {
            field.Width = 220;
            layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(field);
        }

        /// <summary>Fills the lists from the registration data file; a missing file leaves them as they are.</summary>
        public void InitComboBox(string xmlPath)
        {
            // A null, empty or nonexistent path returns before loading, leaving every list empty
            // and _xDoc null; a file that is not well-formed XML throws from Load to the caller.
            if (string.IsNullOrEmpty(xmlPath) || !File.Exists(xmlPath))
                return;
            _xDoc = XDocument.Load(xmlPath);
            Fill(cbTheater, Items("theaterInfo", "theaterItem"));
            Fill(cbVertical, Items("verticalMarketInfo", "verticalMarketItem"));
            Fill(cbSegment, Items("marketSegmentInfo", "marketSegmentItem"));
            // Example: if the file lists "AFGHANISTAN" first, Fill selects it and FillStates
            // empties and disables the state list; the next line then selects "UNITED STATES",
            // which refills the states and selects the first one. Contains matches the exact case,
            // unlike FillStates.
            Fill(cbCountry, Items("countryInfo", "countryItem"));
            if (cbCountry.Items.Contains("UNITED STATES"))
                cbCountry.SelectedItem = "UNITED STATES";
        }

        /// <summary>The customer as typed and chosen; an empty name means no customer was entered.</summary>
        public NewCustomerData GetCustomerData()
        {
            // Typed fields are trimmed, but list values are taken as the file spells them.
            return new NewCustomerData
            {
                UserName = tbName.Text.Trim(),
                AddressLine = tbAddress.Text.Trim(),
                City = tbCity.Text.Trim(),
                Country = cbCountry.Text,
                State = cbState.Text,
                postalCode = tbPostalCode.Text.Trim(),
                CustomerTheatre = cbTheater.Text,
                VerticalMarket = cbVertical.Text,
                MarketSegment = cbSegment.Text
            };
        }

        /// <summary>States for the United States, provinces for Canada, none (and disabled) for other countries.</summary>
        void FillStates()
        {
            string country = cbCountry.SelectedItem == null ? "" : cbCountry.SelectedItem.ToString();
            Fill(cbState, country.Equals("UNITED STATES", StringComparison.CurrentCultureIgnoreCase) ? Items("stateInfo", "stateItem")
                : country.Equals("CANADA", StringComparison.CurrentCultureIgnoreCase) ? Items("provinceInfo", "provinceItem") : new string[0]);
            // With an empty list the state box is disabled, and GetCustomerData then reports State
            // as "".
            cbState.Enabled = cbState.Items.Count > 0;
        }

        IEnumerable<string> Items(string list, string item)
        {
            if (_xDoc == null) return new string[0];
            // Reads registrationData/generalData/<list>/<item> and takes each item's value
            // attribute, skipping items without one; the query is lazy and only runs when Fill
            // calls ToArray.
            return _xDoc.Elements("registrationData").Elements("generalData").Elements(list).Elements(item)
                .Where(e => e.Attribute("value") != null).Select(e => e.Attribute("value").Value);
        }

        static void Fill(ComboBox combo, IEnumerable<string> items)
        {
            combo.Items.Clear();
            combo.Items.AddRange(items.ToArray());
            // Selecting the first entry means a non-empty list never reports an empty choice; an
            // empty list keeps no selection.
            if (combo.Items.Count > 0) combo.SelectedIndex = 0;
        }
    }
}
