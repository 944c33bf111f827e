/*
 * Builds a dialog that maps column headers read from a report file to fields of an object related
 * to a chosen Salesforce base object. InitMappingDialog fills the target combo with related
 * objects and fills the lower grid with report headers taken from an XML block inside the report.
 * In edit mode it then reloads a saved mapping. Picking a target fills the upper grid with that
 * object's fields. Dragging a field onto a header row assigns it and takes it out of the upper
 * grid, and clearing a mapping puts it back using the metadata held in _selectedSfObjectFields. OK
 * turns the mapped rows into a CustomLineItemInfo for the customizer's data manager and reports
 * the chosen target through RelatedObjectName.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using SalesforceConnector;
using SalesforceConnectorDesktopUtils.Customizer;
using SalesforceConnector.SalesforceWebService;
using JalreTix;

namespace SalesforceConnectorDesktopUtils.Customizer
{
    public class FormCustomLineItemMapping : Form
    {
        /// <summary>
        /// Set by InitMappingDialog; when true, a saved mapping is loaded and ButtonOK_Click skips
        /// its already-mapped check.
        /// </summary>
        bool _editMode;
        string _sysXmlPath = "";//get it from Customizer's custom event
        /// <summary>
        /// Made absolute in InitMappingDialog when given as a bare relative name, and stored as the
        /// report path of the saved mapping.
        /// </summary>
        string _reportPath = "";
        string _baseObjectName = "";
        /// <summary>
        /// Cleared by InitExcelFields when the report lacks the XML markers; InitMappingDialog then
        /// returns false and IsValidReport exposes it.
        /// </summary>
        bool _validReport = true;
        private static bool _drawFlyingColumn = false;
        /// <summary>
        /// Field metadata of the current target keyed by field name; replaced on each target
        /// change. AddItemToDataGridViewSalesforceFields looks returned fields up here, so it must
        /// hold every name that can sit in the mapping column.
        /// </summary>
        SortedDictionary<string, SfFieldInfo> _selectedSfObjectFields = new SortedDictionary<string, SfFieldInfo>();
        int _selectedFlyingRow = -1;
        FormFlyingColumn _formFlyingColumn = new FormFlyingColumn();
        /// <summary>
        /// Opened on a mapping row header; its Tag carries the clicked row index for
        /// DeleteRowContextMenu.
        /// </summary>
        ContextMenu _contextMenu = new ContextMenu();
        MenuItem _mi;
        /// <summary>
        /// Result for the caller: the saved target on success, emptied when the user leaves without
        /// mapping or declines replacing an existing mapping.
        /// </summary>
        string _selectedObjectName = "";
        /// <summary>
        /// Last combo value acted on; lets the change handler ignore reselecting the same item and
        /// restore the selection when a duplicate target is refused.
        /// </summary>
        string _prevSelectedCustomObject = "";
        /// <summary>
        /// Target whose mapping was loaded in edit mode; if OK saves a different target, this one's
        /// stored mapping is removed.
        /// </summary>
        string _loadedCustomObject = "";
        /// <summary>
        /// Targets already mapped to other reports, refused in the combo handler; may be null,
        /// which disables that check.
        /// </summary>
        List<string> _selectedTargetObjects;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label LabelSelectedBaseObject;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label LabelSelectedReport;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBoxRelatedCustomObjects;
        private System.Windows.Forms.DataGridView dataGridViewSalesforceFields;
        private System.Windows.Forms.DataGridView dataGridViewMapping;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button ButtonClear;
        /// <summary>
        /// Name, Label and Type are the upper grid's columns, also looked up by those names when
        /// rows are filled; inside this class the field Name hides the form's inherited Name
        /// property.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn Label;
        private System.Windows.Forms.DataGridViewTextBoxColumn Type;
        /// <summary>
        /// Mapping grid column 0 holds the report header and column 1 the assigned Salesforce field
        /// name; code throughout indexes cells by these positions.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn ReportColumnHeader;
        private System.Windows.Forms.DataGridViewTextBoxColumn SalesforceFieldName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEmpty;

        public string BaseObjectName
        {
            get { return _baseObjectName; }
        }

        public string RelatedObjectName
        {
            get { return this._selectedObjectName; }
            set { this._selectedObjectName = value; }
        }

        /// <summary>
        /// Reads the system XML path before building the controls. Only column 0 of each grid is
        /// sortable, and only programmatically, so the explicit Sort calls by column 0 decide all
        /// row order.
        /// </summary>
        public FormCustomLineItemMapping()
        {
            _sysXmlPath = QuaraVo.ui.customizer.FormCustomizerBase.Context.SystemXmlPath;
            InitializeComponent();
            _formFlyingColumn.Visible = false;
            this.dataGridViewSalesforceFields.Columns[0].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewSalesforceFields.Columns[1].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewSalesforceFields.Columns[2].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;

            this.dataGridViewMapping.Columns[0].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewMapping.Columns[1].SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;

            _mi = new MenuItem("Delete Row", new EventHandler(DeleteRowContextMenu));
            _contextMenu.MenuItems.Add(_mi);
        }


        /// <summary>
        /// Must run before the dialog is shown, and its order matters: the combo has to be filled
        /// before LoadData selects an item, and the header rows have to exist before LoadData
        /// matches saved mappings to them. A path with no colon that does not exist as given is
        /// joined to BinPath, e.g. "quote.rpt" becomes BinPath\quote.rpt. Returns false for a
        /// report without the XML markers; otherwise true, loading saved data only in edit mode
        /// with a non-empty object name.
        /// </summary>
        public bool InitMappingDialog(string reportPath, string baseObjectName, string customObjectName, bool editMode, List<string> selectedTargetObjects)
        {
            this._reportPath = reportPath;
            this._baseObjectName = baseObjectName;
            this._editMode = editMode;
            _selectedTargetObjects = selectedTargetObjects;

            if (this._reportPath.IndexOf(":") < 0 && !File.Exists(this._reportPath))
            {//no drive letter
                this._reportPath = QuaraVo.ui.customizer.FormCustomizerBase.Context.BinPath + "\\" + this._reportPath;
            }
            FileInfo fileInfo = new FileInfo(this._reportPath);
            this.LabelSelectedReport.Text = fileInfo.Name;
            this.LabelSelectedBaseObject.Text = this._baseObjectName;

            InitRelatedCustomObjectCombo();

            InitExcelFields();
            if (!this._validReport)
            {
                return false;
            }

            if (!string.IsNullOrEmpty(customObjectName) && this._editMode)
            {
                LoadData(customObjectName);
            }
            return true;
        }

        /// <summary>
        /// Clears the mapping of the row whose index CellMouseClick stored in the menu's Tag; any
        /// exception is logged and the grid is left as is.
        /// </summary>
        private void DeleteRowContextMenu(object sender, EventArgs e)
        {
            try
            {
                int idx = Convert.ToInt32(_contextMenu.Tag.ToString());
                InnerDeleteRow(idx);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
            }
        }

        /// <summary>
        /// ColumnIndex -1 is the row header, which opens the Delete Row menu at the cursor except
        /// on the new-row placeholder; clicking a data cell resets its background to white.
        /// </summary>
        private void dataGridViewMapping_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            if (e.ColumnIndex == -1)
            {
                if (this.dataGridViewMapping.Rows[e.RowIndex].IsNewRow)
                {
                    return;
                }
                this._contextMenu.Tag = e.RowIndex;
                this._contextMenu.Show(this.dataGridViewMapping, (sender as DataGridView).PointToClient(Cursor.Position));
            }
            else
            {
                this.dataGridViewMapping.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Setting SelectedItem raises the combo's change handler, which fills the fields grid and
        /// blanks the mapping column, so it has to happen before the saved pairs are applied. Each
        /// saved pair moves its field out of the upper grid and into the header's row. A stored
        /// catalog number column is restored as a ProductCode mapping. If no saved info exists,
        /// only the selection is made.
        /// </summary>
        private void LoadData(string customObjectName)
        {
            this._loadedCustomObject = customObjectName;
            this.comboBoxRelatedCustomObjects.SelectedItem = customObjectName;
            CustomizerDataManager.CustomLineItemInfo clii = (FormCustomizer.GetCustomizer(_sysXmlPath).DataManager as CustomizerDataManager).GetCustomLineItemInfo(this._baseObjectName, customObjectName);
            if (clii == null)
            {
                return;
            }

            foreach (string key in clii.Mapping.Keys)
            {
                RemoveFromSfFieldsGrid(clii.Mapping[key]);
                AddToMappingGrid(key, clii.Mapping[key]);
            }
            if (!string.IsNullOrEmpty(clii.LineItemCatalogNumberColumnName))
            {
                RemoveFromSfFieldsGrid("ProductCode");
                AddToMappingGrid(clii.LineItemCatalogNumberColumnName, "ProductCode");
            }
        }

        /// <summary>
        /// Writes the field into column 1 of every row whose header equals excelField; a header
        /// with no row changes nothing.
        /// </summary>
        private void AddToMappingGrid(string excelField, string sfFieldName)
        {
            foreach (DataGridViewRow r in this.dataGridViewMapping.Rows)
            {
                if (r.Cells[0].Value.ToString() == excelField)
                {
                    r.Cells[1].Value = sfFieldName;
                }
            }
            this.dataGridViewMapping.Refresh();
        }

        /// <summary>
        /// Removes only the first row with that name and returns at once, which also ends the loop
        /// before the modified collection is enumerated further; no match leaves the grid
        /// unchanged.
        /// </summary>
        private void RemoveFromSfFieldsGrid(string sfFieldName)
        {
            foreach (DataGridViewRow r in this.dataGridViewSalesforceFields.Rows)
            {
                if (r.Cells[0].Value.ToString() == sfFieldName)
                {
                    this.dataGridViewSalesforceFields.Rows.Remove(r);

                    this.dataGridViewSalesforceFields.Refresh();
                    return;
                }
            }
        }

        public bool IsValidReport
        {
            get { return _validReport; }
        }

        /// <summary>
        /// Reads the whole report and keeps the text between the markers, e.g.
        /// "..&lt;?beginxml?&gt;&lt;r&gt;&lt;bomField
        /// name=\"Qty\"/&gt;&lt;/r&gt;&lt;?endxml?&gt;.." yields "&lt;r&gt;&lt;bomField
        /// name=\"Qty\"/&gt;&lt;/r&gt;", which adds a row "Qty". Newlines are stripped before
        /// parsing, and malformed XML makes LoadXml throw an XmlException that this method does not
        /// catch. Names equal to "BLANK" after trimming, or to "finalprice1" in any case, get no
        /// row. Rows end sorted by header.
        /// </summary>
        private void InitExcelFields()
        {
            string s = File.ReadAllText(this._reportPath);
            int nIdxOfBeginXML = s.IndexOf("<?beginxml?>");
            int nIdxOfEndXML = s.IndexOf("<?endxml?>");
            if (nIdxOfBeginXML == -1 || nIdxOfEndXML == -1)
            {
                MessageBox.Show(FormCustomizer.GetCustomizer(_sysXmlPath), "Report " + this._reportPath + " cannot be mapped. Please select another report.", "Incompatible File", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _validReport = false;
                return;
            }
            string sXml = s.Substring(nIdxOfBeginXML + "<?beginxml?>".Length, nIdxOfEndXML - (nIdxOfBeginXML + "<?beginxml?>".Length));

            sXml = sXml.Replace("\n", "");
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(sXml);
            XmlNodeList nlBomFields = xml.DocumentElement.GetElementsByTagName("bomField");
            foreach (XmlNode xn in nlBomFields)
            {
                XmlAttribute attr = xn.Attributes["name"];
                if (attr.InnerText.ToString().Trim() == "BLANK" || attr.InnerText.ToString().ToLower() == "finalprice1")
                {
                    continue;
                }
                int nRow = this.dataGridViewMapping.Rows.Add();
                this.dataGridViewMapping.Rows[nRow].Cells[0].Value = attr.InnerText.ToString();
            }
            this.dataGridViewMapping.Sort(this.dataGridViewMapping.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
        }

        /// <summary>
        /// Lists the related objects in key order, leaving out the base object itself, then appends
        /// the line item object last when the base object has one.
        /// </summary>
        void InitRelatedCustomObjectCombo()
        {
            SortedDictionary<string, ChildRelationship> relationship = (FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore).ObjectsManager.GetRelatedObjects(this._baseObjectName);
            this.comboBoxRelatedCustomObjects.Items.Clear();
            foreach (string key in relationship.Keys)
            {
                if (key == this._baseObjectName)
                {
                    continue;
                }
                else
                {
                    this.comboBoxRelatedCustomObjects.Items.Add(key);
                }
            }
            string lineItemObjectName = "";
            bool hasLineItem = (FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore).ObjectsManager.HasLineItem(this._baseObjectName, out lineItemObjectName);
            if (hasLineItem)
                this.comboBoxRelatedCustomObjects.Items.Add(lineItemObjectName);
        }

        /// <summary>
        /// Ignores a cleared selection or a repeat of the previous one. A target already mapped to
        /// another report is refused and the old selection restored; that restore raises this
        /// handler again, which returns at the first check because it matches the previous value.
        /// Otherwise it reloads the upper grid, skipping names containing a dot and calculated
        /// fields, then blanks every mapping cell because earlier assignments referred to the old
        /// target's fields. Exceptions close the dialog and go to the customizer's error handler.
        /// </summary>
        private void comboBoxRelatedCustomObjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.comboBoxRelatedCustomObjects.SelectedItem == null || this.comboBoxRelatedCustomObjects.SelectedItem.ToString() == this._prevSelectedCustomObject)
                {
                    return;
                }
                if (_selectedTargetObjects != null && _selectedTargetObjects.Contains(this.comboBoxRelatedCustomObjects.SelectedItem.ToString()))
                {
                    MessageBox.Show(this, "Target object is already mapped to another report.", "Duplicate Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    this.comboBoxRelatedCustomObjects.SelectedItem = string.IsNullOrEmpty(this._prevSelectedCustomObject) ? null : this._prevSelectedCustomObject;
                    this.comboBoxRelatedCustomObjects.SelectedText = "";
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;

                if ((sender as ComboBox).SelectedItem == null)
                {
                    return;
                }
                string relatedChildName = (sender as ComboBox).SelectedItem.ToString();

                // The saved mapping of the previously loaded target is removed only when OK is
                // clicked, so closing without saving keeps it.
                // These two targets show a fixed list of fields instead of the object's full field
                // list.
                if (relatedChildName == "QuoteLineItem")
                {
                    _selectedSfObjectFields = new SortedDictionary<string, SfFieldInfo>();
                    _selectedSfObjectFields.Add("Discount", new SfFieldInfo("Discount", "Discount", "percent"));
                    _selectedSfObjectFields.Add("Quantity", new SfFieldInfo("Quantity", "Quantity", "double"));
                    _selectedSfObjectFields.Add("ProductCode", new SfFieldInfo("ProductCode", "ProductCode", "string"));
                }
                else if (relatedChildName == "OpportunityLineItem")
                {
                    _selectedSfObjectFields = new SortedDictionary<string, SfFieldInfo>();
                    _selectedSfObjectFields.Add("Quantity", new SfFieldInfo("Quantity", "Quantity", "double"));
                    _selectedSfObjectFields.Add("ProductCode", new SfFieldInfo("ProductCode", "ProductCode", "string"));
                }
                else
                {
                    _selectedSfObjectFields = null;
                    _selectedSfObjectFields = (FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore).ObjectsManager.GetObjectFields(relatedChildName);
                }
                // Old target's rows are dropped before the new list is written, so the grid only
                // ever shows one object's fields.
                this.dataGridViewSalesforceFields.Rows.Clear();
                foreach (SfFieldInfo sfi in _selectedSfObjectFields.Values)
                {
                    if (sfi.Name.IndexOf(".") >= 0 || sfi.IsCalculatedField)//filter out cross reference fields
                    {
                        continue;
                    }
                    int row = this.dataGridViewSalesforceFields.Rows.Add();
                    dataGridViewSalesforceFields.Rows[row].Cells["Name"].Value = sfi.Name;
                    dataGridViewSalesforceFields.Rows[row].Cells["Label"].Value = sfi.Label;
                    dataGridViewSalesforceFields.Rows[row].Cells["Type"].Value = sfi.Type;
                }
                dataGridViewSalesforceFields.Sort(this.dataGridViewSalesforceFields.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
                this.dataGridViewSalesforceFields.Refresh();
                foreach (DataGridViewRow dgvr in this.dataGridViewMapping.Rows)
                {
                    dgvr.Cells[1].Value = "";
                }
            }
            catch (Exception ex)
            {
                this.CloseInException();
                FormCustomizer.GetCustomizer(_sysXmlPath).HandleErrorException(ex);
            }
            finally
            {
                // Runs even after an early return, so the value is kept in step with the combo for
                // the next change.
                if (this.comboBoxRelatedCustomObjects.SelectedItem != null)
                {
                    this._prevSelectedCustomObject = this.comboBoxRelatedCustomObjects.SelectedItem.ToString();
                }
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Kept as its own method so FormClosing can find its name on the call stack and close
        /// without the confirmation prompt.
        /// </summary>
        void CloseInException()
        {
            this.Close();
        }

        /// <summary>
        /// Line item targets are validated strictly: any field left in the upper grid counts as
        /// unmapped. With Quantity mapped for QuoteLineItem, the message reads "Mapping fields
        /// (Discount, ProductCode) is mandatory", and with a single leftover the singular wording
        /// is used. Other targets need at least one mapped row. Answering Yes closes without saving
        /// and with an empty RelatedObjectName, and No keeps the dialog open. The close here skips
        /// the prompt because FormClosing sees this method on the stack.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            bool bHasMappingInfo = false;
            bool forceValidate = false;
            if (comboBoxRelatedCustomObjects.SelectedItem == null)
            {
                return;
            }
            StringBuilder missing = new StringBuilder();
            if (this.comboBoxRelatedCustomObjects.SelectedItem.ToString() == "QuoteLineItem" || this.comboBoxRelatedCustomObjects.SelectedItem.ToString() == "OpportunityLineItem")
            {
                forceValidate = true;
                bHasMappingInfo = true;
            }
            if (!forceValidate)
            {
                foreach (DataGridViewRow dgvr in this.dataGridViewMapping.Rows)
                {
                    if (dgvr.Cells[1].Value != null && !string.IsNullOrEmpty(dgvr.Cells[1].Value.ToString()))
                    {
                        bHasMappingInfo = true;
                        break;
                    }
                }
            }
            else
            {
                foreach (DataGridViewRow dgvr in this.dataGridViewSalesforceFields.Rows)
                {
                    if (dgvr.Cells[0].Value != null && !string.IsNullOrEmpty(dgvr.Cells[0].Value.ToString()))
                    {
                        if (missing.Length > 0)
                        {
                            missing.Append(", ");
                        }
                        missing.Append(dgvr.Cells[0].Value.ToString());
                        bHasMappingInfo = false;
                    }
                }
            }
            if (!bHasMappingInfo)
            {
                string message = "";
                if (!forceValidate)
                {
                    message = "Fields mapping is mandatory. Do you wish to continue?";
                }
                else
                {
                    if (missing.ToString().IndexOf(",") >= 0)
                    {
                        message = "Mapping fields (" + missing.ToString() + ") is mandatory. Do you wish to continue?";
                    }
                    else
                    {
                        message = "Mapping field " + missing.ToString() + " is mandatory. Do you wish to continue?";
                    }
                }
                if (MessageBox.Show(this, message, "Mapping", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                this._selectedObjectName = "";
                this.Close();
                return;
            }
            // Outside edit mode, an existing mapping of this base object and target for the same
            // report is first removed if the user agrees. If the user declines, the dialog stays
            // open with an empty result name.
            if (!this._editMode && (FormCustomizer.GetCustomizer(_sysXmlPath).DataManager as CustomizerDataManager).CheckIfCustomLineItemAlreadyMapped(this._baseObjectName, this.comboBoxRelatedCustomObjects.SelectedItem.ToString(), this._reportPath))
            {
                string message = "The object '" + this.comboBoxRelatedCustomObjects.SelectedItem.ToString() + "' is already mapped" +
                    " for salesforce.com object '" + this._baseObjectName + "'.Would you like to remove the exiting mapping info?";
                if (MessageBox.Show(this, message, "Mapping", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    this._selectedObjectName = "";
                    return;
                }
                (FormCustomizer.GetCustomizer(_sysXmlPath).DataManager as CustomizerDataManager).RemoveCustomLineItemMappingInfo(this._baseObjectName, this.comboBoxRelatedCustomObjects.SelectedItem.ToString());                
            }
            // Rows with an empty header or field are skipped. For the two line item targets, the
            // row mapped to ProductCode is stored as the catalog number column instead of in
            // Mapping, matching how LoadData restores it.
            CustomizerDataManager.CustomLineItemInfo li = new CustomizerDataManager.CustomLineItemInfo();
            li.ReportFilePath = this._reportPath;
            li.SfBaseObject = this._baseObjectName;
            li.SfRelatedObject = this.comboBoxRelatedCustomObjects.SelectedItem.ToString();
            foreach (DataGridViewRow dgvr in this.dataGridViewMapping.Rows)
            {
                if (dgvr.Cells[0].Value == null || string.IsNullOrEmpty(dgvr.Cells[0].Value.ToString()) || dgvr.Cells[1].Value == null ||string.IsNullOrEmpty(dgvr.Cells[1].Value.ToString()))
                {
                    continue;
                }
                if (li.SfRelatedObject == "OpportunityLineItem" || li.SfRelatedObject == "QuoteLineItem")
                {
                    if (dgvr.Cells[1].Value.ToString() == "ProductCode")
                    {
                        li.LineItemCatalogNumberColumnName = dgvr.Cells[0].Value.ToString();
                        continue;
                    }
                }
                li.Mapping.Add(dgvr.Cells[0].Value.ToString(), dgvr.Cells[1].Value.ToString());
            }
            // In edit mode, switching to another target removes the loaded target's stored mapping
            // before the new one is added.
            if (!string.IsNullOrEmpty(this._loadedCustomObject) && this._loadedCustomObject != li.SfRelatedObject)
            {
                (FormCustomizer.GetCustomizer(_sysXmlPath).DataManager as CustomizerDataManager).RemoveCustomLineItemMappingInfo(this._baseObjectName, this._loadedCustomObject);
            }
            (FormCustomizer.GetCustomizer(_sysXmlPath).DataManager as CustomizerDataManager).AddCustomLineItemInfo(li);
            // Sets the result name and an OK DialogResult only on this successful save path.
            this._selectedObjectName = this.comboBoxRelatedCustomObjects.SelectedItem.ToString();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void DrawSelectedCell()
        {
        }

        /// <summary>
        /// A drag starts while the left button moves over any cell of the upper grid and carries
        /// that row's field name with a Copy effect; DoDragDrop returns when the drop ends.
        /// </summary>
        private void dataGridViewSalesforceFields_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                DataGridView.HitTestInfo ht = this.dataGridViewSalesforceFields.HitTest(e.X, e.Y);
                if (ht.RowIndex >= 0 && ht.RowIndex >= 0 && ht.ColumnIndex >= 0)
                {
                    string sDraggedField = (string)this.dataGridViewSalesforceFields.Rows[ht.RowIndex].Cells[0].Value;
                    if (sDraggedField != null)
                    {
                        this.dataGridViewSalesforceFields.DoDragDrop(sDraggedField, DragDropEffects.Copy);
                    }
                }
            }
        }

        /// <summary>
        /// Accepting Copy here lets the mapping grid receive the drop.
        /// </summary>
        private void dataGridViewMapping_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        private void dataGridViewSalesforceFields_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Drop coordinates are on screen, so they are converted to the grid's client area first; a
        /// drop outside a cell is ignored, and a drop on any column writes to column 1. A field
        /// that was already there goes back to the upper grid before the dragged one is removed.
        /// For example, dropping Discount on a row holding Quantity leaves Discount in the row,
        /// puts Quantity back into the upper grid, takes Discount out and re-sorts.
        /// </summary>
        private void dataGridViewMapping_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(string)))
            {
                Point p = dataGridViewMapping.PointToClient(new Point(e.X, e.Y));
                DataGridView.HitTestInfo ht = dataGridViewMapping.HitTest(p.X, p.Y);
                if (ht.RowIndex < 0 || ht.ColumnIndex < 0)
                {
                    return;
                }
                string stringDraggedVal = (string)e.Data.GetData(typeof(string));
                string existingValue = "";
                if (this.dataGridViewMapping.Rows[ht.RowIndex].Cells[1].Value != null && !string.IsNullOrEmpty(this.dataGridViewMapping.Rows[ht.RowIndex].Cells[1].Value.ToString()))
                {
                    existingValue = this.dataGridViewMapping.Rows[ht.RowIndex].Cells[1].Value.ToString();
                }
                this.dataGridViewMapping.Rows[ht.RowIndex].Cells[1].Value = stringDraggedVal;
                _drawFlyingColumn = false;
                _selectedFlyingRow = -1;
                AddItemToDataGridViewSalesforceFields(existingValue);//try and reinsert the existing value, if any
                foreach (DataGridViewRow dvr in this.dataGridViewSalesforceFields.Rows)
                {
                    if (dvr.Cells[0].Value.ToString() == stringDraggedVal)
                    {
                        this.dataGridViewSalesforceFields.Rows.Remove(dvr);
                        dataGridViewSalesforceFields.Sort(this.dataGridViewSalesforceFields.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
                        this.dataGridViewSalesforceFields.Refresh();
                        break;
                    }
                }
            }
        }

        private void dataGridViewSalesforceFields_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void dataGridViewSalesforceFields_MouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Always cancels the removal so header rows stay in the grid; a row that has a mapping
        /// only loses its field, which returns to the upper grid.
        /// </summary>
        private void dataGridViewMapping_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            e.Cancel = true;
            if (e.Row.Cells[1].Value != null && !string.IsNullOrEmpty(e.Row.Cells[1].Value.ToString()))
            {
                this.InnerDeleteRow(e.Row.Index);
            }
        }

        /// <summary>
        /// Returns the field to the upper grid before blanking the cell. An empty value is ignored
        /// by the add step. A null value or a bad index throws, and that exception is swallowed,
        /// leaving the row unchanged.
        /// </summary>
        void InnerDeleteRow(int idx)
        {
            try
            {
                DataGridViewRow row = dataGridViewMapping.Rows[idx];
                string fieldName = row.Cells[1].Value.ToString();
                this.AddItemToDataGridViewSalesforceFields(fieldName);
                row.Cells[1].Value = "";
            }
            catch (Exception)
            {
            }
        }

        private void dataGridViewMapping_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// An empty name does nothing. A name missing from _selectedSfObjectFields makes the
        /// SortedDictionary indexer throw KeyNotFoundException. The re-sort keeps the grid ordered
        /// by name after the row is appended.
        /// </summary>
        private void AddItemToDataGridViewSalesforceFields(string sfFieldName)
        {
            if (!string.IsNullOrEmpty(sfFieldName))
            {
                SfFieldInfo sffi = _selectedSfObjectFields[sfFieldName];
                int row = dataGridViewSalesforceFields.Rows.Add();
                dataGridViewSalesforceFields.Rows[row].Cells[0].Value = sffi.Name;
                dataGridViewSalesforceFields.Rows[row].Cells[1].Value = sffi.Label;
                dataGridViewSalesforceFields.Rows[row].Cells[2].Value = sffi.Type;

                dataGridViewSalesforceFields.Refresh();
                dataGridViewSalesforceFields.Sort(this.dataGridViewSalesforceFields.Columns[0], System.ComponentModel.ListSortDirection.Ascending);
            }
        }

        /// <summary>
        /// Clearing the combo raises the change handler, which returns early on null without
        /// updating the previous value, so it is reset here; otherwise picking the same target
        /// again would be ignored and leave the grids empty.
        /// </summary>
        private void ButtonClear_Click(object sender, EventArgs e)
        {
            this.comboBoxRelatedCustomObjects.SelectedItem = null;
            this.dataGridViewSalesforceFields.Rows.Clear();
            foreach (DataGridViewRow dgvr in this.dataGridViewMapping.Rows)
            {
                if (dgvr.Cells[1] != null && dgvr.Cells[1].Value != null)
                {
                    dgvr.Cells[1].Value = "";
                }
            }
            this._prevSelectedCustomObject = "";
        }

        /// <summary>
        /// Applies only to user-initiated closes. It reads the call stack text to spot closes
        /// started by CloseInException or ButtonOK_Click and lets those through silently, so
        /// renaming either method would bring back the prompt. Any other close asks first, and
        /// answering No cancels it.
        /// </summary>
        private void FormCustomLineItemMapping_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (Environment.StackTrace.Contains("CloseInException"))
                {//exception - we don't want to show the message
                    return;
                }
                if (Environment.StackTrace.Contains("ButtonOK_Click"))
                {
                    return;
                }
                string message = "You chose to close the Mapping dialog without saving the changes you made.\nWould you like to proceed?";
                if (MessageBox.Show(this, message, "Mapping", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Disposes designer components when disposing, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the controls. The fields grid is read-only with full-row selection and
        /// no user-added or deleted rows. The mapping grid accepts drops, adds no rows, and raises
        /// UserDeletingRow on Delete. The dialog is fixed-size, topmost and centred on its parent.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.LabelSelectedBaseObject = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.LabelSelectedReport = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxRelatedCustomObjects = new System.Windows.Forms.ComboBox();
            this.dataGridViewSalesforceFields = new System.Windows.Forms.DataGridView();
            this.Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Label = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewMapping = new System.Windows.Forms.DataGridView();
            this.ReportColumnHeader = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SalesforceFieldName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnEmpty = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label7 = new System.Windows.Forms.Label();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonClear = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSalesforceFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMapping)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(266, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Match the salesforce.com fields to your report columns.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Base Object:";
            // 
            // LabelSelectedBaseObject
            // 
            this.LabelSelectedBaseObject.AutoSize = true;
            this.LabelSelectedBaseObject.Location = new System.Drawing.Point(128, 46);
            this.LabelSelectedBaseObject.Name = "LabelSelectedBaseObject";
            this.LabelSelectedBaseObject.Size = new System.Drawing.Size(0, 13);
            this.LabelSelectedBaseObject.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 26);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Report Name:";
            // 
            // LabelSelectedReport
            // 
            this.LabelSelectedReport.AutoSize = true;
            this.LabelSelectedReport.Location = new System.Drawing.Point(128, 26);
            this.LabelSelectedReport.Name = "LabelSelectedReport";
            this.LabelSelectedReport.Size = new System.Drawing.Size(0, 13);
            this.LabelSelectedReport.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 66);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(75, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "Target Object:";
            // 
            // comboBoxRelatedCustomObjects
            // 
            this.comboBoxRelatedCustomObjects.FormattingEnabled = true;
            this.comboBoxRelatedCustomObjects.Location = new System.Drawing.Point(131, 63);
            this.comboBoxRelatedCustomObjects.Name = "comboBoxRelatedCustomObjects";
            this.comboBoxRelatedCustomObjects.Size = new System.Drawing.Size(172, 21);
            this.comboBoxRelatedCustomObjects.TabIndex = 6;
            this.comboBoxRelatedCustomObjects.SelectedIndexChanged += new System.EventHandler(this.comboBoxRelatedCustomObjects_SelectedIndexChanged);
            // 
            // dataGridViewSalesforceFields
            // 
            this.dataGridViewSalesforceFields.AllowUserToAddRows = false;
            this.dataGridViewSalesforceFields.AllowUserToDeleteRows = false;
            this.dataGridViewSalesforceFields.AllowUserToResizeColumns = false;
            this.dataGridViewSalesforceFields.AllowUserToResizeRows = false;
            this.dataGridViewSalesforceFields.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewSalesforceFields.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewSalesforceFields.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewSalesforceFields.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Name,
            this.Label,
            this.Type});
            this.dataGridViewSalesforceFields.Location = new System.Drawing.Point(7, 90);
            this.dataGridViewSalesforceFields.MultiSelect = false;
            this.dataGridViewSalesforceFields.Name = "dataGridViewSalesforceFields";
            this.dataGridViewSalesforceFields.ReadOnly = true;
            this.dataGridViewSalesforceFields.RowHeadersVisible = false;
            this.dataGridViewSalesforceFields.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewSalesforceFields.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewSalesforceFields.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewSalesforceFields.Size = new System.Drawing.Size(526, 154);
            this.dataGridViewSalesforceFields.TabIndex = 7;
            this.dataGridViewSalesforceFields.DragOver += new System.Windows.Forms.DragEventHandler(this.dataGridViewSalesforceFields_DragOver);
            this.dataGridViewSalesforceFields.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewSalesforceFields_MouseDown);
            this.dataGridViewSalesforceFields.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridViewSalesforceFields_MouseMove);
            this.dataGridViewSalesforceFields.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridViewSalesforceFields_MouseUp);
            // 
            // Name
            // 
            this.Name.HeaderText = "Name";
            this.Name.Name = "Name";
            this.Name.ReadOnly = true;
            // 
            // Label
            // 
            this.Label.HeaderText = "Label";
            this.Label.Name = "Label";
            this.Label.ReadOnly = true;
            // 
            // Type
            // 
            this.Type.HeaderText = "Type";
            this.Type.Name = "Type";
            this.Type.ReadOnly = true;
            // 
            // dataGridViewMapping
            // 
            this.dataGridViewMapping.AllowDrop = true;
            this.dataGridViewMapping.AllowUserToAddRows = false;
            this.dataGridViewMapping.AllowUserToResizeColumns = false;
            this.dataGridViewMapping.AllowUserToResizeRows = false;
            this.dataGridViewMapping.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewMapping.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ReportColumnHeader,
            this.SalesforceFieldName,
            this.ColumnEmpty});
            this.dataGridViewMapping.Location = new System.Drawing.Point(7, 285);
            this.dataGridViewMapping.MultiSelect = false;
            this.dataGridViewMapping.Name = "dataGridViewMapping";
            this.dataGridViewMapping.Size = new System.Drawing.Size(526, 154);
            this.dataGridViewMapping.TabIndex = 8;
            this.dataGridViewMapping.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewMapping_CellMouseClick);
            this.dataGridViewMapping.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridViewMapping_UserDeletingRow);
            this.dataGridViewMapping.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridViewMapping_DragDrop);
            this.dataGridViewMapping.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridViewMapping_DragEnter);
            this.dataGridViewMapping.DragOver += new System.Windows.Forms.DragEventHandler(this.dataGridViewMapping_DragOver);
            // 
            // ReportColumnHeader
            // 
            this.ReportColumnHeader.HeaderText = "Report Column Header";
            this.ReportColumnHeader.Name = "ReportColumnHeader";
            this.ReportColumnHeader.ReadOnly = true;
            // 
            // SalesforceFieldName
            // 
            this.SalesforceFieldName.HeaderText = "Salesforce.com Field Name";
            this.SalesforceFieldName.Name = "SalesforceFieldName";
            this.SalesforceFieldName.ReadOnly = true;
            // 
            // ColumnEmpty
            // 
            this.ColumnEmpty.HeaderText = "";
            this.ColumnEmpty.Name = "ColumnEmpty";
            this.ColumnEmpty.ReadOnly = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Navy;
            this.label7.Location = new System.Drawing.Point(4, 258);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(291, 13);
            this.label7.TabIndex = 9;
            this.label7.Text = "Drag the salesforce.com fields down to the column mapping:";
            // 
            // ButtonOK
            // 
            this.ButtonOK.Location = new System.Drawing.Point(7, 445);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(75, 23);
            this.ButtonOK.TabIndex = 10;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // ButtonClear
            // 
            this.ButtonClear.Location = new System.Drawing.Point(88, 445);
            this.ButtonClear.Name = "ButtonClear";
            this.ButtonClear.Size = new System.Drawing.Size(75, 23);
            this.ButtonClear.TabIndex = 11;
            this.ButtonClear.Text = "Clear";
            this.ButtonClear.UseVisualStyleBackColor = true;
            this.ButtonClear.Click += new System.EventHandler(this.ButtonClear_Click);
            // 
            // FormCustomLineItemMapping
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(538, 471);
            this.Controls.Add(this.ButtonClear);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.dataGridViewMapping);
            this.Controls.Add(this.dataGridViewSalesforceFields);
            this.Controls.Add(this.comboBoxRelatedCustomObjects);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.LabelSelectedReport);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.LabelSelectedBaseObject);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Mapping Dialog";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCustomLineItemMapping_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSalesforceFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMapping)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
