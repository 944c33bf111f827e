namespace Solbetia.NnetUI.Apply_Discounts
{
    partial class DiscountCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
			this.splitContainerCtrl = new System.Windows.Forms.SplitContainer();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBoxGroup = new System.Windows.Forms.ComboBox();
			this.comboBoxCategory = new System.Windows.Forms.ComboBox();
			this.labelGroup = new System.Windows.Forms.Label();
			this.labelCategory = new System.Windows.Forms.Label();
			this.discountCtrlSelect = new DiscountFieldsCtrl();
			this.timerCtrl = new System.Windows.Forms.Timer(this.components);
			this.discountCtrlAll = new DiscountFieldsCtrl();
			this.lProjectScopeVal = new System.Windows.Forms.Label();
			this.labelModeSelection = new System.Windows.Forms.Label();
			this.labelMode = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.splitContainerCtrl)).BeginInit();
			this.splitContainerCtrl.Panel1.SuspendLayout();
			this.splitContainerCtrl.Panel2.SuspendLayout();
			this.splitContainerCtrl.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainerCtrl
			// 
			this.splitContainerCtrl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitContainerCtrl.IsSplitterFixed = true;
			this.splitContainerCtrl.Location = new System.Drawing.Point(0, 115);
			this.splitContainerCtrl.Name = "splitContainerCtrl";
			this.splitContainerCtrl.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainerCtrl.Panel1
			// 
			this.splitContainerCtrl.Panel1.Controls.Add(this.discountCtrlSelect);
			this.splitContainerCtrl.Panel1MinSize = 0;
			// 
			// splitContainerCtrl.Panel2
			// 
			this.splitContainerCtrl.Panel2.BackColor = System.Drawing.SystemColors.Control;
			this.splitContainerCtrl.Panel2.Controls.Add(this.groupBox1);
			this.splitContainerCtrl.Size = new System.Drawing.Size(964, 150);
			this.splitContainerCtrl.SplitterDistance = 71;
			this.splitContainerCtrl.SplitterWidth = 1;
			this.splitContainerCtrl.TabIndex = 31;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.comboBoxGroup);
			this.groupBox1.Controls.Add(this.comboBoxCategory);
			this.groupBox1.Controls.Add(this.labelGroup);
			this.groupBox1.Controls.Add(this.labelCategory);
			this.groupBox1.Location = new System.Drawing.Point(11, 10);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(853, 57);
			this.groupBox1.TabIndex = 71;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Selection Filter";
			// 
			// comboBoxGroup
			// 
			this.comboBoxGroup.BackColor = System.Drawing.SystemColors.Window;
			this.comboBoxGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxGroup.FormattingEnabled = true;
			this.comboBoxGroup.Location = new System.Drawing.Point(315, 26);
			this.comboBoxGroup.Name = "comboBoxGroup";
			this.comboBoxGroup.Size = new System.Drawing.Size(118, 21);
			this.comboBoxGroup.TabIndex = 76;
			this.comboBoxGroup.SelectedIndexChanged += new System.EventHandler(this.comboBoxGroup_SelectedIndexChanged);
			// 
			// comboBoxCategory
			// 
			this.comboBoxCategory.BackColor = System.Drawing.SystemColors.Window;
			this.comboBoxCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCategory.FormattingEnabled = true;
			this.comboBoxCategory.Location = new System.Drawing.Point(98, 26);
			this.comboBoxCategory.Name = "comboBoxCategory";
			this.comboBoxCategory.Size = new System.Drawing.Size(113, 21);
			this.comboBoxCategory.TabIndex = 75;
			this.comboBoxCategory.SelectedIndexChanged += new System.EventHandler(this.comboBoxCategory_SelectedIndexChanged);
			// 
			// labelGroup
			// 
			this.labelGroup.AutoSize = true;
			this.labelGroup.Location = new System.Drawing.Point(235, 29);
			this.labelGroup.Name = "labelGroup";
			this.labelGroup.Size = new System.Drawing.Size(74, 13);
			this.labelGroup.TabIndex = 73;
			this.labelGroup.Text = "Custom Group";
			// 
			// labelCategory
			// 
			this.labelCategory.AutoSize = true;
			this.labelCategory.Location = new System.Drawing.Point(3, 29);
			this.labelCategory.Name = "labelCategory";
			this.labelCategory.Size = new System.Drawing.Size(89, 13);
			this.labelCategory.TabIndex = 72;
			this.labelCategory.Text = "Product Category";
			// 
			// discountCtrlSelect
			//
			this.discountCtrlSelect.BackColor = System.Drawing.SystemColors.Control;
			this.discountCtrlSelect.Discount = new Solbetia.SetDiscount.DiscountInfo()
			{
				HardwareDiscount = 0F,
				IsSpecificDisocunt = true,
				ServiceDiscount = 0F,
				SoftwareDiscount = 0F,
				SubscriptionDiscount = 0F
			};
			this.discountCtrlSelect.Dock = System.Windows.Forms.DockStyle.Fill;
			this.discountCtrlSelect.EnableControls = true;
			this.discountCtrlSelect.EventApplyDiscount = null;
			this.discountCtrlSelect.EventApplyFilter = null;
			this.discountCtrlSelect.InstanceName = "Global Setting Discount";
			this.discountCtrlSelect.Location = new System.Drawing.Point(0, 0);
			this.discountCtrlSelect.Name = "discountCtrlSelect";
			this.discountCtrlSelect.Size = new System.Drawing.Size(964, 71);
			this.discountCtrlSelect.TabIndex = 30;
			this.discountCtrlSelect.VendorList = null;
			// 
			// discountCtrlAll
			//
			this.discountCtrlAll.BackColor = System.Drawing.SystemColors.Control;
			this.discountCtrlAll.Discount = new Solbetia.SetDiscount.DiscountInfo()
			{
				HardwareDiscount = 0F,
				IsSpecificDisocunt = true,
				ServiceDiscount = 0F,
				SoftwareDiscount = 0F,
				SubscriptionDiscount = 0F
			};
			this.discountCtrlAll.EnableControls = true;
			this.discountCtrlAll.EventApplyDiscount = null;
			this.discountCtrlAll.EventApplyFilter = null;
			this.discountCtrlAll.InstanceName = "Global Setting Discount";
			this.discountCtrlAll.Location = new System.Drawing.Point(0, 42);
			this.discountCtrlAll.Name = "discountCtrlAll";
			this.discountCtrlAll.Size = new System.Drawing.Size(871, 86);
			this.discountCtrlAll.TabIndex = 20;
			this.discountCtrlAll.VendorList = null;
			// 
			// lProjectScopeVal
			// 
			this.lProjectScopeVal.AutoSize = true;
			this.lProjectScopeVal.Location = new System.Drawing.Point(3, 24);
			this.lProjectScopeVal.Name = "lProjectScopeVal";
			this.lProjectScopeVal.Size = new System.Drawing.Size(13, 13);
			this.lProjectScopeVal.TabIndex = 20;
			this.lProjectScopeVal.Text = "  ";
			// 
			// labelModeSelection
			// 
			this.labelModeSelection.AutoSize = true;
			this.labelModeSelection.Location = new System.Drawing.Point(50, 3);
			this.labelModeSelection.Name = "labelModeSelection";
			this.labelModeSelection.Size = new System.Drawing.Size(13, 13);
			this.labelModeSelection.TabIndex = 32;
			this.labelModeSelection.Text = "  ";
			// 
			// labelMode
			// 
			this.labelMode.AutoSize = true;
			this.labelMode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelMode.Location = new System.Drawing.Point(3, 3);
			this.labelMode.Name = "labelMode";
			this.labelMode.Size = new System.Drawing.Size(38, 13);
			this.labelMode.TabIndex = 33;
			this.labelMode.Text = "View:";
			// 
			// DiscountCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.labelMode);
			this.Controls.Add(this.labelModeSelection);
			this.Controls.Add(this.lProjectScopeVal);
			this.Controls.Add(this.splitContainerCtrl);
			this.Controls.Add(this.discountCtrlAll);
			this.Name = "DiscountCtrl";
			this.Size = new System.Drawing.Size(964, 265);
			this.splitContainerCtrl.Panel1.ResumeLayout(false);
			this.splitContainerCtrl.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainerCtrl)).EndInit();
			this.splitContainerCtrl.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        private DiscountFieldsCtrl discountCtrlAll;
        private System.Windows.Forms.SplitContainer splitContainerCtrl;
        private DiscountFieldsCtrl discountCtrlSelect;
        private System.Windows.Forms.Timer timerCtrl;
        private System.Windows.Forms.Label lProjectScopeVal;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox comboBoxGroup;
        private System.Windows.Forms.ComboBox comboBoxCategory;
        private System.Windows.Forms.Label labelGroup;
        private System.Windows.Forms.Label labelCategory;
        private System.Windows.Forms.Label labelModeSelection;
        private System.Windows.Forms.Label labelMode;
    }
}
