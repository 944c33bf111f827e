/*
 * A modal Windows Forms dialog that serves as the view for SetDiscountPresenter. It hosts a
 * drawing tree, a discount settings control and an item grid. The static Invoke builds the form
 * and presenter from input XML and returns the presenter's ProjectOutput, while ShowForm fills the
 * child controls from the view's properties and shows the dialog. InitEvents routes child-control
 * events to presenter calls, and a timer animates the main splitter between a collapsed and an
 * expanded height. Silent mode skips message boxes and the exit prompt.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DaldeTix;
using Solbetia.SetDiscount;

namespace Solbetia.NnetUI.Apply_Discounts
{
    public class SetDiscountViewImpl : Form, ISetDiscountView
    {
        #region Public properties

        /// <summary>
        /// Silent is true only for the value 1. Scope 0 selects ScopeMode.Instance and any other
        /// value selects Sequence. Always returns true; the result comes back in outXML.
        /// </summary>
        public static bool Invoke(string inXml, int scope, int silent, ref string outXML)
        {
            var bSilent = silent == 1;
            
            using (var form = new SetDiscountViewImpl())
            {
                form.Silent = bSilent;
                form.scopeMode = (scope == 0 ? ScopeMode.Instance : ScopeMode.Sequence);
                // A silent run builds the presenter without this form as its view; otherwise the
                // presenter receives the form.
                form.Presenter = (bSilent ? new SetDiscountPresenter() : new SetDiscountPresenter(form, false));
                form.Presenter.Init(inXml, form.scopeMode, bSilent);

                // Read after Init returns and before the using block disposes the form.
                outXML = form.Presenter.ProjectOutput;
            }

            return true;
        }       

        public SetDiscountPresenter Presenter { get; set; }

        internal DiscountItemList List;
        public DiscountItemList ItemList
        {
            get
            {
                return List;
            }
            set
            {
                List = value;
            }
        }

        internal DiscountItemList queryList;
        public DiscountItemList ItemListQuery
        {
            get
            {
                return queryList;
            }
            // Setting the query list also redraws the grid for the current tree selection and sets
            // the control's scope to the selected drawing name.
            set
            {
                queryList = value;
                SetDiscountGrid.RefreshGrid(value, IsProjectSelected, SelectedDrawingName);
                SetDiscountCtrl.ProjectScope = SelectedDrawingName;
            }
        }

        public SortedDictionary<string, string> CategoryList { get; set; }

        public SortedDictionary<string, string> VendorList
        {
            get { return SetDiscountCtrl.VendorList; }
            set { SetDiscountCtrl.VendorList = value; }
        }

        public SortedDictionary<string, string> CustomGroupList { get; set; }

        public List<string> DrawingList { get; set; }

        public string CategorySelected
        {
            get { return SetDiscountCtrl.Category; }
        }

        public string VendorSelected
        {
            get { return SetDiscountCtrl.Vendor; }
        }

        public string CustomGroupSelected
        {
            get { return SetDiscountCtrl.CustomGroup; }
        }

        public string SelectedDrawingName
        {
            get { return SetDiscountTree.SelectedDrawingName; }
        }

        public bool IsProjectSelected
        {
            get { return SetDiscountTree.IsProjectSelected; }
        }

        public bool IsItemsSelected
        {
            get { return SetDiscountGrid.IsItemsSelected; }
        }

        public string ProjectName
        {
            get { return _projectName; }
            
            // Copies the name into the settings control and the tree so all three agree.
            set 
            { 
                _projectName= value;

                SetDiscountCtrl.ProjectScope = value;
                SetDiscountTree.ProjectName = value;
            }
        }

        public string ProjectMode
        {
            set { SetDiscountCtrl.ProjectMode = value; }           
        }

        public DiscountInfo ProjectDiscounts
        {
            get { return SetDiscountCtrl.ProjectDiscounts; }
            set { SetDiscountCtrl.ProjectDiscounts = value; }
        }

        public DiscountInfo ActiveDiscount
        {
            get { return SetDiscountCtrl.ActiveDiscount; }
        }

        public bool  ApplyForAll
        {
            get { return SetDiscountCtrl.IsGlobalCtrlEnabled; }
        }

        #endregion

        public SetDiscountViewImpl()
        {
            InitializeComponent();

            InitEvents();

            ExpandMode = false;

            // Overrides the designer's 273 with the collapsed position of 190, which equals
            // Panel1MinSize.
            splitContainerMain.SplitterDistance = _spliterStarter;

            ExpandMode = false;
        }

        #region Public methods

        /// <summary>
        /// Presenter.LoadData runs before the tree, grid and settings control are initialised from
        /// this view's properties. ShowDialog then blocks until the dialog closes.
        /// </summary>
        public void ShowForm()
        {
            Presenter.LoadData();

            SetDiscountTree.Init(ProjectName, DrawingList);
            
            // The third argument is true when CategoryList has at least one entry.
            SetDiscountGrid.Init(ItemList, scopeMode, !IsCategoryListEmpty);

            SetDiscountCtrl.CategoryList = CategoryList;
            SetDiscountCtrl.CustomGroupList = CustomGroupList;
            SetDiscountCtrl.Init();

            ShowDialog();
        }

        public void CloseForm()
        {
            Dispose(true);
            Close();
        }

        /// <summary>
        /// Does nothing if the requested mode is already current. Otherwise it switches the
        /// settings control's layout and starts the timer, which flips ExpandMode only when the
        /// splitter reaches its end.
        /// </summary>
        public void ShowSelectedControl(bool bExpand)
        {
            if (bExpand == ExpandMode)
            {
                return;
            }

            SetDiscountCtrl.ShowRelevantControls(bExpand);
            _timerCtrl.Start();
        }

        #endregion

        #region Private methods

        internal Timer _timerCtrl = new Timer();
        
        /// <summary>
        /// Must run after InitializeComponent, because the designer assigns null to these child
        /// events and would drop earlier subscriptions. Both the tree's drawing selection and the
        /// control's filter lead to Presenter.ApplyFilter.
        /// </summary>
        internal void InitEvents()
        {
            _timerCtrl.Interval = TimerInterval;
            _timerCtrl.Tick += EventTimer;

            SetDiscountCtrl.EventApplyFilter       += EventApplyFilter;
            SetDiscountCtrl.EventApplyDiscount     += EventApplyDiscount;
            SetDiscountGrid.EventRowsSelected      += EventRowsSelected;
            SetDiscountGrid.EventMessage           += EventShowMessage;
            SetDiscountGrid.EventSetDisocuntItem   += EventSetDiscount;
            SetDiscountTree.EventApplyDrawingFilter += EventApplyFilter;
        }

        internal void RunHelp()
        {
            HelpManager.RunHelp("Set Discount");
        }

        /// <summary>
        /// Silent runs close without asking. Otherwise, Yes hands saving to Presenter.SaveData and
        /// No closes without saving.
        /// </summary>
        internal void Exit()
        {
            if (Silent)
            {
                CloseForm();
                return;
            }

            var result = MessageBox.Show(Const.SET_DISCOUNT_EXIT_MESSAGE, Const.SET_DISCOUNT_MESSAGE_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            switch (result)
            {
                case DialogResult.Yes:
                    {
                        Presenter.SaveData();
                        break;
                    }
                case DialogResult.No:
                    {
                        CloseForm();
                        break;
                    }
            }
        }      

        #endregion

        #region Internal variables

        /// <summary>
        /// The two positions differ by 80, a multiple of TimerStep, so the animation lands exactly
        /// on each end and EventTimer's equality checks can stop it.
        /// </summary>
        internal const int _spliterFinal = 270;
        internal const int _spliterStarter = 190;
        /// <summary>
        /// Each tick moves the splitter by TimerStep pixels, so a full expand or collapse takes
        /// eight ticks.
        /// </summary>
        internal const int TimerInterval = 1;
        internal const int TimerStep = 10;

        internal string _projectName;

        internal bool Silent { get; set; }
        internal ScopeMode scopeMode { get; set; }

        internal bool ExpandMode { get; set; }
        /// <summary>
        /// Both null and an empty dictionary count as empty.
        /// </summary>
        internal bool IsCategoryListEmpty { get { return CategoryList == null || CategoryList.Count == 0; } }
        internal bool IsVendrListEmpty { get { return VendorList != null && VendorList.Count > 0; } }
        internal bool IsCustomGroupListEmpty { get { return CustomGroupList != null && CustomGroupList.Count > 0; } }

        internal void EventApplyFilter(object sender)
		{
            Presenter.ApplyFilter();
        }

        internal void EventApplyDiscount(object sender)
        {
            Presenter.ApplyDiscount(false);
        }

        internal void EventRowsSelected(object sender)
        {
            Presenter.ApplySelection();
        }

        /// <summary>
        /// Grid messages are dropped in silent mode.
        /// </summary>
        internal void EventShowMessage(object sender, string msg, string msgCaption, MessageBoxButtons mButtons, MessageBoxIcon mIcon)
        {
            if (Silent)
            {
                return;
            }

            MessageBox.Show(msg, msgCaption, mButtons, mIcon);
        }

        internal void EventSetDiscount(object sender, string itemID, float disocunt)
        {
            Presenter.ApplySetItemDiscount(itemID, disocunt, false);
        }

        /// <summary>
        /// Moves the splitter one step toward the target for the current mode. Expanding from 190
        /// reaches 270 after eight ticks, then sets ExpandMode and returns, so the collapse branch
        /// does not start in the same tick. Collapsing steps back to 190 and clears ExpandMode. The
        /// settings control gets the same signed step so it resizes with the panel.
        /// </summary>
        private void EventTimer(object sender, EventArgs e)
        {
            if (!ExpandMode)
            {
                if (splitContainerMain.SplitterDistance == _spliterFinal)
                {
                    _timerCtrl.Stop();
                    ExpandMode = true;
                    return;
                }
                else
                {
                    splitContainerMain.SplitterDistance += TimerStep;
                    SetDiscountCtrl.UpdateSpliterContainer(TimerStep);
                }
            }

            if (ExpandMode)
            {
                if (splitContainerMain.SplitterDistance == _spliterStarter)
                {
                    _timerCtrl.Stop();
                    ExpandMode = false;
                }
                else
                {
                    splitContainerMain.SplitterDistance -= TimerStep;
                    SetDiscountCtrl.UpdateSpliterContainer(-TimerStep);
                }
            }
        }

        /// <summary>
        /// Closes without the save prompt.
        /// </summary>
        internal void bCancel_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        internal void bFinish_Click(object sender, EventArgs e)
        {
            Exit();
        }

        internal void SetDiscountViewImpl_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closings with CloseReason.None pass straight through; every other reason, including
            // the window's close box, goes through Exit.
            if (e.CloseReason == CloseReason.None)
	        {
                return;
	        }

            Exit();
        }

        internal void SetDiscountViewImpl_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            RunHelp();
        }

        internal void SetDiscountViewImpl_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            RunHelp();
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainerMain;
        private DiscountGrid SetDiscountGrid;
        private Label label1;
        private Button bCancel;
        private Button bFinish;
        private SplitContainer splitContainerGrid;
        private Panel panel1;
        private SplitContainer splitContainer1;
        private DiscountCtrl SetDiscountCtrl;
        private SplitContainer splitContainerTree;
        private DiscountTreeCtrl SetDiscountTree;
        private SplitContainer splitContainerDrawingBrowser;
        private Panel panelDrawingUp;
        private Label labelDrawing;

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
            var discountInfo1 = new DiscountInfo();
            bCancel = new Button();
            bFinish = new Button();
            splitContainerMain = new SplitContainer();
            splitContainerGrid = new SplitContainer();
            panel1 = new Panel();
            label1 = new Label();
            splitContainer1 = new SplitContainer();
            splitContainerTree = new SplitContainer();
            splitContainerDrawingBrowser = new SplitContainer();
            panelDrawingUp = new Panel();
            labelDrawing = new Label();
            SetDiscountTree = new DiscountTreeCtrl();
            SetDiscountCtrl = new DiscountCtrl();
            SetDiscountGrid = new DiscountGrid();
            ((System.ComponentModel.ISupportInitialize)splitContainerMain).BeginInit();
            splitContainerMain.Panel1.SuspendLayout();
            splitContainerMain.Panel2.SuspendLayout();
            splitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerGrid).BeginInit();
            splitContainerGrid.Panel1.SuspendLayout();
            splitContainerGrid.Panel2.SuspendLayout();
            splitContainerGrid.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerTree).BeginInit();
            splitContainerTree.Panel1.SuspendLayout();
            splitContainerTree.Panel2.SuspendLayout();
            splitContainerTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerDrawingBrowser).BeginInit();
            splitContainerDrawingBrowser.Panel1.SuspendLayout();
            splitContainerDrawingBrowser.Panel2.SuspendLayout();
            splitContainerDrawingBrowser.SuspendLayout();
            panelDrawingUp.SuspendLayout();
            SuspendLayout();

            // bCancel
            bCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bCancel.Location = new Point(884, 3);
            bCancel.Name = "bCancel";
            bCancel.Size = new Size(75, 23);
            bCancel.TabIndex = 3;
            bCancel.Text = "Cancel";
            bCancel.UseVisualStyleBackColor = true;
            bCancel.Click += bCancel_Click;

            // bFinish
            bFinish.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bFinish.Location = new Point(965, 3);
            bFinish.Name = "bFinish";
            bFinish.Size = new Size(75, 23);
            bFinish.TabIndex = 4;
            bFinish.Text = "Finish";
            bFinish.UseVisualStyleBackColor = true;
            bFinish.Click += bFinish_Click;

            // splitContainerMain
            splitContainerMain.Dock = DockStyle.Fill;
            splitContainerMain.FixedPanel = FixedPanel.Panel1;
            splitContainerMain.IsSplitterFixed = true;
            splitContainerMain.Location = new Point(0, 0);
            splitContainerMain.Name = "splitContainerMain";
            splitContainerMain.Orientation = Orientation.Horizontal;
            splitContainerMain.Panel1.Controls.Add(SetDiscountCtrl);
            splitContainerMain.Panel1MinSize = _spliterStarter;
            splitContainerMain.Panel2.BackColor = SystemColors.Control;
            splitContainerMain.Panel2.Controls.Add(splitContainerGrid);
            splitContainerMain.Panel2MinSize = 0;
            splitContainerMain.Size = new Size(877, 506);
            splitContainerMain.SplitterDistance = 273;
            splitContainerMain.TabIndex = 1;

            // splitContainerGrid
            splitContainerGrid.Dock = DockStyle.Fill;
            splitContainerGrid.FixedPanel = FixedPanel.Panel1;
            splitContainerGrid.IsSplitterFixed = true;
            splitContainerGrid.Location = new Point(0, 0);
            splitContainerGrid.Name = "splitContainerGrid";
            splitContainerGrid.Orientation = Orientation.Horizontal;
            splitContainerGrid.Panel1.Controls.Add(panel1);
            splitContainerGrid.Panel2.Controls.Add(SetDiscountGrid);
            splitContainerGrid.Size = new Size(877, 229);
            splitContainerGrid.SplitterDistance = 27;
            splitContainerGrid.TabIndex = 3;

            // panel1
            panel1.BackColor = Color.FromArgb(200, 200, 200);
            panel1.Controls.Add(label1);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(877, 27);
            panel1.TabIndex = 2;

            // label1
            label1.AutoSize = true;
            label1.Location = new Point(6, 6);
            label1.Name = "label1";
            label1.Size = new Size(117, 13);
            label1.TabIndex = 0;
            label1.Text = "Component Description";

            // splitContainer1
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.FixedPanel = FixedPanel.Panel2;
            splitContainer1.IsSplitterFixed = true;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            splitContainer1.Panel1.Controls.Add(splitContainerTree);
            splitContainer1.Panel2.BackColor = SystemColors.Control;
            splitContainer1.Panel2.Controls.Add(bCancel);
            splitContainer1.Panel2.Controls.Add(bFinish);
            splitContainer1.Size = new Size(1044, 547);
            splitContainer1.SplitterDistance = 508;
            splitContainer1.TabIndex = 5;

            // splitContainerTree
            splitContainerTree.BorderStyle = BorderStyle.FixedSingle;
            splitContainerTree.Dock = DockStyle.Fill;
            splitContainerTree.Location = new Point(0, 0);
            splitContainerTree.Name = "splitContainerTree";
            splitContainerTree.Panel1.Controls.Add(splitContainerDrawingBrowser);
            splitContainerTree.Panel1MinSize = 0;
            splitContainerTree.Panel2.Controls.Add(splitContainerMain);
            splitContainerTree.Panel2MinSize = 782;
            splitContainerTree.Size = new Size(1044, 508);
            splitContainerTree.SplitterDistance = 162;
            splitContainerTree.SplitterWidth = 3;
            splitContainerTree.TabIndex = 2;

            // splitContainerDrawingBrowser
            splitContainerDrawingBrowser.Dock = DockStyle.Fill;
            splitContainerDrawingBrowser.IsSplitterFixed = true;
            splitContainerDrawingBrowser.Location = new Point(0, 0);
            splitContainerDrawingBrowser.Name = "splitContainerDrawingBrowser";
            splitContainerDrawingBrowser.Orientation = Orientation.Horizontal;
            splitContainerDrawingBrowser.Panel1.Controls.Add(panelDrawingUp);
            splitContainerDrawingBrowser.Panel2.Controls.Add(SetDiscountTree);
            splitContainerDrawingBrowser.Size = new Size(160, 506);
            splitContainerDrawingBrowser.SplitterDistance = 27;
            splitContainerDrawingBrowser.SplitterWidth = 1;
            splitContainerDrawingBrowser.TabIndex = 1;

            // panelDrawingUp
            panelDrawingUp.BackColor = Color.FromArgb(200, 200, 200);
            panelDrawingUp.BorderStyle = BorderStyle.FixedSingle;
            panelDrawingUp.Controls.Add(labelDrawing);
            panelDrawingUp.Dock = DockStyle.Fill;
            panelDrawingUp.Location = new Point(0, 0);
            panelDrawingUp.Name = "panelDrawingUp";
            panelDrawingUp.Size = new Size(160, 27);
            panelDrawingUp.TabIndex = 0;

            // labelDrawing
            labelDrawing.AutoSize = true;
            labelDrawing.Location = new Point(4, 8);
            labelDrawing.Name = "labelDrawing";
            labelDrawing.Size = new Size(87, 13);
            labelDrawing.TabIndex = 0;
            labelDrawing.Text = "Drawing Browser";

            // SetDiscountTree
            SetDiscountTree.BackColor = SystemColors.Window;
            SetDiscountTree.BorderStyle = BorderStyle.FixedSingle;
            SetDiscountTree.Dock = DockStyle.Fill;
            SetDiscountTree.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            SetDiscountTree.Location = new Point(0, 0);
            SetDiscountTree.Margin = new Padding(4);
            SetDiscountTree.Name = "SetDiscountTree";
            SetDiscountTree.Size = new Size(160, 478);
            SetDiscountTree.TabIndex = 0;

            // SetDiscountCtrl
            SetDiscountCtrl.BackColor = SystemColors.Control;
            SetDiscountCtrl.EventApplyDiscount = null;
            SetDiscountCtrl.EventApplyFilter = null;
            SetDiscountCtrl.Location = new Point(0, 0);
            SetDiscountCtrl.Name = "SetDiscountCtrl";
            discountInfo1.HardwareDiscount = 0F;
            discountInfo1.IsSpecificDisocunt = true;
            discountInfo1.ServiceDiscount = 0F;
            discountInfo1.SoftwareDiscount = 0F;
            discountInfo1.SubscriptionDiscount = 0F;
            SetDiscountCtrl.ProjectDiscounts = discountInfo1;
            SetDiscountCtrl.Size = new Size(865, 265);
            SetDiscountCtrl.TabIndex = 0;
            SetDiscountCtrl.VendorList = null;

            // SetDiscountGrid
            SetDiscountGrid.BackColor = SystemColors.Control;
            SetDiscountGrid.BorderStyle = BorderStyle.FixedSingle;
            SetDiscountGrid.Dock = DockStyle.Fill;
            SetDiscountGrid.EventMessage = null;
            SetDiscountGrid.EventRowsSelected = null;
            SetDiscountGrid.EventSetDisocuntItem = null;
            SetDiscountGrid.Location = new Point(0, 0);
            SetDiscountGrid.Margin = new Padding(0);
            SetDiscountGrid.Name = "SetDiscountGrid";
            SetDiscountGrid.Size = new Size(877, 198);
            SetDiscountGrid.TabIndex = 2;

            // SetDiscountViewImpl
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1044, 547);
            Controls.Add(splitContainer1);
            HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(948, 585);
            Name = "SetDiscountViewImpl";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Set Discounts";
            HelpButtonClicked += SetDiscountViewImpl_HelpButtonClicked;
            FormClosing += SetDiscountViewImpl_FormClosing;
            HelpRequested += SetDiscountViewImpl_HelpRequested;
            splitContainerMain.Panel1.ResumeLayout(false);
            splitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerMain).EndInit();
            splitContainerMain.ResumeLayout(false);
            splitContainerGrid.Panel1.ResumeLayout(false);
            splitContainerGrid.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerGrid).EndInit();
            splitContainerGrid.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            splitContainerTree.Panel1.ResumeLayout(false);
            splitContainerTree.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerTree).EndInit();
            splitContainerTree.ResumeLayout(false);
            splitContainerDrawingBrowser.Panel1.ResumeLayout(false);
            splitContainerDrawingBrowser.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainerDrawingBrowser).EndInit();
            splitContainerDrawingBrowser.ResumeLayout(false);
            panelDrawingUp.ResumeLayout(false);
            panelDrawingUp.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
