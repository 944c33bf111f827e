/*
 * Shows one device's details in a tree and a list: the constructor reads the device's component
 * rows and attribute rows once, builds the tree from the components, and keeps the attribute table
 * for later. Selecting a tree node fills the list with the attribute rows whose ObjectId matches
 * that node's Tag. When DBAccess.Instance is null, both stay empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NDDB;

namespace EADGUI
{
    /// <summary>
    /// The details of one discovered device, opened from the results grid: its component tree
    /// (the device, then its chassis, modules and ports, from GetDeviceTree) and, for the
    /// component selected, its attributes (from GetDeviceAttr; the device's own are under 0).
    /// </summary>
    public class DeviceDetailsForm : Form
    {
        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Left, Width = 260, HideSelection = false };
        private readonly ListView _attributes = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
        private readonly DataTable _attributeTable;

        public DeviceDetailsForm(int nodeId)
        {
            Text = "Device Details";
            ClientSize = new Size(720, 420);
            StartPosition = FormStartPosition.CenterParent;
            _attributes.Columns.Add("Name", 200);
            _attributes.Columns.Add("Value", 240);
            Controls.Add(_attributes);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            // WinForms docks the controls added last first, so the tree takes the left edge, the
            // splitter sits beside it, and the list fills the rest.
            Controls.Add(_tree);

            DataTable components = DBAccess.Instance == null ? null : DBAccess.Instance.GetDeviceTree(nodeId);
            _attributeTable = DBAccess.Instance == null ? null : DBAccess.Instance.GetDeviceAttr(nodeId);
            if (components != null)
            {
                FillTree(components);
            }
            // The handler is attached before the first node is selected, so that selection already
            // fills the list.
            _tree.AfterSelect += (s, e) => ShowAttributes(Convert.ToInt32(e.Node.Tag));
            if (_tree.Nodes.Count > 0)
            {
                _tree.SelectedNode = _tree.Nodes[0];
            }
        }

        /// <summary>Builds the tree from rows of Id, Parent_Id and NodeName; a row whose parent is missing becomes a root.</summary>
        private void FillTree(DataTable components)
        {
            // The first pass creates every node before any is attached, so a child row can come
            // before its parent row.
            Dictionary<int, TreeNode> nodes = new Dictionary<int, TreeNode>();
            foreach (DataRow row in components.Rows)
            {
                int id = Convert.ToInt32(row["Id"]);
                nodes[id] = new TreeNode(Convert.ToString(row["NodeName"])) { Tag = id };
            }
            foreach (DataRow row in components.Rows)
            {
                TreeNode node = nodes[Convert.ToInt32(row["Id"])];
                TreeNode parent;
                // Example: Id 5 with a null parent and Id 9 with the unknown parent 42 both become
                // roots, while Id 7 with parent 5 goes under 5. A row naming itself as parent also
                // becomes a root.
                if (row["Parent_Id"] != DBNull.Value && nodes.TryGetValue(Convert.ToInt32(row["Parent_Id"]), out parent) && parent != node)
                    parent.Nodes.Add(node);
                else
                    _tree.Nodes.Add(node);
            }
            _tree.ExpandAll();
        }

        private void ShowAttributes(int objectId)
        {
            _attributes.BeginUpdate();
            _attributes.Items.Clear();
            if (_attributeTable != null)
            {
                foreach (DataRow row in _attributeTable.Rows)
                {
                    // Only attribute rows for the selected component are listed; the device's own
                    // rows carry ObjectId 0.
                    if (Convert.ToInt32(row["ObjectId"]) == objectId)
                        _attributes.Items.Add(new ListViewItem(new[] { Convert.ToString(row["Name"]), Convert.ToString(row["Value"]) }));
                }
            }
            _attributes.EndUpdate();
        }
    }
}
