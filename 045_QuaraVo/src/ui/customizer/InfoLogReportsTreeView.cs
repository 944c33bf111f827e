/*
 * Loads an XML file into a tree of menu folders and lets the user pick one report leaf from it.
 * The constructor builds the tree once; clicking a node enables Select only for leaves, whose Tag
 * holds the element's TemplatePath. SelectedReport is read after the dialog closes with OK. If the
 * file cannot be loaded, the dialog closes itself as soon as it is shown.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

using ElterixDiag = JalreTix;
using RenveRix.common;
using DaldeTix;

namespace QuaraVo.ui.customizer
{
	public class InfoLogReportsTreeView : Form
	{
		private System.Windows.Forms.TreeView treeViewReports;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonSelect;

		private const int SB_HORZ = 0x0;
		private const int SB_VERT = 0x1;

		[DllImport("user32.dll")]
		static extern int SetScrollPos(IntPtr hWnd, int nBar, int nPos, bool bRedraw);

		/// <summary>
		/// Holds the TemplatePath of the last clicked leaf, or "" after a folder node is clicked.
		/// </summary>
		public string SelectedReport
		{
			get { return _selectedReport; }
		}

		ToolTip toolTip1 = new ToolTip();

		private string _infoLogFilePath = "";
		private string _selectedReport = "";
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public InfoLogReportsTreeView(string infoLogFilePath)
		{
			InitializeComponent();

			treeViewReports.NodeMouseClick += treeViewReports_NodeMouseClick;
			treeViewReports.MouseMove += treeViewReports_MouseMove;
			treeViewReports.DoubleClick += treeViewReports_DoubleClick;

			_infoLogFilePath = infoLogFilePath;

			BuildReportsTree();
			// Stays disabled until a node carrying a Tag is clicked.
			buttonSelect.Enabled = false;
		}

		/// <summary>
		/// This is a place holder for performing any non-FCP template related tests...
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeViewReports_DoubleClick(object sender, EventArgs e)
		{
		}

		private void treeViewReports_MouseMove(object sender, MouseEventArgs e)
		{
			TreeNode node = treeViewReports.GetNodeAt(e.X, e.Y);
			if (node != null)
			{
				// Only resets the tooltip when the hovered node's Tag differs from the current
				// one, so moving within one leaf does not reset it each time; folder nodes have no
				// Tag and leave the previous tooltip in place.
				if (node.Tag != null && node.Tag.ToString() != toolTip1.GetToolTip(treeViewReports).ToString())
				{
					toolTip1.SetToolTip(treeViewReports, node.Tag.ToString());
				}
			}
			else
			{
				toolTip1.SetToolTip(treeViewReports, "");
			}
		}

		private void treeViewReports_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (e.Node.Tag != null)
			{
				buttonSelect.Enabled = true;
				_selectedReport = e.Node.Tag.ToString();
			}
			else
			{
				buttonSelect.Enabled = false;
				_selectedReport = "";
			}
		}

		private void BuildReportsTree()
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.Load(_infoLogFilePath);

				//read infolog.xml...
				XmlNodeList nl = doc.DocumentElement.SelectNodes("customizedMenus/customizeMenu");

				foreach (XmlNode n in nl)
				{
					// Each path starts again from the top node, which here is the designer-added
					// Root.
					TreeNode currentNode = treeViewReports.GetNodeAt(0, 0);

					XmlAttribute attrMenu = n.Attributes["menu"];
					XmlAttribute attrName = n.Attributes["name"];
					XmlAttribute attrDefinition = n.Attributes["TemplatePath"];

					// Elements without a TemplatePath are skipped, so every leaf added below has a
					// Tag.
					if (attrDefinition == null)
						continue;

					bool nodeFound = false;

					// A menu of "Sales\Monthly" gives Root > Sales > Monthly, and an existing
					// folder with the same text is reused, so a second "Sales\Weekly" entry shares
					// the Sales node.
					string[] menuArr = attrMenu.Value.Split('\\');
					for (int i = 0; i < menuArr.Length; i++)
					{
						nodeFound = false;

						foreach (TreeNode node in currentNode.Nodes)
						{
							if (node.Text == menuArr[i])
							{
								nodeFound = true;
								currentNode = node;
								break;
							}
						}

						if (!nodeFound)
						{
							TreeNode newNode = currentNode.Nodes.Add(menuArr[i]);
							currentNode = newNode;
						}

						if (i + 1 == menuArr.Length)
						{
							// A failure while adding one leaf is swallowed, and the remaining
							// elements are still read.
							try
							{
								if (attrDefinition != null)
								{
									TreeNode newNode = new TreeNode(attrName.Value);
									newNode.ToolTipText = attrDefinition.Value;
									newNode.Tag = attrDefinition.Value;
									currentNode.Nodes.Add(newNode);
								}
								else
								{
									currentNode.Nodes.Add(attrName.Value);
								}
							}
							catch
							{

							}

						}
					}
				}
				treeViewReports.ExpandAll();
				// Moves both scroll bars back to the start after ExpandAll.
				SetTreeViewScrollPos(treeViewReports, new Point(0, 0));
			}
			catch (Exception err)
			{
				ElterixDiag.ElterixLogger.Instance.DefaultLogger.WriteError(err);
				// The constructor cannot close a form that is not yet shown, so the close is
				// deferred to Load; a modal caller then gets Cancel.
				Load += (sender, e) => Close();
			}
		}

		/// <summary>
		/// Sample scroll delegate to set the scroll of treeView accesspoint
		/// </summary>
		/// <param name="treeView"></param>
		/// <param name="scrollPosition"></param>
		private void SetTreeViewScrollPos(TreeView treeView, Point scrollPosition)
		{
			// SB_HORZ and SB_VERT select the Win32 scroll bar that SetScrollPos moves, and the
			// final true redraws it.
			SetScrollPos(treeView.Handle, SB_HORZ, scrollPosition.X, true);
			SetScrollPos(treeView.Handle, SB_VERT, scrollPosition.Y, true);
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void buttonSelect_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Root");
			this.treeViewReports = new System.Windows.Forms.TreeView();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonSelect = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// treeViewReports
			// 
			this.treeViewReports.Location = new System.Drawing.Point(12, 12);
			this.treeViewReports.Name = "treeViewReports";
			treeNode1.Name = "Root";
			treeNode1.Text = "Root";
			this.treeViewReports.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
			this.treeViewReports.Size = new System.Drawing.Size(514, 433);
			this.treeViewReports.TabIndex = 0;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(450, 452);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonSelect
			// 
			this.buttonSelect.Location = new System.Drawing.Point(369, 452);
			this.buttonSelect.Name = "buttonSelect";
			this.buttonSelect.Size = new System.Drawing.Size(75, 23);
			this.buttonSelect.TabIndex = 2;
			this.buttonSelect.Text = "Select";
			this.buttonSelect.UseVisualStyleBackColor = true;
			this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
			// 
			// InfoLogReportsTreeView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(538, 484);
			this.Controls.Add(this.buttonSelect);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.treeViewReports);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InfoLogReportsTreeView";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Reports Tree";
			this.ResumeLayout(false);

		}

		#endregion

	}
}
