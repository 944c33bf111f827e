/*
 * Runs the apply-services dialog over the shared service manager. The constructor fills the
 * manager's tables and applier when they are empty, builds the item tree and mirrors it in
 * TreeView nodes through _nodes. It then computes every item's state, children before parents, and
 * paints each node's state picture. The two child controls get this form as MainForm and can call
 * its public apply, state and refresh methods. Selecting a node refills both controls and clears
 * ServicesChanged. OK and Cancel hand the form to the manager's commands.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DxAPI;
using NreAPI;
using NNetApplyServices;

namespace SoldaLin
{
    /// <summary>
    /// The apply-services dialog: the tree of the scope's drawings and devices (each node showing
    /// how uniformly its services are set), the grid of the selected node's children
    /// (ServicesControl) and the service levels of the selected node (SelectedServicesCtrl).
    /// Levels are written into the devices as they are applied; OK and Cancel close the dialog
    /// through the service manager's commands.
    /// </summary>
    public class ApplyServicesForm : Form
    {
        /// <summary>
        /// The manager comes from a static property, so the scope, applier and tables set on it
        /// stay there for later openings of the dialog.
        /// </summary>
        private readonly ApplyServices _services;
        /// <summary>
        /// One node for each item, filled by CreateNode. RefreshTree walks this map, and the
        /// constructor uses it to find the root's node.
        /// </summary>
        private readonly Dictionary<ApplyServiceItem, TreeNode> _nodes = new Dictionary<ApplyServiceItem, TreeNode>();
        private SplitContainer splitContainer;
        private TreeView treeViewItems;
        private ImageList imageListStates;
        private ServicesControl servicesControl;
        private SelectedServicesCtrl selectedServicesCtrl;
        private Panel panelButtons;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// Opens the dialog over the given scope (an OperationScope value); true when it was
        /// closed with OK.
        /// </summary>
        public static bool StartApplyServices(int nScope)
        {
            // The using block disposes the form on both paths, including when it is never shown.
            using (ApplyServicesForm form = new ApplyServicesForm((OperationScope)nScope))
            {
                // The constructor leaves RootItem null and the tree empty when the manager finds
                // nothing for the scope.
                if (form.RootItem == null)
                {
                    MessageBox.Show("There are no devices to apply services to.", "DesignXpert", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                // This returns true only if DialogResult ends as OK. The buttons do not set it
                // themselves, so it is left to the OK command.
                return form.ShowDialog() == DialogResult.OK;
            }
        }

        public ApplyServicesForm(OperationScope scope)
        {
            InitializeComponent();
            servicesControl.MainForm = this;
            selectedServicesCtrl.MainForm = this;

            _services = ApplyServices.ServiceManager;
            _services.Scope = scope;
            // An applier is created only when none is set, so one set earlier is reused.
            if (_services.ServicesApplier == null)
                _services.ServicesApplier = new DxServicesApplier();
            // The tables are filled only while both of them are empty, which in practice means the
            // first opening.
            if (_services.HWSL2ID.Count == 0 && _services.SWSL2ID.Count == 0)
                _services.FillHashTables();

            RootItem = _services.GetRootItem(scope, _services.HWSerLevelList, _services.SWSerLevelList, _services.CalranexDeviceList);
            if (RootItem == null)
                return;

            // The order matters. RefreshTree reads each item's ItemState, so the states must be
            // computed first, and the nodes must exist before their pictures are set.
            treeViewItems.Nodes.Add(CreateNode(RootItem));
            UpdateStates(RootItem);
            RefreshTree();
            treeViewItems.ExpandAll();
            treeViewItems.SelectedNode = _nodes[RootItem];
        }

        public ApplyServiceItem RootItem { get; private set; }

        /// <summary>
        /// Set while the level combos hold a choice that is not applied yet.
        /// </summary>
        public bool ServicesChanged { get; set; }

        private TreeNode CreateNode(ApplyServiceItem item)
        {
            TreeNode node = new TreeNode(item.Name);
            node.Tag = item;
            // The item is registered before its children, so every item in the subtree gets an
            // entry. A null Children marks a leaf.
            _nodes[item] = node;
            if (item.Children != null)
            {
                foreach (ApplyServiceItem child in item.Children)
                    node.Nodes.Add(CreateNode(child));
            }
            return node;
        }

        /// <summary>
        /// Recomputes the state of a subtree, leaves first.
        /// </summary>
        private static void UpdateStates(ApplyServiceItem item)
        {
            // Children are updated before the item itself, so a parent's state is computed only
            // after all of its children's.
            if (item.Children != null)
            {
                foreach (ApplyServiceItem child in item.Children)
                    UpdateStates(child);
            }
            item.UpdateItemState();
        }

        /// <summary>
        /// Applies the levels to the item and to every item under it.
        /// </summary>
        public void ApplyServiceLevelRecursive(ServiceLevelInfo levelInfo, ApplyServiceItem item)
        {
            // The item is set first and then its subtree. Parents and node pictures are left
            // alone, so callers follow up with UpdateTreeNodeStateIcon and RefreshTree.
            item.ApplyServiceLevel(levelInfo);
            if (item.Children != null)
            {
                foreach (ApplyServiceItem child in item.Children)
                    ApplyServiceLevelRecursive(levelInfo, child);
            }
            UpdateStates(item);
        }

        /// <summary>
        /// Applies the levels to the children listed in the grid: all of them when bRecursive,
        /// else the ticked ones.
        /// </summary>
        public void ApplyToSons(ServiceLevelInfo levelInfo, ApplyServiceItem item, bool bRecursive)
        {
            if (item == null)
                return;
            // The children applied are the rows the grid was last filled with, which AfterSelect
            // fills from the selected node.
            servicesControl.ApplyServicesToChildren(levelInfo, bRecursive);
        }

        /// <summary>
        /// Applies the levels to the item itself; a device overrides the levels of its own
        /// sub-devices when the level info says so.
        /// </summary>
        public void ApplyAndOverride(ServiceLevelInfo levelInfo, ApplyServiceItem item)
        {
            if (item == null)
                return;
            // Only the item's level is set here. States and pictures are left for the caller to
            // update.
            item.ApplyServiceLevel(levelInfo);
        }

        /// <summary>
        /// Recomputes the item's state and those of its parents up to the first that stays as it
        /// was.
        /// </summary>
        public void UpdateTreeNodeStateIcon(ApplyServiceItem item)
        {
            if (item == null)
                return;
            UpdateStates(item);
            // The walk stops at the first parent whose UpdateItemState returns false. For example,
            // when a device's drawing keeps its state, the root is not recomputed.
            for (ApplyServiceItem parent = item.Parent; parent != null; parent = parent.Parent)
            {
                if (!parent.UpdateItemState())
                    break;
            }
        }

        /// <summary>
        /// Redraws the state picture of every node.
        /// </summary>
        public void RefreshTree()
        {
            foreach (KeyValuePair<ApplyServiceItem, TreeNode> entry in _nodes)
            {
                // The state enum value is used directly as the image index. This relies on the
                // pictures being added in the enum's order.
                int image = (int)entry.Key.ItemState.StateIcon;
                entry.Value.ImageIndex = image;
                entry.Value.SelectedImageIndex = image;
            }
            treeViewItems.Refresh();
        }

        public void RefreshGrid(ApplyServiceItem item)
        {
            if (item != null)
                servicesControl.FillGrid(item);
        }

        private void treeViewItems_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The Tag was set to the item in CreateNode.
            ApplyServiceItem item = e.Node == null ? null : e.Node.Tag as ApplyServiceItem;
            if (item == null)
                return;
            servicesControl.FillGrid(item);
            selectedServicesCtrl.FillSelectedServicesCtrl(item);
            // A new selection reloads the combos, so any unapplied choice is dropped.
            ServicesChanged = false;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The question is asked only while a choice is pending. Answering No leaves the dialog
            // open.
            if (ServicesChanged && MessageBox.Show("The selected service levels were not applied. Close anyway?", "DesignXpert",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            _services.OKCmd.Execute(this);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            _services.CancelCmd.Execute(this);
        }

        /// <summary>
        /// A missing state bitmap is replaced by a blank 16x16 one, so the later images keep their
        /// indices. Enter and Esc reach the OK and Cancel handlers through AcceptButton and
        /// CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.treeViewItems = new System.Windows.Forms.TreeView();
            this.imageListStates = new System.Windows.Forms.ImageList();
            this.servicesControl = new SoldaLin.ServicesControl();
            this.selectedServicesCtrl = new SoldaLin.SelectedServicesCtrl();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageListStates: one picture for each ItemStateIcon value, in its order
            // 
            this.imageListStates.ImageSize = new System.Drawing.Size(16, 16);
            foreach (Bitmap state in new[] { Resource.pure, Resource.halfpure, Resource.mix, Resource.halfmix, Resource.none })
                this.imageListStates.Images.Add(state ?? new Bitmap(16, 16));
            // 
            // treeViewItems
            // 
            this.treeViewItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewItems.HideSelection = false;
            this.treeViewItems.ImageList = this.imageListStates;
            this.treeViewItems.Name = "treeViewItems";
            this.treeViewItems.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewItems_AfterSelect);
            // 
            // servicesControl
            // 
            this.servicesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.servicesControl.Name = "servicesControl";
            // 
            // selectedServicesCtrl
            // 
            this.selectedServicesCtrl.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.selectedServicesCtrl.Name = "selectedServicesCtrl";
            this.selectedServicesCtrl.Size = new System.Drawing.Size(793, 140);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.treeViewItems);
            this.splitContainer.Panel2.Controls.Add(this.servicesControl);
            this.splitContainer.Panel2.Controls.Add(this.selectedServicesCtrl);
            this.splitContainer.Size = new System.Drawing.Size(1010, 520);
            this.splitContainer.SplitterDistance = 210;
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(842, 6);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(925, 6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(1010, 35);
            // 
            // ApplyServicesForm
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1010, 555);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.panelButtons);
            this.MinimizeBox = false;
            this.Name = "ApplyServicesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Apply Services";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
