namespace ReplaceMatrixAlternativesCtrl
{
    partial class ReplaceMatrixAlternativesCtrl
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
            this.RelativeItemsList = new System.Windows.Forms.ListView();
            this.UpperPanel = new System.Windows.Forms.Panel();
            this.controlLabel = new System.Windows.Forms.Label();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.UpperPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // RelativeItemsList
            // 
            this.RelativeItemsList.Alignment = System.Windows.Forms.ListViewAlignment.Left;
            this.RelativeItemsList.BackColor = System.Drawing.SystemColors.Window;
            this.RelativeItemsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RelativeItemsList.HideSelection = false;
            this.RelativeItemsList.Location = new System.Drawing.Point(0, 0);
            this.RelativeItemsList.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.RelativeItemsList.MultiSelect = false;
            this.RelativeItemsList.Name = "RelativeItemsList";
            this.RelativeItemsList.Size = new System.Drawing.Size(300, 261);
            this.RelativeItemsList.TabIndex = 2;
            this.RelativeItemsList.UseCompatibleStateImageBehavior = false;
            this.RelativeItemsList.View = System.Windows.Forms.View.Details;
            this.RelativeItemsList.SelectedIndexChanged += new System.EventHandler(this.RelativeItemsList_SelectedIndexChanged);
            // 
            // UpperPanel
            // 
            this.UpperPanel.Controls.Add(this.controlLabel);
            this.UpperPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.UpperPanel.Location = new System.Drawing.Point(0, 0);
            this.UpperPanel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.UpperPanel.Name = "UpperPanel";
            this.UpperPanel.Size = new System.Drawing.Size(300, 25);
            this.UpperPanel.TabIndex = 3;
            // 
            // controlLabel
            // 
            this.controlLabel.BackColor = System.Drawing.Color.Transparent;
            this.controlLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold);
            this.controlLabel.Location = new System.Drawing.Point(0, 0);
            this.controlLabel.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.controlLabel.Name = "controlLabel";
            this.controlLabel.Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.controlLabel.Size = new System.Drawing.Size(300, 25);
            this.controlLabel.TabIndex = 0;
            this.controlLabel.Text = "Alternatives";
            this.controlLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.IsSplitterFixed = true;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.UpperPanel);
            this.splitContainer.Panel1MinSize = 15;
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.RelativeItemsList);
            this.splitContainer.Panel2MinSize = 15;
            this.splitContainer.Size = new System.Drawing.Size(300, 288);
            this.splitContainer.SplitterDistance = 25;
            this.splitContainer.SplitterWidth = 2;
            this.splitContainer.TabIndex = 4;
            // 
            // ReplaceMatrixAlternativesCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.splitContainer);
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.Name = "ReplaceMatrixAlternativesCtrl";
            this.Size = new System.Drawing.Size(300, 288);
            this.UpperPanel.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListView RelativeItemsList;
        private System.Windows.Forms.Panel UpperPanel;
        private System.Windows.Forms.Label controlLabel;
        private System.Windows.Forms.SplitContainer splitContainer;
    }
}
