namespace SalesforceConnectorDesktopUtils.Customizer
{
    partial class GeneralSettingsUserControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxSfEnvironment = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.labelStorage = new System.Windows.Forms.Label();
            this.PanelStorage = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.ListBoxAvailableStorages = new System.Windows.Forms.ListBox();
            this.ListBoxSelectedStorages = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.LandingWebPage = new System.Windows.Forms.TextBox();
            this.moveButtonRemove = new ZenviNo.MoveButton();
            this.moveButtonAdd = new ZenviNo.MoveButton();
            this.label6 = new System.Windows.Forms.Label();
            this.numericUpDownStorageSize = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.checkBoxInteractiveSynchronization = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStorageSize)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(123, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "General Settings";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(145, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Salesforce.com Environment:";
            // 
            // comboBoxSfEnvironment
            // 
            this.comboBoxSfEnvironment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSfEnvironment.FormattingEnabled = true;
            this.comboBoxSfEnvironment.Location = new System.Drawing.Point(155, 33);
            this.comboBoxSfEnvironment.Name = "comboBoxSfEnvironment";
            this.comboBoxSfEnvironment.Size = new System.Drawing.Size(215, 21);
            this.comboBoxSfEnvironment.Sorted = true;
            this.comboBoxSfEnvironment.TabIndex = 1;
            this.comboBoxSfEnvironment.SelectedIndexChanged += new System.EventHandler(this.comboBoxSfEnvironment_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 152);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(111, 13);
            this.label4.TabIndex = 1;
            this.label4.Text = "Available Repositories";
            // 
            // labelStorage
            // 
            this.labelStorage.AutoSize = true;
            this.labelStorage.ForeColor = System.Drawing.Color.Navy;
            this.labelStorage.Location = new System.Drawing.Point(6, 105);
            this.labelStorage.Name = "labelStorage";
            this.labelStorage.Size = new System.Drawing.Size(65, 13);
            this.labelStorage.TabIndex = 7;
            this.labelStorage.Text = "Repositories";
            // 
            // PanelStorage
            // 
            this.PanelStorage.Location = new System.Drawing.Point(0, 244);
            this.PanelStorage.Name = "PanelStorage";
            this.PanelStorage.Size = new System.Drawing.Size(484, 205);
            this.PanelStorage.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(194, 152);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Selected Repositories";
            // 
            // ListBoxAvailableStorages
            // 
            this.ListBoxAvailableStorages.BackColor = System.Drawing.Color.White;
            this.ListBoxAvailableStorages.FormattingEnabled = true;
            this.ListBoxAvailableStorages.Location = new System.Drawing.Point(9, 168);
            this.ListBoxAvailableStorages.Name = "ListBoxAvailableStorages";
            this.ListBoxAvailableStorages.Size = new System.Drawing.Size(152, 69);
            this.ListBoxAvailableStorages.Sorted = true;
            this.ListBoxAvailableStorages.TabIndex = 4;
            this.ListBoxAvailableStorages.SelectedIndexChanged += new System.EventHandler(this.listBoxAvailableStorages_SelectedIndexChanged);
            // 
            // ListBoxSelectedStorages
            // 
            this.ListBoxSelectedStorages.BackColor = System.Drawing.Color.White;
            this.ListBoxSelectedStorages.FormattingEnabled = true;
            this.ListBoxSelectedStorages.Location = new System.Drawing.Point(197, 168);
            this.ListBoxSelectedStorages.Name = "ListBoxSelectedStorages";
            this.ListBoxSelectedStorages.Size = new System.Drawing.Size(152, 69);
            this.ListBoxSelectedStorages.Sorted = true;
            this.ListBoxSelectedStorages.TabIndex = 7;
            this.ListBoxSelectedStorages.SelectedIndexChanged += new System.EventHandler(this.listBoxSelectedStorages_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 63);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Landing web page:";
            // 
            // LandingWebPage
            // 
            this.LandingWebPage.Location = new System.Drawing.Point(155, 60);
            this.LandingWebPage.Name = "LandingWebPage";
            this.LandingWebPage.Size = new System.Drawing.Size(215, 20);
            this.LandingWebPage.TabIndex = 2;
            this.LandingWebPage.TextChanged += new System.EventHandler(this.LandingWebPage_TextChanged);
            // 
            // moveButtonRemove
            // 
            this.moveButtonRemove.ButtonDirection = ZenviNo.MoveButton.MoveDirection.Left;
            this.moveButtonRemove.Location = new System.Drawing.Point(166, 211);
            this.moveButtonRemove.Name = "moveButtonRemove";
            this.moveButtonRemove.Size = new System.Drawing.Size(25, 25);
            this.moveButtonRemove.TabIndex = 6;
            this.moveButtonRemove.UseVisualStyleBackColor = true;
            this.moveButtonRemove.Click += new System.EventHandler(this.moveButtonRemove_Click);
            // 
            // moveButtonAdd
            // 
            this.moveButtonAdd.ButtonDirection = ZenviNo.MoveButton.MoveDirection.Right;
            this.moveButtonAdd.Location = new System.Drawing.Point(166, 180);
            this.moveButtonAdd.Name = "moveButtonAdd";
            this.moveButtonAdd.Size = new System.Drawing.Size(25, 25);
            this.moveButtonAdd.TabIndex = 5;
            this.moveButtonAdd.UseVisualStyleBackColor = true;
            this.moveButtonAdd.Click += new System.EventHandler(this.moveButtonAdd_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 124);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "Max file size:";
            // 
            // numericUpDownStorageSize
            // 
            this.numericUpDownStorageSize.Location = new System.Drawing.Point(77, 122);
            this.numericUpDownStorageSize.Name = "numericUpDownStorageSize";
            this.numericUpDownStorageSize.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownStorageSize.TabIndex = 3;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(143, 124);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(26, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "MB.";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label8.Location = new System.Drawing.Point(554, 4);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(91, 16);
            this.label8.TabIndex = 18;
            this.label8.Text = "(Step 1 of 5)";
            // 
            // checkBoxInteractiveSynchronization
            // 
            this.checkBoxInteractiveSynchronization.AutoSize = true;
            this.checkBoxInteractiveSynchronization.Location = new System.Drawing.Point(9, 84);
            this.checkBoxInteractiveSynchronization.Name = "checkBoxInteractiveSynchronization";
            this.checkBoxInteractiveSynchronization.Size = new System.Drawing.Size(154, 17);
            this.checkBoxInteractiveSynchronization.TabIndex = 22;
            this.checkBoxInteractiveSynchronization.Text = "Interactive Synchronization";
            this.checkBoxInteractiveSynchronization.UseVisualStyleBackColor = true;
            // 
            // GeneralSettingsUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxInteractiveSynchronization);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.numericUpDownStorageSize);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.LandingWebPage);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.moveButtonRemove);
            this.Controls.Add(this.moveButtonAdd);
            this.Controls.Add(this.ListBoxSelectedStorages);
            this.Controls.Add(this.ListBoxAvailableStorages);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.PanelStorage);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelStorage);
            this.Controls.Add(this.comboBoxSfEnvironment);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "GeneralSettingsUserControl";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.comboBoxSfEnvironment, 0);
            this.Controls.SetChildIndex(this.labelStorage, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.PanelStorage, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.ListBoxAvailableStorages, 0);
            this.Controls.SetChildIndex(this.ListBoxSelectedStorages, 0);
            this.Controls.SetChildIndex(this.moveButtonAdd, 0);
            this.Controls.SetChildIndex(this.moveButtonRemove, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.LandingWebPage, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.numericUpDownStorageSize, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.checkBoxInteractiveSynchronization, 0);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStorageSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxSfEnvironment;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelStorage;
        private System.Windows.Forms.Panel PanelStorage;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.ListBox ListBoxAvailableStorages;
        public System.Windows.Forms.ListBox ListBoxSelectedStorages;
        private ZenviNo.MoveButton moveButtonAdd;
        private ZenviNo.MoveButton moveButtonRemove;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox LandingWebPage;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numericUpDownStorageSize;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox checkBoxInteractiveSynchronization;
    }
}
