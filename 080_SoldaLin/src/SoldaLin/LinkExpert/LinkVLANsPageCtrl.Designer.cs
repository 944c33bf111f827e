namespace SoldaLin.LinkExpert
{
    partial class LinkVLANsPageCtrl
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
        	this.panelVlan = new System.Windows.Forms.Panel();
        	this.groupBoxVLAN = new System.Windows.Forms.GroupBox();
        	this.portVlanCtrl1 = new SoldaLin.LinkExpert.PortVlanCtrl(this._portsModel);
        	this.panelVlan.SuspendLayout();
        	this.groupBoxVLAN.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// panelVlan
        	// 
        	this.panelVlan.Controls.Add(this.groupBoxVLAN);
        	this.panelVlan.Location = new System.Drawing.Point(3, 2);
        	this.panelVlan.Name = "panelVlan";
        	this.panelVlan.Size = new System.Drawing.Size(333, 263);
        	this.panelVlan.TabIndex = 2;
        	// 
        	// groupBoxVLAN
        	// 
        	this.groupBoxVLAN.Controls.Add(this.portVlanCtrl1);
        	this.groupBoxVLAN.Location = new System.Drawing.Point(8, 6);
        	this.groupBoxVLAN.Name = "groupBoxVLAN";
        	this.groupBoxVLAN.Size = new System.Drawing.Size(321, 244);
        	this.groupBoxVLAN.TabIndex = 2;
        	this.groupBoxVLAN.TabStop = false;
        	this.groupBoxVLAN.Text = "VLAN";
        	// 
        	// portVlanCtrl1
        	// 
        	this.portVlanCtrl1.AutoSize = true;
        	this.portVlanCtrl1.Location = new System.Drawing.Point(12, 19);
        	this.portVlanCtrl1.Name = "portVlanCtrl1";
        	this.portVlanCtrl1.Size = new System.Drawing.Size(298, 215);
        	this.portVlanCtrl1.TabIndex = 0;
        	// 
        	// LinkVLANsPageCtrl
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.Controls.Add(this.panelVlan);
        	this.Name = "LinkVLANsPageCtrl";
        	this.Size = new System.Drawing.Size(339, 265);
        	this.panelVlan.ResumeLayout(false);
        	this.groupBoxVLAN.ResumeLayout(false);
        	this.groupBoxVLAN.PerformLayout();
        	this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelVlan;
        private System.Windows.Forms.GroupBox groupBoxVLAN;
        private PortVlanCtrl portVlanCtrl1;


    }
}
