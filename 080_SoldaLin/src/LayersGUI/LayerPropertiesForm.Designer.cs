namespace LayersGUI
{
    partial class LayerPropertiesForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.checkBoxRemoveEmptyLayers = new System.Windows.Forms.CheckBox();
            this.dataGridViewLayerProperties = new System.Windows.Forms.DataGridView();
            this.buttonNewLayer = new System.Windows.Forms.Button();
            this.buttonRemoveLayer = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLayerProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(362, 293);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(281, 293);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.Enabled = false;
            this.buttonApply.Location = new System.Drawing.Point(200, 293);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(75, 23);
            this.buttonApply.TabIndex = 0;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // checkBoxRemoveEmptyLayers
            // 
            this.checkBoxRemoveEmptyLayers.AutoSize = true;
            this.checkBoxRemoveEmptyLayers.Location = new System.Drawing.Point(13, 277);
            this.checkBoxRemoveEmptyLayers.Name = "checkBoxRemoveEmptyLayers";
            this.checkBoxRemoveEmptyLayers.Size = new System.Drawing.Size(162, 17);
            this.checkBoxRemoveEmptyLayers.TabIndex = 1;
            this.checkBoxRemoveEmptyLayers.Text = "Remove unreferenced layers";
            this.checkBoxRemoveEmptyLayers.UseVisualStyleBackColor = true;
            this.checkBoxRemoveEmptyLayers.CheckedChanged += new System.EventHandler(this.checkBoxRemoveEmptyLayers_CheckedChanged);
            // 
            // dataGridViewLayerProperties
            // 
            this.dataGridViewLayerProperties.AllowUserToAddRows = false;
            this.dataGridViewLayerProperties.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewLayerProperties.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLayerProperties.Location = new System.Drawing.Point(13, 13);
            this.dataGridViewLayerProperties.MultiSelect = false;
            this.dataGridViewLayerProperties.Name = "dataGridViewLayerProperties";
            this.dataGridViewLayerProperties.RowHeadersVisible = false;
            this.dataGridViewLayerProperties.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewLayerProperties.Size = new System.Drawing.Size(424, 208);
            this.dataGridViewLayerProperties.TabIndex = 2;
            this.dataGridViewLayerProperties.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewLayerProperties_CellBeginEdit);
            this.dataGridViewLayerProperties.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewLayerProperties_CellContentClick);
            this.dataGridViewLayerProperties.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewLayerProperties_CellEndEdit);
            this.dataGridViewLayerProperties.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewLayerProperties_CellValueChanged);
            this.dataGridViewLayerProperties.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewLayerProperties_ColumnHeaderMouseClick);
            this.dataGridViewLayerProperties.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dataGridViewLayerProperties_DataBindingComplete);
            this.dataGridViewLayerProperties.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridViewLayerProperties_UserDeletingRow);
            // 
            // buttonNewLayer
            // 
            this.buttonNewLayer.Location = new System.Drawing.Point(13, 242);
            this.buttonNewLayer.Name = "buttonNewLayer";
            this.buttonNewLayer.Size = new System.Drawing.Size(75, 23);
            this.buttonNewLayer.TabIndex = 3;
            this.buttonNewLayer.Text = "&New...";
            this.buttonNewLayer.UseVisualStyleBackColor = true;
            this.buttonNewLayer.Click += new System.EventHandler(this.buttonNewLayer_Click);
            // 
            // buttonRemoveLayer
            // 
            this.buttonRemoveLayer.Location = new System.Drawing.Point(94, 242);
            this.buttonRemoveLayer.Name = "buttonRemoveLayer";
            this.buttonRemoveLayer.Size = new System.Drawing.Size(75, 23);
            this.buttonRemoveLayer.TabIndex = 4;
            this.buttonRemoveLayer.Text = "&Remove";
            this.buttonRemoveLayer.UseVisualStyleBackColor = true;
            this.buttonRemoveLayer.Click += new System.EventHandler(this.buttonRemoveLayer_Click);
            // 
            // LayerPropertiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(449, 328);
            this.Controls.Add(this.buttonRemoveLayer);
            this.Controls.Add(this.buttonNewLayer);
            this.Controls.Add(this.dataGridViewLayerProperties);
            this.Controls.Add(this.checkBoxRemoveEmptyLayers);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayerPropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Layer Properties";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.LayerPropertiesForm_HelpButtonClicked);
            this.Load += new System.EventHandler(this.LayerPropertiesForm_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.LayerPropertiesForm_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLayerProperties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.CheckBox checkBoxRemoveEmptyLayers;
        private System.Windows.Forms.DataGridView dataGridViewLayerProperties;
        private System.Windows.Forms.Button buttonNewLayer;
        private System.Windows.Forms.Button buttonRemoveLayer;
    }
}
