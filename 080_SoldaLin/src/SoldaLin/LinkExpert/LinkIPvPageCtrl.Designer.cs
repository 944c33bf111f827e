namespace SoldaLin.LinkExpert
{
    partial class LinkIPvPageCtrl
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
        	this.panelIpv4 = new System.Windows.Forms.Panel();
        	this.groupBox1 = new System.Windows.Forms.GroupBox();
        	this.groupBoxIpv4 = new System.Windows.Forms.GroupBox();
        	this.panelIpv6 = new System.Windows.Forms.Panel();
        	this.groupIPv6 = new System.Windows.Forms.GroupBox();
        	this.groupIPv6Source = new System.Windows.Forms.GroupBox();
        	this.panelUseIPv6 = new System.Windows.Forms.Panel();
        	this.checkBoxUseIPv6 = new System.Windows.Forms.CheckBox();
        	this.iPv6DestCtrl = new IPv6Ctrl(this._destPortsModel);
        	this.iPv6SrcCtrl = new IPv6Ctrl(this._srcPortsModel);
        	this.iPv4DestCtrl = new IPv4Ctrl(this._destPortsModel);
        	this.iPv4SrcCtrl = new IPv4Ctrl(this._srcPortsModel);
        	this.panelIpv4.SuspendLayout();
        	this.groupBox1.SuspendLayout();
        	this.groupBoxIpv4.SuspendLayout();
        	this.panelIpv6.SuspendLayout();
        	this.groupIPv6.SuspendLayout();
        	this.groupIPv6Source.SuspendLayout();
        	this.panelUseIPv6.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// panelIpv4
        	// 
        	this.panelIpv4.Controls.Add(this.groupBox1);
        	this.panelIpv4.Controls.Add(this.groupBoxIpv4);
        	this.panelIpv4.Location = new System.Drawing.Point(3, 3);
        	this.panelIpv4.Name = "panelIpv4";
        	this.panelIpv4.Size = new System.Drawing.Size(661, 223);
        	this.panelIpv4.TabIndex = 0;
        	// 
        	// groupBox1
        	// 
        	this.groupBox1.Controls.Add(this.iPv4DestCtrl);
        	this.groupBox1.Location = new System.Drawing.Point(336, 9);
        	this.groupBox1.Name = "groupBox1";
        	this.groupBox1.Size = new System.Drawing.Size(312, 208);
        	this.groupBox1.TabIndex = 1;
        	this.groupBox1.TabStop = false;
        	this.groupBox1.Text = "IPv4 Destination";
        	// 
        	// groupBoxIpv4
        	// 
        	this.groupBoxIpv4.Controls.Add(this.iPv4SrcCtrl);
        	this.groupBoxIpv4.Location = new System.Drawing.Point(12, 7);
        	this.groupBoxIpv4.Name = "groupBoxIpv4";
        	this.groupBoxIpv4.Size = new System.Drawing.Size(309, 210);
        	this.groupBoxIpv4.TabIndex = 1;
        	this.groupBoxIpv4.TabStop = false;
        	this.groupBoxIpv4.Text = "IPv4 Source";
        	// 
        	// panelIpv6
        	// 
        	this.panelIpv6.Controls.Add(this.groupIPv6);
        	this.panelIpv6.Controls.Add(this.groupIPv6Source);
        	this.panelIpv6.Location = new System.Drawing.Point(3, 249);
        	this.panelIpv6.Name = "panelIpv6";
        	this.panelIpv6.Size = new System.Drawing.Size(661, 317);
        	this.panelIpv6.TabIndex = 0;
        	// 
        	// groupIPv6
        	// 
        	this.groupIPv6.Controls.Add(this.iPv6DestCtrl);
        	this.groupIPv6.Location = new System.Drawing.Point(336, 9);
        	this.groupIPv6.Name = "groupIPv6";
        	this.groupIPv6.Size = new System.Drawing.Size(312, 295);
        	this.groupIPv6.TabIndex = 1;
        	this.groupIPv6.TabStop = false;
        	this.groupIPv6.Text = "IPv6 Destination";
        	// 
        	// groupIPv6Source
        	// 
        	this.groupIPv6Source.Controls.Add(this.iPv6SrcCtrl);
        	this.groupIPv6Source.Location = new System.Drawing.Point(12, 7);
        	this.groupIPv6Source.Name = "groupIPv6Source";
        	this.groupIPv6Source.Size = new System.Drawing.Size(309, 297);
        	this.groupIPv6Source.TabIndex = 1;
        	this.groupIPv6Source.TabStop = false;
        	this.groupIPv6Source.Text = "IPv6 Source";
        	// 
        	// panelUseIPv6
        	// 
        	this.panelUseIPv6.Controls.Add(this.checkBoxUseIPv6);
        	this.panelUseIPv6.Location = new System.Drawing.Point(3, 225);
        	this.panelUseIPv6.Name = "panelUseIPv6";
        	this.panelUseIPv6.Size = new System.Drawing.Size(661, 23);
        	this.panelUseIPv6.TabIndex = 1;
        	// 
        	// checkBoxUseIPv6
        	// 
        	this.checkBoxUseIPv6.AutoSize = true;
        	this.checkBoxUseIPv6.Location = new System.Drawing.Point(12, 3);
        	this.checkBoxUseIPv6.Name = "checkBoxUseIPv6";
        	this.checkBoxUseIPv6.Size = new System.Drawing.Size(70, 17);
        	this.checkBoxUseIPv6.TabIndex = 0;
        	this.checkBoxUseIPv6.Text = "Use IPv6";
        	this.checkBoxUseIPv6.UseVisualStyleBackColor = true;
        	this.checkBoxUseIPv6.CheckedChanged += new System.EventHandler(this.checkBoxUseIPv6_CheckedChanged);
        	// 
        	// iPv6DestCtrl
        	// 
        	this.iPv6DestCtrl.Location = new System.Drawing.Point(5, 14);
        	this.iPv6DestCtrl.Name = "iPv6DestCtrl";
        	this.iPv6DestCtrl.Size = new System.Drawing.Size(301, 278);
        	this.iPv6DestCtrl.TabIndex = 0;
        	// 
        	// iPv6SrcCtrl
        	// 
        	this.iPv6SrcCtrl.Location = new System.Drawing.Point(5, 15);
        	this.iPv6SrcCtrl.Name = "iPv6SrcCtrl";
        	this.iPv6SrcCtrl.Size = new System.Drawing.Size(301, 278);
        	this.iPv6SrcCtrl.TabIndex = 0;
        	// 
        	// iPv4DestCtrl
        	// 
        	this.iPv4DestCtrl.Location = new System.Drawing.Point(5, 19);
        	this.iPv4DestCtrl.Name = "iPv4DestCtrl";
        	this.iPv4DestCtrl.Size = new System.Drawing.Size(301, 183);
        	this.iPv4DestCtrl.TabIndex = 2;
        	// 
        	// iPv4SrcCtrl
        	// 
        	this.iPv4SrcCtrl.Location = new System.Drawing.Point(5, 19);
        	this.iPv4SrcCtrl.Name = "iPv4SrcCtrl";
        	this.iPv4SrcCtrl.Size = new System.Drawing.Size(298, 185);
        	this.iPv4SrcCtrl.TabIndex = 2;
        	// 
        	// LinkIPvPageCtrl
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.Controls.Add(this.panelUseIPv6);
        	this.Controls.Add(this.panelIpv6);
        	this.Controls.Add(this.panelIpv4);
        	this.Name = "LinkIPvPageCtrl";
        	this.Size = new System.Drawing.Size(666, 571);
        	this.panelIpv4.ResumeLayout(false);
        	this.groupBox1.ResumeLayout(false);
        	this.groupBoxIpv4.ResumeLayout(false);
        	this.panelIpv6.ResumeLayout(false);
        	this.groupIPv6.ResumeLayout(false);
        	this.groupIPv6Source.ResumeLayout(false);
        	this.panelUseIPv6.ResumeLayout(false);
        	this.panelUseIPv6.PerformLayout();
        	this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelIpv4;
        private System.Windows.Forms.GroupBox groupBoxIpv4;
        private System.Windows.Forms.GroupBox groupBox1;
        private IPv4Ctrl iPv4DestCtrl;
        private IPv4Ctrl iPv4SrcCtrl;
        private System.Windows.Forms.Panel panelIpv6;
        private System.Windows.Forms.GroupBox groupIPv6;
        private IPv6Ctrl iPv6DestCtrl;
        private System.Windows.Forms.GroupBox groupIPv6Source;
        private System.Windows.Forms.Panel panelUseIPv6;
        private System.Windows.Forms.CheckBox checkBoxUseIPv6;
        private IPv6Ctrl iPv6SrcCtrl;

    }
}
