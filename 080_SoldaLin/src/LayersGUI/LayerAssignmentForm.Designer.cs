namespace LayersGUI
{
  partial class LayerAssignmentForm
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

    private void InitializeComponent()
    {
      this.buttonNewLayer = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.dataGridViewLayerAssignment = new System.Windows.Forms.DataGridView();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLayerAssignment)).BeginInit();
      this.SuspendLayout();
      // 
      // buttonNewLayer
      // 
      this.buttonNewLayer.Location = new System.Drawing.Point(12, 241);
      this.buttonNewLayer.Name = "buttonNewLayer";
      this.buttonNewLayer.Size = new System.Drawing.Size(75, 23);
      this.buttonNewLayer.TabIndex = 1;
      this.buttonNewLayer.Text = "&New...";
      this.buttonNewLayer.UseVisualStyleBackColor = true;
      this.buttonNewLayer.Click += new System.EventHandler(this.buttonNewLayer_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.Location = new System.Drawing.Point(272, 241);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(75, 23);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "&Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // buttonOK
      // 
      this.buttonOK.Enabled = false;
      this.buttonOK.Location = new System.Drawing.Point(191, 241);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(75, 23);
      this.buttonOK.TabIndex = 3;
      this.buttonOK.Text = "&Assign";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // dataGridViewLayerAssignment
      // 
      this.dataGridViewLayerAssignment.AllowUserToAddRows = false;
      this.dataGridViewLayerAssignment.BackgroundColor = System.Drawing.SystemColors.Window;
      this.dataGridViewLayerAssignment.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridViewLayerAssignment.Location = new System.Drawing.Point(12, 12);
      this.dataGridViewLayerAssignment.MultiSelect = false;
      this.dataGridViewLayerAssignment.Name = "dataGridViewLayerAssignment";
      this.dataGridViewLayerAssignment.RowHeadersVisible = false;
      this.dataGridViewLayerAssignment.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.dataGridViewLayerAssignment.Size = new System.Drawing.Size(335, 214);
      this.dataGridViewLayerAssignment.TabIndex = 4;
      // 
      // LayerAssignmentForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(359, 273);
      this.Controls.Add(this.dataGridViewLayerAssignment);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.buttonNewLayer);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.HelpButton = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "LayerAssignmentForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "Layer Assignment";
      this.Load += new System.EventHandler(this.LayerAssignmentForm_Load);
      ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLayerAssignment)).EndInit();
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Button buttonNewLayer;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.DataGridView dataGridViewLayerAssignment;
  }
}
