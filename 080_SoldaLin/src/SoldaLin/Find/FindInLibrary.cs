/*
 * Provides a search panel for finding parts in a library. Child controls supply the find text, the
 * fields to match (name, part number, description), the product contexts, a vendor filter and
 * custom options, and GetFindOptions gathers these into a LibQueryObject. A search starts from the
 * Find button or from Enter in the find-what box. It records the text in the combo box history,
 * saves the current choices as XML settings, asks QueryManager for a results table and hands that
 * table to ViewResults. Every check or text change re-runs UpdateButtons, and the enabled state it
 * leaves on the Find button is the guard Find checks first. LoadSettings restores the saved file
 * or built-in defaults, then refreshes the button state and the custom-options visibility.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using MitaVel;
using NNetDX.QueryBuilder;
using JalreTix;
using DxAPI;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Linq.Expressions;
using System.Xml.Schema;

namespace SoldaLin.Find
{
    public partial class FindInLibrary : FindCtrsAbs
    {
        /// <summary>
        /// Any check or text change in these child controls re-evaluates the Find button. The Find
        /// button and the Enter key in the find-what box share one search handler.
        /// </summary>
        public FindInLibrary()
        {
            InitializeComponent();

            this.findAdvancedButtonsCtrl1.AdvancedButton.Click += AdvancedButton_Click;
            this.findAdvancedButtonsCtrl1.FindButton.Click += FindButton_Click;

            this.libSearchByCtrl1.CheckStateChanged += CheckStateChanged;
            this.findInLibCtrl1.CheckStateChanged += CheckStateChanged;
            this.findWhatCtrl1.FindTextChanged += CheckStateChanged;
            this.findWhatCtrl1.FindWhatEnterKeyDown += FindButton_Click;
        }

        private void CheckStateChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// Runs the search and then returns focus to the find-what box through Activate, so the
        /// next query can be typed straight away.
        /// </summary>
        private void FindButton_Click(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug("Find button clicked");
            Find();
            Activate();
        }

        /// <summary>
        /// Passes a vendor list refresh on to the context control, and does nothing while that
        /// control is null.
        /// </summary>
        public void RefreshVendors()
        {
            if (findInLibCtrl1 != null)
            {
                findInLibCtrl1.RefreshVendors();
            }
        }

        /// <summary>
        /// Gathers the options, saves them and runs the query. The precondition is the enabled
        /// state of the Find button kept by UpdateButtons: while it is disabled, for example after
        /// a one-letter entry, nothing happens.
        /// </summary>
        private void Find()
        {
            if (false == this.findAdvancedButtonsCtrl1.buttonFind.Enabled)
                return;
            string text = this.findWhatCtrl1.comboBoxFindWhat.Text;
            // A non-empty entry goes to the top of the history with single quotes removed, so
            // "ab'c" is stored as "abc".
            if (!text.Equals(string.Empty))
                findWhatCtrl1.comboBoxFindWhat.Items.Insert(0, text.Replace("\'", ""));
            this.RemoveDuplicates(this.findWhatCtrl1.comboBoxFindWhat.Items);
            // The text box is reloaded from item 0. GetFindOptions reads the query text from the
            // text box, so the search uses this history entry rather than the raw typed text.
            this.findWhatCtrl1.comboBoxFindWhat.Text = this.findWhatCtrl1.comboBoxFindWhat.Items[0] as string;
            MitaVel.QueryObject obj = GetFindOptions();
            var vendors = findInLibCtrl1.GetVendors();
            obj.Vendors = vendors;
            // Settings are written before the query runs, so the choices are kept even when
            // RunFind later fails and only logs a warning.
            SaveSettings(obj);
            RunFind(obj);
        }

        /// <summary>
        /// Builds a LibQueryObject from the current state of the child controls, taking the find
        /// text as it stands in the combo box. Selections from the custom options checked list box
        /// are added last through FillCustomOtions.
        /// </summary>
        public override MitaVel.QueryObject GetFindOptions()
        {
            LibQueryObject queryObject = new LibQueryObject(this.findWhatCtrl1.comboBoxFindWhat.Text);
            queryObject.Name = this.libSearchByCtrl1.checkBoxName.Checked;
            queryObject.PartNumber = this.libSearchByCtrl1.checkBoxPartNum.Checked;
            queryObject.Description = this.libSearchByCtrl1.checkBoxDescrition.Checked;
            queryObject.Devices = this.findInLibCtrl1.checkBoxDevices.Checked;
            queryObject.Spares = this.findInLibCtrl1.checkBoxSpares.Checked;
            queryObject.Services = this.findInLibCtrl1.checkBoxServices.Checked;
            queryObject.Components = this.findInLibCtrl1.checkBoxComponents.Checked;
            queryObject.Refurbished = this.findInLibCtrl1.checkBoxRefurbished.Checked;
            queryObject.EOL = this.findInLibCtrl1.checkBoxEOL.Checked;
            queryObject.MatchExactString = this.libSearcOptionsCtrl1.checkBoxMatchString.Checked;
            queryObject.Vendors = this.findInLibCtrl1.GetVendors();
            MitaVel.QueryObject o = queryObject;
            FillCustomOtions(customOptionsCtrl1.checkedListBox1, o);
            return o;
        }

        /// <summary>
        /// Runs the library query and shows a wait cursor while it is in progress. The cast to
        /// LibQueryObject means any other QueryObject type throws InvalidCastException, and the
        /// catch block logs that as a warning.
        /// </summary>
        public override void RunFind(MitaVel.QueryObject obj)
        {
            try
            {
                QueryManager qM = QueryManager.Instance;
                Cursor.Current = Cursors.WaitCursor;
                var libObj = (LibQueryObject)obj;
                DataTable services = null;
                // Services are looked up separately only when all of these hold: the Services
                // context is checked, the vendor filter is null, empty or contains the ID "88",
                // and no advanced options are set. In every other case services stays null when
                // passed to FindInLibrary. For example, Services checked with vendors {"12"} skips
                // the lookup.
                if (libObj.Services)
                {
                    if (null == libObj.Vendors || false == libObj.Vendors.Any() || (null != libObj.Vendors && libObj.Vendors.Contains("88")))
                    {
                        if (null == libObj.AdvancedOptions ||libObj.AdvancedOptions.Count == 0)
                        {
                            services = qM.FindInServices(libObj);
                        }
                    }
                }
                var tbl = qM.FindInLibrary(libObj, services);
                Cursor.Current = Cursors.Default;
                // A null result table ends the method without showing anything.
                if (tbl == null)
                    return;
                ReordinalDataTableColumns(obj, tbl);
                // Results go to table 1 when the first result radio button is checked, otherwise
                // to table 2.
                this.ViewResults(tbl, obj, this.resultsOptionsCtrl1.radioButtonResult1.Checked ? 1 : 2);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteWarning(this, ex);
            }
        }

        private static bool AddServices(MitaVel.QueryObject libObj, DataTable tbl, ref DataTable tblRet )
        {
            if (null == libObj || null == tbl)
                return false;
            var tblServices = DxAPI.Application.GetCiscoServices(libObj.FindWhat, 1000, 0);
            if (null == tblServices || tblServices.Rows.Count == 0)
                return false;
            DataTable tblCopy = new DataTable("Union");
            var keyTypes = new Dictionary<string, Type>();
            for (var ii = 0; ii < tbl.Columns.Count; ii++)
            {
                var col = tbl.Columns[ii];
                if (false == keyTypes.Keys.Contains(col.Caption))
                {
                    keyTypes.Add(col.Caption, col.DataType);
                }
            }

            for (var ii = 0; ii < tblServices.Columns.Count; ii++)
            {
                var col = tblServices.Columns[ii];
                if (col.Caption.ToLower().Trim().Equals("catalognumber"))
                {
                    if (false == keyTypes.Keys.Contains("Part Number"))
                    {
                        keyTypes.Add("Part Number", col.DataType);
                    }
                }
            }
            var newCol = new DataColumn[keyTypes.Count];
            var nIndex = 0;
            foreach (var key in keyTypes.Keys)
            {
                newCol[nIndex++] = new DataColumn(key, keyTypes[key]);
            }

            tblCopy.Columns.AddRange(newCol);
            tblCopy.BeginLoadData();
            const int wrappedPos = 0;
            const int datasheetPos = 1;
            const int picturesPos = 2;
            const int prodTypePos = 3;
            const int prodDescPos = 4;
            const int prodVendorPos = 5;

            foreach (DataRow row in tbl.Rows)
            {
                tblCopy.LoadDataRow(row.ItemArray, true);
            }

            foreach (DataRow row in tblServices.Rows)
            {
                var addrow = new object[keyTypes.Count];
                addrow[wrappedPos] = null;
                addrow[datasheetPos] = row.ItemArray[0];
                addrow[picturesPos] = row.ItemArray[0];
                addrow[prodTypePos] = "Services";
                addrow[prodDescPos] = row.ItemArray[2];
                addrow[prodVendorPos] = "Cisco";
                addrow[picturesPos] = null;
                addrow[picturesPos] = null;
                tblCopy.LoadDataRow(addrow, true);
            }
            tblCopy.EndLoadData();
            tblRet = tblCopy;
            return true;

        }

        /// <summary>
        /// Shows an empty result table whose columns match the query's attributes, without running
        /// a search. The first column, "Wrapper", holds objects. Each attribute with a non-empty
        /// key adds a column named after its Name, typed as string by the DataColumn default. Two
        /// attributes sharing a Name would make Columns.Add throw DuplicateNameException.
        /// </summary>
        public override void RunPreveiwFind(MitaVel.QueryObject obj)
        {
            Dictionary<string, AttributeProperty> allAttributes = obj.GetAttributes();
            DataTable table = new DataTable("Main Table");
            DataColumn keyColumn = new DataColumn();
            keyColumn.Caption = "Wrapper";
            keyColumn.ColumnName = "Wrapper";
            keyColumn.DataType = System.Type.GetType("System.Object");
            table.Columns.Add(keyColumn);
            foreach (KeyValuePair<string, AttributeProperty> attribute in allAttributes)
            {
                if (string.Empty == attribute.Key)
                    continue;

                DataColumn column = new DataColumn();
                column.Caption = attribute.Value.Name;
                column.ColumnName = attribute.Value.Name;
                table.Columns.Add(column);
            }
            // Columns are reordered by the same ReordinalDataTableColumns step RunFind uses before
            // calling ViewResults.
            ReordinalDataTableColumns(obj, table);
            this.ViewResults(table, obj, resultsOptionsCtrl1.radioButtonResult1.Checked ? 1 : 2);
        }

        /// <summary>
        /// Selects result table 1 or 2 on the radio buttons, but only while the results options are
        /// visible. Any other number leaves the selection as it was.
        /// </summary>
        public override void UpdateResultTable(int resultTable)
        {
            if (resultsOptionsCtrl1.Visible)
            {
                if (resultTable == 1)
                {
                    resultsOptionsCtrl1.radioButtonResult1.Checked = true;
                    resultsOptionsCtrl1.radioButtonResult2.Checked = false;
                }
                else if (resultTable == 2)
                {
                    resultsOptionsCtrl1.radioButtonResult1.Checked = false;
                    resultsOptionsCtrl1.radioButtonResult2.Checked = true;
                }
            }
        }

        /// <summary>
        /// Writes the options to an InLib.nqr file under a fixed subfolder of the user's
        /// application data folder, creating the folder on first use. LoadSettings reads the same
        /// path.
        /// </summary>
        public override void SaveSettings(MitaVel.QueryObject obj)
        {
            var xRoot = SaveSettingsToXML(obj);
            string appDatapath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Contoso\DesignXpert\Find Settings\";
            if (!Directory.Exists(appDatapath))
            {
                Directory.CreateDirectory(appDatapath);
            }
            xRoot.Save(appDatapath + @"InLib.nqr");
        }

        /// <summary>
        /// Extends the base settings element with this panel's options. Each flag is written as "1"
        /// or "0", matching GetCheckBoxSelectionFromXML, which treats only "1" as checked. Vendors
        /// are saved as the unchecked IDs. The vendor list element is left out when none are
        /// unchecked, so on load a missing list gives an empty unchecked set.
        /// </summary>
        public override XElement SaveSettingsToXML(MitaVel.QueryObject obj)
        {
            var root = base.SaveSettingsToXML(obj);
            if (null == root)
                return null;
            // A null or non-library query object gets the base element back unchanged.
            if (null == obj || false == obj is LibQueryObject)
                return root;
            var libObj = obj as LibQueryObject;

            XElement xOptions = new XElement(Resource.IDS_OPTIONS_COL,
                new XAttribute(Resource.IDS_SEARCH_TYPE, Resource.IDS_SEARCH_TYPE_LIB),
                new XAttribute(Resource.IDS_MATCH_CASE, libObj.MatchExactString ? "1" : "0"),
                new XElement(Resource.IDS_SEARCH_PRODUCTS,
                    new XAttribute(Resource.IDS_NAME, libObj.Name ? "1" : "0"),
                    new XAttribute(Resource.IDS_CATALOG, libObj.PartNumber ? "1" : "0"),
                    new XAttribute(Resource.IDS_DESCRIPTION, libObj.Description ? "1" : "0")),
                new XElement(Resource.IDS_SEARCH_CONTEXT,
                    new XAttribute(Resource.IDS_SEARCH_CONTEXT_DEVICES, libObj.Devices ? "1" : "0"),
                    new XAttribute(Resource.IDS_SEARCH_CONTEXT_SPARES, libObj.Spares ? "1" : "0"),
                    new XAttribute(Resource.IDS_SEARCH_CONTEXT_SERVICES, libObj.Services ? "1" : "0"),
                    new XAttribute(Resource.IDS_SEARCH_CONTEXT_COMPONENTS, libObj.Components ? "1" : "0"),
                    new XAttribute(Resource.IDS_SEARCH_CONTEXT_ONLY_REFURBISHED, libObj.Refurbished ? "1" : "0"),
                    new XAttribute(Resource.IDS_SEARCH_CONTEXT_EOL, libObj.EOL ? "1" : "0")));
            root.Add(xOptions);
            // Vendor state is read from the context control itself, not from obj.Vendors.
            var uncheckedVendors = findInLibCtrl1.GetUncheckedVendorIDs();
            if (uncheckedVendors.Count > 0)
            {
                var vendorsList = new XElement(Resource.IDS_VENDORS_LIST);
                foreach (var vendorId in uncheckedVendors)
                {
                   var vendorElem = new XElement(Resource.IDS_VENDOR, 
                                       new XAttribute(Resource.IDS_NAME, vendorId));
                   vendorsList.Add(vendorElem);
                }
                root.Add(vendorsList);

            }
            return root;
        }

        /// <summary>
        /// Restores the panel from the saved file. It falls back to LoadDefaultSettings when the
        /// file is missing or fails to load. Either way, the steps after the if/else still run.
        /// </summary>
        public override void LoadSettings()
        {
            string appDatapath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Contoso\DesignXpert\Find Settings\InLib.nqr";
            if (!File.Exists(appDatapath))
            {
                ElterixLogger.Instance.DefaultLogger.WriteInfo(appDatapath + " Doesn't exist. Loading default settings");
                LoadDefaultSettings();
            }
            else
            {
                // A load exception is logged and handled the same way as a broken document, so a
                // file that fails to parse leads to the defaults.
                bool bErrorDocument = false;
                XElement xRoot = null;
                try
                {
                    xRoot = XElement.Load(appDatapath);
                    if (xRoot == null)
                    {
                        bErrorDocument = true;
                    }
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteWarning(ex.Message);
                    bErrorDocument = true;
                }
                if (bErrorDocument)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteWarning(appDatapath + " - Root element is missing. Loading default settings");
                    LoadDefaultSettings();
                }
                else
                {
                    ElterixLogger.Instance.DefaultLogger.WriteInfo("Loading settings from: " + appDatapath);
                    LoadSettingsFromXML(xRoot);
                }

            }
            // The result table choice is not part of the saved XML, so it is reset to the first
            // table on every load. UpdateButtons and UpdateCustomOptions come last so that they
            // see the restored check boxes.
            LoadSpecialFindSettings();
            this.resultsOptionsCtrl1.radioButtonResult1.Checked = true;
            UpdateButtons();
            UpdateCustomOptions();
        }

        /// <summary>
        /// Applies a given LibQueryObject to the controls, the reverse of GetFindOptions; a null or
        /// non-library object loads the defaults instead. Vendors are restored here as a checked
        /// set, whereas the saved XML restores them as an unchecked set.
        /// </summary>
        public override void LoadPredefinedSettings(MitaVel.QueryObject obj)
        {
            if (null != obj && obj is LibQueryObject)
            {
                LibQueryObject libObj = obj as LibQueryObject;
                this.findWhatCtrl1.comboBoxFindWhat.Text = libObj.FindWhat;
                this.libSearchByCtrl1.checkBoxPartNum.Checked = libObj.PartNumber;
                this.libSearchByCtrl1.checkBoxName.Checked = libObj.Name;
                this.libSearchByCtrl1.checkBoxDescrition.Checked = libObj.Description;
                this.findInLibCtrl1.checkBoxComponents.Checked = libObj.Components;
                this.findInLibCtrl1.checkBoxRefurbished.Checked = libObj.Refurbished;
                this.findInLibCtrl1.checkBoxEOL.Checked = libObj.EOL;
                this.findInLibCtrl1.checkBoxDevices.Checked = libObj.Devices;
                this.findInLibCtrl1.checkBoxServices.Checked = libObj.Services;
                this.findInLibCtrl1.checkBoxSpares.Checked = libObj.Spares;
                this.findInLibCtrl1.SetCheckedVendors(libObj.Vendors);
                this.libSearcOptionsCtrl1.checkBoxMatchString.Checked = libObj.MatchExactString;
                // A result radio button is forced on only when neither is checked, so an existing
                // choice survives.
                if ((this.resultsOptionsCtrl1.radioButtonResult1.Checked == false) && (this.resultsOptionsCtrl1.radioButtonResult2.Checked == false))
                {
                    this.resultsOptionsCtrl1.radioButtonResult1.Checked = true;
                }
            }
            else
            {
                LoadDefaultSettings();
            }
        }

        /// <summary>
        /// Enables Find only when all of these hold: no advanced find form is open, at least one of
        /// name, part number or description is checked, at least one product context is checked,
        /// and the trimmed find text has two or more characters. For example, "  a " trims to "a"
        /// and disables the button, while "ab" enables it if the check boxes allow. The first
        /// failing test disables the button and returns.
        /// </summary>
        public void UpdateButtons()
        {
            if (AdvancedFindForm.IsAdvancedFormExists())
            {

                this.findAdvancedButtonsCtrl1.FindButton.Enabled = false;
                return;
            }
            else if (this.libSearchByCtrl1.checkBoxDescrition.Checked == false &&
                this.libSearchByCtrl1.checkBoxName.Checked == false &&
                this.libSearchByCtrl1.checkBoxPartNum.Checked == false)
            {
                this.findAdvancedButtonsCtrl1.buttonFind.Enabled = false;
                return;
            }
            else if (findInLibCtrl1.checkBoxDevices.Checked == false &&
                     findInLibCtrl1.checkBoxSpares.Checked == false &&
                     findInLibCtrl1.checkBoxServices.Checked == false &&
                     findInLibCtrl1.checkBoxComponents.Checked == false &&
                     findInLibCtrl1.checkBoxRefurbished.Checked == false &&
                     findInLibCtrl1.checkBoxEOL.Checked == false)
            {
                this.findAdvancedButtonsCtrl1.buttonFind.Enabled = false;
                return;
            }
            else
            {
                string findWhatText = this.findWhatCtrl1.comboBoxFindWhat.Text.Trim();
                if (String.IsNullOrEmpty(findWhatText) || findWhatText.Length < 2)
                {
                    this.findAdvancedButtonsCtrl1.buttonFind.Enabled = false;
                    return;
                }
            }
            this.findAdvancedButtonsCtrl1.buttonFind.Enabled = true;
        }

        /// <summary>
        /// Shows the custom options panel only when its checked list box exists and has items.
        /// </summary>
        private void UpdateCustomOptions()
        {
            if (customOptionsCtrl1.checkedListBox1 == null ||
                customOptionsCtrl1.checkedListBox1.Items.Count == 0)
            {
                this.customOptionsCtrl1.Visible = false;
            }
            else
            {
                this.customOptionsCtrl1.Visible = true;
            }
        }

        /// <summary>
        /// The default is a part-number search in devices only, with exact match off and result
        /// table 1. The find text and the vendor selection are left untouched.
        /// </summary>
        private void LoadDefaultSettings()
        {
            this.libSearchByCtrl1.checkBoxName.Checked = false;
            this.libSearchByCtrl1.checkBoxPartNum.Checked = true;
            this.libSearchByCtrl1.checkBoxDescrition.Checked = false;
            this.findInLibCtrl1.checkBoxDevices.Checked = true;
            this.findInLibCtrl1.checkBoxSpares.Checked = false;
            this.findInLibCtrl1.checkBoxServices.Checked = false;
            this.findInLibCtrl1.checkBoxComponents.Checked = false;
            this.findInLibCtrl1.checkBoxRefurbished.Checked = false;
            this.findInLibCtrl1.checkBoxEOL.Checked = false;
            this.libSearcOptionsCtrl1.checkBoxMatchString.Checked = false;
            this.resultsOptionsCtrl1.radioButtonResult1.Checked = true;

        }

        /// <summary>
        /// The base class reads its own part of the element first. LoadSettings(XElement) then
        /// restores this panel's options and vendors.
        /// </summary>
        public override void LoadSettingsFromXML(System.Xml.Linq.XElement rootElem)
        {
            base.LoadSettingsFromXML(rootElem);
            this.LoadSettings(rootElem);
        }

        /// <summary>
        /// Collects the name attribute of every vendor element under any vendors list element and
        /// passes them on as the unchecked set. With no list present the set is empty.
        /// </summary>
        private void LoadVendorsSettings(XElement rootElem)
        {
            IEnumerable<string> uncheckedVendors = from col in rootElem.Elements(Resource.IDS_VENDORS_LIST)
                                                   from sons in col.Elements(Resource.IDS_VENDOR)
                                                   select sons.Attribute(Resource.IDS_NAME).Value;
            
            findInLibCtrl1.SetUncheckedVendors(uncheckedVendors.ToList());
        }

        /// <summary>
        /// Reverses SaveSettingsToXML for the options element. Only the first options, products and
        /// context elements are read. A flag whose attribute or element is missing comes back
        /// unchecked through GetCheckBoxSelectionFromXML.
        /// </summary>
        public override void LoadSettings(System.Xml.Linq.XElement rootElem)
        {
            XElement xOptions = rootElem.Elements(Resource.IDS_OPTIONS_COL).FirstOrDefault();
            this.libSearcOptionsCtrl1.checkBoxMatchString.Checked = GetCheckBoxSelectionFromXML(xOptions, Resource.IDS_MATCH_CASE);
            XElement xSearchProducts = (from el in xOptions.Elements(Resource.IDS_SEARCH_PRODUCTS)
                                               select el).FirstOrDefault();
            this.libSearchByCtrl1.checkBoxName.Checked = GetCheckBoxSelectionFromXML(xSearchProducts, Resource.IDS_NAME);
            this.libSearchByCtrl1.checkBoxPartNum.Checked = GetCheckBoxSelectionFromXML(xSearchProducts, Resource.IDS_CATALOG);
            this.libSearchByCtrl1.checkBoxDescrition.Checked = GetCheckBoxSelectionFromXML(xSearchProducts, Resource.IDS_DESCRIPTION);
            XElement xContext = (from el in xOptions.Elements(Resource.IDS_SEARCH_CONTEXT)
                                       select el).FirstOrDefault();
            this.findInLibCtrl1.checkBoxDevices.Checked = GetCheckBoxSelectionFromXML(xContext, Resource.IDS_SEARCH_CONTEXT_DEVICES);
            this.findInLibCtrl1.checkBoxSpares.Checked = GetCheckBoxSelectionFromXML(xContext, Resource.IDS_SEARCH_CONTEXT_SPARES);
            this.findInLibCtrl1.checkBoxServices.Checked = GetCheckBoxSelectionFromXML(xContext, Resource.IDS_SEARCH_CONTEXT_SERVICES);
            this.findInLibCtrl1.checkBoxComponents.Checked = GetCheckBoxSelectionFromXML(xContext, Resource.IDS_SEARCH_CONTEXT_COMPONENTS);
            this.findInLibCtrl1.checkBoxRefurbished.Checked = GetCheckBoxSelectionFromXML(xContext, Resource.IDS_SEARCH_CONTEXT_ONLY_REFURBISHED);
            this.findInLibCtrl1.checkBoxEOL.Checked = GetCheckBoxSelectionFromXML(xContext, Resource.IDS_SEARCH_CONTEXT_EOL);

            LoadVendorsSettings(rootElem);
        }

        /// <summary>
        /// Returns true only when the attribute value is exactly "1", so "0", "true" or a missing
        /// attribute all give false. A null element raises NullReferenceException inside the try,
        /// which is logged as an error and also yields false. Callers can therefore pass
        /// FirstOrDefault results without checking them.
        /// </summary>
        private bool GetCheckBoxSelectionFromXML(XElement element, XName attrName)
        {
            try
            {
                var attrSelected = element.Attribute(attrName);
                if (attrSelected != null)
                {
                    return !string.IsNullOrEmpty(attrSelected.Value) && attrSelected.Value.Equals("1");
                }
                return false;
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("NNetUI::GetCheckBoxSelectionFromXML, Exception: {0}", e);
            }
            return false;
        }

        /// <summary>
        /// Adds the caption to the custom options list in the unchecked state.
        /// </summary>
        public override void AddCheckedListboxItem(string caption, bool bCheck)
        {
            this.customOptionsCtrl1.checkedListBox1.Items.Add(caption, false);
        }

        /// <summary>
        /// Returns the combo box's own item collection, which is the find text history that Find
        /// fills.
        /// </summary>
        public override ComboBox.ObjectCollection GetFindWhatItems()
        {
            return this.findWhatCtrl1.comboBoxFindWhat.Items;
        }

        /// <summary>
        /// Updates the main window of the active application, if there is one, then opens the query
        /// builder for library search. A false return is reported with an error box. While the
        /// advanced form exists, UpdateButtons keeps Find disabled.
        /// </summary>
        private void AdvancedButton_Click(object sender, EventArgs e)
        {
            DxAPI.Application app = DxAPI.Application.ActiveApplication;
            if (null != app)
                app.UpdateMainWindow();
            if (false == AdvancedFindForm.OpenQueryBuilder(FindType.FindInLibrary, true))
            {
                MessageBox.Show(Resource.IDS_INVALID_LIB, "Find", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Layout changes are delegated to the base class, applied to the flow panel that holds all
        /// the child controls.
        /// </summary>
        public void SetVerticalCtrl()
        {
            base.SetVerticalCtrl(flowLayoutPanel1);
        }

        public void SetHorizontalCtrl()
        {
            base.SetHorizontalCtrl(flowLayoutPanel1);
        }

        /// <summary>
        /// Hides parts of the context and find-what controls through their own HideControls
        /// methods.
        /// </summary>
        public void HideControls()
        {
            this.findInLibCtrl1.HideControls();
            this.findWhatCtrl1.HideControls();
        }

        /// <summary>
        /// Puts keyboard focus in the find-what box. FindButton_Click calls this after every
        /// search.
        /// </summary>
        public override void Activate()
        {
            if (this.findWhatCtrl1 != null && this.findWhatCtrl1.comboBoxFindWhat != null)
            {
                this.findWhatCtrl1.comboBoxFindWhat.Focus();
            }
        }

    }
}
