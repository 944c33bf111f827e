/*
 * Shows a version history dialog with two project trees and two revision grids: an upper pane, and
 * a lower compare pane that can be collapsed. The constructor loads both trees from the project
 * hierarchy service. Selecting a node calls RefreshGrid, which fetches that activity's revisions,
 * filtered by the paired top-or-date predicate control, and binds them to the grid. RefreshGrid
 * also fills m_DbNameToNameMap, and every later lookup of the revision id, version, comment, user,
 * label and date columns depends on it. Open and View only record a choice and close the form, and
 * the owner must then call PostCloseDlg to launch the advisor. Double-clicking a row edits its
 * comment and label on the server and reloads both grids.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

using DxAPI;
using Infragistics.Win.UltraWinGrid;
using Solbetia.Hub.Sprint.Connector;
using Solbetia.Hub.Sprint.Connector.Common;
using Solbetia.Hub.Sprint.Connector.DAL.Parser.SxServer;
using Solbetia.Hub.Sprint.Connector.Interfaces;
using Solbetia.Hub.Sprint.SalesXpert.Models;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.RevisionsWS;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS;
using JalreTix;
using NnetRevisionControl.CustomControls;

namespace NnetRevisionControl
{
	/// <summary>
	/// All state lives in this one form. m_ProjectTree1, m_ultraGrid1 and m_todPredicate1 make up
	/// the upper pane, and the controls ending in 2 make up the compare pane.
	/// </summary>
	public class NnetRevisions : System.Windows.Forms.Form
	{
		/// <summary>
		/// Server access object built once in the constructor from the given credentials. Every
		/// service call after construction goes through it and passes its Timeout to the wait
		/// helper.
		/// </summary>
		public ISxServer SprintSxServerDAL
	    {
			get
			{
				return _sprintSxServer;
			}
		}
        
        /// <summary>
        /// Attribute and element names read from the project hierarchy XML by PopulateTree and
        /// PopulateTreeInternal.
        /// </summary>
        public const string ID_TAG = "id";
		public const string SHORT_NAME_TAG = "shortName";
		public const string ACTIVITIES_TAG = "activities";
		public const string SELECTED_TAG = "selected";

		/// <summary>
		/// Keys into DataColumn.ExtendedProperties of the revision table. RefreshGrid hides a
		/// column whose State is "Hidden" and sizes it from the character count stored under Width.
		/// </summary>
		public const string COLUMN_STATE = "State";
		public const string COLUMN_WIDTH = "Width";

		// column ids (column names are platform dependent)
		public const string COLUMN_NAME = "ColumnDBName";
		/// <summary>
		/// Stable column ids stored under COLUMN_NAME. m_DbNameToNameMap translates them into the
		/// grid column names of the loaded table, so lookups work whatever the displayed names are.
		/// </summary>
		public const string REVISION_ID_COLUMN = "REVISION_ID";
		public const string USER_NAME_COLUMN = "USER_NAME";
		public const string VERSION_COLUMN = "VERSION";
		public const string DATE_CHECKIN_COLUMN = "DATE_CHECKIN";
		public const string COMMENT_COLUMN = "COMMENT";
		public const string LABEL_COLUMN = "LABEL";

		/// <summary>
		/// Appended to the version text of the inserted current-version row, e.g. local version "7"
		/// is shown as "7*".
		/// </summary>
		public const string CURRENT_SIGN = "*";

		/// <summary>
		/// Fixed text that HandleProxyStatus uses in place of the server message for two detailed
		/// statuses.
		/// </summary>
		public const string IDS_INVALID_PARAM_DO_AGAIN	= "Invalid parameter was recieved. Please perfom the action again.";

		/// <summary>
		/// Written into the id cell of the inserted current-version row, so SelectedRevisionID
		/// returns -2 for it. UpdateButtons and the double-click handler compare against the
		/// literal -2 to tell that row from a stored revision, while -1 from SelectedRevisionID
		/// means no usable selection.
		/// </summary>
		private const int LOCAL_REV_ID = -2;

		private string m_ProjectID;
		/// <summary>
		/// Project key set by the constructor and sent unchanged in the hierarchy request made by
		/// PopulateTree.
		/// </summary>
		public string projectID
		{
			get
			{
				return m_ProjectID;
			}
			set
			{
				m_ProjectID = value;
			}
		}

		/// <summary>
		/// Passed to the advisor when it opens. A null or empty session also keeps the
		/// current-version row out of grid 1.
		/// </summary>
		public string SessionID
		{
			get
			{
				return m_SessionID;
			}
			set
			{
				m_SessionID = value;
			}
		}

		/// <summary>
		/// Set to 1 by Open and 2 by View just before the form closes. The default 0 makes
		/// PostCloseDlg do nothing, as when the form is closed by the Close button or the title
		/// bar.
		/// </summary>
		private int typeOfAdvisor = 0;
		/// <summary>
		/// Local revision id, reduced by the constructor to the text after its last '|'.
		/// RefreshGrid compares each row's id text with it to find the local version number.
		/// </summary>
		private string m_LocalRevisionID;
		/// <summary>
		/// False while the constructor fills the trees, so both AfterSelect handlers return early
		/// when PopulateTree sets each tree's initial selection.
		/// </summary>
		private bool m_bInitialized;
		/// <summary>
		/// Node that the hierarchy marked selected, or the root, from the last PopulateTree call to
		/// reach that point, normally the call for tree 2. Only its Tag text is compared later,
		/// when deciding whether grid 1 gets the current-version row.
		/// </summary>
		private System.Windows.Forms.TreeNode m_SelectedTreeNode;
		/// <summary>
		/// Colors are assigned in the constructor before InitializeGrid runs. InitializeGrid reads
		/// the two header colors, and m_LocalRowColor paints the current-version row.
		/// </summary>
		private System.Drawing.Color m_HeaderBackColor;
		private System.Drawing.Color m_HeaderBackColor2;
		private System.Drawing.Color m_BackColorDisabled;
		private System.Drawing.Color m_LocalRowColor;
		private string m_SessionID;
		/// <summary>
		/// An empty path makes the help request show an error instead of opening help.
		/// </summary>
		private string m_HelpFilePath;
		/// <summary>
		/// When true, View stays available for the current-version row and Open is disabled; see
		/// UpdateButtons.
		/// </summary>
		private bool m_bRootInDX;

		/// <summary>
		/// Maps stable column ids such as REVISION_ID and VERSION to the grid column names.
		/// RefreshGrid adds an entry only when the key is missing, so the first table loaded fixes
		/// each mapping. Until a grid has loaded, lookups fail and SelectedRevisionID returns -1.
		/// </summary>
		public Dictionary<string, string> m_DbNameToNameMap;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Panel1 holds the upper pane and Panel2 the compare pane. Panel2 stays collapsed until
		/// m_CompareWith is checked.
		/// </summary>
		private System.Windows.Forms.SplitContainer splitContainer1;
		private TableLayoutPanel tableLayoutPanel1;
		private TableLayoutPanel tableLayoutPanel6;
		private RadioButton radioButton1;
		private RadioButton radioButton2;
		private TableLayoutPanel tableLayoutPanel7;
		private Label label1;
		private Label label2;
		private TreeView treeView1;
		private TableLayoutPanel tableLayoutPanel8;
		private TableLayoutPanel tableLayoutPanel9;
		private Button button1;
		private Button button2;
		private SplitContainer splitContainer3;
		private TableLayoutPanel tableLayoutPanel10;
		private TableLayoutPanel tableLayoutPanel11;
		private TableLayoutPanel tableLayoutPanel12;
		private SplitContainer splitContainer4;
		private TableLayoutPanel tableLayoutPanel14;
		private Label m_activityName2;
		private CheckBox m_CompareWith;
		private UltraGrid m_ultraGrid2;
		private ToolTip ttpName;
		private TableLayoutPanel tableLayoutPanel2;
		private TableLayoutPanel tableLayoutPanel5;
		private Label m_activityName1;
		private Label m_projectName1;
		private Label lblActivity1;
		private Label lblPrroject1;
		private TableLayoutPanel tlpTree2;
		private TreeView m_ProjectTree2;
		private TableLayoutPanel tableLayoutPanel18;
		private RadioButton m_asBuilt2;
		private RadioButton m_asDesigned2;
		private TableLayoutPanel tableLayoutPanel19;
		private Label m_projectName2;
		private Label lblActivity2;
		private Label lblProject2;
		private TopOrDatePredicateControl m_todPredicate2;
		private TopOrDatePredicateControl m_todPredicate1;
		private TableLayoutPanel tableLayoutPanel3;
		private SplitContainer splitContainer2;
		private TableLayoutPanel tlpTree1;
		private TreeView m_ProjectTree1;
		private TableLayoutPanel tableLayoutPanel16;
		private RadioButton m_asBuilt1;
		private RadioButton m_asDesigned1;
		private UltraGrid m_ultraGrid1;
		private TableLayoutPanel tableLayoutPanel4;
		private Button btnCancel;
		private Button m_btnOpen;
		private Button m_btnView;

		/// <summary>
		/// Kept only to construct the SprintDAL below.
		/// </summary>
		private string _username;
		private string _password;
		private ISxServer _sprintSxServer;

		/// <summary>
		/// Builds the server object and trims the local revision id. Colors are set before the
		/// grids are styled. Both trees are then loaded inside one long-operation scope, with
		/// Initialized held false until loading ends.
		/// </summary>
		public NnetRevisions(string username, string password, string strProjectID, string sessionID, string localRevisionID, string HelpFilePath, bool bAsBuild, bool bRootInDX)
		{
			_username = username;
			_password = password;
			_sprintSxServer = new SprintDAL(_username, _password).SxServer;
			SessionID = sessionID;
			m_HelpFilePath = HelpFilePath;
			m_SelectedTreeNode = null;
			m_DbNameToNameMap = new Dictionary<string, string>();
			m_bRootInDX = bRootInDX;
			m_LocalRevisionID = localRevisionID;
			if (m_LocalRevisionID != null)
			{
				// Keeps only the text after the last '|', e.g. "abc|42" becomes "42". A value
				// without '|' is kept whole.
				int index = m_LocalRevisionID.LastIndexOf((char) '|');
				if (index > -1)
				{
					m_LocalRevisionID = m_LocalRevisionID.Substring(index + 1);
				}
			}
			// These must be set before InitializeGrid below, which copies the header colors into
			// each grid's header and row selector appearance.
			m_BackColorDisabled = Color.FromArgb(224, 224, 224);
			m_HeaderBackColor = Color.FromArgb(223, 230, 255);
			m_HeaderBackColor2 = Color.FromArgb(174, 192, 255);
			m_LocalRowColor = Color.FromArgb(255, 255, 168);
			// Controls exist only after InitializeComponent, so grid styling and image assignment
			// must follow it.
			InitializeComponent();
			InitializeGrid(m_ultraGrid1);
			InitializeGrid(m_ultraGrid2);
			
			// One list is shared by both trees, and the expand and collapse handlers switch nodes
			// between indexes 1 and 0. If any bitmap resource is missing the list is null and the
			// trees show no images.
			ImageList ImageList = CreateTreeImageList();
			this.m_ProjectTree1.ImageList = ImageList;
			this.m_ProjectTree2.ImageList = ImageList;
			// The compare pane is hidden until the Compare with box is checked.
			this.splitContainer1.Panel2Collapsed = true;
			this.projectID = strProjectID;
			// Without an active application or proxy parameters the constructor returns here,
			// leaving both trees empty and Initialized false.
			DxAPI.Application app = DxAPI.Application.ActiveApplication;
			if (app == null) return;
			DxAPI.SxProxyParamClr SxProxyParam = app.SxProxyParam;
			if (SxProxyParam == null) return;

			// The outer scope uses the proxy timeout. Each PopulateTree call opens a second helper
			// with SprintSxServerDAL.Timeout inside this one.
			WebServiceHelper Helper = new WebServiceHelper( this, SxProxyParam.Timeout );

			try
			{
				Helper.BeginLongOperation();
				// Keeps both AfterSelect handlers inert while PopulateTree sets each tree's
				// SelectedNode.
				this.Initialized = false;
				PopulateTree(this.m_ProjectTree1);
				PopulateTree(this.m_ProjectTree2);
				// The root node's text is the project name shown above each tree.
				if (this.m_ProjectTree1.Nodes.Count > 0)
				{
					string strProjectName = this.m_ProjectTree1.Nodes[0].Text;
					this.m_projectName1.Text = strProjectName;
				}
				if (this.m_ProjectTree2.Nodes.Count > 0)
				{
					string strProjectName = this.m_ProjectTree2.Nodes[0].Text;
					this.m_projectName2.Text = strProjectName;
				}
				// Checking As Built fires CheckedChanged, which runs UpdateButtons against grids
				// that have no rows yet.
				if (bAsBuild)
				{
					this.m_asBuilt1.Checked = true;
					this.m_asBuilt2.Checked = true;
				}
				// This is reached even when PopulateTree returned false. Only an exception leaves
				// Initialized false, and then tree selection never refreshes a grid.
				this.Initialized = true;
			}
			catch(Exception e)
			{
				// An exception other than the timeout that PopulateTree handles itself is logged
				// and swallowed here, so the form still opens.
				ElterixLogger.Instance.DefaultLogger.WriteError("NNetRevision::Ctor failed with exception." + e);
			}
			finally
			{
				Helper.EndLongOperation();
			}
		}

		/// <summary>
		/// The owner calls this after the form has closed. Choice 1 opens the advisor editable,
		/// choice 2 read-only, and any other value does nothing.
		/// </summary>
		public void PostCloseDlg()
		{
			switch( typeOfAdvisor )
			{
				case 1:
					OpenAdvisor(false);
					break;
				case 2:
					OpenAdvisor(true);
					break;
			}
		}

		/// <summary>
		/// Requests the hierarchy for projectID, adds the root element as the single top node and
		/// recurses into its activities. Returns false after showing an error box when the server
		/// reports failure or the call times out. Returns false without a message when the output
		/// is not an XML element. On success the marked activity, or the root if none is marked,
		/// becomes the tree's selection.
		/// </summary>
		private bool PopulateTree(TreeView tree)
		{
			// Starts as an empty response so the timeout path has an object whose status it can
			// mark as failed.
			SxBoolResponse r = new SxBoolResponse();

			WebServiceHelper Helper = new WebServiceHelper( this, SprintSxServerDAL.Timeout );

			try
			{
				Helper.BeginLongOperation();
                SxGenericRequest request = SXRequestParser.ParseToSxGenericRequest(projectID);
                var task = SprintSxServerDAL.GetProjectHierarchyAsync(request);
                // Blocks until the task ends. Only a TimeoutException is caught below, and any
                // other exception propagates to the constructor.
                Helper.WaitForAsyncCall(task);
                r = task.Result;

				// This check handles a failure reported by the server. The check after the finally
				// block handles the state left by a timeout.
				if (r.ReturnValue == false)
				{
					string ErrMsg = "";
					HandleProxyStatus(r.SxResponseStatus, ref ErrMsg);
					MessageBox.Show(this, ErrMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
		
				// A missing output, or one that is not an element, returns false with no message.
				XmlElement root = r.XmlNodeOutput.AsXmlNode() as XmlElement; 
				if (root == null) return false;
		
				// The root must carry id and shortName. The name becomes the node's Text and Name,
				// which Nodes.Find in m_ProjectTree1_AfterSelect matches on. The id string goes
				// into Tag, which RefreshGrid parses as an int.
				XmlAttribute id			 = root.Attributes[ID_TAG];
				XmlAttribute shortName	 = root.Attributes[SHORT_NAME_TAG];

				TreeNode treeNode = new TreeNode();
				treeNode.Text = shortName.Value;
				treeNode.Name = shortName.Value;
				treeNode.Tag = id.Value;
				treeNode.ImageIndex = 0;
				treeNode.SelectedImageIndex = 0;
				tree.Nodes.Add(treeNode);
				treeNode.ExpandAll();

				// Filled by PopulateTreeInternal with the node whose selected attribute is "1".
				TreeNode selected = null;
				if (PopulateTreeInternal(treeNode, root, ref selected) == false) return false;
			
				if (selected == null)
					selected = treeNode;
			
				// Overwritten by the second tree's call, so the field ends up holding a node of
				// tree 2. Only its Tag is compared later, which makes the tree it belongs to
				// irrelevant.
				this.m_SelectedTreeNode = selected;
				tree.SelectedNode = selected;
				// Keeps the selection highlighted when focus moves to the grid.
				tree.HideSelection = false;
			}
			catch( TimeoutException exception )
			{
				ElterixLogger.Instance.DefaultLogger.WriteError("NNetRevision::PopulateTree failed with exception." + exception);
				// A timeout can happen before r is replaced, so a status object is created if
				// absent and marked Fail with the exception text for HandleProxyStatus.
				if(r.SxResponseStatus == null)
					r.SxResponseStatus = new SxResponseStatus();
				r.SxResponseStatus.ActionStatus	 = SxActionStatusEnum.Fail;
				r.SxResponseStatus.UserMessge	 = exception.Message;
			}
			finally
			{
				Helper.EndLongOperation();
			}
			
			if (r.ReturnValue == false)
			{
				string ErrMsg = "";
				HandleProxyStatus(r.SxResponseStatus, ref ErrMsg);
				MessageBox.Show(this, ErrMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Adds one child node for each element under root's activities element and recurses depth
		/// first into each child's own activities. An element with no activities element is a leaf
		/// and returns true. Every activity element must carry id, shortName and selected
		/// attributes.
		/// </summary>
		private bool PopulateTreeInternal(TreeNode treeNode, XmlElement root, ref TreeNode selected)
		{
			XmlElement activities = root[ACTIVITIES_TAG];
			if (activities == null) return true;
			// Each child node is cast to XmlElement, so the activities element is expected to
			// contain only elements.
			foreach(XmlElement element in activities)
			{
				XmlAttribute id			 = element.Attributes[ID_TAG];
				XmlAttribute shortName	 = element.Attributes[SHORT_NAME_TAG];
				XmlAttribute sel	 = element.Attributes[SELECTED_TAG];
				TreeNode newNode = new TreeNode();
				newNode.Text = shortName.Value;
				newNode.Name = shortName.Value;
				newNode.Tag = id.Value;
				newNode.ImageIndex = 0;
				newNode.SelectedImageIndex = 0;
				treeNode.Nodes.Add(newNode);

				// A later match replaces an earlier one, so the last activity marked "1" in
				// document order wins. For example, if activity A and its child B are both marked,
				// B is selected.
				if( sel.Value == "1" )
					selected = newNode;

				if (PopulateTreeInternal(newNode, element, ref selected) == false) return false;
			}
			treeNode.ExpandAll();
			
			return true;
		}

		/// <summary>
		/// Keeps the upper layout panel the same size as Panel1 when the form is resized.
		/// </summary>
		private void NnetRevisions_Resize(object sender, System.EventArgs e)
		{
			this.tableLayoutPanel1.Size = this.splitContainer1.Panel1.Size;
		}

		/// <summary>
		/// Same resizing as above, applied when the splitter between the panes moves.
		/// </summary>
		private void splitContainer1_SplitterMoved(object sender, System.Windows.Forms.SplitterEventArgs e)
		{
			this.tableLayoutPanel1.Size = this.splitContainer1.Panel1.Size;
		}

		/// <summary>
		/// Records Open for PostCloseDlg, which acts on it after the form closes.
		/// </summary>
		private void m_btnOpen_Click(object sender, System.EventArgs e)
		{
			typeOfAdvisor = 1;
			this.Close();
		}

		/// <summary>
		/// Records View, which PostCloseDlg opens read-only.
		/// </summary>
		private void m_btnView_Click(object sender, System.EventArgs e)
		{
			typeOfAdvisor = 2;
			this.Close();
		}

		/// <summary>
		/// Showing the compare pane lets UpdateButtons treat equal selections in both grids as a
		/// comparison, which disables Open and View.
		/// </summary>
		private void m_CompareWith_CheckedChanged(object sender, System.EventArgs e)
		{
			bool bCheccked = this.m_CompareWith.CheckState == CheckState.Checked;
			this.splitContainer1.Panel2Collapsed = !bCheccked;
			UpdateButtons();
		}

		/// <summary>
		/// Passes one parameter set per grid. A grid with no selection (-1) contributes null. In As
		/// Built mode the parameter carries AS_BUILT. Otherwise the step is left at its default.
		/// </summary>
		private bool OpenAdvisor(bool bReadOnly)
		{
			// A value of -1 leaves param1 null. The current-version row's -2 is passed on as "-2".
			int revisionID = SelectedRevisionID(this.m_ultraGrid1);
			// With no active application nothing is opened and the method still returns true.
			DxAPI.Application app = DxAPI.Application.ActiveApplication;
			if (app != null)
			{
				DxAPI.SxAdvisorInvokeParam param1 = null;
				if (revisionID != -1)
				{
					param1 = new DxAPI.SxAdvisorInvokeParam();
					if (this.m_asBuilt1.Checked)
					{
						param1.m_Step = DxAPI.DCStep.AS_BUILT;
					}
					param1.m_RevisionID = revisionID.ToString();
				}

				// Grid 2 is read whether or not the compare pane is visible.
				int revisionID2 = SelectedRevisionID(this.m_ultraGrid2);
				DxAPI.SxAdvisorInvokeParam param2 = null;
				if (revisionID2 != -1)
				{
					param2 = new DxAPI.SxAdvisorInvokeParam();
					if (this.m_asBuilt2.Checked)
					{
						param2.m_Step = DxAPI.DCStep.AS_BUILT;
					}
					param2.m_RevisionID = revisionID2.ToString();
				}

				string strErrorMsg = "";
				// On failure the application's message is shown in an ownerless box. PostCloseDlg
				// ignores the returned value.
				if (!app.OpenAdvisor(param1, param2, this.SessionID, bReadOnly, ref strErrorMsg))
				{
					MessageBox.Show(strErrorMsg);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Finds the active row, or the active cell's row, locates the revision id column through
		/// m_DbNameToNameMap and parses its text as an int. Returns -1 when there is no row, no
		/// mapped or present column, no cell, or empty text. A DBNull value prints as empty text
		/// and also gives -1. Non-numeric text makes Convert.ToInt32 throw.
		/// </summary>
		private int SelectedRevisionID(UltraGrid grid)
		{
			// A grid can have an active cell without an active row, so the cell's row is the
			// fallback.
			UltraGridRow gridRow = grid.ActiveRow; 
			if (gridRow == null)
			{
				UltraGridCell gridCell = grid.ActiveCell;
				if (gridCell != null)
				{
					gridRow = gridCell.Row;
				}
			}

			if (gridRow == null) return -1;

			ColumnsCollection columns = grid.DisplayLayout.Bands[0].Columns;
			if (columns == null) return -1;

			string columnName =  null;
			if (this.m_DbNameToNameMap.TryGetValue(NnetRevisions.REVISION_ID_COLUMN, out columnName) == false)
				return -1;
			UltraGridColumn gridColumn = columns[columnName];
			if (gridColumn == null) return -1;

			// The cell is picked by the column's index within the row.
			UltraGridCell gridCell2               = gridRow.Cells[gridColumn.Index];
			if (gridCell2 == null) return -1;
			string strRevisionID = gridCell2.Value.ToString();
			if (strRevisionID.Length == 0) return -1;
			return Convert.ToInt32(strRevisionID);
		}

		/// <summary>
		/// Ignored until the constructor finishes. Enables the design-mode radios only for the root
		/// node and updates the activity label. Reloads grid 1, and while the compare pane is
		/// hidden, selects the same-named node in tree 2 so that grid 2 follows.
		/// </summary>
		private void m_ProjectTree1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (this.Initialized == false) return;
			TreeNode node = this.m_ProjectTree1.SelectedNode;
			if (node == null) return;
			if (node.Parent == null)
			{
				this.m_asDesigned1.Enabled = true;
				this.m_asBuilt1.Enabled = true;
			}
			else
			{
				this.m_asDesigned1.Enabled = false;
				this.m_asBuilt1.Enabled = false;
			}
			// The root stands for the whole project, so the activity label is cleared.
			if (object.ReferenceEquals(node, this.m_ProjectTree1.Nodes[0]) == true)
			{
				this.m_activityName1.Text = "";
			}
			else
			{
				this.m_activityName1.Text = node.Text;
			}
			// Adds the current-version row only when this node has the same Tag text as the node
			// the hierarchy marked selected and the session is non-empty. For example, tags "17"
			// and "17" with session "s1" add it.
			bool addLocal = false;
			if(this.m_SelectedTreeNode != null && node != null && this.m_SelectedTreeNode.Tag != null 
				&& node.Tag != null
				&& this.m_SelectedTreeNode.Tag.ToString() == node.Tag.ToString()
				&& m_SessionID != null && m_SessionID != "")
			{
				addLocal = true;
			}
			TreeSelectionChanged(this.m_ProjectTree1, this.m_ultraGrid1, this.m_todPredicate1, addLocal);
			if (this.m_CompareWith.Checked == false)
			{
				// Find matches node names, which are the shortName values, across the whole of
				// tree 2 and takes the first hit. Setting SelectedNode fires tree 2's AfterSelect,
				// which reloads grid 2.
				TreeNode[] nodes = this.m_ProjectTree2.Nodes.Find(this.m_ProjectTree1.SelectedNode.Name, true);
				this.m_ProjectTree2.SelectedNode = nodes[0];
			}
		}

		/// <summary>
		/// Does the same as the tree 1 handler for the compare pane, except that it never adds the
		/// current-version row and does not sync the other tree.
		/// </summary>
		private void m_ProjectTree2_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (this.Initialized == false) return;
			TreeNode node = this.m_ProjectTree2.SelectedNode;
			if (node == null) return;
			if (node.Parent == null)
			{
				this.m_asDesigned2.Enabled = true;
				this.m_asBuilt2.Enabled = true;
			}
			else
			{
				this.m_asDesigned2.Enabled = false;
				this.m_asBuilt2.Enabled = false;
			}

			if (object.ReferenceEquals(node, this.m_ProjectTree2.Nodes[0]) == true)
			{
				this.m_activityName2.Text = "";
			}
			else
			{
				this.m_activityName2.Text = node.Text;
			}
			TreeSelectionChanged(this.m_ProjectTree2, this.m_ultraGrid2, this.m_todPredicate2, false);
		}

		/// <summary>
		/// Reloads the grid under a wait cursor and re-evaluates the buttons. The old selection is
		/// not kept, because a new activity was chosen.
		/// </summary>
		private void TreeSelectionChanged(TreeView tree, UltraGrid grid, TopOrDatePredicateControl todPredicate, bool addLocal)
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			RefreshGrid(tree, grid, todPredicate, addLocal, false);
			UpdateButtons();
			this.Cursor = System.Windows.Forms.Cursors.Default;
		}

        /// <summary>
        /// Loads the revisions of the tree's selected node into the grid. The node's Tag must be an
        /// integer string, otherwise the method returns silently and the grid is unchanged. Column
        /// visibility and width come from each DataColumn's extended properties. The method fills
        /// m_DbNameToNameMap and sets the version sort, and with addLocal it turns a blank first
        /// row into the current-version row. Finally it activates the previous row index when
        /// retainSelection is set and that index is still in range, otherwise row 0.
        /// </summary>
        private void RefreshGrid(TreeView tree, UltraGrid grid, TopOrDatePredicateControl todPredicate, bool addLocal, bool retainSelection)
        {
            // tree must have a selected node to refresh the grid
            TreeNode node = tree.SelectedNode;
            if (node == null) return;

            // An empty response, so the timeout path has a status to mark as failed.
            GetRevisionsSxResponse r = new GetRevisionsSxResponse();
            WebServiceHelper Helper = new WebServiceHelper(this, SprintSxServerDAL.Timeout);
            try
            {
                Helper.BeginLongOperation();

                int projectID;
                // Returning inside try still runs the finally block, so EndLongOperation always
                // pairs with BeginLongOperation.
                if ((node.Tag is string) == false) { return; }

                if (int.TryParse(node.Tag as string, out projectID) == false) { return; }

                // Row limit, mode, project id and date range all come from the paired predicate
                // control, so its current settings decide which revisions are fetched.
                SxGenericRequest request = SXRequestParser.ParseToSxGenericRequest(todPredicate.TopRowsCount, (int)todPredicate.Mode, projectID, todPredicate.From, todPredicate.To);
                var task = SprintSxServerDAL.GetRevisionsWithPredicateAsync(request);
                Helper.WaitForAsyncCall(task);
                r = task.Result;
            }
            catch (TimeoutException exception)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("NNetRevision::RefreshGrid failed with exception." + exception);
                if (r.SxResponseStatus == null)
                    r.SxResponseStatus = new SxResponseStatus();
                r.SxResponseStatus.ActionStatus = SxActionStatusEnum.Fail;
                r.SxResponseStatus.UserMessge = exception.Message;
            }
            finally
            {
                Helper.EndLongOperation();
            }

            // Covers both a failure reported by the server and a timeout.
            if (r.ReturnValue == false)
            {
                string ErrMsg = "";
                HandleProxyStatus(r.SxResponseStatus, ref ErrMsg);
                MessageBox.Show(this, ErrMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DataTable dt = r.TableResultXML.AsDataTable();
            // The blank row goes first, so list index 0 is the current version. Its cells are
            // filled only after binding.
            if (addLocal == true)
            {
                DataRow newRow = dt.NewRow();
                dt.Rows.InsertAt(newRow, 0);
            }
            // The active index is read before DataSource is replaced below.
            int rowIndex = 0;
            if (retainSelection == true && grid.ActiveRow != null)
                rowIndex = grid.ActiveRow.Index;

            grid.DataSource = dt;

            ColumnsCollection columns = grid.DisplayLayout.Bands[0].Columns;
            if (columns == null) return;

            // Each column's layout hints come from extended properties carried by the converted
            // table.
            foreach (DataColumn dc in dt.Columns)
            {
                UltraGridColumn column = columns[dc.ColumnName];
                string strState = dc.ExtendedProperties[NnetRevisions.COLUMN_STATE] as string;
                if (strState != null)
                {
                    if (strState == "Hidden" && column != null) column.Hidden = true;
                }
                // A missing Width converts from null to 0. A Width of "12" gives the pixel width
                // of twelve 'a' characters in 8pt Arial.
                int nChars = Convert.ToInt32(dc.ExtendedProperties[NnetRevisions.COLUMN_WIDTH] as string);
                int nWidth = CalculateColumnWidth(nChars);
                column.Width = nWidth;

                string columnName = dc.ExtendedProperties[NnetRevisions.COLUMN_NAME] as string;
                if (columnName != null)
                {
                    // The first name wins: a later table with a different column name for the same
                    // id does not change the mapping.
                    if (this.m_DbNameToNameMap.ContainsKey(columnName) == false)
                        this.m_DbNameToNameMap[columnName] = dc.ColumnName;
                    // Version values are ordered by verComparer instead of the grid's default
                    // comparison.
                    if (columnName == NnetRevisions.VERSION_COLUMN)
                        grid.DisplayLayout.Bands[0].Columns[dc.ColumnName].SortComparer = new verComparer(this);
                    // Date columns use the table-level DateFormat as the short date pattern
                    // together with format "d", so only the date part is shown.
                    if (dc.DataType == typeof(DateTime))
                    {
                        DateTimeFormatInfo formatInfo = new DateTimeFormatInfo();
                        object dateFmt = dt.ExtendedProperties["DateFormat"];
                        if (dateFmt != null)
                        {
                            formatInfo.ShortDatePattern = dateFmt as string;
                            grid.DisplayLayout.Bands[0].Columns[dc.ColumnName].FormatInfo = formatInfo;
                            grid.DisplayLayout.Bands[0].Columns[dc.ColumnName].Format = "d";
                        }
                    }
                }
            }

            // Resolved after the loop, so the map already includes this table's columns.
            string revisionIDColumnName = null;
            this.m_DbNameToNameMap.TryGetValue(NnetRevisions.REVISION_ID_COLUMN, out revisionIDColumnName);
            string versionColumnName = null;
            this.m_DbNameToNameMap.TryGetValue(NnetRevisions.VERSION_COLUMN, out versionColumnName);


            string strVersion = null;
            DataRowCollection rows = dt.Rows;
            // Scans rows by list index for the local revision id to learn its version, and the
            // first match ends the scan. The inserted current-version row has no id yet at this
            // point.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // GetRowWithListIndex maps a DataTable position to its grid row, whatever the
                // current sort order.
                UltraGridRow row = grid.Rows.GetRowWithListIndex(i);
                if (row == null) break;
                object id = row.Cells[revisionIDColumnName].Value;
                if (id != null && id.ToString() == this.m_LocalRevisionID)
                {
                    object version = row.Cells[versionColumnName].Value;
                    if (version == null)
                        break;
                    strVersion = version.ToString();
                    break;
                }
            }

            // With no rows there is nothing to mark or select.
            if (grid.Rows.Count > 0)
            {
                if (addLocal == true)
                {
                    string projectGuid = projectID;
                    int middleBar = projectGuid.LastIndexOf('|');
                    if (middleBar > -1)
                        projectGuid = projectGuid.Substring(0, middleBar);
                    UltraGridRow row = grid.Rows.GetRowWithListIndex(0);
                    // The version of the local revision plus CURRENT_SIGN, e.g. "3" becomes "3*".
                    // If the local revision is not among the fetched rows, the version cell stays
                    // empty.
                    if (strVersion != null)
                    {
                        strVersion += CURRENT_SIGN;
                        row.Cells[versionColumnName].Value = strVersion;
                    }

                    string columnName = null;
                    // Writing -2 into the id cell lets SelectedRevisionID, UpdateButtons and the
                    // double-click handler recognise this row.
                    if (this.m_DbNameToNameMap.TryGetValue(NnetRevisions.REVISION_ID_COLUMN, out columnName) == true) // this is the way to find for old and new installation
                        row.Cells[columnName].Value = NnetRevisions.LOCAL_REV_ID;
                    columnName = null;
                    if (this.m_DbNameToNameMap.TryGetValue(NnetRevisions.COMMENT_COLUMN, out columnName) == true)
                        row.Cells[columnName].Value = "<Current version>";

                    // Colors every cell of the row so it stands apart from stored revisions.
                    foreach (UltraGridCell cell in row.Cells)
                    {
                        cell.Appearance.BackColor = this.m_LocalRowColor;
                    }
                }
                
                string versionColumnKey = this.m_DbNameToNameMap[NnetRevisions.VERSION_COLUMN];
                // If the reload returned fewer rows, row 0 is used instead; e.g. active index 9
                // with 5 rows falls back to 0.
                if (rowIndex >= grid.Rows.Count)
                {
                    rowIndex = 0;
                }
                // Activating, selecting and scrolling together make the chosen row both current
                // and visible.
                grid.ActiveRow = grid.Rows[rowIndex];
                grid.Selected.Rows.Clear();
                grid.Selected.Rows.Add(grid.Rows[rowIndex]);
                grid.ActiveRowScrollRegion.ScrollRowIntoView(grid.Rows[rowIndex]);
            }
        }

    /// <summary>
    /// Performs the same steps as RefreshGrid, including the current-version row and the selection
    /// rules. Only the method name written to the log differs.
    /// </summary>
    private void RefreshGridNew(TreeView tree, UltraGrid grid, TopOrDatePredicateControl todPredicate, bool addLocal, bool retainSelection)
    {
      // tree must have a selected node to refresh the grid
      TreeNode node = tree.SelectedNode;
      if (node == null) return;

      GetRevisionsSxResponse r = new GetRevisionsSxResponse();
      WebServiceHelper Helper	= new WebServiceHelper( this, SprintSxServerDAL.Timeout );
      try
      {
        Helper.BeginLongOperation();

        int projectID;
        if ((node.Tag is string) == false) { return; }

        if (int.TryParse(node.Tag as string, out projectID) == false) {	return; }

        SxGenericRequest request = SXRequestParser.ParseToSxGenericRequest(todPredicate.TopRowsCount, (int)todPredicate.Mode, projectID, todPredicate.From, todPredicate.To);
        var task = SprintSxServerDAL.GetRevisionsWithPredicateAsync(request);
          Helper.WaitForAsyncCall(task);
          r = task.Result;
      }
      catch (TimeoutException exception)
      {
        ElterixLogger.Instance.DefaultLogger.WriteError("NNetRevision::RefreshGridNew failed with exception." + exception);
        if(r.SxResponseStatus == null)
          r.SxResponseStatus = new SxResponseStatus();
        r.SxResponseStatus.ActionStatus	 = SxActionStatusEnum.Fail;
        r.SxResponseStatus.UserMessge	 = exception.Message;
      }
      finally
      {
        Helper.EndLongOperation();
      }

      if (r.ReturnValue == false)
      {
        string ErrMsg = "";
        HandleProxyStatus(r.SxResponseStatus, ref ErrMsg);
        MessageBox.Show(this, ErrMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
      }

      // As in RefreshGrid, the converted table is bound directly, and the blank first row is
      // inserted before binding.
      DataTable dt = r.TableResultXML.AsDataTable();
      if (addLocal == true)
      {
        DataRow newRow = dt.NewRow();
        dt.Rows.InsertAt(newRow, 0);
      }
      int rowIndex = 0;
      if (retainSelection == true && grid.ActiveRow != null)
        rowIndex = grid.ActiveRow.Index;

      grid.DataSource = dt;

      ColumnsCollection columns = grid.DisplayLayout.Bands[0].Columns;
      if (columns == null) return;

      foreach (DataColumn dc in dt.Columns)
      {
        UltraGridColumn column = columns[dc.ColumnName];
        string strState = dc.ExtendedProperties[NnetRevisions.COLUMN_STATE] as string;
        if (strState != null)
        {
          if (strState == "Hidden" && column != null) column.Hidden = true;
        }
        int nChars = Convert.ToInt32(dc.ExtendedProperties[NnetRevisions.COLUMN_WIDTH] as string);
        int nWidth = CalculateColumnWidth(nChars);
        column.Width = nWidth;

        string columnName = dc.ExtendedProperties[NnetRevisions.COLUMN_NAME] as string;
        if (columnName != null)
        {
          if (this.m_DbNameToNameMap.ContainsKey(columnName) == false)
            this.m_DbNameToNameMap[columnName] = dc.ColumnName;
          if (columnName == NnetRevisions.VERSION_COLUMN)
            grid.DisplayLayout.Bands[0].Columns[dc.ColumnName].SortComparer = new verComparer(this);
          if (dc.DataType == typeof(DateTime))
          {
            DateTimeFormatInfo formatInfo = new DateTimeFormatInfo();
            object dateFmt = dt.ExtendedProperties["DateFormat"];
            if (dateFmt != null)
            {
              formatInfo.ShortDatePattern = dateFmt as string;
              grid.DisplayLayout.Bands[0].Columns[dc.ColumnName].FormatInfo = formatInfo;
              grid.DisplayLayout.Bands[0].Columns[dc.ColumnName].Format = "d";
            }
          }
        }
      }

      string revisionIDColumnName = null;
      this.m_DbNameToNameMap.TryGetValue(NnetRevisions.REVISION_ID_COLUMN, out revisionIDColumnName);
      string versionColumnName = null;
      this.m_DbNameToNameMap.TryGetValue(NnetRevisions.VERSION_COLUMN, out versionColumnName);


      string strVersion = null;
      DataRowCollection rows	 = dt.Rows;
      for (int i = 0; i < dt.Rows.Count; i++)
      {
        UltraGridRow row		 = grid.Rows.GetRowWithListIndex(i);
        if (row == null) break;
        object id			     = row.Cells[revisionIDColumnName].Value;
        if (id != null && id.ToString() == this.m_LocalRevisionID)
        {
          object version = row.Cells[versionColumnName].Value;
          if (version == null)
            break;
          strVersion				 = version.ToString();
          break;
        }
      }

      if (grid.Rows.Count > 0)
      {
        if (addLocal == true)
        {
          string projectGuid		 = projectID;
          int middleBar			 = projectGuid.LastIndexOf('|');
          if (middleBar > -1)
            projectGuid		 = projectGuid.Substring(0, middleBar);
          UltraGridRow row		 = grid.Rows.GetRowWithListIndex(0);
          if (strVersion != null)
          {
            strVersion			 += CURRENT_SIGN;
            row.Cells[versionColumnName].Value	 = strVersion;
          }

          string columnName = null;
          if(this.m_DbNameToNameMap.TryGetValue(NnetRevisions.REVISION_ID_COLUMN, out columnName) == true)	// this is the way to find for old and new installation
            row.Cells[columnName].Value = NnetRevisions.LOCAL_REV_ID;
          columnName = null;
          if(this.m_DbNameToNameMap.TryGetValue(NnetRevisions.COMMENT_COLUMN, out columnName) == true)
            row.Cells[columnName].Value = "<Current version>";

          foreach (UltraGridCell cell in row.Cells)
          {
            cell.Appearance.BackColor = this.m_LocalRowColor;
          }
        }

        string versionColumnKey = this.m_DbNameToNameMap[NnetRevisions.VERSION_COLUMN];
        if (rowIndex >= grid.Rows.Count)
        {
          rowIndex = 0;
        }
        grid.ActiveRow = grid.Rows[rowIndex];
        grid.Selected.Rows.Clear();
        grid.Selected.Rows.Add(grid.Rows[rowIndex]);
        grid.ActiveRowScrollRegion.ScrollRowIntoView(grid.Rows[rowIndex]);
      }
    }

    /// <summary>
    /// Builds one text line per row, with fields joined by a comma and three spaces and each line
    /// ended by a carriage return. A null table returns at once.
    /// </summary>
    private void DebugPrintDataTable(UltraGrid grid, DataTable dt)
    {
		if(dt == null) return;
		string strOut = "";
		
		DataRowCollection rows	 = dt.Rows;
		for(int i=0;i<dt.Rows.Count;i++)
		{
			
			strOut += "Row " + i.ToString() + ": ";
			
			System.Object[] objArray = dt.Rows[i].ItemArray;
			foreach(object obj in objArray)
			{
				string str = obj.ToString();
				strOut += str + ",   ";
			}
			strOut += "\r";

		}

    }

	/// <summary>
	/// Approximates a column width in pixels as the measured width of numOfChars letters 'a' in 8pt
	/// Arial, the cell font set in InitializeGrid. For example, 10 measures "aaaaaaaaaa".
	/// </summary>
	public int CalculateColumnWidth(int numOfChars)
	{
		string strTemp = null;
		for(int i = 0; i < numOfChars; i++)
		{
			strTemp += "a";
		}
		Font font			 = new Font("Arial", 8, FontStyle.Regular);
		Size size			 = TextRenderer.MeasureText(strTemp, font);
		return size.Width;
	}

	/// <summary>
	/// Gate read by both AfterSelect handlers. The constructor sets it false before and true after
	/// tree population.
	/// </summary>
	public bool Initialized
	{
		get
		{
			return this.m_bInitialized;
		}
		set
		{
			this.m_bInitialized = value;
		}
	}

	/// <summary>
	/// Applies the shared look and behaviour to a grid: white background, 8pt Arial cells, gradient
	/// headers from the two header colors, single-row selection, no column moving, swapping or
	/// grouping, and multi-column header sorting. The same handlers are attached to whichever grid
	/// is passed, so the handlers named after grid 1 also run for grid 2. The constructor calls
	/// this once per grid, and each further call would attach the handlers again.
	/// </summary>
	private void InitializeGrid(UltraGrid grid)
	{
		Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
		appearance.BackColor = System.Drawing.Color.White;
		grid.DisplayLayout.Appearance = appearance;
		appearance5.FontData.Name = "Arial";
		appearance5.FontData.SizeInPoints = 8F;
		grid.DisplayLayout.Override.CellAppearance = appearance5;

		grid.DisplayLayout.MaxColScrollRegions = 1;
		grid.DisplayLayout.MaxRowScrollRegions = 1;

		grid.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
		grid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
		grid.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
		grid.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
		appearance2.BackColor = System.Drawing.Color.Transparent;
		grid.DisplayLayout.Override.CardAreaAppearance = appearance2;
		// Clicking any cell selects the whole row. Cell selection is off and BeforeEnterEditMode
		// is always cancelled, so cells are never edited even though the display style is
		// FullEditing.
		grid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
		appearance3.BackColor = this.m_HeaderBackColor;
		appearance3.BackColor2 = this.m_HeaderBackColor2;
		appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
		appearance3.FontData.Name = "Arial";
		appearance3.FontData.SizeInPoints = 8F;
		appearance3.ForeColor = System.Drawing.Color.Black;
		appearance3.ThemedElementAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
		appearance3.BorderColor = System.Drawing.Color.FromArgb(156, 182, 205);
		appearance3.BorderColor2 = System.Drawing.Color.FromArgb(156, 182, 205);
		appearance3.BorderColor3DBase = System.Drawing.Color.FromArgb(156, 182, 205);
		grid.DisplayLayout.Override.ResetHeaderAppearance();
		grid.DisplayLayout.Override.HeaderAppearance = appearance3;
		grid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.RaisedSoft;
		grid.DisplayLayout.Override.CellAppearance.BorderColor = System.Drawing.Color.FromArgb(214, 215, 231);
		grid.DisplayLayout.Override.RowAppearance.BorderColor = System.Drawing.Color.FromArgb(214, 215, 231);

		grid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
		grid.DisplayLayout.Appearance.BorderColor = System.Drawing.Color.FromArgb(156, 182, 205);

		// Header clicks sort, possibly by several columns at once. The version column sorts
		// through the comparer set in RefreshGrid.
		grid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
		grid.DisplayLayout.Override.MergedCellStyle = Infragistics.Win.UltraWinGrid.MergedCellStyle.OnlyWhenSorted;
		grid.DisplayLayout.Override.MultiCellSelectionMode = Infragistics.Win.UltraWinGrid.MultiCellSelectionMode.Standard;
		appearance4.BackColor = this.m_HeaderBackColor;
		appearance4.BackColor2 = this.m_HeaderBackColor2;
		appearance4.BorderColor = System.Drawing.Color.FromArgb(156, 182, 205);
		appearance4.BorderColor2 = System.Drawing.Color.FromArgb(156, 182, 205);
		appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
		appearance4.BorderColor3DBase = System.Drawing.Color.FromArgb(156, 182, 205);
		grid.DisplayLayout.Override.RowSelectorAppearance = appearance4;
		grid.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
		grid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
		grid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
		appearance6.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
		appearance6.BackColor = System.Drawing.Color.FromArgb(255, 205, 145);
		grid.DisplayLayout.Override.SelectedRowAppearance = appearance6;
		grid.DisplayLayout.Override.SelectedCellAppearance = appearance6;
		grid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
		grid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
		grid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
		grid.DisplayLayout.Override.CellDisplayStyle = Infragistics.Win.UltraWinGrid.CellDisplayStyle.FullEditing;

		// Row selection and activation drive UpdateButtons, and the two Before handlers cancel
		// every edit and deletion.
		grid.AfterCellActivate += new EventHandler(this.m_ultraGrid1_AfterCellActivate);
		grid.MouseDoubleClick += new MouseEventHandler(this.m_ultraGrid1_MouseDoubleClick);
		grid.AfterSelectChange += new AfterSelectChangeEventHandler(this.grid_AfterSelectChange);
		grid.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler(this.m_ultraGrid1_BeforeEnterEditMode);
		grid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(this.m_ultraGrid1_BeforeRowsDeleted);

		grid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
		grid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
		grid.DisplayLayout.Override.CellAppearance.TextTrimming = Infragistics.Win.TextTrimming.EllipsisWord;
		grid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
	}

    /// <summary>
    /// Opens the notes editor for the double-clicked grid unless grid 1's selected row is the
    /// current-version row (-2).
    /// </summary>
    private void m_ultraGrid1_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
		UltraGrid grid		 = (UltraGrid) sender;

		int revisionID = SelectedRevisionID(this.m_ultraGrid1);
		if(revisionID != -2)
		{
            OpenEditNotes(grid);
        }
    }

    /// <summary>
    /// Reads version, date, user, label and comment from the active row and shows them in the
    /// EditNotes dialog. If OK is pressed and the comment or label changed, it sends the update and
    /// reloads both grids with their selection kept. The method returns without showing anything if
    /// any of the five column ids is missing from m_DbNameToNameMap or from the grid.
    /// </summary>
    private void OpenEditNotes(UltraGrid grid)
    {
        UltraGridRow gridRow      = grid.ActiveRow; 
        if (gridRow == null)      return;

        string commentColumnName = null;
        if(this.m_DbNameToNameMap.TryGetValue(NnetRevisions.COMMENT_COLUMN, out commentColumnName) == false)
            return;
        string userColumnName    = null;
        if(this.m_DbNameToNameMap.TryGetValue(NnetRevisions.USER_NAME_COLUMN, out userColumnName) == false)
            return;
        string versionColumnName = null;
        if(this.m_DbNameToNameMap.TryGetValue(NnetRevisions.VERSION_COLUMN, out versionColumnName) == false)
            return;
        string labelColumnName   = null;
        if(this.m_DbNameToNameMap.TryGetValue(NnetRevisions.LABEL_COLUMN, out labelColumnName) == false)
            return;
        string dateColumnName    = null;
        if(this.m_DbNameToNameMap.TryGetValue(NnetRevisions.DATE_CHECKIN_COLUMN, out dateColumnName) == false)
            return;

        ColumnsCollection columns = grid.DisplayLayout.Bands[0].Columns;
        if (columns == null) return;
        UltraGridColumn commentColumn = columns[commentColumnName];
        if (commentColumn == null) return;
        UltraGridColumn userColumn    = columns[userColumnName];
        if (userColumn == null) return;
        UltraGridColumn versionColumn = columns[versionColumnName];
        if (versionColumn == null) return;
        UltraGridColumn labelColumn   = columns[labelColumnName];
        if (labelColumn == null) return;
        UltraGridColumn dateColumn    = columns[dateColumnName];
        if (dateColumn == null) return;

        UltraGridCell userCell    = gridRow.Cells[userColumn.Index];
        if (userCell == null) return;
        UltraGridCell versionCell = gridRow.Cells[versionColumn.Index];
        if (versionCell == null) return;
        UltraGridCell labelCell   = gridRow.Cells[labelColumn.Index];
        if (labelCell == null) return;
        UltraGridCell commentCell = gridRow.Cells[commentColumn.Index];
        if (commentCell == null) return;
        UltraGridCell dateCell    = gridRow.Cells[dateColumn.Index];
        if (dateCell == null) return;

        string comment = "";
        if(commentCell.Value != null)
            comment = commentCell.Value.ToString();
        // Converts bare line feeds to CR LF for the dialog, e.g. "a\nb" becomes "a\r\nb".
        comment            = comment.Replace("\n", "\r\n");
        string user = "";
        if(userCell.Value != null)
            user	   = userCell.Value.ToString();
        string version = "";
        if(versionCell.Value != null)
            version	   = versionCell.Value.ToString();
        string date = "";
        if(dateCell.Value != null)
            date	   = dateCell.Value.ToString();
        string label = "";
        if(labelCell.Value != null)
            label	   = labelCell.Value.ToString();

        EditNotes editNotesDlg = new EditNotes(version, date, user, label, comment);
        DialogResult result    = editNotesDlg.ShowDialog(this);
        if (result == DialogResult.OK)
        {
            // Compared against the cell values, so pressing OK without changing anything sends no
            // request.
            string strComment = commentCell.Value == null ? "" : commentCell.Value.ToString();
            string strLabel   = labelCell.Value == null ? "" : labelCell.Value.ToString();

            if (strComment != editNotesDlg.Comment || strLabel != editNotesDlg.Label)
            {
                // The id is sent as text, e.g. 42 becomes "42".
                int    revID      = SelectedRevisionID(grid);
                string strRevID   = revID.ToString();
                
                SxBoolResponse r = new SxBoolResponse();
                WebServiceHelper Helper = new WebServiceHelper(this, SprintSxServerDAL.Timeout);
                try
                {
                    Helper.BeginLongOperation();
                    UpdateRevisionMetaDataSxRequest request = SXRequestParser.ParseToUpdateRevisionMetaDataSxRequest(strRevID, editNotesDlg.Comment, editNotesDlg.Label, "Action_ToMe");
                    var task = SprintSxServerDAL.UpdateRevisionMetaDataAsync(request);
                    Helper.WaitForAsyncCall(task);
                    r = task.Result;

                    if(r.ReturnValue == true)
                    {
                        this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                        // Both grids are reloaded with retainSelection so the edited row stays
                        // highlighted. Grid 1 receives the current-version row under the same rule as
                        // m_ProjectTree1_AfterSelect.
                        TreeNode node1 = this.m_ProjectTree1.SelectedNode;
                        bool addLocal = this.m_SelectedTreeNode != null && node1 != null && this.m_SelectedTreeNode.Tag != null
                            && node1.Tag != null
                            && this.m_SelectedTreeNode.Tag.ToString() == node1.Tag.ToString()
                            && m_SessionID != null && m_SessionID != "";
                        RefreshGrid(this.m_ProjectTree1, this.m_ultraGrid1, this.m_todPredicate1, addLocal, true);
                        RefreshGrid(this.m_ProjectTree2, this.m_ultraGrid2, this.m_todPredicate2, false, true);
                        // Reactivates the row object read at the start of this method.
                        grid.ActiveRow        = gridRow;
                        this.Cursor = System.Windows.Forms.Cursors.Default;
                    }
                }
                catch (TimeoutException exception)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("NNetRevision::OpenEditNotes failed with exception." + exception);
                    // A timeout marks the response as failed, so the check below shows the error.
                    if(r.SxResponseStatus == null)
                        r.SxResponseStatus = new SxResponseStatus();
                    r.SxResponseStatus.ActionStatus	 = SxActionStatusEnum.Fail;
                    r.SxResponseStatus.UserMessge	 = exception.Message;
                }
                finally
                {
                    Helper.EndLongOperation();
                }

                // Any failure, whether reported by the server or caused by a timeout, shows the
                // same fixed message with the notes dialog as owner.
                if(r.ReturnValue == false)
                {
                    MessageBox.Show(editNotesDlg, "Unable to store data on the server", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Selects the row of a newly activated cell, so that moving between cells always leaves a row
    /// selected.
    /// </summary>
    private void m_ultraGrid1_AfterCellActivate(object sender, System.EventArgs e)
    {
		UltraGridCell cell		 = ((UltraGrid)sender).ActiveCell;
		if(cell == null)	return;

		cell.Row.Selected		 = true;
    }

    /// <summary>
    /// Any selection change in either grid re-evaluates the buttons.
    /// </summary>
    private void grid_AfterSelectChange( object sender, Infragistics.Win.UltraWinGrid.AfterSelectChangeEventArgs e)
    {
		UltraGrid grid			 = (UltraGrid) sender;
		UpdateButtons();
    }

    /// <summary>
    /// Sets Open, View and the mode radios from the selections in both grids. The selection pair
    /// counts as a comparison only when the compare pane is shown and both grids select the same
    /// revision with the same As Built setting, and a comparison disables both buttons. A grid with
    /// no usable selection (-1) also disables its mode radios.
    /// </summary>
    private void UpdateButtons()
    {
		int revID1		 = SelectedRevisionID(this.m_ultraGrid1);
		int revID2		 = SelectedRevisionID(this.m_ultraGrid2);
		bool asBuilt1	 = this.m_asBuilt1.Checked;
		bool compare	 = false;
		if(revID1 == revID2 && this.m_asBuilt1.Checked == this.m_asBuilt2.Checked && this.m_CompareWith.CheckState == CheckState.Checked)
		{
			compare		 = true;
		}

		// Open requires the current-version row (-2) in grid 1, As Designed, rows present, and the
		// root not in DX. View requires a stored revision or the root in DX, plus rows or As
		// Built. For example, revision 42 in grid 1, As Designed, pane hidden: Open is off and
		// View is on.
		this.m_btnOpen.Enabled	 = revID1 == -2 && !this.m_bRootInDX && this.m_ultraGrid1.Rows.Count > 0 && compare == false && !asBuilt1;
		this.m_btnView.Enabled	 = (revID1 != -2 || this.m_bRootInDX) && compare == false && (this.m_ultraGrid1.Rows.Count > 0 || asBuilt1);

		// Disabled radios are re-enabled only when the root node is selected in that grid's tree.
		if(revID1 == -1)
		{
			this.m_asBuilt1.Enabled		 = false;
			this.m_asDesigned1.Enabled	 = false;
		}
		if(revID2 == -1)
		{
			this.m_asBuilt2.Enabled		 = false;
			this.m_asDesigned2.Enabled	 = false;
		}
	}

    /// <summary>
    /// Loads four embedded bitmaps in the order leaf closed, folder closed, leaf open, folder open,
    /// so their indexes are 0 to 3; the tree handlers use only 0 and 1. Returns null if any of the
    /// resources is missing.
    /// </summary>
    private ImageList CreateTreeImageList()
    { 
	    Stream leafClosedStream = GetResourceStream("treenode1.bmp");
	    Stream folderClosedStream = GetResourceStream("treenode2.bmp");
	    Stream leafOpenStream = GetResourceStream("treenode3.bmp");
	    Stream folderOpenStream= GetResourceStream("treenode4.bmp");
		
	    if(leafClosedStream == null || folderClosedStream== null || leafOpenStream == null || folderOpenStream== null) return null;

	    ImageList ImageList = new ImageList();
	    // Images are 16 by 15 pixels, and white is drawn as transparent.
	    ImageList.ImageSize = new Size(16, 15);
	    ImageList.TransparentColor = Color.White;
	    ImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;

	    Image leafClosedImage = Image.FromStream(leafClosedStream);
	    ImageList.Images.Add(leafClosedImage);
	    Image folderClosedImage = Image.FromStream(folderClosedStream);
	    ImageList.Images.Add(folderClosedImage);
	    Image leafOpenImage = Image.FromStream(leafOpenStream);
	    ImageList.Images.Add(leafOpenImage);
	    Image folderOpenImage = Image.FromStream(folderOpenStream);
	    ImageList.Images.Add(folderOpenImage);

	    return ImageList;
    }
    /// <summary>
    /// Returns the first manifest resource whose full name ends with the given file name, so
    /// "treenode1.bmp" matches whatever namespace prefix precedes it. Returns null when no name
    /// matches.
    /// </summary>
    private Stream GetResourceStream(string resource)
    { 
	    Assembly viewAssembly = Assembly.GetExecutingAssembly();
	    string[] resourcesNames = viewAssembly.GetManifestResourceNames();
	    foreach(string name in resourcesNames)
	    {
		    if(name.EndsWith(resource))
		    {
			    return viewAssembly.GetManifestResourceStream(name);
		    }
	    }
	    return null;
    }
    /// <summary>
    /// An expanded node switches to image index 1 for both its normal and selected states.
    /// </summary>
    private void m_ProjectTree1_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
	    e.Node.ImageIndex = 1; 
	    e.Node.SelectedImageIndex = 1; 
    }

    private void m_ProjectTree2_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
	    e.Node.ImageIndex = 1; 
	    e.Node.SelectedImageIndex = 1; 
    }

    /// <summary>
    /// A collapsed node switches back to image index 0.
    /// </summary>
    private void m_ProjectTree1_AfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
	    e.Node.ImageIndex = 0; 
	    e.Node.SelectedImageIndex = 0; 
    }

    private void m_ProjectTree2_AfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e)
    {
	    e.Node.ImageIndex = 0; 
	    e.Node.SelectedImageIndex = 0; 
    }

    /// <summary>
    /// Cancelling every edit request keeps both grids read-only.
    /// </summary>
    private void m_ultraGrid1_BeforeEnterEditMode(object sender, System.ComponentModel.CancelEventArgs e)
    {
		e.Cancel	             = true;
    }

    /// <summary>
    /// Every row deletion request in either grid is cancelled.
    /// </summary>
    private void m_ultraGrid1_BeforeRowsDeleted(object sender, Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventArgs e)
    {
		e.Cancel	        = true;
    }

	/// <summary>
	/// A mode change only re-evaluates the buttons, and the grid is not reloaded.
	/// </summary>
	private void m_asBuilt1_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateButtons();
	}

	private void m_asDesigned1_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateButtons();
	}

	private void m_asBuilt2_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateButtons();
	}

	private void m_asDesigned2_CheckedChanged(object sender, System.EventArgs e)
	{
		this.UpdateButtons();
	}

	/// <summary>
	/// Closes without recording an advisor choice.
	/// </summary>
	private void btnCancel_Click(object sender, System.EventArgs e)
	{
		this.Close();
	}

	/// <summary>
	/// An empty path shows an error instead of calling Help.ShowHelp.
	/// </summary>
	private void NnetRevisions_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
	{
		if(this.m_HelpFilePath == "")
			MessageBox.Show(this, "Unable to open the help file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		else Help.ShowHelp(this, this.m_HelpFilePath);
	}

	/// <summary>
	/// Turns a failed response status into the text for an error box. The invalid-parameter-retry
	/// and id-not-found statuses replace ErrMsg with the fixed retry message. Otherwise the user
	/// message, prefixed with "Server response: ", is set as ErrMsg or appended after a newline to
	/// the text already there. For example, an empty ErrMsg and the user message "Timeout" give
	/// "Server response: Timeout".
	/// </summary>
	public static void HandleProxyStatus(	Solbetia.Hub.Sprint.SalesXpert.Models.SxResponses.SxResponseStatus status,
										ref string ErrMsg)
	{
		// a hack to override the original status message
		if(status.DetailedActionStatus == SxDetailedActionStatusEnum.SxActionStatusInvalidParameterRetryAction)
		{
			// Both of these statuses discard the server's text as well as anything already in
			// ErrMsg.
			ErrMsg = IDS_INVALID_PARAM_DO_AGAIN; 
			return;
		}
		else if(status.DetailedActionStatus == SxDetailedActionStatusEnum.SxActionStatusSxIdNotFound)
		{
			ErrMsg = IDS_INVALID_PARAM_DO_AGAIN;
			return;
		}

		string s = "";
		if(status.UserMessge.Length > 0)
		{
			s += "Server response: "; 
			s +=  status.UserMessge;
		}
		// With an empty user message and an empty ErrMsg, the result stays empty.
		if(ErrMsg.Length == 0)
			ErrMsg			 = s;
		else
		{
			ErrMsg			 += "\n";
			ErrMsg			 += s;
		}
	}

	/// <summary>
	/// Both predicate controls share this handler, and the last character of the sender's name
	/// picks the pane: "m_todPredicate1" refreshes pane 1, and any other ending refreshes pane 2.
	/// It re-runs the tree's AfterSelect handler, so the reload applies the new filter along with
	/// the current-version row rule and, for pane 1, the sync of tree 2.
	/// </summary>
	private void RefreshClicked(object sender, System.EventArgs e)
	{
		TopOrDatePredicateControl control = sender as TopOrDatePredicateControl;
		if(control == null) return;
		
		string name	= control.Name;
		if(name.Substring(name.Length-1, 1) == "1")
			m_ProjectTree1_AfterSelect(sender, new TreeViewEventArgs(this.m_ProjectTree1.SelectedNode));
		else
			m_ProjectTree2_AfterSelect(sender, new TreeViewEventArgs(this.m_ProjectTree2.SelectedNode));
	}

	/// <summary>
	/// Shows the label's own text as a tooltip for 5000 ms, so long project or activity names can
	/// be read in full.
	/// </summary>
	private void LabelNameMouseEnter(
		object sender,
		System.EventArgs e)
	{
		Label label = (Label)sender;
		ttpName.Show(label.Text,label,5000);
	}

	private void LabelNameMouseLeave(
		object sender,
		System.EventArgs e)
	{
		Label label = (Label)sender;
		ttpName.Hide(label);
	}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(System.Boolean disposing)
        {
            // components owns the tooltip created in InitializeComponent, so disposing it releases
            // the tooltip along with the form.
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NnetRevisions));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.tlpTree1 = new System.Windows.Forms.TableLayoutPanel();
			this.m_ProjectTree1 = new System.Windows.Forms.TreeView();
			this.tableLayoutPanel16 = new System.Windows.Forms.TableLayoutPanel();
			this.m_asBuilt1 = new System.Windows.Forms.RadioButton();
			this.m_asDesigned1 = new System.Windows.Forms.RadioButton();
			this.m_ultraGrid1 = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.m_btnOpen = new System.Windows.Forms.Button();
			this.m_btnView = new System.Windows.Forms.Button();
			this.m_CompareWith = new System.Windows.Forms.CheckBox();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
			this.lblActivity1 = new System.Windows.Forms.Label();
			this.lblPrroject1 = new System.Windows.Forms.Label();
			this.m_projectName1 = new System.Windows.Forms.Label();
			this.m_activityName1 = new System.Windows.Forms.Label();
			this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
			this.splitContainer4 = new System.Windows.Forms.SplitContainer();
			this.tlpTree2 = new System.Windows.Forms.TableLayoutPanel();
			this.m_ProjectTree2 = new System.Windows.Forms.TreeView();
			this.tableLayoutPanel18 = new System.Windows.Forms.TableLayoutPanel();
			this.m_asBuilt2 = new System.Windows.Forms.RadioButton();
			this.m_asDesigned2 = new System.Windows.Forms.RadioButton();
			this.m_ultraGrid2 = new Infragistics.Win.UltraWinGrid.UltraGrid();
			this.tableLayoutPanel14 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel19 = new System.Windows.Forms.TableLayoutPanel();
			this.m_activityName2 = new System.Windows.Forms.Label();
			this.m_projectName2 = new System.Windows.Forms.Label();
			this.lblActivity2 = new System.Windows.Forms.Label();
			this.lblProject2 = new System.Windows.Forms.Label();
			this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.splitContainer3 = new System.Windows.Forms.SplitContainer();
			this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
			this.ttpName = new System.Windows.Forms.ToolTip(this.components);
			this.m_todPredicate1 = new NnetRevisionControl.CustomControls.TopOrDatePredicateControl();
			this.m_todPredicate2 = new NnetRevisionControl.CustomControls.TopOrDatePredicateControl();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.tlpTree1.SuspendLayout();
			this.tableLayoutPanel16.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_ultraGrid1)).BeginInit();
			this.tableLayoutPanel4.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			this.tableLayoutPanel11.SuspendLayout();
			this.tableLayoutPanel12.SuspendLayout();
			this.splitContainer4.Panel1.SuspendLayout();
			this.splitContainer4.Panel2.SuspendLayout();
			this.splitContainer4.SuspendLayout();
			this.tlpTree2.SuspendLayout();
			this.tableLayoutPanel18.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_ultraGrid2)).BeginInit();
			this.tableLayoutPanel14.SuspendLayout();
			this.tableLayoutPanel19.SuspendLayout();
			this.tableLayoutPanel6.SuspendLayout();
			this.tableLayoutPanel7.SuspendLayout();
			this.tableLayoutPanel8.SuspendLayout();
			this.tableLayoutPanel9.SuspendLayout();
			this.splitContainer3.Panel1.SuspendLayout();
			this.splitContainer3.SuspendLayout();
			this.tableLayoutPanel10.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel11);
			this.splitContainer1.Panel2MinSize = 5;
			this.splitContainer1.Size = new System.Drawing.Size(991, 601);
			this.splitContainer1.SplitterDistance = 302;
			this.splitContainer1.TabIndex = 0;
			this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.m_CompareWith, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 75F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(987, 298);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel3.ColumnCount = 2;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 87F));
			this.tableLayoutPanel3.Controls.Add(this.splitContainer2, 0, 0);
			this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 1, 0);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 78);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 1;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(981, 193);
			this.tableLayoutPanel3.TabIndex = 2;
			// 
			// splitContainer2
			// 
			this.splitContainer2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.IsSplitterFixed = true;
			this.splitContainer2.Location = new System.Drawing.Point(3, 3);
			this.splitContainer2.Name = "splitContainer2";
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.tlpTree1);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.m_ultraGrid1);
			this.splitContainer2.Size = new System.Drawing.Size(888, 187);
			this.splitContainer2.SplitterDistance = 199;
			this.splitContainer2.TabIndex = 0;
			// 
			// tlpTree1
			// 
			this.tlpTree1.ColumnCount = 1;
			this.tlpTree1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpTree1.Controls.Add(this.m_ProjectTree1, 0, 1);
			this.tlpTree1.Controls.Add(this.tableLayoutPanel16, 0, 0);
			this.tlpTree1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpTree1.Location = new System.Drawing.Point(0, 0);
			this.tlpTree1.Name = "tlpTree1";
			this.tlpTree1.RowCount = 2;
			this.tlpTree1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tlpTree1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpTree1.Size = new System.Drawing.Size(195, 183);
			this.tlpTree1.TabIndex = 0;
			// 
			// m_ProjectTree1
			// 
			this.m_ProjectTree1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ProjectTree1.Location = new System.Drawing.Point(3, 35);
			this.m_ProjectTree1.Name = "m_ProjectTree1";
			this.m_ProjectTree1.Size = new System.Drawing.Size(189, 145);
			this.m_ProjectTree1.TabIndex = 1;
			this.m_ProjectTree1.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.m_ProjectTree1_AfterCollapse);
			this.m_ProjectTree1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_ProjectTree1_AfterSelect);
			this.m_ProjectTree1.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.m_ProjectTree1_AfterExpand);
			// 
			// tableLayoutPanel16
			// 
			this.tableLayoutPanel16.ColumnCount = 2;
			this.tableLayoutPanel16.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 48.6911F));
			this.tableLayoutPanel16.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 51.3089F));
			this.tableLayoutPanel16.Controls.Add(this.m_asBuilt1, 0, 0);
			this.tableLayoutPanel16.Controls.Add(this.m_asDesigned1, 0, 0);
			this.tableLayoutPanel16.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel16.Name = "tableLayoutPanel16";
			this.tableLayoutPanel16.RowCount = 1;
			this.tableLayoutPanel16.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel16.Size = new System.Drawing.Size(189, 26);
			this.tableLayoutPanel16.TabIndex = 2;
			// 
			// m_asBuilt1
			// 
			this.m_asBuilt1.AutoSize = true;
			this.m_asBuilt1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_asBuilt1.Location = new System.Drawing.Point(95, 5);
			this.m_asBuilt1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.m_asBuilt1.Name = "m_asBuilt1";
			this.m_asBuilt1.Size = new System.Drawing.Size(91, 18);
			this.m_asBuilt1.TabIndex = 3;
			this.m_asBuilt1.Text = "As Built";
			this.m_asBuilt1.UseVisualStyleBackColor = true;
			this.m_asBuilt1.CheckedChanged += new System.EventHandler(this.m_asBuilt1_CheckedChanged);
			// 
			// m_asDesigned1
			// 
			this.m_asDesigned1.Checked = true;
			this.m_asDesigned1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_asDesigned1.Location = new System.Drawing.Point(3, 5);
			this.m_asDesigned1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.m_asDesigned1.Name = "m_asDesigned1";
			this.m_asDesigned1.Size = new System.Drawing.Size(86, 18);
			this.m_asDesigned1.TabIndex = 2;
			this.m_asDesigned1.TabStop = true;
			this.m_asDesigned1.Text = "As Designed";
			this.m_asDesigned1.UseVisualStyleBackColor = true;
			this.m_asDesigned1.CheckedChanged += new System.EventHandler(this.m_asDesigned1_CheckedChanged);
			// 
			// m_ultraGrid1
			// 
			this.m_ultraGrid1.BlockAreaSelection = false;
			this.m_ultraGrid1.BlockMouseDown = false;
			this.m_ultraGrid1.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.m_ultraGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ultraGrid1.Location = new System.Drawing.Point(0, 0);
			this.m_ultraGrid1.Name = "m_ultraGrid1";
			this.m_ultraGrid1.Size = new System.Drawing.Size(681, 183);
			this.m_ultraGrid1.TabIndex = 0;
			// 
			// tableLayoutPanel4
			// 
			this.tableLayoutPanel4.ColumnCount = 1;
			this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel4.Controls.Add(this.btnCancel, 0, 2);
			this.tableLayoutPanel4.Controls.Add(this.m_btnOpen, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.m_btnView, 0, 1);
			this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel4.Location = new System.Drawing.Point(897, 3);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 3;
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
			this.tableLayoutPanel4.Size = new System.Drawing.Size(81, 95);
			this.tableLayoutPanel4.TabIndex = 2;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.btnCancel.Location = new System.Drawing.Point(3, 65);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 27);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Close";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// m_btnOpen
			// 
			this.m_btnOpen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_btnOpen.Location = new System.Drawing.Point(3, 3);
			this.m_btnOpen.Name = "m_btnOpen";
			this.m_btnOpen.Size = new System.Drawing.Size(75, 25);
			this.m_btnOpen.TabIndex = 0;
			this.m_btnOpen.Text = "Open";
			this.m_btnOpen.UseVisualStyleBackColor = true;
			this.m_btnOpen.Click += new System.EventHandler(this.m_btnOpen_Click);
			// 
			// m_btnView
			// 
			this.m_btnView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_btnView.Location = new System.Drawing.Point(3, 34);
			this.m_btnView.Name = "m_btnView";
			this.m_btnView.Size = new System.Drawing.Size(75, 25);
			this.m_btnView.TabIndex = 1;
			this.m_btnView.Text = "View";
			this.m_btnView.UseVisualStyleBackColor = true;
			this.m_btnView.Click += new System.EventHandler(this.m_btnView_Click);
			// 
			// m_CompareWith
			// 
			this.m_CompareWith.AutoSize = true;
			this.m_CompareWith.Location = new System.Drawing.Point(3, 279);
			this.m_CompareWith.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.m_CompareWith.Name = "m_CompareWith";
			this.m_CompareWith.Size = new System.Drawing.Size(93, 16);
			this.m_CompareWith.TabIndex = 2;
			this.m_CompareWith.Text = "Compare with:";
			this.m_CompareWith.UseVisualStyleBackColor = true;
			this.m_CompareWith.CheckedChanged += new System.EventHandler(this.m_CompareWith_CheckedChanged);
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20.4893F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 79.5107F));
			this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel5, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.m_todPredicate1, 1, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 1;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(981, 69);
			this.tableLayoutPanel2.TabIndex = 3;
			// 
			// tableLayoutPanel5
			// 
			this.tableLayoutPanel5.ColumnCount = 2;
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 144F));
			this.tableLayoutPanel5.Controls.Add(this.lblActivity1, 0, 1);
			this.tableLayoutPanel5.Controls.Add(this.lblPrroject1, 0, 0);
			this.tableLayoutPanel5.Controls.Add(this.m_projectName1, 1, 0);
			this.tableLayoutPanel5.Controls.Add(this.m_activityName1, 1, 1);
			this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel5.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
			this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			this.tableLayoutPanel5.RowCount = 2;
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 39F));
			this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel5.Size = new System.Drawing.Size(201, 69);
			this.tableLayoutPanel5.TabIndex = 3;
			// 
			// lblActivity1
			// 
			this.lblActivity1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblActivity1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblActivity1.Location = new System.Drawing.Point(3, 39);
			this.lblActivity1.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.lblActivity1.Name = "lblActivity1";
			this.lblActivity1.Size = new System.Drawing.Size(54, 30);
			this.lblActivity1.TabIndex = 5;
			this.lblActivity1.Text = "Activity:";
			this.lblActivity1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPrroject1
			// 
			this.lblPrroject1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblPrroject1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPrroject1.Location = new System.Drawing.Point(3, 0);
			this.lblPrroject1.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.lblPrroject1.Name = "lblPrroject1";
			this.lblPrroject1.Size = new System.Drawing.Size(54, 39);
			this.lblPrroject1.TabIndex = 4;
			this.lblPrroject1.Text = "Project:";
			this.lblPrroject1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_projectName1
			// 
			this.m_projectName1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_projectName1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_projectName1.Location = new System.Drawing.Point(60, 0);
			this.m_projectName1.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.m_projectName1.Name = "m_projectName1";
			this.m_projectName1.Size = new System.Drawing.Size(141, 39);
			this.m_projectName1.TabIndex = 2;
			this.m_projectName1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_projectName1.MouseLeave += new System.EventHandler(this.LabelNameMouseLeave);
			this.m_projectName1.MouseEnter += new System.EventHandler(this.LabelNameMouseEnter);
			// 
			// m_activityName1
			// 
			this.m_activityName1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_activityName1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_activityName1.Location = new System.Drawing.Point(60, 39);
			this.m_activityName1.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.m_activityName1.Name = "m_activityName1";
			this.m_activityName1.Size = new System.Drawing.Size(141, 30);
			this.m_activityName1.TabIndex = 3;
			this.m_activityName1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_activityName1.MouseLeave += new System.EventHandler(this.LabelNameMouseLeave);
			this.m_activityName1.MouseEnter += new System.EventHandler(this.LabelNameMouseEnter);
			// 
			// tableLayoutPanel11
			// 
			this.tableLayoutPanel11.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel11.ColumnCount = 1;
			this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel11.Controls.Add(this.tableLayoutPanel12, 0, 1);
			this.tableLayoutPanel11.Controls.Add(this.tableLayoutPanel14, 0, 0);
			this.tableLayoutPanel11.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel11.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel11.Name = "tableLayoutPanel11";
			this.tableLayoutPanel11.RowCount = 2;
			this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 69F));
			this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel11.Size = new System.Drawing.Size(987, 291);
			this.tableLayoutPanel11.TabIndex = 1;
			// 
			// tableLayoutPanel12
			// 
			this.tableLayoutPanel12.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel12.ColumnCount = 2;
			this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
			this.tableLayoutPanel12.Controls.Add(this.splitContainer4, 0, 0);
			this.tableLayoutPanel12.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel12.Location = new System.Drawing.Point(3, 72);
			this.tableLayoutPanel12.Name = "tableLayoutPanel12";
			this.tableLayoutPanel12.RowCount = 1;
			this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel12.Size = new System.Drawing.Size(981, 216);
			this.tableLayoutPanel12.TabIndex = 1;
			// 
			// splitContainer4
			// 
			this.splitContainer4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer4.IsSplitterFixed = true;
			this.splitContainer4.Location = new System.Drawing.Point(3, 3);
			this.splitContainer4.Name = "splitContainer4";
			// 
			// splitContainer4.Panel1
			// 
			this.splitContainer4.Panel1.Controls.Add(this.tlpTree2);
			// 
			// splitContainer4.Panel2
			// 
			this.splitContainer4.Panel2.Controls.Add(this.m_ultraGrid2);
			this.splitContainer4.Size = new System.Drawing.Size(893, 210);
			this.splitContainer4.SplitterDistance = 202;
			this.splitContainer4.TabIndex = 0;
			// 
			// tlpTree2
			// 
			this.tlpTree2.ColumnCount = 1;
			this.tlpTree2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpTree2.Controls.Add(this.m_ProjectTree2, 0, 1);
			this.tlpTree2.Controls.Add(this.tableLayoutPanel18, 0, 0);
			this.tlpTree2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tlpTree2.Location = new System.Drawing.Point(0, 0);
			this.tlpTree2.Name = "tlpTree2";
			this.tlpTree2.RowCount = 2;
			this.tlpTree2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
			this.tlpTree2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tlpTree2.Size = new System.Drawing.Size(198, 206);
			this.tlpTree2.TabIndex = 0;
			// 
			// m_ProjectTree2
			// 
			this.m_ProjectTree2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ProjectTree2.Location = new System.Drawing.Point(3, 35);
			this.m_ProjectTree2.Name = "m_ProjectTree2";
			this.m_ProjectTree2.Size = new System.Drawing.Size(192, 168);
			this.m_ProjectTree2.TabIndex = 1;
			this.m_ProjectTree2.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.m_ProjectTree2_AfterCollapse);
			this.m_ProjectTree2.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.m_ProjectTree2_AfterSelect);
			this.m_ProjectTree2.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.m_ProjectTree2_AfterExpand);
			// 
			// tableLayoutPanel18
			// 
			this.tableLayoutPanel18.ColumnCount = 2;
			this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 48.4375F));
			this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 51.5625F));
			this.tableLayoutPanel18.Controls.Add(this.m_asBuilt2, 0, 0);
			this.tableLayoutPanel18.Controls.Add(this.m_asDesigned2, 0, 0);
			this.tableLayoutPanel18.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel18.Name = "tableLayoutPanel18";
			this.tableLayoutPanel18.RowCount = 1;
			this.tableLayoutPanel18.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel18.Size = new System.Drawing.Size(192, 26);
			this.tableLayoutPanel18.TabIndex = 2;
			// 
			// m_asBuilt2
			// 
			this.m_asBuilt2.AutoSize = true;
			this.m_asBuilt2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_asBuilt2.Location = new System.Drawing.Point(96, 5);
			this.m_asBuilt2.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.m_asBuilt2.Name = "m_asBuilt2";
			this.m_asBuilt2.Size = new System.Drawing.Size(93, 18);
			this.m_asBuilt2.TabIndex = 3;
			this.m_asBuilt2.Text = "As Built";
			this.m_asBuilt2.UseVisualStyleBackColor = true;
			this.m_asBuilt2.CheckedChanged += new System.EventHandler(this.m_asBuilt2_CheckedChanged);
			// 
			// m_asDesigned2
			// 
			this.m_asDesigned2.Checked = true;
			this.m_asDesigned2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_asDesigned2.Location = new System.Drawing.Point(3, 5);
			this.m_asDesigned2.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
			this.m_asDesigned2.Name = "m_asDesigned2";
			this.m_asDesigned2.Size = new System.Drawing.Size(87, 18);
			this.m_asDesigned2.TabIndex = 2;
			this.m_asDesigned2.TabStop = true;
			this.m_asDesigned2.Text = "As Designed";
			this.m_asDesigned2.UseVisualStyleBackColor = true;
			this.m_asDesigned2.CheckedChanged += new System.EventHandler(this.m_asDesigned2_CheckedChanged);
			// 
			// m_ultraGrid2
			// 
			this.m_ultraGrid2.BlockAreaSelection = false;
			this.m_ultraGrid2.BlockMouseDown = false;
			this.m_ultraGrid2.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.m_ultraGrid2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_ultraGrid2.Location = new System.Drawing.Point(0, 0);
			this.m_ultraGrid2.Name = "ultraGrid2";
			this.m_ultraGrid2.Size = new System.Drawing.Size(683, 206);
			this.m_ultraGrid2.TabIndex = 0;
			// 
			// tableLayoutPanel14
			// 
			this.tableLayoutPanel14.ColumnCount = 2;
			this.tableLayoutPanel14.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20.97264F));
			this.tableLayoutPanel14.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 79.02736F));
			this.tableLayoutPanel14.Controls.Add(this.m_todPredicate2, 1, 0);
			this.tableLayoutPanel14.Controls.Add(this.tableLayoutPanel19, 0, 0);
			this.tableLayoutPanel14.Dock = System.Windows.Forms.DockStyle.Top;
			this.tableLayoutPanel14.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
			this.tableLayoutPanel14.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel14.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel14.Name = "tableLayoutPanel14";
			this.tableLayoutPanel14.RowCount = 1;
			this.tableLayoutPanel14.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel14.Size = new System.Drawing.Size(987, 69);
			this.tableLayoutPanel14.TabIndex = 0;
			// 
			// tableLayoutPanel19
			// 
			this.tableLayoutPanel19.ColumnCount = 2;
			this.tableLayoutPanel19.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.41237F));
			this.tableLayoutPanel19.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 69.58763F));
			this.tableLayoutPanel19.Controls.Add(this.m_activityName2, 1, 1);
			this.tableLayoutPanel19.Controls.Add(this.m_projectName2, 1, 0);
			this.tableLayoutPanel19.Controls.Add(this.lblActivity2, 0, 1);
			this.tableLayoutPanel19.Controls.Add(this.lblProject2, 0, 0);
			this.tableLayoutPanel19.Location = new System.Drawing.Point(3, 3);
			this.tableLayoutPanel19.Name = "tableLayoutPanel19";
			this.tableLayoutPanel19.RowCount = 2;
			this.tableLayoutPanel19.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel19.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel19.Size = new System.Drawing.Size(196, 63);
			this.tableLayoutPanel19.TabIndex = 3;
			// 
			// m_activityName2
			// 
			this.m_activityName2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_activityName2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_activityName2.Location = new System.Drawing.Point(62, 31);
			this.m_activityName2.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.m_activityName2.Name = "m_activityName2";
			this.m_activityName2.Size = new System.Drawing.Size(134, 32);
			this.m_activityName2.TabIndex = 1;
			this.m_activityName2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_activityName2.MouseLeave += new System.EventHandler(this.LabelNameMouseLeave);
			this.m_activityName2.MouseEnter += new System.EventHandler(this.LabelNameMouseEnter);
			// 
			// m_projectName2
			// 
			this.m_projectName2.AutoSize = true;
			this.m_projectName2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_projectName2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.m_projectName2.Location = new System.Drawing.Point(62, 0);
			this.m_projectName2.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.m_projectName2.Name = "m_projectName2";
			this.m_projectName2.Size = new System.Drawing.Size(134, 31);
			this.m_projectName2.TabIndex = 0;
			this.m_projectName2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_projectName2.MouseLeave += new System.EventHandler(this.LabelNameMouseLeave);
			this.m_projectName2.MouseEnter += new System.EventHandler(this.LabelNameMouseEnter);
			// 
			// lblActivity2
			// 
			this.lblActivity2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblActivity2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblActivity2.Location = new System.Drawing.Point(3, 31);
			this.lblActivity2.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.lblActivity2.Name = "lblActivity2";
			this.lblActivity2.Size = new System.Drawing.Size(56, 32);
			this.lblActivity2.TabIndex = 6;
			this.lblActivity2.Text = "Activity:";
			this.lblActivity2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblProject2
			// 
			this.lblProject2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblProject2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblProject2.Location = new System.Drawing.Point(3, 0);
			this.lblProject2.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
			this.lblProject2.Name = "lblProject2";
			this.lblProject2.Size = new System.Drawing.Size(56, 31);
			this.lblProject2.TabIndex = 5;
			this.lblProject2.Text = "Project:";
			this.lblProject2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tableLayoutPanel6
			// 
			this.tableLayoutPanel6.ColumnCount = 3;
			this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 42.6009F));
			this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 57.3991F));
			this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 771F));
			this.tableLayoutPanel6.Controls.Add(this.radioButton1, 1, 0);
			this.tableLayoutPanel6.Controls.Add(this.radioButton2, 0, 0);
			this.tableLayoutPanel6.Controls.Add(this.tableLayoutPanel7, 2, 0);
			this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Left;
			this.tableLayoutPanel6.GrowStyle = System.Windows.Forms.TableLayoutPanelGrowStyle.FixedSize;
			this.tableLayoutPanel6.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel6.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel6.Name = "tableLayoutPanel6";
			this.tableLayoutPanel6.RowCount = 1;
			this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel6.Size = new System.Drawing.Size(994, 24);
			this.tableLayoutPanel6.TabIndex = 0;
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Checked = true;
			this.radioButton1.Dock = System.Windows.Forms.DockStyle.Left;
			this.radioButton1.Location = new System.Drawing.Point(98, 3);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(60, 18);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "As Built";
			this.radioButton1.UseVisualStyleBackColor = true;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Dock = System.Windows.Forms.DockStyle.Left;
			this.radioButton2.Location = new System.Drawing.Point(3, 3);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(85, 18);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.Text = "As Designed";
			this.radioButton2.UseVisualStyleBackColor = true;
			// 
			// tableLayoutPanel7
			// 
			this.tableLayoutPanel7.ColumnCount = 2;
			this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25.75163F));
			this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 580F));
			this.tableLayoutPanel7.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel7.Controls.Add(this.label2, 1, 0);
			this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel7.Location = new System.Drawing.Point(225, 3);
			this.tableLayoutPanel7.Name = "tableLayoutPanel7";
			this.tableLayoutPanel7.RowCount = 1;
			this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel7.Size = new System.Drawing.Size(766, 18);
			this.tableLayoutPanel7.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.label1.Location = new System.Drawing.Point(3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(180, 18);
			this.label1.TabIndex = 0;
			this.label1.Text = "Project name: ";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Dock = System.Windows.Forms.DockStyle.Left;
			this.label2.Location = new System.Drawing.Point(189, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(73, 18);
			this.label2.TabIndex = 1;
			this.label2.Text = "Activity name:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// treeView1
			// 
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.Location = new System.Drawing.Point(0, 0);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new System.Drawing.Size(210, 251);
			this.treeView1.TabIndex = 0;
			// 
			// tableLayoutPanel8
			// 
			this.tableLayoutPanel8.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel8.ColumnCount = 2;
			this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
			this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel9, 1, 0);
			this.tableLayoutPanel8.Controls.Add(this.splitContainer3, 0, 0);
			this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel8.Location = new System.Drawing.Point(3, 27);
			this.tableLayoutPanel8.Name = "tableLayoutPanel8";
			this.tableLayoutPanel8.RowCount = 1;
			this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel8.Size = new System.Drawing.Size(997, 261);
			this.tableLayoutPanel8.TabIndex = 1;
			// 
			// tableLayoutPanel9
			// 
			this.tableLayoutPanel9.ColumnCount = 1;
			this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel9.Controls.Add(this.button1, 0, 0);
			this.tableLayoutPanel9.Controls.Add(this.button2, 0, 1);
			this.tableLayoutPanel9.Location = new System.Drawing.Point(920, 3);
			this.tableLayoutPanel9.Name = "tableLayoutPanel9";
			this.tableLayoutPanel9.RowCount = 2;
			this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
			this.tableLayoutPanel9.Size = new System.Drawing.Size(74, 60);
			this.tableLayoutPanel9.TabIndex = 2;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(3, 3);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(68, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "Open";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(3, 32);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(68, 25);
			this.button2.TabIndex = 1;
			this.button2.Text = "View";
			this.button2.UseVisualStyleBackColor = true;
			// 
			// splitContainer3
			// 
			this.splitContainer3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer3.Location = new System.Drawing.Point(3, 3);
			this.splitContainer3.Name = "splitContainer3";
			// 
			// splitContainer3.Panel1
			// 
			this.splitContainer3.Panel1.Controls.Add(this.treeView1);
			this.splitContainer3.Size = new System.Drawing.Size(911, 255);
			this.splitContainer3.SplitterDistance = 214;
			this.splitContainer3.TabIndex = 3;
			// 
			// tableLayoutPanel10
			// 
			this.tableLayoutPanel10.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel10.ColumnCount = 1;
			this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel10.Controls.Add(this.tableLayoutPanel8, 0, 1);
			this.tableLayoutPanel10.Controls.Add(this.tableLayoutPanel6, 0, 0);
			this.tableLayoutPanel10.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel10.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel10.Name = "tableLayoutPanel10";
			this.tableLayoutPanel10.RowCount = 2;
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
			this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel10.Size = new System.Drawing.Size(1003, 291);
			this.tableLayoutPanel10.TabIndex = 0;
			// 
			// ttpName
			// 
			this.ttpName.AutoPopDelay = 5000;
			this.ttpName.InitialDelay = 500;
			this.ttpName.ReshowDelay = 1200;
			// 
			// m_todPredicate1
			// 
			this.m_todPredicate1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_todPredicate1.Location = new System.Drawing.Point(204, 3);
			this.m_todPredicate1.Mode = NnetRevisionControl.CustomControls.TopOrDatePredicateControlMode.TopMode;
			this.m_todPredicate1.Name = "m_todPredicate1";
			this.m_todPredicate1.Size = new System.Drawing.Size(774, 63);
			this.m_todPredicate1.TabIndex = 2;
			this.m_todPredicate1.ApplyFiltersClick += new System.EventHandler(this.RefreshClicked);
			// 
			// m_todPredicate2
			// 
			this.m_todPredicate2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_todPredicate2.Location = new System.Drawing.Point(209, 3);
			this.m_todPredicate2.Mode = NnetRevisionControl.CustomControls.TopOrDatePredicateControlMode.TopMode;
			this.m_todPredicate2.Name = "m_todPredicate2";
			this.m_todPredicate2.Size = new System.Drawing.Size(775, 63);
			this.m_todPredicate2.TabIndex = 4;
			this.m_todPredicate2.ApplyFiltersClick += new System.EventHandler(this.RefreshClicked);
			// 
			// NnetRevisions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(991, 601);
			this.Controls.Add(this.splitContainer1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(500, 400);
			this.Name = "NnetRevisions";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Version History";
			this.Resize += new System.EventHandler(this.NnetRevisions_Resize);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.NnetRevisions_HelpRequested);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			this.tlpTree1.ResumeLayout(false);
			this.tableLayoutPanel16.ResumeLayout(false);
			this.tableLayoutPanel16.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_ultraGrid1)).EndInit();
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel5.ResumeLayout(false);
			this.tableLayoutPanel11.ResumeLayout(false);
			this.tableLayoutPanel12.ResumeLayout(false);
			this.splitContainer4.Panel1.ResumeLayout(false);
			this.splitContainer4.Panel2.ResumeLayout(false);
			this.splitContainer4.ResumeLayout(false);
			this.tlpTree2.ResumeLayout(false);
			this.tableLayoutPanel18.ResumeLayout(false);
			this.tableLayoutPanel18.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_ultraGrid2)).EndInit();
			this.tableLayoutPanel14.ResumeLayout(false);
			this.tableLayoutPanel19.ResumeLayout(false);
			this.tableLayoutPanel19.PerformLayout();
			this.tableLayoutPanel6.ResumeLayout(false);
			this.tableLayoutPanel6.PerformLayout();
			this.tableLayoutPanel7.ResumeLayout(false);
			this.tableLayoutPanel7.PerformLayout();
			this.tableLayoutPanel8.ResumeLayout(false);
			this.tableLayoutPanel9.ResumeLayout(false);
			this.splitContainer3.Panel1.ResumeLayout(false);
			this.splitContainer3.ResumeLayout(false);
			this.tableLayoutPanel10.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
