/*
 * Lets the user search for a customer by name and address, shows the matches in an UltraGrid bound
 * to a locally built DataTable, and hands the chosen customer back to the owning RegistrationForm.
 * The constructor's order matters: the designer layout is built first, then InitGrid defines the
 * table's columns, then the appearance is applied, and only then is the table bound, because the
 * layout handler looks columns up by key. UpdateData loads the registration XML and fills the
 * country list. Each country selection refills the state list from the same XML, so UpdateData has
 * to run before any country can be picked. Search fills the shared table through the engine. OK,
 * or Save on the new-customer form, copies one customer into _customerData and calls
 * ParentForm.UpdateCustomerData.
 */
using CDSAPI;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using JalreTix;
using JalreTix.interfaces;
using ZenviNo;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace CDSGUI
{
    public partial class SearchForm : Form
    {
        /// <summary>
        /// Registration XML kept by UpdateData so that UpdateCountryAndStateCombo can read the
        /// state and province lists later; it stays null until UpdateData finds an existing file.
        /// </summary>
        XDocument _xDoc;
        /// <summary>
        /// Created once in the constructor and reused each time New Customer is clicked, so one
        /// instance carries its state between openings.
        /// </summary>
        NewCustomerForm _customerForm = null;
        /// <summary>
        /// Holds the customer passed to ParentForm; OK fills it in place from the grid row, while
        /// the new-customer save handler replaces it with the object returned by GetCustomerData.
        /// </summary>
        NewCustomerData _customerData = null;
        private Dictionary<string, string> StateProvinceCodeToFullName = null;
        private Color m_BackColorDisabled;
        /// <summary>
        /// Start and end colours of the vertical gradient shared by the header and row-selector
        /// appearances.
        /// </summary>
        private Color m_HeaderBackColor;
        private Color m_HeaderBackColor2;
        /// <summary>
        /// The most recent column-chooser popup; a new one replaces it on every right-click on a
        /// column header.
        /// </summary>
        private MultiSelectPopup _SelectCoumns = null;
        /// <summary>
        /// The grid's data source: InitGrid gives it twelve string columns and
        /// engine.GetCustomersNames fills its rows; the column names are the keys used by the
        /// layout handler, by the OK handler and by the column chooser.
        /// </summary>
        private DataTable _DTbl = new DataTable();

        public SearchForm()
        {
            InitializeComponent();
            InitGrid();

            // Init custom appearance
            InitializeAppearance();

            // Bound only after InitGrid has added the columns, since
            // dataGridViewSearchResult_InitializeLayout indexes Bands[0].Columns by those names.
            dataGridViewSearchResult.DataSource = _DTbl;
            _customerForm = new NewCustomerForm();
            _customerForm.SearchForm = this;
            _customerData = new NewCustomerData();
            // The save handler finishes the new-customer path, closing both that form and this one
            // when it succeeds.
            _customerForm.SaveButtonClick += _customerForm_SaveButtonClick;
        }

        /// <summary>
        /// Reads the data entered on the new-customer form. An empty UserName shows a message and
        /// leaves both forms open; the button the user picks there is not read. Otherwise the data
        /// goes to ParentForm, then both forms close.
        /// </summary>
        private void _customerForm_SaveButtonClick(object sender, EventArgs e)
        {
            _customerData = _customerForm.GetCustomerData();

            if (string.IsNullOrEmpty(_customerData.UserName))
            {
                MessageBox.Show("Please choose a customer", "Solbetia DesignXpet", MessageBoxButtons.RetryCancel, MessageBoxIcon.Asterisk);
                return;
            }
            ParentForm.UpdateCustomerData(_customerData);
            _customerForm.Close();
            Close();
        }

        /// <summary>
        /// Chains to the parameterless constructor so that the grid and the new-customer form are
        /// fully set up before the name box is prefilled.
        /// </summary>
        public SearchForm(string customerName)
            : this()
        {
            tbPartyName.Text = customerName;
        }

        /// <summary>
        /// Must be set by the caller before OK or a new-customer save, since both call
        /// UpdateCustomerData on it.
        /// </summary>
        public RegistrationForm ParentForm { get; set; }

        /// <summary>
        /// Set by UpdateData and passed to the new-customer form so it can fill its own combo boxes
        /// from the same file.
        /// </summary>
        public string XmlPath { get; set; }

        /// <summary>
        /// A missing file returns at once and leaves XmlPath, _xDoc and the combos as they were.
        /// Otherwise the file is read, every countryItem's value attribute under
        /// registrationData/generalData/countryInfo is collected, and items without that attribute
        /// are skipped.
        /// </summary>
        public void UpdateData(string xmlPath)
        {
            if (!File.Exists(xmlPath))
                return;

            XmlPath = xmlPath;
            XDocument registrationDataXML = XDocument.Load(xmlPath);
            _xDoc = registrationDataXML;

            var countries = from item in registrationDataXML.Elements("registrationData").Elements("generalData").Elements("countryInfo").Elements("countryItem")
                            where item.Attribute("value") != null
                            select item.Attribute("value").Value;

            cbCountry.Items.Clear();
            // cbCountry is Sorted, so the list shows alphabetically whatever order the XML uses.
            cbCountry.Items.AddRange(countries.ToArray());

            // Items.Contains is an exact, case-sensitive match. Setting the selection raises
            // SelectedIndexChanged, which refills the state combo for the chosen country.
            if (cbCountry.Items.Contains("UNITED STATES"))
            {
                cbCountry.SelectedItem = "UNITED STATES";
            }
            else if (cbCountry.Items.Count > 0)
            {
                cbCountry.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Returns without a message when no current engine exists. The criteria are the trimmed
        /// box values; State is empty when the state combo has no selection, for example after a
        /// country with no state list.
        /// </summary>
        private void UpdateSearchResults()
        {
            CDSEngine engine = CDSEngine.CurrentEngine;
            if (engine == null)
                return;
            Cursor.Current = Cursors.WaitCursor;
            CustomerSearchDetails searchDetails = new CustomerSearchDetails()
            {
                PartyName = tbPartyName.Text.Trim(),
                AddressLine = tbAddressLine.Text.Trim(),
                City = tbCity.Text.Trim(),
                State = cbState.Text.Trim(),
                Country = cbCountry.Text.Trim(),
                PostalCode = tbPostalCode.Text.Trim()
            };

            bool isCompletedSuccessfuly = false;
            // Off the UI thread, the table fill and the refresh are posted to the UI thread
            // because _DTbl is bound to the grid.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler((object e, EventArgs s) =>
                {
                    isCompletedSuccessfuly = engine.GetCustomersNames(searchDetails, _DTbl);
                    dataGridViewSearchResult.Refresh();

                }));
            }
            else
            {
                isCompletedSuccessfuly = engine.GetCustomersNames(searchDetails, _DTbl);
                dataGridViewSearchResult.Refresh();
            }
            Cursor.Current = Cursors.Default;

            // On failure the engine's ErrorMessage is appended, logged as a warning and shown to
            // the user.
            if (!isCompletedSuccessfuly)
            {
                string message = "Customer search failed. " + engine.ErrorMessage;
                _log.WriteWarning(message);
                MessageBox.Show(message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// The rows selection must hold exactly one row. InitializeAppearance switches row
        /// selection to Extended, so a multi-row selection is possible and is turned away here just
        /// like an empty one.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Selected cells = dataGridViewSearchResult.Selected;
            if (cells == null || cells.Rows.Count != 1)
            {
                MessageBox.Show("Please choose a customer", "Solbetia DesignXpet", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            UltraGridRow row = cells.Rows[0];
            if (row == null) return;

            // Cells are read by the column keys created in InitGrid; AddrLine1 becomes
            // AddressLine, and AddrLine2, AddrLine3 and County are not copied.
            _customerData.UserName         = row.Cells["CustomerName"].Value.ToString();
            _customerData.VerticalMarket   = row.Cells["VerticalMarket"].Value.ToString();
            _customerData.MarketSegment    = row.Cells["MarketSegment"].Value.ToString();
            _customerData.CustomerTheatre  = row.Cells["CustomerTheatre"].Value.ToString();
            _customerData.State            = row.Cells["State"].Value.ToString();
            _customerData.Country          = row.Cells["Country"].Value.ToString();
            _customerData.City             = row.Cells["City"].Value.ToString();
            _customerData.AddressLine      = row.Cells["AddrLine1"].Value.ToString();
            _customerData.postalCode       = row.Cells["PostalCode"].Value.ToString();

            ParentForm.UpdateCustomerData(_customerData);
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Static logger, used here only for search-failure warnings.
        /// </summary>
        private static ILogger _log = ElterixLogger.Instance.DefaultLogger;

        //This method creates our new (unbound) columns
        private void InitGrid()
        {
            // Captions contain a line break so that longer headers split over the two header lines
            // set in the layout handler; the first argument is the key that all other code uses.
            CreateColumn("CustomerName", "Customer\nName");
            CreateColumn("AddrLine1",    "Address\nLine 1");
            CreateColumn("AddrLine2",    "Address\nLine 2");
            CreateColumn("AddrLine3",    "Address\nLine 3");
            CreateColumn("City",         "City");
            CreateColumn("Country",      "Country");
            CreateColumn("State",        "State");
            CreateColumn("County",       "County");
            CreateColumn("PostalCode",   "Postal\nCode");
            CreateColumn("VerticalMarket",      "VerticalMarket");
            CreateColumn("MarketSegment",       "MarketSegment");
            CreateColumn("CustomerTheatre",     "CustomerTheatre");
        }

        /// <summary>
        /// Every column is a read-only, non-unique string. Adding a name that already exists makes
        /// DataColumnCollection.Add throw, so each key may appear only once in InitGrid.
        /// </summary>
        private void CreateColumn(string columnName, string caption)
        {
            DataColumn column = new DataColumn();
            column.DataType   = System.Type.GetType("System.String");
            column.ColumnName = columnName;
            column.Caption    = caption;
            column.ReadOnly   = true;
            column.Unique     = false;

            _DTbl.Columns.Add(column);
        }

        /// <summary>
        /// Called from the constructor after the designer code, so its values replace the
        /// designer's: row selection becomes Extended instead of Single, and row sizing becomes
        /// AutoFree instead of Fixed.
        /// </summary>
        public void InitializeAppearance()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();

            // Color definition
            m_BackColorDisabled = System.Drawing.Color.FromArgb(224,224,224);
            m_HeaderBackColor   = System.Drawing.Color.FromArgb(223,230,255);
            m_HeaderBackColor2  = System.Drawing.Color.FromArgb(174,192,255);

            // Set some appearances
            appearance1.BackColor = System.Drawing.Color.White;
            dataGridViewSearchResult.DisplayLayout.Appearance = appearance1;
            appearance5.FontData.Name = "Arial";
            appearance5.FontData.SizeInPoints = 8F;
            // From here CellAppearance is appearance5, so the cell border colour set below is
            // stored on that same object.
            this.dataGridViewSearchResult.DisplayLayout.Override.CellAppearance = appearance5;
            this.dataGridViewSearchResult.DisplayLayout.MaxColScrollRegions = 1;
            this.dataGridViewSearchResult.DisplayLayout.MaxRowScrollRegions = 1;
            appearance2.BackColor = System.Drawing.Color.Transparent;
            this.dataGridViewSearchResult.DisplayLayout.Override.CardAreaAppearance = appearance2;

            
            appearance3.BackColor                = m_HeaderBackColor;
            appearance3.BackColor2               = m_HeaderBackColor2;
            appearance3.BackGradientStyle        = GradientStyle.Vertical;
            appearance3.FontData.Name            = "Arial";
            appearance3.FontData.SizeInPoints    = 8F;
            appearance3.ForeColor                = Color.Black;
            appearance3.ThemedElementAlpha       = Alpha.Transparent;
            appearance3.BorderColor              = Color.FromArgb(156, 182, 205);
            appearance3.BorderColor2             = Color.FromArgb(156, 182, 205);
            appearance3.BorderColor3DBase        = Color.FromArgb(156, 182, 205);
            // Headers get a vertical gradient from m_HeaderBackColor to m_HeaderBackColor2 with a
            // transparent themed element, so the gradient shows instead of the system theme.
            this.dataGridViewSearchResult.DisplayLayout.Override.HeaderAppearance = (AppearanceBase)appearance3;

            this.dataGridViewSearchResult.DisplayLayout.Override.BorderStyleHeader = UIElementBorderStyle.Rounded1Etched;
            this.dataGridViewSearchResult.DisplayLayout.Override.CellAppearance.BorderColor = Color.FromArgb(214, 215, 231);
            this.dataGridViewSearchResult.DisplayLayout.Override.RowAppearance.BorderColor = Color.FromArgb(214, 215, 231);
            this.dataGridViewSearchResult.DisplayLayout.BorderStyle                  = UIElementBorderStyle.Solid;
            this.dataGridViewSearchResult.DisplayLayout.Appearance.BorderColor = Color.FromArgb(156, 182, 205);

            appearance4.BackColor                = m_HeaderBackColor;
            appearance4.BackColor2               = m_HeaderBackColor2;
            appearance4.BorderColor              = Color.FromArgb(156, 182, 205);
            appearance4.BorderColor2             = Color.FromArgb(156, 182, 205);
            appearance4.BackGradientStyle        = GradientStyle.Vertical;
            appearance4.BorderColor3DBase        = Color.FromArgb(156, 182, 205);
            this.dataGridViewSearchResult.DisplayLayout.Override.RowSelectorAppearance = (AppearanceBase)appearance4;

            this.dataGridViewSearchResult.DisplayLayout.Override.WrapHeaderText      = DefaultableBoolean.True;  
            this.dataGridViewSearchResult.DisplayLayout.ScrollBounds                 = ScrollBounds.ScrollToFill;
            this.dataGridViewSearchResult.DisplayLayout.ScrollStyle                  = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;

            // Define selrow appearance 
            appearance6.ForeColor = System.Drawing.Color.FromArgb(0,0,0);
            appearance6.BackColor = System.Drawing.Color.FromArgb(255,205,145);
            // One appearance object serves both selected rows and selected cells, so a change to
            // it affects both.
            this.dataGridViewSearchResult.DisplayLayout.Override.SelectedRowAppearance  = appearance6;
            this.dataGridViewSearchResult.DisplayLayout.Override.SelectedCellAppearance = appearance6;
            this.dataGridViewSearchResult.DisplayLayout.Override.SelectTypeRow          = SelectType.Extended;
            this.dataGridViewSearchResult.DisplayLayout.Override.CellAppearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
            // AutoFree lets row heights follow content, and EllipsisWord above shortens text that
            // still does not fit at a word boundary.
            this.dataGridViewSearchResult.DisplayLayout.Override.RowSizing           = RowSizing.AutoFree; 
        }

        /// <summary>
        /// The layout-wide fixed add row is overridden for band 0, the only band, so no add row is
        /// shown. The widths are starting values that the designer's ResizeAllColumns auto-fit
        /// scales to fill the grid; for example, the five visible columns total 70+80+50+40+60 =
        /// 310 and are stretched proportionally. Looking up a key missing from _DTbl throws here.
        /// </summary>
        private void dataGridViewSearchResult_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Allow Add row via fixed add row on top
            e.Layout.Override.AllowAddNew = AllowAddNew.FixedAddRowOnTop;
            // Turn off add row for basic band
            dataGridViewSearchResult.DisplayLayout.Bands[0].Override.AllowAddNew = AllowAddNew.No;
            // Initialize Column width
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["CustomerName"].Width = 70;
            // Initialize Column width
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["AddrLine1"].Width = 80;
            // Initialize Column width
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["AddrLine2"].Width = 80;
            // Initialize Column width
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["AddrLine3"].Width = 50;
            // Initialize Column width
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["City"].Width      = 50;
            // Initialize Column width
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["State"].Width     = 40;
            // Initialize Column width
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["County"].Width    = 40;
            // Initialize Column width
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["Country"].Width   = 60;
            // Initialize Column width
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["PostalCode"].Width = 30;
            // Initialize Column width
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["VerticalMarket"].Width = 30;
            // Initialize Column width
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["MarketSegment"].Width = 30;
            // Initialize Column width
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["CustomerTheatre"].Width = 30;
            // Two header lines leave room for the line-broken captions from InitGrid.
            dataGridViewSearchResult.DisplayLayout.Bands[0].ColHeaderLines = 2;
            // Only CustomerName, AddrLine1, City, State and Country start visible; the hidden ones
            // can be shown through the right-click column chooser.
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["AddrLine2"].Hidden = true;
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["AddrLine3"].Hidden = true;
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["County"].Hidden = true;
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["PostalCode"].Hidden = true;
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["VerticalMarket"].Hidden = true;
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["MarketSegment"].Hidden = true;
            dataGridViewSearchResult.DisplayLayout.Bands[0].Columns["CustomerTheatre"].Hidden = true;
        }

        /// <summary>
        /// Only a right-click whose point resolves to a column header opens the chooser; clicks on
        /// cells or empty space fall through without action.
        /// </summary>
        private void dataGridViewSearchResult_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    UltraGrid  eventSender = (UltraGrid )sender;
                    if (eventSender == null) return;

                    UIElement  element = eventSender.DisplayLayout.UIElement.ElementFromPoint(e.Location);
                    if (element == null) return;

                    // GetContext walks up from the UI element under the pointer, so a click
                    // anywhere inside a header yields that header.
                    Infragistics.Win.UltraWinGrid.ColumnHeader  colHeader = (Infragistics.Win.UltraWinGrid.ColumnHeader)element.GetContext(typeof(Infragistics.Win.UltraWinGrid.ColumnHeader));
                    UltraGridColumn  column = (UltraGridColumn)element.GetContext(typeof(UltraGridColumn));
                    if(colHeader != null)
                    {
                        List<CheckedItem> items = new List<CheckedItem>();
                        foreach (UltraGridColumn ugc in dataGridViewSearchResult.DisplayLayout.Bands[0].Columns)
                        {
                            string key = ugc.Key;
                            // CustomerName is left out of the chooser, so it can never be hidden
                            // and a selected row always shows the name OK copies.
                            if (!key.Equals("CustomerName"))
                            {
                                // An item starts checked when its column is visible, so closing
                                // the popup unchanged reapplies the current visibility.
                                items.Add(new CheckedItem() { Name = key, Checked = !ugc.Hidden });
                            }
                        }
                        Point screenCoordinate = this.PointToScreen(new Point(e.X, e.Y));
                        _SelectCoumns = new MultiSelectPopup(screenCoordinate, items);
                        _SelectCoumns.FormClosing += _SelectCoumns_FormClosing;
                        _SelectCoumns.Show();
                    }
                }
           
            }
            catch (System.Data.ReadOnlyException)
            {
            }      
        }

        /// <summary>
        /// Runs when the column chooser closes and applies each item to the band 0 column with the
        /// same key: checked shows it, unchecked hides it, then the grid is redrawn.
        /// </summary>
        void _SelectCoumns_FormClosing(object sender, FormClosingEventArgs e)
        {
            foreach (CheckedItem item in ((MultiSelectPopup)sender).CheckedItems)
            {
                ColumnsCollection columns = dataGridViewSearchResult.DisplayLayout.Bands[0].Columns;
                if (columns[item.Name] != null && !columns[item.Name].Equals(string.Empty))
                {
                    columns[item.Name].Hidden = !item.Checked;
                }
            }
            dataGridViewSearchResult.Refresh();
        }

        /// <summary>
        /// Each change of country rebuilds the state list.
        /// </summary>
        private void cbCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCountryAndStateCombo();
        }

        /// <summary>
        /// The state list is always cleared first. UNITED STATES loads stateItem values and CANADA
        /// loads provinceItem values, both matched ignoring case; any other country leaves the list
        /// empty. Because the combo is Sorted, the first alphabetical entry is selected. Example:
        /// choosing FRANCE leaves no items, disables the combo and makes its Text empty, so the
        /// search sends State as an empty string.
        /// </summary>
        private void UpdateCountryAndStateCombo()
        {
            cbState.Items.Clear();

            if (cbCountry.SelectedItem != null)
            {
                if (cbCountry.SelectedItem.ToString().Equals("UNITED STATES", StringComparison.CurrentCultureIgnoreCase))
                {
                    var states = from item in _xDoc.Elements("registrationData").Elements("generalData").Elements("stateInfo").Elements("stateItem")
                                 where item.Attribute("value") != null
                                 select item.Attribute("value").Value;

                    cbState.Items.AddRange(states.ToArray());
                }
                else if (cbCountry.SelectedItem.ToString().Equals("CANADA", StringComparison.CurrentCultureIgnoreCase))
                {
                    var states = from item in _xDoc.Elements("registrationData").Elements("generalData").Elements("provinceInfo").Elements("provinceItem")
                                 where item.Attribute("value") != null
                                 select item.Attribute("value").Value;

                    cbState.Items.AddRange(states.ToArray());
                }
            }
            if (cbState.Items.Count > 0)
            {
                cbState.SelectedIndex = 0;
                cbState.Enabled = true;
            }
            else
            {
                cbState.Enabled = false;
                cbState.SelectedItem = null;
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // The check does not trim, so a name made only of spaces passes here and reaches the
            // engine as an empty PartyName after the Trim in UpdateSearchResults.
            if (String.IsNullOrEmpty(tbPartyName.Text) || String.IsNullOrEmpty(cbCountry.Text))
            {
                MessageBox.Show("In order to perform search functionality a value for customer name and Country must be entered", "Solbetia DesignXpert",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
           
            UpdateSearchResults();
        }

        /// <summary>
        /// The new-customer form's combos are reloaded from XmlPath before every modal showing; its
        /// save event is what returns the data and closes this form.
        /// </summary>
        private void m_newCustomerButton_Click(object sender, EventArgs e)
        {
            _customerForm.InitComboBox(XmlPath);
            _customerForm.ShowDialog();
        }
    }
}
