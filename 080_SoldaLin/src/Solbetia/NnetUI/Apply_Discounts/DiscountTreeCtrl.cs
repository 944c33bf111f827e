/*
 * A user control that wraps a TreeView showing one bold root node for the project, with drawings
 * arranged beneath it from backslash-separated paths. Init builds the tree. The properties turn
 * the selected node back into a drawing path. Mouse selections notify the owner through
 * EventApplyDrawingFilter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Solbetia.NnetUI.Apply_Discounts
{
    public class DiscountTreeCtrl : UserControl
    {
        #region Public properties

        /// <summary>
        /// Set only by Init, so it is null until Init runs.
        /// </summary>
        public List<string> DrawingList { get; private set; }

        /// <summary>
        /// Returns ProjectName when nothing or the root is selected; otherwise it returns the
        /// node's path with the root segment removed. Example: for project "P" and drawing "A\B",
        /// the leaf's FullPath is "P", the padding, a backslash, then "A\B". The Substring skips
        /// the root text plus one separator character, leaving "A\B".
        /// </summary>
        public string SelectedDrawingName
        {
            get
            {
                if (treeViewCtrl.SelectedNode == null)
                {
                    return ProjectName;
                }

                var fullPath = treeViewCtrl.SelectedNode.FullPath;
                return fullPath.Trim().StartsWith(ProjectName) && !fullPath.Trim().Equals(ProjectName) ? fullPath.Trim().Substring((ProjectName + _dummyName).Length + 1).Trim() : fullPath.Trim();
            }
        }

        /// <summary>
        /// No selection counts as the project; otherwise true only for the root, the single level-0
        /// node that Init adds.
        /// </summary>
        public bool IsProjectSelected
        {
            get
            {
                if (treeViewCtrl.SelectedNode == null)
                {
                    return true;
                }

                return treeViewCtrl.SelectedNode.Level.ToString() == "0";
            }
        }

        #endregion

        public DiscountTreeCtrl()
        {
            InitializeComponent();
        }

        #region Public methods

        /// <summary>
        /// Adds a new root on each call, so it runs once per control. SelectedDrawingName's
        /// substring length assumes this exact root text, while the tooltip shows the bare name.
        /// </summary>
        public void Init(string pProjectName, List<string> pDrawingList)
        {
            ProjectName = pProjectName;
            DrawingList = pDrawingList;

            var root = treeViewCtrl.Nodes.Add(ProjectName + _dummyName);
            root.ToolTipText = ProjectName;

            treeViewCtrl.Nodes[0].NodeFont = new Font(treeViewCtrl.Font, FontStyle.Bold);

            treeViewCtrl.ExpandAll();
            treeViewCtrl.SelectedNode = root;

            foreach (var item in DrawingList)
            {
                AddItem(ref root, item);
            }

            // This programmatic selection raises AfterSelect with a non-mouse action, which
            // treeViewCtrl_AfterSelect ignores.
            treeViewCtrl.SelectedNode = root;
        }

        #endregion

        #region Private mathods

        /// <summary>
        /// Recursive: the part before the first backslash is matched against root's children, where
        /// the last equal text wins, or else added; the remainder is then inserted under it.
        /// Example: "A\B\c" adds or reuses A, then B under A, then leaf c. Leaves get no duplicate
        /// check and are the only nodes given a tooltip.
        /// </summary>
        internal static void AddItem(ref TreeNode root, string pItem)
        {
            if (!pItem.Contains("\\"))
            {
                var location = root.Nodes.Add(pItem);
                location.ToolTipText = pItem;
                location.ExpandAll();
            }
            else
            {
                var curItemLevel = pItem.Substring(0, pItem.ToString().IndexOf("\\"));
                var nextItemLevel = pItem.Substring(pItem.ToString().IndexOf("\\") + 1);

                TreeNode curNode = null;
                foreach (TreeNode item in root.Nodes)
                {
                    if (item.Text == curItemLevel)
                    {
                        curNode = item;
                    }
                }

                if (curNode == null)
                {
                    curNode = root.Nodes.Add(curItemLevel);
                }

                AddItem(ref curNode, nextItemLevel);
            }
        }

        #endregion

        #region Internal variables

        internal string ProjectName { get; set; }
        internal EventApplyDrawingFilter EventApplyDrawingFilter { get; set; }
        /// <summary>
        /// Padding appended to the root text; Trim strips it when SelectedDrawingName compares the
        /// path with ProjectName.
        /// </summary>
        internal readonly string _dummyName = "            ";

        /// <summary>
        /// Only mouse selections raise EventApplyDrawingFilter, so Init's selections cause no
        /// filtering. The delegate needs a subscriber; SetDiscountViewImpl.InitEvents attaches one.
        /// </summary>
        internal void treeViewCtrl_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Action != TreeViewAction.ByMouse)
            {
                return;
            }
            EventApplyDrawingFilter(this);
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private TreeView treeViewCtrl;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            treeViewCtrl = new TreeView();
            SuspendLayout();

            treeViewCtrl.Dock = DockStyle.Fill;
            treeViewCtrl.Location = new Point(0, 0);
            treeViewCtrl.Margin = new Padding(4);
            treeViewCtrl.Name = "treeViewCtrl";
            treeViewCtrl.Size = new Size(223, 183);
            treeViewCtrl.TabIndex = 0;
            treeViewCtrl.AfterSelect += treeViewCtrl_AfterSelect;

            AutoScaleDimensions = new SizeF(9F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Window;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(treeViewCtrl);
            Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            Margin = new Padding(4);
            Name = "DiscountTreeCtrl";
            Size = new Size(223, 183);
            ResumeLayout(false);
        }

        #endregion
    }

}
