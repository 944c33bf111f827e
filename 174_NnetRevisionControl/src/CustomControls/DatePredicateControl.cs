/*
 * A date-range filter control with two date pickers. Whatever is assigned through Value is always
 * kept as a non-null DatePredicate, and the pickers are then redrawn from it. When the user
 * changes either picker, the shared DatePredicate is rewritten so that From is midnight of the
 * start day and To is the last second of the end day. The From picker's maximum always follows the
 * To picker's date.
 */
using System;
using System.Windows.Forms;

using NnetRevisionControl.CustomControls.Misc;

namespace NnetRevisionControl.CustomControls
{
    public class DatePredicateControl : TopOrDatePredicateControlBase
    {
        #region vars

        DatePredicate _value;
        System.Windows.Forms.Label lblFrom;
        System.Windows.Forms.DateTimePicker dtpFrom;
        System.Windows.Forms.Label lblTo;
        private System.Windows.Forms.DateTimePicker dtpTo;

        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Constructor

        public DatePredicateControl()
            : base()
        {
            InitializeComponent();
            this.Value = new DatePredicate();
            // Stops the From picker from going past the date now shown in To.
            dtpFrom.MaxDate = dtpTo.Value.Date;
            // The end date can be no later than today's date at the time the control is built.
            dtpTo.MaxDate = DateTime.Now.Date;
        }

        #endregion

        #region Properties

        [
        System.ComponentModel.Browsable(true),
        System.ComponentModel.Description("Gets or sets From and To dates."),
        System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)
        ]
        public override ITopOrDatePredicate Value
        {
            get
            {
                return _value;
            }
            set
            {
                // Any value that is not a DatePredicate, including null, is replaced with a fresh
                // DatePredicate, so _value is never null.
                _value = value as DatePredicate;
                if (_value == null)
                    _value = new DatePredicate();
                RenderData();
            }
        }

        #endregion


        #region render
       
        private void RenderData()
        {
            DateTime from = _value.From;
            DateTime to = _value.To;
            // To is set first, then From's maximum is raised, and only then is From set. In the
            // other order, a from date later than the old maximum would be rejected by the picker.
            dtpTo.Value = to.Date;
            dtpFrom.MaxDate = to.Date;
            dtpFrom.Value = from.Date;
            // Setting the pickers can fire ValueChanged, which rewrites _value from the picker
            // dates. Writing back the saved values keeps the times that were passed in.
            _value.From = from;
            _value.To = to;
        }

        #endregion

        private void ValueChanged(object sender, EventArgs e)
        {
            this.dtpFrom.MaxDate = this.dtpTo.Value.Date;
            this._value.From = this.dtpFrom.Value.Date;
            // Extends To to the end of the chosen day. For example, a picked 03/05 becomes 03/05
            // 23:59:59.
            this._value.To = this.dtpTo.Value.Date.AddDays(1).AddSeconds(-1);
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
            this.lblFrom = new System.Windows.Forms.Label();
            this.dtpFrom = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.dtpTo = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
                // 
            // lblFrom
            // 
            this.lblFrom.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left));
            this.lblFrom.Location = new System.Drawing.Point(7, 0);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(37, 25);
            this.lblFrom.TabIndex = 1;
            this.lblFrom.Text = "From";
            this.lblFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtpFrom
            // 
            this.dtpFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.dtpFrom.CustomFormat = "MM/dd/yyyy";
            this.dtpFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpFrom.Location = new System.Drawing.Point(43, 2);
            this.dtpFrom.MinDate = new System.DateTime(2004, 1, 1, 0, 0, 0, 0);
            this.dtpFrom.Name = "dtpFrom";
            this.dtpFrom.Size = new System.Drawing.Size(85, 20);
            this.dtpFrom.TabIndex = 2;
            this.dtpFrom.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // lblTo
            // 
            this.lblTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left));
            this.lblTo.Location = new System.Drawing.Point(134, 0);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(18, 25);
            this.lblTo.TabIndex = 3;
            this.lblTo.Text = "to";
            this.lblTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtpTo
            // 
            this.dtpTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.dtpTo.CustomFormat = "MM/dd/yyyy";
            this.dtpTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTo.Location = new System.Drawing.Point(158, 2);
            this.dtpTo.MinDate = new System.DateTime(2004, 1, 1, 0, 0, 0, 0);
            this.dtpTo.Name = "dtpTo";
            this.dtpTo.Size = new System.Drawing.Size(85, 20);
            this.dtpTo.TabIndex = 4;
            this.dtpTo.ValueChanged += new System.EventHandler(this.ValueChanged);
            // 
            // DatePredicateControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dtpTo);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.dtpFrom);
            this.Controls.Add(this.lblFrom);
            this.Name = "DatePredicateControl";
            this.Size = new System.Drawing.Size(246, 25);
            this.ResumeLayout(false);

        }
    }
}
