/*
 * Implements a find panel shared by project and favorites searches, whose child controls are
 * stacked top-down in one flow panel. Clicking Find or pressing Enter in the text box runs Find.
 * Find records the text in the history, builds a FavoritesQueryObject from the checkboxes, passes
 * it to SaveSettings and then to RunFind, which queries QueryManager and displays the returned
 * table. Checkbox and text changes re-run UpdateButtons. Find is enabled only with an active
 * application and project, no open advanced form, at least one counted field checked and non-empty
 * text. Settings are serialized as "1"/"0" attributes under an options element and parsed back by
 * LoadSettings(XElement); SaveSettings here stores nothing, so persistence is left to subclasses.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using MitaVel;
using NNetDX.QueryBuilder;
using DaldeTix;

namespace SoldaLin.Find
{
    public class FindInProjectAndFavorites : FindCtrsAbs
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Child controls are public so subclasses can read and set their checkboxes directly;
        /// FindInProject clears the network boxes and switches the layout of flowLayoutPanel1.
        /// </summary>
        public FindWhatCtrl findWhatCtrl2;
        public FindInProjFavCtrl findInProjFavCtrl1;
        public ProjSearchOptionsCtrl projSearchOptionsCtrl1;
        public CustomOptionsCtrl customOptionsCtrl2;
        public ResultsOptionsCtrl resultsOptionsCtrl2;
        public FindAdvancedButtonsCtrl findAdvancedButtonsCtrl1;
        public System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        public FindInProjectAndFavorites()
        {
            InitializeComponent();
            // Enter in the text box is routed to the same handler as the button, so both paths go
            // through the enabled check at the top of Find.
            findAdvancedButtonsCtrl1.FindButton.Click += new EventHandler(FindButton_Click);
            // Both checkbox and text changes recompute the button state through UpdateButtons.
            findInProjFavCtrl1.FindInProjFavCheckStateChanged += new FindInProjFavCheckStateChangedEventHandler(CheckStateChanged);
            findWhatCtrl2.FindTextChanged += new FindWhatTextChangedEventHandler(CheckStateChanged);
            findWhatCtrl2.FindWhatEnterKeyDown += new FindWhatEnterKeyDownEventHandler(FindButton_Click);
        }

        private void FindButton_Click(object sender, EventArgs e)
        {
            JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("Find button clicked");
            Find();
        }

        private void CheckStateChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void Find()
        {
            // The Enter-key path does not pass through the button, so this check is what stops a
            // search while UpdateButtons has Find disabled.
            if (!this.findAdvancedButtonsCtrl1.FindButton.Enabled)
                return;

            string strFindWhat = findWhatCtrl2.comboBoxFindWhat.Text;

            if (!strFindWhat.Equals(string.Empty))
            {
                // The typed text goes to the top of the history with single quotes removed; the
                // text box is then reloaded from the first history entry, which is where the
                // stripped text was inserted.
                findWhatCtrl2.comboBoxFindWhat.Items.Insert(0, strFindWhat.Replace("'", ""));
            }

            RemoveDuplicates(findWhatCtrl2.comboBoxFindWhat.Items);
            findWhatCtrl2.comboBoxFindWhat.Text = findWhatCtrl2.comboBoxFindWhat.Items[0] as string;

            // Options are read after the text reload, so the query carries the history text, and
            // they are saved before the search runs.
            QueryObject obj = GetFindOptions();
            SaveSettings(obj);
            RunFind(obj);
        }

        public override QueryObject GetFindOptions()
        {
            // This is always a FavoritesQueryObject, which RunFind casts back to.
            FavoritesQueryObject obj = new FavoritesQueryObject(findWhatCtrl2.comboBoxFindWhat.Text);
            obj.Name = findInProjFavCtrl1.checkBoxName.Checked;
            obj.PartNumber = findInProjFavCtrl1.checkBoxPartNum.Checked;
            obj.Description = findInProjFavCtrl1.checkBoxDescription.Checked;
            obj.Vendor = findInProjFavCtrl1.checkBoxVendor.Checked;
            // The network fields count only while their checkbox is visible: a checked but hidden
            // Host name box still yields HostName = false.
            obj.HostName = findInProjFavCtrl1.checkBoxHostName.Checked && findInProjFavCtrl1.checkBoxHostName.Visible;
            obj.IPAddressMask = findInProjFavCtrl1.checkBoxIPAddrMask.Checked && findInProjFavCtrl1.checkBoxIPAddrMask.Visible;
            obj.MACAddress = findInProjFavCtrl1.checkBoxMAC.Checked && findInProjFavCtrl1.checkBoxMAC.Visible;
            obj.MatchCase = projSearchOptionsCtrl1.checkBoxMatchCase.Checked;
            obj.MatchWholeWord = projSearchOptionsCtrl1.checkBoxMatchWord.Checked;
            obj.LookInChildren = projSearchOptionsCtrl1.checkBoxLookInChilds.Checked;
            FillCustomOtions(customOptionsCtrl2.checkedListBox1, obj);
            return obj;
        }


        public override void RunFind(QueryObject obj)
        {
            try
            {
                QueryManager dal = QueryManager.Instance;
                Cursor.Current = Cursors.WaitCursor;
                // The wait cursor is shown only around the QueryManager call, before columns are
                // reordered and results displayed.
                DataTable dt = dal.FindInProject((FavoritesQueryObject)obj);
                Cursor.Current = Cursors.Default;
                ReordinalDataTableColumns(obj, dt);
                // The result radio picks the target table: 1 when the first radio is checked,
                // otherwise 2.
                ViewResults(dt, obj, resultsOptionsCtrl2.radioButtonResult1.Checked ? 1 : 2);
            }
            catch (Exception ex)
            {
                // Failures from the query or the display are only logged as warnings; the user
                // sees no results and no message.
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteWarning(this, ex);
            }
        }

        /// <summary>
        /// Previews the find
        /// </summary>
        /// <param name="obj"></param>
        public override void RunPreveiwFind(QueryObject obj)
        {
            // Builds an empty table with the layout a real search would show, without querying. An
            // object-typed "Wrapper" column comes first, then one default string-typed column per
            // attribute with a non-empty key, named after the attribute's Name. Columns.Add throws
            // when two attributes share a Name.
            Dictionary<string, AttributeProperty> attributes = obj.GetAttributes();
            DataTable dt = new DataTable("Main Table");

            DataColumn wrapperCol = new DataColumn();
            wrapperCol.Caption = "Wrapper";
            wrapperCol.ColumnName = "Wrapper";
            wrapperCol.DataType = Type.GetType("System.Object");
            dt.Columns.Add(wrapperCol);

            foreach (KeyValuePair<string, AttributeProperty> kvp in attributes)
            {
                if (string.Empty != kvp.Key)
                {
                    DataColumn col = new DataColumn();
                    col.Caption = kvp.Value.Name;
                    col.ColumnName = kvp.Value.Name;
                    dt.Columns.Add(col);
                }
            }
            ReordinalDataTableColumns(obj, dt);
            ViewResults(dt, obj, resultsOptionsCtrl2.radioButtonResult1.Checked ? 1 : 2);
        }

        /// <summary>
        /// Notifies that the result table has changed
        /// </summary>
        /// <param name="resultTable">result table ID</param>
        public override void UpdateResultTable(int resultTable)
        {
            // The radios are synced only while the result options control is visible; values other
            // than 1 or 2 leave them unchanged.
            if (resultsOptionsCtrl2.Visible)
            {
                if (resultTable == 1)
                {
                    resultsOptionsCtrl2.radioButtonResult1.Checked = true;
                    resultsOptionsCtrl2.radioButtonResult2.Checked = false;
                }
                else if (resultTable == 2)
                {
                    resultsOptionsCtrl2.radioButtonResult1.Checked = false;
                    resultsOptionsCtrl2.radioButtonResult2.Checked = true;
                }
            }
        }

        /// <summary>
        /// Stores nothing at this level; FindInProject overrides it to write its file.
        /// </summary>
        public override void SaveSettings(QueryObject obj)
        {
        }

        public override XElement SaveSettingsToXML(QueryObject obj)
        {
            // A null from the base propagates as null, and the options element is appended only
            // for a FavoritesQueryObject.
            XElement rootElem = base.SaveSettingsToXML(obj);
            if (rootElem == null)
                return null;

            if ((obj != null) && (obj is FavoritesQueryObject))
            {
                // The search-type attribute is chosen from the runtime type, project for
                // FindInProject and favorites otherwise; each flag is written as "1" or "0", e.g.
                // MatchCase true gives "1".
                FavoritesQueryObject fqObj = obj as FavoritesQueryObject;
                //Save panel data
                XElement searchOptions = new XElement(Resource.IDS_OPTIONS_COL,
                                            new XAttribute(Resource.IDS_SEARCH_TYPE, (this is FindInProject) ? Resource.IDS_SEARCH_TYPE_PROJECT : Resource.IDS_SEARCH_TYPE_FAVORITES),
                                            new XAttribute(Resource.IDS_MATCH_CASE, fqObj.MatchCase ? "1" : "0"),
                                            new XAttribute(Resource.IDS_MATCH_WHOLE_WORD, fqObj.MatchWholeWord ? "1" : "0"),
                                            new XAttribute(Resource.IDS_LOOK_IN_CHILDS, fqObj.LookInChildren ? "1" : "0"),
                                            new XElement(Resource.IDS_SEARCH_PRODUCTS,
                                            new XAttribute(Resource.IDS_NAME, fqObj.Name ? "1" : "0"),
                                            new XAttribute(Resource.IDS_CATALOG, fqObj.PartNumber ? "1" : "0"),
                                            new XAttribute(Resource.IDS_DESCRIPTION, fqObj.Description ? "1" : "0"),
                                            new XAttribute(Resource.IDS_SEARCH_VENDOR, fqObj.Vendor ? "1" : "0"),
                                            new XAttribute(Resource.IDS_SEARCH_HOST_NAME, fqObj.HostName ? "1" : "0"),
                                            new XAttribute(Resource.IDS_SEARCH_IP_MASK, fqObj.IPAddressMask? "1" : "0"),
                                            new XAttribute(Resource.IDS_SEARCH_MAC_ADDR, fqObj.MACAddress ? "1" : "0")));

                rootElem.Add(searchOptions);
            }

            return rootElem;
        }

        public override ComboBox.ObjectCollection GetFindWhatItems()
        {
            return findWhatCtrl2.comboBoxFindWhat.Items;
        }

        /// <summary>
        /// Loads search options from XML. Each class need to use the specific settings
        /// </summary>
        /// <param name="rootElem">Root XML element that contains the settings</param>
        public override void LoadSettingsFromXML(XElement rootElem)
        {
            // The base settings load first, then this class's options element.
            base.LoadSettingsFromXML(rootElem);
            LoadSettings(rootElem);
        }

        public override void LoadSettings(XElement rootElem)
        {
            // Only the first options element is read, and a flag is set only by the exact value
            // "1", so "0" or "true" both leave it unchecked. First() throws
            // InvalidOperationException when no options element exists.
            IEnumerable<XElement> data =
                from el in rootElem.Elements(Resource.IDS_OPTIONS_COL) select el;

            projSearchOptionsCtrl1.checkBoxMatchCase.Checked = data.First().Attribute(Resource.IDS_MATCH_CASE).Value
                    != null 
                    && data.First().Attribute(Resource.IDS_MATCH_CASE).Value.Equals("1") ? true : false;

            projSearchOptionsCtrl1.checkBoxMatchWord.Checked = data.First().Attribute(Resource.IDS_MATCH_WHOLE_WORD).Value
                    != null
                    && data.First().Attribute(Resource.IDS_MATCH_WHOLE_WORD).Value.Equals("1") ? true : false;

            projSearchOptionsCtrl1.checkBoxLookInChilds.Checked = data.First().Attribute(Resource.IDS_LOOK_IN_CHILDS).Value
                    != null
                    && data.First().Attribute(Resource.IDS_LOOK_IN_CHILDS).Value.Equals("1") ? true : false;

            // Product flags come from the first products child found under the options elements,
            // using the same "1" rule.
            IEnumerable<XElement> products =
                from sons in data.Elements(Resource.IDS_SEARCH_PRODUCTS)
                select sons;

            findInProjFavCtrl1.checkBoxName.Checked = products.First().Attribute(Resource.IDS_NAME).Value
                    != null
                    && products.First().Attribute(Resource.IDS_NAME).Value.Equals("1") ? true : false;

            findInProjFavCtrl1.checkBoxPartNum.Checked = products.First().Attribute(Resource.IDS_CATALOG).Value
                    != null
                    && products.First().Attribute(Resource.IDS_CATALOG).Value.Equals("1") ? true : false;

            findInProjFavCtrl1.checkBoxDescription.Checked = products.First().Attribute(Resource.IDS_DESCRIPTION).Value
                    != null
                    && products.First().Attribute(Resource.IDS_DESCRIPTION).Value.Equals("1") ? true : false;

            findInProjFavCtrl1.checkBoxVendor.Checked = products.First().Attribute(Resource.IDS_VENDOR).Value
                    != null
                    && products.First().Attribute(Resource.IDS_VENDOR).Value.Equals("1") ? true : false;

            findInProjFavCtrl1.checkBoxHostName.Checked = products.First().Attribute(Resource.IDS_SEARCH_HOST_NAME).Value
                    != null
                    && products.First().Attribute(Resource.IDS_SEARCH_HOST_NAME).Value.Equals("1") ? true : false;

            findInProjFavCtrl1.checkBoxIPAddrMask.Checked = products.First().Attribute(Resource.IDS_SEARCH_IP_MASK).Value
                    != null
                    && products.First().Attribute(Resource.IDS_SEARCH_IP_MASK).Value.Equals("1") ? true : false;

            findInProjFavCtrl1.checkBoxMAC.Checked = products.First().Attribute(Resource.IDS_SEARCH_MAC_ADDR).Value
                    != null
                    && products.First().Attribute(Resource.IDS_SEARCH_MAC_ADDR).Value.Equals("1") ? true : false;
        }

        /// <summary>
        /// Loads the previous search settings
        /// </summary>
        public override void LoadSettings()
        {
            // Order matters here: stored special settings load first, then result table 1 is
            // forced, then buttons are computed from the loaded state, then custom options
            // visibility is set.
            LoadSpecialFindSettings();
            resultsOptionsCtrl2.radioButtonResult1.Checked = true;
            UpdateButtons();
            UpdateCustomOptions();
        }

        private void UpdateCustomOptions()
        {
            // The custom options area is hidden when its list is missing or has no items, and
            // shown otherwise.
            if(customOptionsCtrl2.checkedListBox1 == null
                || customOptionsCtrl2.checkedListBox1.Items == null
                || customOptionsCtrl2.checkedListBox1.Items.Count == 0)
            {
                customOptionsCtrl2.Visible = false;
                return;
            }

            customOptionsCtrl2.Visible = true;
        }

        public override void AddCheckedListboxItem(string caption, bool bCheck)
        {
            customOptionsCtrl2.checkedListBox1.Items.Add(caption, false);
        }

        /// <summary>
        /// After these lines Name is checked and part number and description are not; the network
        /// boxes are left as they are for subclasses to set.
        /// </summary>
        protected virtual void LoadDefaultSettings()
        {
            findInProjFavCtrl1.checkBoxName.Checked = true;
            findInProjFavCtrl1.checkBoxPartNum.Checked = true;
            findInProjFavCtrl1.checkBoxDescription.Checked = false;
            findInProjFavCtrl1.checkBoxPartNum.Checked = false;
            projSearchOptionsCtrl1.checkBoxMatchCase.Checked = false; //Match case is always unchecked
            projSearchOptionsCtrl1.checkBoxLookInChilds.Checked = false;
            projSearchOptionsCtrl1.checkBoxMatchWord.Checked = false;
            resultsOptionsCtrl2.radioButtonResult1.Checked = true;
        }

        public override void LoadPredefinedSettings(QueryObject obj)
        {
            // Defaults are applied first, so for a null or non-favorites object the panel is left
            // at defaults; a favorites object then overwrites the text and every flag.
            LoadDefaultSettings();
            if ((obj != null) && (obj is FavoritesQueryObject))
            {
                FavoritesQueryObject fqObj = obj as FavoritesQueryObject;
                this.findWhatCtrl2.comboBoxFindWhat.Text = fqObj.FindWhat;
                this.findInProjFavCtrl1.checkBoxPartNum.Checked = fqObj.PartNumber;
                this.findInProjFavCtrl1.checkBoxName.Checked = fqObj.Name;
                this.findInProjFavCtrl1.checkBoxVendor.Checked = fqObj.Vendor;
                this.findInProjFavCtrl1.checkBoxDescription.Checked = fqObj.Description;
                this.findInProjFavCtrl1.checkBoxHostName.Checked = fqObj.HostName;
                this.findInProjFavCtrl1.checkBoxIPAddrMask.Checked = fqObj.IPAddressMask;
                this.findInProjFavCtrl1.checkBoxMAC.Checked = fqObj.MACAddress;
                this.projSearchOptionsCtrl1.checkBoxMatchCase.Checked = fqObj.MatchCase;
                this.projSearchOptionsCtrl1.checkBoxMatchWord.Checked = fqObj.MatchWholeWord;
                this.projSearchOptionsCtrl1.checkBoxLookInChilds.Checked = fqObj.LookInChildren;
            }
        }

        public virtual void UpdateButtons()
        {
            // The rules are checked in order, and the first failing one disables Find and returns.
            // Advanced depends only on an active application and project.
            DxAPI.Application app = DxAPI.Application.ActiveApplication;
            if (app == null)
            {
                findAdvancedButtonsCtrl1.buttonFind.Enabled = false;
                findAdvancedButtonsCtrl1.buttonAdvanced.Enabled = false;
                return;
            }

            DxAPI.Project project = app.ActiveProject;
            findAdvancedButtonsCtrl1.buttonAdvanced.Enabled = (project != null);
            if (project == null)
            {
                findAdvancedButtonsCtrl1.buttonFind.Enabled = false;
                return;
            }

            // An open advanced form disables Find but leaves Advanced as it was set above.
            bool bAdvancedFormExists = AdvancedFindForm.IsAdvancedFormExists();
            if (bAdvancedFormExists)
            {
                findAdvancedButtonsCtrl1.FindButton.Enabled = false;
                return;
            }

            // The network boxes count toward "some option checked" only in FindInProject. In any
            // other subclass, a panel with only Host name checked keeps Find disabled.
            bool bInProj = this is FindInProject;
            //Disable the Find button when no options checked
            if (!findInProjFavCtrl1.checkBoxPartNum.Checked
                && !findInProjFavCtrl1.checkBoxName.Checked
                && !findInProjFavCtrl1.checkBoxVendor.Checked
                && !findInProjFavCtrl1.checkBoxDescription.Checked
                && !(bInProj && findInProjFavCtrl1.checkBoxHostName.Checked)
                && !(bInProj && findInProjFavCtrl1.checkBoxIPAddrMask.Checked)
                && !(bInProj && findInProjFavCtrl1.checkBoxMAC.Checked))
            {
                findAdvancedButtonsCtrl1.buttonFind.Enabled = false;
                return;
            }
            else if (findWhatCtrl2.comboBoxFindWhat.Text.Equals(string.Empty))
            {
                findAdvancedButtonsCtrl1.buttonFind.Enabled = false;
                return;
            }

            //HOST NAME, IP ADDR MASK and MAC ADDR is available for setting in ProjectAndFavorites only
            if (this is FindInProject)
            {
                if (findInProjFavCtrl1.checkBoxHostName.Checked 
                    || findInProjFavCtrl1.checkBoxIPAddrMask.Checked
                    || findInProjFavCtrl1.checkBoxMAC.Checked)
                {
                    findAdvancedButtonsCtrl1.buttonFind.Enabled = true;
                }
            }

            // Reached once at least one counted field is checked and the text is non-empty.
            findAdvancedButtonsCtrl1.buttonFind.Enabled = true;
        }

        /// <summary>
        /// Pass-throughs to the checkbox control's show settings for the network fields.
        /// </summary>
        public bool ShowHostName
        {
            get { return findInProjFavCtrl1.ShowHostName; }
            set
            {
                findInProjFavCtrl1.ShowHostName = value;
            }
        }
        public bool ShowIPAddrMask
        {
            get { return findInProjFavCtrl1.ShowIPAddrMask; }
            set
            {
                findInProjFavCtrl1.ShowIPAddrMask = value;
            }
        }
        public bool ShowMACAddr
        {
            get { return findInProjFavCtrl1.ShowMACAddr; }
            set
            {
                findInProjFavCtrl1.ShowMACAddr = value;
            }
        }

        public void HideControls()
        {
            findWhatCtrl2.HideControls();
        }

        public override void Activate()
        {
            // Activation puts keyboard focus in the find-what box when it exists.
            if (this.findWhatCtrl2 != null && this.findWhatCtrl2.comboBoxFindWhat != null)
            {
                findWhatCtrl2.comboBoxFindWhat.Focus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.findWhatCtrl2 = new FindWhatCtrl();
            this.findInProjFavCtrl1 = new FindInProjFavCtrl();
            this.projSearchOptionsCtrl1 = new ProjSearchOptionsCtrl();
            this.customOptionsCtrl2 = new CustomOptionsCtrl();
            this.resultsOptionsCtrl2 = new ResultsOptionsCtrl();
            this.findAdvancedButtonsCtrl1 = new FindAdvancedButtonsCtrl();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.findWhatCtrl2);
            this.flowLayoutPanel1.Controls.Add(this.findInProjFavCtrl1);
            this.flowLayoutPanel1.Controls.Add(this.projSearchOptionsCtrl1);
            this.flowLayoutPanel1.Controls.Add(this.customOptionsCtrl2);
            this.flowLayoutPanel1.Controls.Add(this.resultsOptionsCtrl2);
            this.flowLayoutPanel1.Controls.Add(this.findAdvancedButtonsCtrl1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(249, 576);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // findWhatCtrl2
            // 
            this.findWhatCtrl2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.findWhatCtrl2.AutoSize = true;
            this.findWhatCtrl2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.findWhatCtrl2.Location = new System.Drawing.Point(4, 4);
            this.findWhatCtrl2.Margin = new System.Windows.Forms.Padding(4);
            this.findWhatCtrl2.Name = "findWhatCtrl2";
            this.findWhatCtrl2.Size = new System.Drawing.Size(238, 49);
            this.findWhatCtrl2.TabIndex = 6;
            // 
            // findInProjFavCtrl1
            // 
            this.findInProjFavCtrl1.AutoSize = true;
            this.findInProjFavCtrl1.Location = new System.Drawing.Point(4, 61);
            this.findInProjFavCtrl1.Margin = new System.Windows.Forms.Padding(4);
            this.findInProjFavCtrl1.Name = "findInProjFavCtrl1";
            this.findInProjFavCtrl1.ShowHostName = true;
            this.findInProjFavCtrl1.ShowIPAddrMask = true;
            this.findInProjFavCtrl1.ShowMACAddr = true;
            this.findInProjFavCtrl1.Size = new System.Drawing.Size(229, 114);
            this.findInProjFavCtrl1.TabIndex = 7;
            // 
            // projSearchOptionsCtrl1
            // 
            this.projSearchOptionsCtrl1.AutoSize = true;
            this.projSearchOptionsCtrl1.Location = new System.Drawing.Point(4, 183);
            this.projSearchOptionsCtrl1.Margin = new System.Windows.Forms.Padding(4);
            this.projSearchOptionsCtrl1.Name = "projSearchOptionsCtrl1";
            this.projSearchOptionsCtrl1.Size = new System.Drawing.Size(126, 91);
            this.projSearchOptionsCtrl1.TabIndex = 8;
            // 
            // customOptionsCtrl2
            // 
            this.customOptionsCtrl2.Location = new System.Drawing.Point(4, 282);
            this.customOptionsCtrl2.Margin = new System.Windows.Forms.Padding(4);
            this.customOptionsCtrl2.Name = "customOptionsCtrl2";
            this.customOptionsCtrl2.Size = new System.Drawing.Size(238, 108);
            this.customOptionsCtrl2.TabIndex = 9;
            // 
            // resultsOptionsCtrl2
            // 
            this.resultsOptionsCtrl2.AutoSize = true;
            this.resultsOptionsCtrl2.Location = new System.Drawing.Point(4, 398);
            this.resultsOptionsCtrl2.Margin = new System.Windows.Forms.Padding(4);
            this.resultsOptionsCtrl2.Name = "resultsOptionsCtrl2";
            this.resultsOptionsCtrl2.Size = new System.Drawing.Size(103, 70);
            this.resultsOptionsCtrl2.TabIndex = 10;
            // 
            // findAdvancedButtonsCtrl1
            // 
            this.findAdvancedButtonsCtrl1.AutoSize = true;
            this.findAdvancedButtonsCtrl1.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.findAdvancedButtonsCtrl1.Margin = new System.Windows.Forms.Padding(4);
            this.findAdvancedButtonsCtrl1.Name = "findAdvancedButtonsCtrl1";
            this.findAdvancedButtonsCtrl1.ShowAdvancedButton = true;
            this.findAdvancedButtonsCtrl1.TabIndex = 11;
            // 
            // FindInProjectAndFavorites
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "FindInProjectAndFavorites";
            this.Size = new System.Drawing.Size(249, 576);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
