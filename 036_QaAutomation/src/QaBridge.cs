/*
 * A Windows Forms test panel that drives another application's user interface through
 * NnetGEventSink.QaAutomationHelper. Each helper method and each button handler creates its own
 * QaAutomationHelper and forwards its arguments, so the form keeps no automation state between
 * clicks, only its controls. The advisor handlers read AdvisorTabs, walk to the selected tab and
 * its grids, and then list names and row counts, read or write cells, or list and pick drop-down
 * entries. Create shows the form and centers it, and the constructor only builds the controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QaAutomation
{
	public class QaBridge : System.Windows.Forms.Form
	{
		/// <summary>
		/// Button captioned Find Control, which passes the two identifier boxes to FindControl2 and
		/// shows the handle it returns.
		/// </summary>
		private System.Windows.Forms.Button Test;
		private System.Windows.Forms.TextBox textID;
		private System.Windows.Forms.Label Label;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textID2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox commandPath;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button testCommand;
		private System.Windows.Forms.GroupBox groupAdvisorTabs;
		private System.Windows.Forms.Button buttonSelectTab;
		private System.Windows.Forms.TextBox textBoxSelected;
		private System.Windows.Forms.Button buttonGetTabs;
		private System.Windows.Forms.RichTextBox richAdvisorNodes;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox groupBoxGrids;
		private System.Windows.Forms.RichTextBox richTextBoxGrids;
		private System.Windows.Forms.Button buttonGetGrids;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labRow;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label labCol;
		private System.Windows.Forms.Button buttSetVal;
		private System.Windows.Forms.Button buttGetVal;
		private System.Windows.Forms.TextBox textBoxValue;
		private System.Windows.Forms.TextBox textBoxRow;
		private System.Windows.Forms.TextBox textBoxCol;
        /// <summary>
        /// Button captioned Get Drop Down, which lists the entries of a fixed drop-down cell in
        /// richTextBoxGrids and then picks one of them.
        /// </summary>
        private System.Windows.Forms.Button buttonGetDpopDownCont;

        public QaBridge()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Show is modeless, so this returns at once and the form stays open after the call.
		/// </summary>
		public void Create()
		{
			Show();
			CenterToScreen();
		}

		/// <summary>
		/// The single-identifier form of the lookup: it passes null as the second identifier, while
		/// FindControl2 passes both.
		/// </summary>
		public IntPtr FindControl( String strID )
		{
			NnetGEventSink.QaAutomationHelper automationHelper = new NnetGEventSink.QaAutomationHelper();
			return automationHelper.FindControl( strID, null );
		}

		public IntPtr FindControl2( String strID, String strID2 )
		{
			NnetGEventSink.QaAutomationHelper automationHelper = new NnetGEventSink.QaAutomationHelper();
			return automationHelper.FindControl( strID, strID2 );
		}

		public IntPtr GetAddQuantityEdit()
		{
			NnetGEventSink.QaAutomationHelper automationHelper = new NnetGEventSink.QaAutomationHelper();
			return automationHelper.GetAddQuantityEdit();
		}

		public IntPtr GetNavigationCombo()
		{
			NnetGEventSink.QaAutomationHelper automationHelper = new NnetGEventSink.QaAutomationHelper();
			return automationHelper.GetNavigationCombo();
		}

		public bool ExecuteMenuCommand( String path )
		{
			NnetGEventSink.QaAutomationHelper automationHelper = new NnetGEventSink.QaAutomationHelper();
			// Returns the helper's result unchanged, and testCommand_Click ignores it.
			return automationHelper.ExecuteMenuCommand( path );
		}

		private void Test_Click(object sender, System.EventArgs e)
		{
			IntPtr m_ulControl;
			m_ulControl = FindControl2( textID.Text, textID2.Text  );
			// IntPtr.ToString prints the handle as a decimal number in the message box.
			MessageBox.Show( this, m_ulControl.ToString(), "Result", MessageBoxButtons.OK, MessageBoxIcon.Asterisk );
		}

		private IntPtr GetNavigationTree()
		{
			NnetGEventSink.QaAutomationHelper automationHelper = new NnetGEventSink.QaAutomationHelper();
			return automationHelper.GetNavigationTree();
		}

		private IntPtr GetActionList( String strID )
		{
			NnetGEventSink.QaAutomationHelper automationHelper = new NnetGEventSink.QaAutomationHelper();
			return automationHelper.GetActionList( strID );
		}

		private IntPtr GetEnhancedFieldTree( String strID )
		{
			NnetGEventSink.QaAutomationHelper automationHelper = new NnetGEventSink.QaAutomationHelper();
			return automationHelper.GetEnhancedFieldTree( strID );
		}

		private IntPtr GetEnhancedFieldBottomTable( String strID )
		{
			NnetGEventSink.QaAutomationHelper automationHelper = new NnetGEventSink.QaAutomationHelper();
			return automationHelper.GetEnhancedFieldBottomTable( strID );
		}

		private void testCommand_Click(object sender, System.EventArgs e)
		{
			ExecuteMenuCommand( commandPath.Text );
		}

		public NnetGEventSink.AdvisorField FindAdvisorField(string strID)
		{
			NnetGEventSink.QaAutomationHelper automationHelper = new NnetGEventSink.QaAutomationHelper();
			return automationHelper.FindAdvisorField(strID);
		}
		/// <summary>
		/// Get Tabs
		/// </summary>
		private void buttonGetTabs_Click(object sender, System.EventArgs e)
		{
			NnetGEventSink.QaAutomationHelper automationHelper = new NnetGEventSink.QaAutomationHelper();
			// If the helper returns no tab collection, the handler exits before clearing, so the
			// old list stays visible.
			NnetGEventSink.IDxAdvisorNodes pNodes = automationHelper.AdvisorTabs;
			if(pNodes == null)
				return;
			richAdvisorNodes.Clear();
			// Get Nodes
			foreach (NnetGEventSink.IDxAdvisorNode pNode in pNodes)
			{
				// The selected tab is shown in angle brackets and copied to textBoxSelected. If
				// more than one node reports Selected, the last one wins.
				if(pNode.Selected)
				{
					richAdvisorNodes.Text += "<" + pNode.Name + ">\n";
					textBoxSelected.Text = pNode.Name;
				}
				else
				{
					richAdvisorNodes.Text += pNode.Name + "\n";
				}
			}
		}

		private void buttonSelectTab_Click(object sender, System.EventArgs e)
		{
			NnetGEventSink.QaAutomationHelper automationHelper = new NnetGEventSink.QaAutomationHelper();
			// Selects a fixed tab name rather than the text in textBoxSelected.
			automationHelper.SelectAdvisorTab("MPLS VPN Port Configs");
		}

		private void buttonGetCellData_Click(object sender, System.EventArgs e)
		{
			NnetGEventSink.QaAutomationHelper automationHelper = new NnetGEventSink.QaAutomationHelper();
			// Looks up a fixed field identifier and discards the result.
			automationHelper.FindAdvisorField("hhh");
		}

		private void buttonGetGrids_Click(object sender, System.EventArgs e)
		{
			NnetGEventSink.QaAutomationHelper automationHelper = new NnetGEventSink.QaAutomationHelper();
			NnetGEventSink.IDxAdvisorNodes pNodes = automationHelper.AdvisorTabs;
			if(pNodes == null)
				return;
			// Get Advisor Node
			NnetGEventSink.IDxAdvisorNode pNode = pNodes.Selected;
			// Each level (tabs, selected tab, grids) may be null, and the handler stops quietly at
			// the first missing one.
			if(pNode == null)
				return;
			// Get Selected Grids
			NnetGEventSink.IDxAdvisorGrids pGrids = pNode.Grids;
			if(pGrids == null)
				return;
			richTextBoxGrids.Clear();
			// Get Grids
			foreach (NnetGEventSink.IDxAdvisorGrid pGrid in pGrids)
			{
				richTextBoxGrids.Text += pGrid.Name + " - " + pGrid.Rows + "\n";
				// DynamicTable grids get a second line with the row count of their action table.
				if(pGrid.Type == NnetGEventSink.AdvisorFieldType.DynamicTable)
				{
					richTextBoxGrids.Text += pGrid.Name + "[ActionTbl] - " + pGrid.NetActionTbl.Rows  + "\n";
				}
			}
		}

		private void buttonGetVal_Click(object sender, System.EventArgs e)
		{
            // Do some first base filtering to find the field we are looking for
            var automationHelper = new NnetGEventSink.QaAutomationHelper();
			var advisorNodes = automationHelper.AdvisorTabs;
			if(advisorNodes == null)
				return;
			
			// Grid names are compared with ==, which is an exact, case-sensitive match.
			string ctlName = textBoxName.Text;
			if(advisorNodes.Selected == null || advisorNodes.Selected.Grids == null)
				return;
			// Iterate the fields to locate specific field
			foreach(var pGrid in advisorNodes.Selected.Grids)
			{
				if(ctlName == pGrid.Name)
				{
					if(pGrid.Type == NnetGEventSink.AdvisorFieldType.DynamicTable)
					{
						var m_actTab = pGrid.NetActionTbl;	
						if(m_actTab != null)
						{
							// Reads a 2x2 block with the column loop inside the row loop, in the
							// order (c0,r0), (c1,r0), (c0,r1), (c1,r1). GetCellValue takes the
							// column first. Each successful read replaces textBoxValue, so the box
							// ends up showing the last readable cell.
							for (int r = 0; r < 2; r++) 
							{
								for (int c = 0; c < 2; c++) 
								{
									string strBuffer = null;
									if(m_actTab.GetCellValue(c, r, ref strBuffer))
									{
										textBoxValue.Text = "column - " +  c + "row - " + r + "value - " + strBuffer + "\n";
									}
								}
							}
							// After the reads, selects column 1, row 0 of the action table.
							m_actTab.SelectCell(1, 0);
						}
					}
					else
					{
						string value = String.Empty;

						// The cell position is fixed at column 1, row 3. textBoxCol and textBoxRow
						// are not read.
						int nCol = 1;
						int nRow = 3;

						if(pGrid.GetCellValue(nCol, nRow, ref value))
						{
							textBoxValue.Text = value;
						}
							
						if(nCol == 3)
						{
							Boolean fValue = false;
							if(pGrid.GetCellValue(nCol, nRow, ref fValue))
							{
								textBoxValue.Text = fValue ? "true" : "false";
							}
						}
					}						
				}
			}
		}

		private void buttonSetVal_Click(object sender, System.EventArgs e)
		{
			// Do some first base filtering to find the field we are looking for
			var automationHelper = new NnetGEventSink.QaAutomationHelper();
			var advisorNodes = automationHelper.AdvisorTabs;
			if(advisorNodes == null)
				return;
			// The grid name and the value to write are fixed here. The Name and value boxes are
			// not used.
			String ctlName = "CisProduct_Solutions_Configuration";
			String setVal = "Test";

            var traceSetVal = true;
			if(advisorNodes.Selected == null || advisorNodes.Selected.Grids == null)
				return;
			// Iterate the fields to locate specific field
			foreach(var pGrid in advisorNodes.Selected.Grids)
			{
				if(ctlName == pGrid.Name)
				{
					int nCol = 1;
					int nRow = 1;

					// Writes the string to column 1, row 1 of every grid on the selected tab whose
					// name matches exactly.
					pGrid.SetCellValue(nCol, nRow, setVal);

					if(nRow == 20)
					{
						nCol = 3;
						nRow = 1;

						pGrid.SetCellValue(nCol, nRow, traceSetVal);
					}
				}
			}
		}

		private void buttonGetDpopDownCont_Click(object sender, EventArgs e)
		{
			NnetGEventSink.QaAutomationHelper automationHelper = new NnetGEventSink.QaAutomationHelper();
			NnetGEventSink.IDxAdvisorNodes pNodes = automationHelper.AdvisorTabs;
			if(pNodes == null)
				return;

            // Only a grid with exactly this name is handled. If none matches, the click does
            // nothing.
            var ctlName = "CisUniCom_Sites_Config";

            if(pNodes.Selected == null || pNodes.Selected.Grids == null)
                return;
            // Iterate the fields to locate specific field
            foreach (var pGrid in pNodes.Selected.Grids)
			{
				if(ctlName == pGrid.Name)
				{
					// Works on column 3, row 1. The list is filled through ref, and when the call
					// fails the list and richTextBoxGrids are left as they were.
					int texIndex = 3;
					int texRow = 1;
					List<string> values = new List<string>();
					if(pGrid.GetDropDownContent(texIndex, texRow, ref values))
					{
						richTextBoxGrids.Clear();
						foreach(var value in values)
						{
							richTextBoxGrids.Text += value + "\n";
						}
					}
					// The selection runs whether or not the content read succeeded.
					pGrid.SelectDropDownValue(texIndex, texRow, "Canada");
				}
			}
		}

        #region Windows Form Designer generated code
        /// <summary>
        /// The component container is disposed only on an explicit Dispose (disposing is true), not
        /// from a finalizer. The base class disposes the form and its child controls afterwards.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		/// <summary>
		/// Creates every control, then suspends layout on the form and each group box while
		/// positions and children are set, and resumes it at the end. It wires eight Click
		/// handlers, and TabIndex values repeat inside groups, so tab order among those controls
		/// follows the order they were added.
		/// </summary>
		private void InitializeComponent()
		{
			this.Test = new System.Windows.Forms.Button();
			this.textID = new System.Windows.Forms.TextBox();
			this.Label = new System.Windows.Forms.Label();
            this.textID2 = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.commandPath = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.testCommand = new System.Windows.Forms.Button();
			this.groupAdvisorTabs = new System.Windows.Forms.GroupBox();
			this.label4 = new System.Windows.Forms.Label();
			this.buttonSelectTab = new System.Windows.Forms.Button();
			this.textBoxSelected = new System.Windows.Forms.TextBox();
			this.buttonGetTabs = new System.Windows.Forms.Button();
			this.richAdvisorNodes = new System.Windows.Forms.RichTextBox();
			this.groupBoxGrids = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.labRow = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.labCol = new System.Windows.Forms.Label();
			this.richTextBoxGrids = new System.Windows.Forms.RichTextBox();
			this.buttSetVal = new System.Windows.Forms.Button();
			this.buttGetVal = new System.Windows.Forms.Button();
			this.buttonGetGrids = new System.Windows.Forms.Button();
			this.textBoxValue = new System.Windows.Forms.TextBox();
			this.textBoxRow = new System.Windows.Forms.TextBox();
			this.textBoxCol = new System.Windows.Forms.TextBox();
			this.buttonGetDpopDownCont = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupAdvisorTabs.SuspendLayout();
			this.groupBoxGrids.SuspendLayout();
			this.SuspendLayout();
			// 
			// Test
			// 
			this.Test.Location = new System.Drawing.Point(408, 123);
			this.Test.Name = "Test";
			this.Test.Size = new System.Drawing.Size(94, 23);
			this.Test.TabIndex = 0;
			this.Test.Text = "Find Control";
			this.Test.UseVisualStyleBackColor = true;
			this.Test.Click += new System.EventHandler(this.Test_Click);
			// 
			// textID
			// 
			this.textID.Location = new System.Drawing.Point(18, 48);
			this.textID.Name = "textID";
			this.textID.Size = new System.Drawing.Size(488, 20);
			this.textID.TabIndex = 1;
			// 
			// Label
			// 
			this.Label.AutoSize = true;
			this.Label.Location = new System.Drawing.Point(15, 22);
			this.Label.Name = "Label";
			this.Label.Size = new System.Drawing.Size(226, 13);
			this.Label.TabIndex = 2;
			this.Label.Text = "Enter the text identifying the requested control:";
			// 
			// textID2
			// 
			this.textID2.Location = new System.Drawing.Point(17, 83);
			this.textID2.Name = "textID2";
			this.textID2.Size = new System.Drawing.Size(489, 20);
			this.textID2.TabIndex = 1;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.Label);
			this.groupBox1.Controls.Add(this.textID2);
			this.groupBox1.Controls.Add(this.textID);
			this.groupBox1.Controls.Add(this.Test);
			this.groupBox1.Location = new System.Drawing.Point(12, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(528, 159);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Find Control";
			// 
			// commandPath
			// 
			this.commandPath.Location = new System.Drawing.Point(13, 50);
			this.commandPath.Name = "commandPath";
			this.commandPath.Size = new System.Drawing.Size(402, 20);
			this.commandPath.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(10, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(273, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Enter the path identifying the requested menu command:";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.testCommand);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.commandPath);
			this.groupBox2.Location = new System.Drawing.Point(12, 189);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(528, 92);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Menu Command";
			// 
			// testCommand
			// 
			this.testCommand.AccessibleDescription = "Test Command";
			this.testCommand.Location = new System.Drawing.Point(427, 50);
			this.testCommand.Name = "testCommand";
			this.testCommand.Size = new System.Drawing.Size(77, 23);
			this.testCommand.TabIndex = 3;
			this.testCommand.Text = "Test";
			this.testCommand.UseVisualStyleBackColor = true;
			this.testCommand.Click += new System.EventHandler(this.testCommand_Click);
			// 
			// groupAdvisorTabs
			// 
			this.groupAdvisorTabs.Controls.Add(this.label4);
			this.groupAdvisorTabs.Controls.Add(this.buttonSelectTab);
			this.groupAdvisorTabs.Controls.Add(this.textBoxSelected);
			this.groupAdvisorTabs.Controls.Add(this.buttonGetTabs);
			this.groupAdvisorTabs.Controls.Add(this.richAdvisorNodes);
			this.groupAdvisorTabs.Location = new System.Drawing.Point(13, 297);
			this.groupAdvisorTabs.Name = "groupAdvisorTabs";
			this.groupAdvisorTabs.Size = new System.Drawing.Size(527, 176);
			this.groupAdvisorTabs.TabIndex = 5;
			this.groupAdvisorTabs.TabStop = false;
			this.groupAdvisorTabs.Text = "Advisor Tabs";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 136);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(49, 13);
			this.label4.TabIndex = 8;
			this.label4.Text = "Selected";
			// 
			// buttonSelectTab
			// 
			this.buttonSelectTab.Location = new System.Drawing.Point(299, 126);
			this.buttonSelectTab.Name = "buttonSelectTab";
			this.buttonSelectTab.Size = new System.Drawing.Size(75, 23);
			this.buttonSelectTab.TabIndex = 5;
			this.buttonSelectTab.Text = "Select";
			this.buttonSelectTab.UseVisualStyleBackColor = true;
			this.buttonSelectTab.Click += new System.EventHandler(this.buttonSelectTab_Click);
			// 
			// textBoxSelected
			// 
			this.textBoxSelected.AcceptsTab = true;
			this.textBoxSelected.AllowDrop = true;
			this.textBoxSelected.HideSelection = false;
			this.textBoxSelected.Location = new System.Drawing.Point(83, 129);
			this.textBoxSelected.Name = "textBoxSelected";
			this.textBoxSelected.Size = new System.Drawing.Size(199, 20);
			this.textBoxSelected.TabIndex = 4;
			this.textBoxSelected.UseWaitCursor = true;
			// 
			// buttonGetTabs
			// 
			this.buttonGetTabs.Location = new System.Drawing.Point(426, 126);
			this.buttonGetTabs.Name = "buttonGetTabs";
			this.buttonGetTabs.Size = new System.Drawing.Size(75, 23);
			this.buttonGetTabs.TabIndex = 3;
			this.buttonGetTabs.Text = "Get Tabs";
			this.buttonGetTabs.UseVisualStyleBackColor = true;
			this.buttonGetTabs.Click += new System.EventHandler(this.buttonGetTabs_Click);
			// 
			// richAdvisorNodes
			// 
			this.richAdvisorNodes.Location = new System.Drawing.Point(12, 24);
			this.richAdvisorNodes.Name = "richAdvisorNodes";
			this.richAdvisorNodes.Size = new System.Drawing.Size(493, 86);
			this.richAdvisorNodes.TabIndex = 2;
			this.richAdvisorNodes.Text = "";
			// 
			// groupBoxGrids
			// 
			this.groupBoxGrids.Controls.Add(this.buttonGetDpopDownCont);
			this.groupBoxGrids.Controls.Add(this.label2);
			this.groupBoxGrids.Controls.Add(this.labRow);
			this.groupBoxGrids.Controls.Add(this.textBoxName);
			this.groupBoxGrids.Controls.Add(this.label3);
			this.groupBoxGrids.Controls.Add(this.labCol);
			this.groupBoxGrids.Controls.Add(this.richTextBoxGrids);
			this.groupBoxGrids.Controls.Add(this.buttSetVal);
			this.groupBoxGrids.Controls.Add(this.buttGetVal);
			this.groupBoxGrids.Controls.Add(this.buttonGetGrids);
			this.groupBoxGrids.Controls.Add(this.textBoxValue);
			this.groupBoxGrids.Controls.Add(this.textBoxRow);
			this.groupBoxGrids.Controls.Add(this.textBoxCol);
			this.groupBoxGrids.Location = new System.Drawing.Point(12, 491);
			this.groupBoxGrids.Name = "groupBoxGrids";
			this.groupBoxGrids.Size = new System.Drawing.Size(528, 253);
			this.groupBoxGrids.TabIndex = 6;
			this.groupBoxGrids.TabStop = false;
			this.groupBoxGrids.Text = "Grids";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(389, 175);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(33, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "value";
			// 
			// labRow
			// 
			this.labRow.AutoSize = true;
			this.labRow.Location = new System.Drawing.Point(313, 175);
			this.labRow.Name = "labRow";
			this.labRow.Size = new System.Drawing.Size(24, 13);
			this.labRow.TabIndex = 4;
			this.labRow.Text = "row";
			// 
			// textBoxName
			// 
			this.textBoxName.AcceptsTab = true;
			this.textBoxName.AllowDrop = true;
			this.textBoxName.HideSelection = false;
			this.textBoxName.Location = new System.Drawing.Point(46, 172);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(190, 20);
			this.textBoxName.TabIndex = 4;
			this.textBoxName.UseWaitCursor = true;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(11, 175);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(35, 13);
			this.label3.TabIndex = 4;
			this.label3.Text = "Name";
			// 
			// labCol
			// 
			this.labCol.AutoSize = true;
			this.labCol.Location = new System.Drawing.Point(245, 175);
			this.labCol.Name = "labCol";
			this.labCol.Size = new System.Drawing.Size(21, 13);
			this.labCol.TabIndex = 4;
			this.labCol.Text = "col";
			// 
			// richTextBoxGrids
			// 
			this.richTextBoxGrids.Location = new System.Drawing.Point(15, 24);
			this.richTextBoxGrids.Name = "richTextBoxGrids";
			this.richTextBoxGrids.Size = new System.Drawing.Size(489, 86);
			this.richTextBoxGrids.TabIndex = 2;
			this.richTextBoxGrids.Text = "";
			// 
			// buttSetVal
			// 
			this.buttSetVal.Location = new System.Drawing.Point(429, 210);
			this.buttSetVal.Name = "buttSetVal";
			this.buttSetVal.Size = new System.Drawing.Size(75, 23);
			this.buttSetVal.TabIndex = 3;
			this.buttSetVal.Text = "Set";
			this.buttSetVal.UseVisualStyleBackColor = true;
			this.buttSetVal.Click += new System.EventHandler(this.buttonSetVal_Click);
			// 
			// buttGetVal
			// 
			this.buttGetVal.Location = new System.Drawing.Point(339, 211);
			this.buttGetVal.Name = "buttGetVal";
			this.buttGetVal.Size = new System.Drawing.Size(75, 23);
			this.buttGetVal.TabIndex = 3;
			this.buttGetVal.Text = "Get";
			this.buttGetVal.UseVisualStyleBackColor = true;
			this.buttGetVal.Click += new System.EventHandler(this.buttonGetVal_Click);
			// 
			// buttonGetGrids
			// 
			this.buttonGetGrids.Location = new System.Drawing.Point(429, 126);
			this.buttonGetGrids.Name = "buttonGetGrids";
			this.buttonGetGrids.Size = new System.Drawing.Size(75, 23);
			this.buttonGetGrids.TabIndex = 3;
			this.buttonGetGrids.Text = "Get Grids";
			this.buttonGetGrids.UseVisualStyleBackColor = true;
			this.buttonGetGrids.Click += new System.EventHandler(this.buttonGetGrids_Click);
			// 
			// textBoxValue
			// 
			this.textBoxValue.Location = new System.Drawing.Point(421, 172);
			this.textBoxValue.Name = "textBoxValue";
			this.textBoxValue.Size = new System.Drawing.Size(83, 20);
			this.textBoxValue.TabIndex = 1;
			// 
			// textBoxRow
			// 
			this.textBoxRow.Location = new System.Drawing.Point(343, 172);
			this.textBoxRow.Name = "textBoxRow";
			this.textBoxRow.Size = new System.Drawing.Size(30, 20);
			this.textBoxRow.TabIndex = 1;
			// 
			// textBoxCol
			// 
			this.textBoxCol.Location = new System.Drawing.Point(268, 172);
			this.textBoxCol.Name = "textBoxCol";
			this.textBoxCol.Size = new System.Drawing.Size(30, 20);
			this.textBoxCol.TabIndex = 1;
			// 
			// buttonGetDpopDownCont
			// 
			this.buttonGetDpopDownCont.Location = new System.Drawing.Point(18, 125);
			this.buttonGetDpopDownCont.Name = "buttonGetDpopDownCont";
			this.buttonGetDpopDownCont.Size = new System.Drawing.Size(92, 23);
			this.buttonGetDpopDownCont.TabIndex = 5;
			this.buttonGetDpopDownCont.Text = "Get Drop Down ";
			this.buttonGetDpopDownCont.UseVisualStyleBackColor = true;
			this.buttonGetDpopDownCont.Click += new System.EventHandler(this.buttonGetDpopDownCont_Click);
			// 
			// QaBridge
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(558, 821);
			this.Controls.Add(this.groupBoxGrids);
			this.Controls.Add(this.groupAdvisorTabs);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "QaBridge";
			this.Text = "QaBridge";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupAdvisorTabs.ResumeLayout(false);
			this.groupAdvisorTabs.PerformLayout();
			this.groupBoxGrids.ResumeLayout(false);
			this.groupBoxGrids.PerformLayout();
			this.ResumeLayout(false);
		}
        #endregion

    }
}
