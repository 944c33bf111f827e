namespace ImportPricelist
{
	partial class FrmImportConform
	{
		private System.ComponentModel.IContainer components = (System.ComponentModel.IContainer)null;
		private System.Windows.Forms.Button buttonYes;
		private System.Windows.Forms.Button buttonNo;
		private System.Windows.Forms.Label labelCaption;
		private System.Windows.Forms.Label labelPriceListTitle;
		private System.Windows.Forms.Label labelExtractDateTitle;
		private System.Windows.Forms.Label labelCurrencyTitle;
		private System.Windows.Forms.Label labelAsk;
		private System.Windows.Forms.Label labellabelCurrencyValue;
		private System.Windows.Forms.Label labelExtractDateValue;
		private System.Windows.Forms.Label lablePriceListValue;

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.buttonYes = new System.Windows.Forms.Button();
			this.buttonNo = new System.Windows.Forms.Button();
			this.labelCaption = new System.Windows.Forms.Label();
			this.labelPriceListTitle = new System.Windows.Forms.Label();
			this.labelExtractDateTitle = new System.Windows.Forms.Label();
			this.labelCurrencyTitle = new System.Windows.Forms.Label();
			this.labelAsk = new System.Windows.Forms.Label();
			this.labellabelCurrencyValue = new System.Windows.Forms.Label();
			this.labelExtractDateValue = new System.Windows.Forms.Label();
			this.lablePriceListValue = new System.Windows.Forms.Label();
			this.SuspendLayout();
			this.buttonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.buttonYes.Location = new System.Drawing.Point(98, 190);
			this.buttonYes.Name = "buttonYes";
			this.buttonYes.Size = new System.Drawing.Size(75, 23);
			this.buttonYes.TabIndex = 0;
			this.buttonYes.Text = "Yes";
			this.buttonYes.UseVisualStyleBackColor = true;
			this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
			this.buttonNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.buttonNo.Location = new System.Drawing.Point(179, 190);
			this.buttonNo.Name = "buttonNo";
			this.buttonNo.Size = new System.Drawing.Size(75, 23);
			this.buttonNo.TabIndex = 2;
			this.buttonNo.Text = "No";
			this.buttonNo.UseVisualStyleBackColor = true;
			this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
			this.labelCaption.AutoSize = true;
			this.labelCaption.Location = new System.Drawing.Point(12, 20);
			this.labelCaption.Name = "labelCaption";
			this.labelCaption.Size = new System.Drawing.Size(225, 13);
			this.labelCaption.TabIndex = 3;
			this.labelCaption.Text = "You are about to import XML file that contains:";
			this.labelPriceListTitle.AutoSize = true;
			this.labelPriceListTitle.Location = new System.Drawing.Point(12, 53);
			this.labelPriceListTitle.Name = "labelPriceListTitle";
			this.labelPriceListTitle.Size = new System.Drawing.Size(58, 13);
			this.labelPriceListTitle.TabIndex = 4;
			this.labelPriceListTitle.Text = "Price Lists:";
			this.labelExtractDateTitle.AutoSize = true;
			this.labelExtractDateTitle.Location = new System.Drawing.Point(12, 87);
			this.labelExtractDateTitle.Name = "labelExtractDateTitle";
			this.labelExtractDateTitle.Size = new System.Drawing.Size(67, 13);
			this.labelExtractDateTitle.TabIndex = 4;
			this.labelExtractDateTitle.Text = "Extract date:";
			this.labelCurrencyTitle.AutoSize = true;
			this.labelCurrencyTitle.Location = new System.Drawing.Point(12, 122);
			this.labelCurrencyTitle.Name = "labelCurrencyTitle";
			this.labelCurrencyTitle.Size = new System.Drawing.Size(52, 13);
			this.labelCurrencyTitle.TabIndex = 4;
			this.labelCurrencyTitle.Text = "Currency:";
			this.labelAsk.AutoSize = true;
			this.labelAsk.Location = new System.Drawing.Point(13, 157);
			this.labelAsk.Name = "labelAsk";
			this.labelAsk.Size = new System.Drawing.Size(130, 13);
			this.labelAsk.TabIndex = 4;
			this.labelAsk.Text = "Do  you want to proceed?";
			this.labellabelCurrencyValue.AutoSize = true;
			this.labellabelCurrencyValue.Location = new System.Drawing.Point(106, 122);
			this.labellabelCurrencyValue.Name = "labellabelCurrencyValue";
			this.labellabelCurrencyValue.Size = new System.Drawing.Size(37, 13);
			this.labellabelCurrencyValue.TabIndex = 4;
			this.labellabelCurrencyValue.Text = "xxxxxx";
			this.labelExtractDateValue.AutoSize = true;
			this.labelExtractDateValue.Location = new System.Drawing.Point(106, 87);
			this.labelExtractDateValue.Name = "labelExtractDateValue";
			this.labelExtractDateValue.Size = new System.Drawing.Size(37, 13);
			this.labelExtractDateValue.TabIndex = 4;
			this.labelExtractDateValue.Text = "xxxxxx";
			this.lablePriceListValue.AutoSize = true;
			this.lablePriceListValue.Location = new System.Drawing.Point(106, 53);
			this.lablePriceListValue.Name = "lablePriceListValue";
			this.lablePriceListValue.Size = new System.Drawing.Size(37, 13);
			this.lablePriceListValue.TabIndex = 4;
			this.lablePriceListValue.Text = "xxxxxx";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(266, 225);
			this.Controls.Add((System.Windows.Forms.Control)this.labellabelCurrencyValue);
			this.Controls.Add((System.Windows.Forms.Control)this.labelAsk);
			this.Controls.Add((System.Windows.Forms.Control)this.labelCurrencyTitle);
			this.Controls.Add((System.Windows.Forms.Control)this.labelExtractDateValue);
			this.Controls.Add((System.Windows.Forms.Control)this.labelExtractDateTitle);
			this.Controls.Add((System.Windows.Forms.Control)this.lablePriceListValue);
			this.Controls.Add((System.Windows.Forms.Control)this.labelPriceListTitle);
			this.Controls.Add((System.Windows.Forms.Control)this.labelCaption);
			this.Controls.Add((System.Windows.Forms.Control)this.buttonNo);
			this.Controls.Add((System.Windows.Forms.Control)this.buttonYes);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmImportConform";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Price List Detals";
			this.Load += new System.EventHandler(this.FrmImportConform_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
