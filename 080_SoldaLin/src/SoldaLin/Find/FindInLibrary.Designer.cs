namespace SoldaLin.Find
{
    partial class FindInLibrary
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>

        private System.ComponentModel.IContainer components = null;
        private FindWhatCtrl findWhatCtrl1;
        private LibSearchByCtrl libSearchByCtrl1;
        private FindInLibCtrl findInLibCtrl1;
        private LibSearchOptionsCtrl libSearcOptionsCtrl1;
        private CustomOptionsCtrl customOptionsCtrl1;
        private ResultsOptionsCtrl resultsOptionsCtrl1;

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
        	this.findWhatCtrl1 = new FindWhatCtrl();
            this.libSearchByCtrl1 = new LibSearchByCtrl();
            this.findInLibCtrl1 = new FindInLibCtrl();
            this.libSearcOptionsCtrl1 = new LibSearchOptionsCtrl();
            this.customOptionsCtrl1 = new CustomOptionsCtrl();
            this.resultsOptionsCtrl1 = new ResultsOptionsCtrl();

            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.findAdvancedButtonsCtrl1 = new FindAdvancedButtonsCtrl();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            
            // 
            // findWhatCtrl1
            // 
            this.findWhatCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.findWhatCtrl1.AutoSize = true;
            this.findWhatCtrl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.findWhatCtrl1.Location = new System.Drawing.Point(4, 4);
            this.findWhatCtrl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.findWhatCtrl1.Name = "findWhatCtrl1";
            this.findWhatCtrl1.Size = new System.Drawing.Size(242, 49);
            this.findWhatCtrl1.TabIndex = 0;
            // 
            // libSearchByCtrl1
            // 
            this.libSearchByCtrl1.AutoSize = true;
            this.libSearchByCtrl1.Location = new System.Drawing.Point(4, 164);
            this.libSearchByCtrl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.libSearchByCtrl1.Name = "libSearchByCtrl1";
            this.libSearchByCtrl1.Size = new System.Drawing.Size(98, 91);
            this.libSearchByCtrl1.TabIndex = 1;
            // 
            // findInLibCtrl1
            // 
            this.findInLibCtrl1.AutoSize = true;
            this.findInLibCtrl1.Location = new System.Drawing.Point(4, 61);
            this.findInLibCtrl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.findInLibCtrl1.Name = "findInLibCtrl1";
            this.findInLibCtrl1.Size = new System.Drawing.Size(180, 95);
            this.findInLibCtrl1.TabIndex = 2;
            // 
            // libSearcOptionsCtrl1
            // 
            this.libSearcOptionsCtrl1.AutoSize = true;
            this.libSearcOptionsCtrl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.libSearcOptionsCtrl1.Location = new System.Drawing.Point(4, 263);
            this.libSearcOptionsCtrl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.libSearcOptionsCtrl1.Name = "libSearcOptionsCtrl1";
            this.libSearcOptionsCtrl1.Size = new System.Drawing.Size(126, 45);
            this.libSearcOptionsCtrl1.TabIndex = 3;
            // 
            // customOptionsCtrl1
            // 
            this.customOptionsCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left)));

            this.customOptionsCtrl1.Location = new System.Drawing.Point(4, 316);
            this.customOptionsCtrl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.customOptionsCtrl1.Name = "customOptionsCtrl1";
            this.customOptionsCtrl1.Size = new System.Drawing.Size(238, 89);
            this.customOptionsCtrl1.TabIndex = 4;
            // 
            // resultsOptionsCtrl1
            // 
            this.resultsOptionsCtrl1.AutoSize = true;
            this.resultsOptionsCtrl1.Location = new System.Drawing.Point(4, 413);
            this.resultsOptionsCtrl1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.resultsOptionsCtrl1.Name = "resultsOptionsCtrl1";
            this.resultsOptionsCtrl1.Size = new System.Drawing.Size(100, 87);
            this.resultsOptionsCtrl1.TabIndex = 5;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.findWhatCtrl1);
            this.flowLayoutPanel1.Controls.Add(this.findInLibCtrl1);
            this.flowLayoutPanel1.Controls.Add(this.libSearchByCtrl1);
            this.flowLayoutPanel1.Controls.Add(this.libSearcOptionsCtrl1);
            this.flowLayoutPanel1.Controls.Add(this.customOptionsCtrl1);
            this.flowLayoutPanel1.Controls.Add(this.resultsOptionsCtrl1);
            this.flowLayoutPanel1.Controls.Add(this.findAdvancedButtonsCtrl1);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(258, 582);
            this.flowLayoutPanel1.TabIndex = 14;
            // 
            // findAdvancedButtonsCtrl1
            // 
            this.findAdvancedButtonsCtrl1.AutoSize = true;
            this.findAdvancedButtonsCtrl1.Margin = new System.Windows.Forms.Padding(4);
            this.findAdvancedButtonsCtrl1.Name = "findAdvancedButtonsCtrl1";
            this.findAdvancedButtonsCtrl1.ShowAdvancedButton = true;
            this.findAdvancedButtonsCtrl1.TabIndex = 11;
            // 
            // FindInLibrary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "FindInLibrary";
            this.Size = new System.Drawing.Size(258, 582);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }


       



        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        public FindAdvancedButtonsCtrl findAdvancedButtonsCtrl1;


    }
}
