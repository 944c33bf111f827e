/*
 * A wizard screen with one sorted drop-down list for the Landevo object name. LandevoField reads
 * and sets the selection. Validate rejects an empty choice and then asks the SalesforceCore behind
 * FormCustomizer.CRM whether the name passes the Landevo check. Refresh keeps the previous choice
 * only while it is still a key of _relatedObjects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using RenveRix.common;
using QuaraVo.ui.customizer;
using RenveRix.common.xml;
using QuaraVo.ui;
using SalesforceConnector.SalesforceWebService;
using static RenveRix.common.Consts;
using SalesforceConnector;

namespace SalesforceConnectorDesktopUtils.Customizer
{
    /// <summary>
    /// Wizard screen for choosing the Landevo plug-in object. It only checks a selection and never
    /// writes settings, so Save always reports success.
    /// </summary>
    public class LandevoUserControl : UserControl, RenveRix.common.Consts.CustomizerBase.IUserControl
    {
        private SortedDictionary<string, ChildRelationship> _relatedObjects;
        private IContainer components;
        private Label label1;
        private ComboBox comboBoxRelatedObjects;
        /// <summary>
        /// The event is static and starts unsignaled, so one Set from any instance releases every
        /// waiter. It stays signaled until it is reset.
        /// </summary>
        public static ManualResetEvent _mre = new ManualResetEvent(false);
        private bool _isClickFirstTime = true;
        /// <summary>
        /// FilterObjects fills this with the items that fail the Landevo check.
        /// </summary>
        public List<object> _itemsToFilterFromCombo = new List<object>();
        /// <summary>
        /// Nothing in this class assigns the path, and GetCustomizer ignores it once the shared
        /// form exists.
        /// </summary>
        private string _sysXmlPath = "";

        public LandevoUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Nothing fills the combo here, so the lazy loads in the LandevoField setter, the Click
        /// handler and Refresh leave it as it was.
        /// </summary>
        public void InitObjectsCombo()
        {
        }

        public string LandevoField
        {
            get
            {
                if (comboBoxRelatedObjects.SelectedItem == null)
                {
                    return "";
                }

                return comboBoxRelatedObjects.SelectedItem.ToString();
            }
            // A value that is not one of the combo items leaves no selection, so LandevoField then
            // reads back as an empty string.
            set
            {
                if (comboBoxRelatedObjects.Items.Count == 0)
                {
                    InitObjectsCombo();
                }

                comboBoxRelatedObjects.SelectedItem = value;
            }
        }

        /// <summary>
        /// A click resets the invalid highlight to white. If the list is still empty after the lazy
        /// load, a warning says the plug-in is not configured.
        /// </summary>
        private void comboBoxRelatedObjects_Click(object sender, EventArgs e)
        {
            comboBoxRelatedObjects.BackColor = Color.White;

            if (comboBoxRelatedObjects.Items.Count == 0)
            {
                InitObjectsCombo();
            }

            if (comboBoxRelatedObjects.Items.Count == 0)
            {
                MessageBox.Show(FormCustomizer.GetCustomizer(_sysXmlPath), "Your salesforce.com configuration does not include the Landevo plug-in.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }

        /// <summary>
        /// Collects the items that fail the Landevo check and then signals the shared static event.
        /// The combo is not changed here, because removing items while enumerating them would
        /// throw.
        /// </summary>
        private void FilterObjects()
        {
            Cursor.Current = Cursors.WaitCursor;
            foreach (var item in comboBoxRelatedObjects.Items)
            {
                // Null items are skipped, so they are neither checked nor queued.
                if (item != null)
                {
                    if (!(FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore).CheckIsLandevoObject(item.ToString()))
                    {
                        _itemsToFilterFromCombo.Add(item);
                    }
                }
            }

            _mre.Set();
        }

        private void comboBoxRelatedObjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            QuaraVo.ui.customizer.FormCustomizerBase.ValidteControlTextNotEmpty(comboBoxRelatedObjects);
        }

        public bool Save()
        {
            return true;
        }

        /// <summary>
        /// The empty check runs first, so CheckIsLandevoObject is never asked about an empty name.
        /// Both failures paint the combo in the invalid colour. An empty choice shows the shared
        /// validation message; a wrong object shows a warning from resources.
        /// </summary>
        public bool Validate()
        {
            if (string.IsNullOrEmpty(LandevoField))
            {
                this.comboBoxRelatedObjects.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                FormCustomizer.GetCustomizer(_sysXmlPath).ShowValidateMessage();
                return false;
            }

            if (!(FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore).CheckIsLandevoObject(LandevoField))
            {
                this.comboBoxRelatedObjects.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                string messagestr = Helper.Instance.GetResourceKey("LANDEVO_INAPPROPRIATE_OBJECT");
                MessageBox.Show(FormCustomizer.GetCustomizer(_sysXmlPath), messagestr, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The choice is read before InitObjectsCombo so it can be restored. For example, with
        /// "Account" selected and that key in _relatedObjects, the item stays selected; if
        /// _relatedObjects is null or lacks the key, the selection is cleared.
        /// </summary>
        public bool Refresh()
        {
            string curItem = "";
            if (this.comboBoxRelatedObjects.SelectedItem != null)
            {
                curItem = this.comboBoxRelatedObjects.SelectedItem.ToString();
            }

            this.InitObjectsCombo();

            if (this._relatedObjects != null && this._relatedObjects.ContainsKey(curItem))
            {
                this.comboBoxRelatedObjects.SelectedItem = curItem;
            }
            else
            {
                this.comboBoxRelatedObjects.SelectedItem = null;
            }

            return true;
        }


        public bool Show()
        {
            return true;
        }

        public bool RefreshOnLoad
        {
            get
            {
                return false;
            }
        }

        public bool ShowRefreshButton
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Designer components are released only when disposing is true.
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
        /// DropDownList blocks free typing, so the combo can hold only listed items. Sorted keeps
        /// the items alphabetical.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxRelatedObjects = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();

            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Landevo Object Name:";

            this.comboBoxRelatedObjects.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRelatedObjects.FormattingEnabled = true;
            this.comboBoxRelatedObjects.Location = new System.Drawing.Point(134, 0);
            this.comboBoxRelatedObjects.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.comboBoxRelatedObjects.Name = "comboBoxRelatedObjects";
            this.comboBoxRelatedObjects.Size = new System.Drawing.Size(215, 21);
            this.comboBoxRelatedObjects.Sorted = true;
            this.comboBoxRelatedObjects.TabIndex = 1;
            this.comboBoxRelatedObjects.Click += new System.EventHandler(this.comboBoxRelatedObjects_Click);
            this.comboBoxRelatedObjects.SelectedIndexChanged += new System.EventHandler(this.comboBoxRelatedObjects_SelectedIndexChanged);

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBoxRelatedObjects);
            this.Controls.Add(this.label1);
            this.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.Name = "LandevoUserControl";
            this.Size = new System.Drawing.Size(595, 114);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
