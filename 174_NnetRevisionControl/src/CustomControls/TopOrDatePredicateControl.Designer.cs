using System;
using System.ComponentModel;
using System.Windows.Forms;
using NnetRevisionControl.CustomControls.Misc;

namespace NnetRevisionControl.CustomControls
{
    public class TopOrDatePredicateControl : System.Windows.Forms.UserControl
    {
        #region Vars

        TopOrDatePredicateControlBase _innerControl;
        TopOrDatePredicateControlMode _mode;        
        private System.ComponentModel.IContainer components = null;

        #endregion
        private System.Windows.Forms.RadioButton rdbTop;
        private System.Windows.Forms.RadioButton rdbFromTo;
        private System.Windows.Forms.Button cmdApplyFilters;
        private ToolTip ttpMain;
        private TopPredicateControl topPredicateControl;
        private DatePredicateControl datePredicateControl;
        private GroupBox gbFilters;

        #region Constructor

        public TopOrDatePredicateControl()
        {
            InitializeComponent();
            this._mode = TopOrDatePredicateControlMode.TopMode;
            Rerender();
        }

        #endregion

        #region Properties

        [System.ComponentModel.Browsable(true)]
        public TopOrDatePredicateControlMode Mode
        {
            get { return _mode; }
            set
            {
                if (_mode != value)
                {
                    _mode = value;
                    switch (_mode)
                    {
                        case TopOrDatePredicateControlMode.TopMode:
                            {
                                rdbTop.Checked = true;
                                break;
                            }
                        case TopOrDatePredicateControlMode.DateMode:
                            {
                                rdbFromTo.Checked = true;
                                break;
                            }

                       
                    }
                }
            }
        }

        #endregion


        private void Rerender()
        {
            switch(_mode)
            {
                case TopOrDatePredicateControlMode.TopMode:
                    {                        
                        this._innerControl = this.topPredicateControl;
                        this.datePredicateControl.Enabled = false;
                        break;
                    }
                case TopOrDatePredicateControlMode.DateMode:
                    {                       
                        this._innerControl = this.datePredicateControl;
                        this.topPredicateControl.Enabled = false;
                        break;
                    }


            }
            this._innerControl.Enabled = true;
        }

        private void CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdbTop.Checked)
                this.Mode = TopOrDatePredicateControlMode.TopMode;
            else
                this.Mode = TopOrDatePredicateControlMode.DateMode;
            Rerender();
        }

        #region Return parameters
        public int TopRowsCount
        {
            get
            {
                if (this.Mode == TopOrDatePredicateControlMode.TopMode)
                    return ((TopPredicate)_innerControl.Value).Top;
                else return -1;
            }
        }
        public DateTime From
        {
            get
            {
                if (this.Mode == TopOrDatePredicateControlMode.DateMode)
                    return ((DatePredicate)_innerControl.Value).From;
                else
                    return DateTime.Today;
                
            }
        }
        public DateTime To
        {
            get
            {
                if (this.Mode == TopOrDatePredicateControlMode.DateMode)
                    return ((DatePredicate)_innerControl.Value).To;
                else
                    return DateTime.Today;
            }
        }
        #endregion

        #region ApplyFilters event
        private void cmdApplyFilters_Click(object sender, EventArgs e)
        {
            if (this.ApplyFiltersClick != null) this.ApplyFiltersClick(this, e);
        }
        public event EventHandler ApplyFiltersClick;
        #endregion

        private void rdbTop_MouseEnter(object sender, EventArgs e)
        {
            ShowToolTip((Control)sender, "Show \"X\" latest versions");
        }

        private void rdbFromTo_MouseEnter(object sender, EventArgs e)
        {
            ShowToolTip((Control)sender, "Date filter");
        }

        private void cmdRefresh_MouseEnter(object sender, EventArgs e)
        {            
            ShowToolTip((Control)sender, "Press to apply the filters");
        }

        private void ButtonMouseLeft(object sender, EventArgs e)
        {
            ttpMain.Hide((Control)sender);
        }

        private void ShowToolTip(Control sender, string message)
        {
            ttpMain.Show(message, sender,0,25,2500);
        }

        private void topPredicateControl_SelectAllApplyFiltersClick(object sender, EventArgs e)
        {
            if (ApplyFiltersClick != null) ApplyFiltersClick(this, e);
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
            this.components = new System.ComponentModel.Container();
            NnetRevisionControl.CustomControls.Misc.TopPredicate topPredicate1 = new NnetRevisionControl.CustomControls.Misc.TopPredicate();
            this.rdbTop = new System.Windows.Forms.RadioButton();
            this.rdbFromTo = new System.Windows.Forms.RadioButton();
            this.cmdApplyFilters = new System.Windows.Forms.Button();
            this.ttpMain = new System.Windows.Forms.ToolTip(this.components);
            this.topPredicateControl = new NnetRevisionControl.CustomControls.TopPredicateControl();
            this.datePredicateControl = new NnetRevisionControl.CustomControls.DatePredicateControl();
            this.gbFilters = new System.Windows.Forms.GroupBox();
            this.gbFilters.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdbTop
            // 
            this.rdbTop.Checked = true;
            this.rdbTop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rdbTop.ImageIndex = 1;
            this.rdbTop.Location = new System.Drawing.Point(9, 13);
            this.rdbTop.Name = "rdbTop";
            this.rdbTop.Size = new System.Drawing.Size(25, 25);
            this.rdbTop.TabIndex = 0;
            this.rdbTop.TabStop = true;
            this.rdbTop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdbTop.UseVisualStyleBackColor = true;
            this.rdbTop.MouseLeave += new System.EventHandler(this.ButtonMouseLeft);
            this.rdbTop.MouseEnter += new System.EventHandler(this.rdbTop_MouseEnter);
            this.rdbTop.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // rdbFromTo
            // 
            this.rdbFromTo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.rdbFromTo.ImageIndex = 0;
            this.rdbFromTo.Location = new System.Drawing.Point(9, 34);
            this.rdbFromTo.Name = "rdbFromTo";
            this.rdbFromTo.Size = new System.Drawing.Size(25, 25);
            this.rdbFromTo.TabIndex = 1;
            this.rdbFromTo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rdbFromTo.UseVisualStyleBackColor = true;
            this.rdbFromTo.MouseLeave += new System.EventHandler(this.ButtonMouseLeft);
            this.rdbFromTo.MouseEnter += new System.EventHandler(this.rdbFromTo_MouseEnter);
            this.rdbFromTo.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // cmdApplyFilters
            // 
            this.cmdApplyFilters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdApplyFilters.ImageIndex = 2;
            this.cmdApplyFilters.Location = new System.Drawing.Point(301, 11);
            this.cmdApplyFilters.Name = "cmdApplyFilters";
            this.cmdApplyFilters.Size = new System.Drawing.Size(75, 27);
            this.cmdApplyFilters.TabIndex = 2;
            this.cmdApplyFilters.Text = "Apply filters";
            this.cmdApplyFilters.UseVisualStyleBackColor = false;
            this.cmdApplyFilters.MouseLeave += new System.EventHandler(this.ButtonMouseLeft);
            this.cmdApplyFilters.Click += new System.EventHandler(this.cmdApplyFilters_Click);
            this.cmdApplyFilters.MouseEnter += new System.EventHandler(this.cmdRefresh_MouseEnter);
            // 
            // topPredicateControl
            // 
            this.topPredicateControl.Location = new System.Drawing.Point(24, 13);
            this.topPredicateControl.Name = "topPredicateControl";
            this.topPredicateControl.Size = new System.Drawing.Size(246, 25);
            this.topPredicateControl.TabIndex = 4;
            topPredicate1.Top = ((short)(10));
            this.topPredicateControl.Value = topPredicate1;
            this.topPredicateControl.SelectAllApplyFiltersClick += new System.EventHandler(this.topPredicateControl_SelectAllApplyFiltersClick);
            // 
            // datePredicateControl
            // 
            this.datePredicateControl.Enabled = false;
            this.datePredicateControl.Location = new System.Drawing.Point(24, 34);
            this.datePredicateControl.Name = "datePredicateControl";
            this.datePredicateControl.Size = new System.Drawing.Size(246, 25);
            this.datePredicateControl.TabIndex = 5;
            // 
            // gbFilters
            // 
            this.gbFilters.Controls.Add(this.cmdApplyFilters);
            this.gbFilters.Controls.Add(this.datePredicateControl);
            this.gbFilters.Controls.Add(this.rdbTop);
            this.gbFilters.Controls.Add(this.topPredicateControl);
            this.gbFilters.Controls.Add(this.rdbFromTo);
            this.gbFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbFilters.Location = new System.Drawing.Point(0, 0);
            this.gbFilters.Name = "gbFilters";
            this.gbFilters.Size = new System.Drawing.Size(382, 67);
            this.gbFilters.TabIndex = 6;
            this.gbFilters.TabStop = false;
            this.gbFilters.Text = "Filters";
            // 
            // TopOrDatePredicateControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbFilters);
            this.Name = "TopOrDatePredicateControl";
            this.Size = new System.Drawing.Size(382, 67);
            this.gbFilters.ResumeLayout(false);
            this.ResumeLayout(false);

        }        
    }

}
