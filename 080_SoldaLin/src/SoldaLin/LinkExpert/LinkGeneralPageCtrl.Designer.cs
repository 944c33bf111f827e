namespace SoldaLin.LinkExpert
{
    partial class LinkGeneralPageCtrl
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
            this.panelPortGeneral = new System.Windows.Forms.Panel();
            this.groupBoxDestGeneral = new System.Windows.Forms.GroupBox();
            this.generalPortDestCtrl = new PortGeneralCtrl(_model == null ? null : _model.DestModel);
            this.groupBoxSrcGeneral = new System.Windows.Forms.GroupBox();
            this.generalPortSrcCtrl = new PortGeneralCtrl(_model == null ? null : _model.SrcModel);
            this.panelPhysicalMedia = new System.Windows.Forms.Panel();
            this.groupBoxPhysicalMedia = new System.Windows.Forms.GroupBox();
            this.linkPhysicalMediaCtrl = new LinkPhysicalMediaCtrl();
            this.panelVlansGrid = new System.Windows.Forms.Panel();
            this.groupBoxVlans = new System.Windows.Forms.GroupBox();
            this.vlanGridCtrl = new VLANGridCtrl();
            this.panelGeneralLink = new System.Windows.Forms.Panel();
            this.textBoxLinkName = new System.Windows.Forms.TextBox();
            this.labelLinkName = new System.Windows.Forms.Label();
            this.panelPortGeneral.SuspendLayout();
            this.groupBoxDestGeneral.SuspendLayout();
            this.groupBoxSrcGeneral.SuspendLayout();
            this.panelPhysicalMedia.SuspendLayout();
            this.groupBoxPhysicalMedia.SuspendLayout();
            this.panelVlansGrid.SuspendLayout();
            this.groupBoxVlans.SuspendLayout();
            this.panelGeneralLink.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelPortGeneral
            // 
            this.panelPortGeneral.Controls.Add(this.groupBoxDestGeneral);
            this.panelPortGeneral.Controls.Add(this.groupBoxSrcGeneral);
            this.panelPortGeneral.Location = new System.Drawing.Point(3, 45);
            this.panelPortGeneral.Name = "panelPortGeneral";
            this.panelPortGeneral.Size = new System.Drawing.Size(624, 275);
            this.panelPortGeneral.TabIndex = 2;
            // 
            // groupBoxDestGeneral
            // 
            this.groupBoxDestGeneral.Controls.Add(this.generalPortDestCtrl);
            this.groupBoxDestGeneral.Location = new System.Drawing.Point(324, 7);
            this.groupBoxDestGeneral.Name = "groupBoxDestGeneral";
            this.groupBoxDestGeneral.Size = new System.Drawing.Size(300, 264);
            this.groupBoxDestGeneral.TabIndex = 0;
            this.groupBoxDestGeneral.TabStop = false;
            this.groupBoxDestGeneral.Text = "Destination";
            // 
            // generalPortDestCtrl
            // 
            this.generalPortDestCtrl.Location = new System.Drawing.Point(4, 13);
            this.generalPortDestCtrl.Name = "generalPortDestCtrl";
            this.generalPortDestCtrl.Size = new System.Drawing.Size(293, 245);
            this.generalPortDestCtrl.TabIndex = 1;
            // 
            // groupBoxSrcGeneral
            // 
            this.groupBoxSrcGeneral.Controls.Add(this.generalPortSrcCtrl);
            this.groupBoxSrcGeneral.Location = new System.Drawing.Point(11, 7);
            this.groupBoxSrcGeneral.Name = "groupBoxSrcGeneral";
            this.groupBoxSrcGeneral.Size = new System.Drawing.Size(300, 264);
            this.groupBoxSrcGeneral.TabIndex = 0;
            this.groupBoxSrcGeneral.TabStop = false;
            this.groupBoxSrcGeneral.Text = "Source";
            // 
            // generalPortSrcCtrl
            // 
            this.generalPortSrcCtrl.Location = new System.Drawing.Point(4, 13);
            this.generalPortSrcCtrl.Name = "generalPortSrcCtrl";
            this.generalPortSrcCtrl.Size = new System.Drawing.Size(293, 245);
            this.generalPortSrcCtrl.TabIndex = 1;
            // 
            // panelPhysicalMedia
            // 
            this.panelPhysicalMedia.Controls.Add(this.groupBoxPhysicalMedia);
            this.panelPhysicalMedia.Location = new System.Drawing.Point(3, 464);
            this.panelPhysicalMedia.Name = "panelPhysicalMedia";
            this.panelPhysicalMedia.Size = new System.Drawing.Size(624, 79);
            this.panelPhysicalMedia.TabIndex = 3;
            // 
            // groupBoxPhysicalMedia
            // 
            this.groupBoxPhysicalMedia.Controls.Add(this.linkPhysicalMediaCtrl);
            this.groupBoxPhysicalMedia.Location = new System.Drawing.Point(11, 5);
            this.groupBoxPhysicalMedia.Name = "groupBoxPhysicalMedia";
            this.groupBoxPhysicalMedia.Size = new System.Drawing.Size(613, 70);
            this.groupBoxPhysicalMedia.TabIndex = 0;
            this.groupBoxPhysicalMedia.TabStop = false;
            // 
            // linkPhysicalMediaCtrl
            // 
            this.linkPhysicalMediaCtrl.Enabled = false;
            this.linkPhysicalMediaCtrl.Location = new System.Drawing.Point(4, 14);
            this.linkPhysicalMediaCtrl.Name = "linkPhysicalMediaCtrl";
            this.linkPhysicalMediaCtrl.Size = new System.Drawing.Size(596, 50);
            this.linkPhysicalMediaCtrl.TabIndex = 0;
            // 
            // panelVlansGrid
            // 
            this.panelVlansGrid.Controls.Add(this.groupBoxVlans);
            this.panelVlansGrid.Location = new System.Drawing.Point(3, 318);
            this.panelVlansGrid.Name = "panelVlansGrid";
            this.panelVlansGrid.Size = new System.Drawing.Size(624, 145);
            this.panelVlansGrid.TabIndex = 4;
            // 
            // groupBoxVlans
            // 
            this.groupBoxVlans.Controls.Add(this.vlanGridCtrl);
            this.groupBoxVlans.Location = new System.Drawing.Point(12, 3);
            this.groupBoxVlans.Name = "groupBoxVlans";
            this.groupBoxVlans.Size = new System.Drawing.Size(612, 141);
            this.groupBoxVlans.TabIndex = 0;
            this.groupBoxVlans.TabStop = false;
            this.groupBoxVlans.Text = "VLANs";
            // 
            // vlanGridCtrl
            // 
            this.vlanGridCtrl.DTbl = null;
            this.vlanGridCtrl.Location = new System.Drawing.Point(10, 18);
            this.vlanGridCtrl.Name = "vlanGridCtrl";
            this.vlanGridCtrl.Size = new System.Drawing.Size(592, 120);
            this.vlanGridCtrl.TabIndex = 0;
            // 
            // panelGeneralLink
            // 
            this.panelGeneralLink.Controls.Add(this.textBoxLinkName);
            this.panelGeneralLink.Controls.Add(this.labelLinkName);
            this.panelGeneralLink.Location = new System.Drawing.Point(3, 4);
            this.panelGeneralLink.Name = "panelGeneralLink";
            this.panelGeneralLink.Size = new System.Drawing.Size(624, 42);
            this.panelGeneralLink.TabIndex = 5;
            // 
            // textBoxLinkName
            // 
            this.textBoxLinkName.Location = new System.Drawing.Point(77, 12);
            this.textBoxLinkName.Name = "textBoxLinkName";
            this.textBoxLinkName.Size = new System.Drawing.Size(281, 20);
            this.textBoxLinkName.TabIndex = 1;
            // 
            // labelLinkName
            // 
            this.labelLinkName.AutoSize = true;
            this.labelLinkName.Location = new System.Drawing.Point(12, 16);
            this.labelLinkName.Name = "labelLinkName";
            this.labelLinkName.Size = new System.Drawing.Size(61, 13);
            this.labelLinkName.TabIndex = 0;
            this.labelLinkName.Text = "Link Name:";
            // 
            // LinkGeneralPageCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelGeneralLink);
            this.Controls.Add(this.panelVlansGrid);
            this.Controls.Add(this.panelPhysicalMedia);
            this.Controls.Add(this.panelPortGeneral);
            this.Name = "LinkGeneralPageCtrl";
            this.Size = new System.Drawing.Size(632, 575);
            this.panelPortGeneral.ResumeLayout(false);
            this.groupBoxDestGeneral.ResumeLayout(false);
            this.groupBoxSrcGeneral.ResumeLayout(false);
            this.panelPhysicalMedia.ResumeLayout(false);
            this.groupBoxPhysicalMedia.ResumeLayout(false);
            this.panelVlansGrid.ResumeLayout(false);
            this.groupBoxVlans.ResumeLayout(false);
            this.panelGeneralLink.ResumeLayout(false);
            this.panelGeneralLink.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private PortGeneralCtrl generalPortSrcCtrl;
        private System.Windows.Forms.Panel panelPortGeneral;
        private System.Windows.Forms.Panel panelPhysicalMedia;
        private System.Windows.Forms.GroupBox groupBoxSrcGeneral;
        private System.Windows.Forms.Panel panelVlansGrid;
        private System.Windows.Forms.GroupBox groupBoxVlans;
        private VLANGridCtrl vlanGridCtrl;
        private System.Windows.Forms.Panel panelGeneralLink;
        private System.Windows.Forms.TextBox textBoxLinkName;
        private System.Windows.Forms.Label labelLinkName;
        private System.Windows.Forms.GroupBox groupBoxPhysicalMedia;
        private LinkPhysicalMediaCtrl linkPhysicalMediaCtrl;
        private System.Windows.Forms.GroupBox groupBoxDestGeneral;
        private PortGeneralCtrl generalPortDestCtrl;
    }
}
