/*
 * Edits the circular-layout settings by moving values between a
 * LayoutManagerConfig.CircularSettings object and three scroll bars plus a combo box.
 * InitFromConfig loads the object into the controls, and ApplyToConfig writes the controls back
 * into an object the caller passes in. The node-spacing bar can go negative, down to -75: zero and
 * above is a plain spacing, and below zero means spacing 0 with nodes scaled down. The info
 * picture is shown only while that bar is negative, and it is refreshed on load and on every
 * change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DxAPI;

namespace SynoFen
{
    public class CircularSettingsControl : UserControl
    {
        private IContainer components;
        private Label label2;
        private Label label3;
        private Label label1;
        private Label label4;
        private ComboBox comboBoxClusterLayoutType;
        private HScrollBarEx hScrollBarNodeSpacing;
        private HScrollBarEx hScrollBarClusterSpacing;
        private HScrollBarEx hScrollBarClusteringBalance;
        private InfoPictureControl infoPictureControl;

        public CircularSettingsControl()
        {
            InitializeComponent();
        }

        public void InitFromConfig(LayoutManagerConfig.CircularSettings settings)
        {
            hScrollBarNodeSpacing.InitEx((int)settings.nodeSpacing, (int)settings.nodeSpacingMax, settings.nodeSizeProportional, settings.nodeSizeProportionalMin);
            hScrollBarClusterSpacing.Init((int)settings.clusterSpacing, (int)settings.clusterSpacingMax);

            comboBoxClusterLayoutType.SelectedIndex = settings.clusterLayoutType;

            // The balance is kept on the bar at ten times its value, so 2.5 loads as 25; the
            // maximum of 50 caps it at 5.0, and the designer minimum of 2 stands for 0.2.
            hScrollBarClusteringBalance.SetMaximumValue(50);
            hScrollBarClusteringBalance.Value = (int)(settings.clusteringBalance * 10);

            // Needed here because the Value assignment above may not raise ValueChanged if the
            // value did not change.
            UpdateInfoPictureControl();
        }

        public void ApplyToConfig(LayoutManagerConfig.CircularSettings settings)
        {
            // A negative bar value becomes a size proportion of 1 + value/100, so -40 gives
            // spacing 0 and proportion 0.6; a value of 0 or more keeps proportion 1.0.
            if (hScrollBarNodeSpacing.Value >= 0)
            {
                settings.nodeSpacing = hScrollBarNodeSpacing.Value;
                settings.nodeSizeProportional = 1.0;
            }
            else
            {
                settings.nodeSpacing = 0;
                settings.nodeSizeProportional = (100 + hScrollBarNodeSpacing.Value) / 100.0;
            }

            // The bar minimum is stored as a proportion; the designer minimum of -75 gives 0.25.
            settings.nodeSizeProportionalMin = (hScrollBarNodeSpacing.Minimum + 100) / 100.0;

            settings.nodeSpacingMax = hScrollBarNodeSpacing.GetMaximumValue();

            settings.clusterSpacing = hScrollBarClusterSpacing.Value;
            settings.clusterSpacingMax = hScrollBarClusterSpacing.GetMaximumValue();

            settings.clusterLayoutType = comboBoxClusterLayoutType.SelectedIndex;

            // Dividing by 10.0 keeps the fraction, so a bar value of 25 is stored as 2.5.
            settings.clusteringBalance = hScrollBarClusteringBalance.Value / 10.0;
        }

        private void hScrollBarNodeSpacing_ValueChanged(object sender, EventArgs e)
        {
            UpdateInfoPictureControl();
        }

        private void UpdateInfoPictureControl()
        {
            if (hScrollBarNodeSpacing.Value < 0)
            {
                infoPictureControl.Visible = true;
                return;
            }

            infoPictureControl.Visible = false;
        }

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
            this.label2 = new Label();
            this.label3 = new Label();
            this.label1 = new Label();
            this.label4 = new Label();
            this.comboBoxClusterLayoutType = new ComboBox();
            this.infoPictureControl = new InfoPictureControl();
            this.hScrollBarClusteringBalance = new HScrollBarEx();
            this.hScrollBarClusterSpacing = new HScrollBarEx();
            this.hScrollBarNodeSpacing = new HScrollBarEx();
            Label labelMax = new Label();
            Label labelMin = new Label();
            this.SuspendLayout();
            // 
            // labelMax
            // 
            labelMax.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            labelMax.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            labelMax.Location = new Point(271, 0);
            labelMax.Name = "labelMax";
            labelMax.Size = new Size(28, 18);
            labelMax.TabIndex = 3;
            labelMax.Text = "Max";
            // 
            // labelMin
            // 
            labelMin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            labelMin.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            labelMin.Location = new Point(147, 0);
            labelMin.Name = "labelMin";
            labelMin.Size = new Size(26, 18);
            labelMin.TabIndex = 2;
            labelMin.Text = "Min";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 16);
            this.label2.Name = "label2";
            this.label2.Size = new Size(76, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Node spacing:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 44);
            this.label3.Name = "label3";
            this.label3.Size = new Size(82, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Cluster spacing:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 72);
            this.label1.Name = "label1";
            this.label1.Size = new Size(98, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Number of clusters:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(6, 100);
            this.label4.Name = "label4";
            this.label4.Size = new Size(97, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Cluster layout style:";
            // 
            // comboBoxClusterLayoutType
            // 
            this.comboBoxClusterLayoutType.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.comboBoxClusterLayoutType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxClusterLayoutType.FormattingEnabled = true;
            this.comboBoxClusterLayoutType.ItemHeight = 13;
            this.comboBoxClusterLayoutType.Items.AddRange(new object[] {
            "Symmetric",
            "Circular"});
            this.comboBoxClusterLayoutType.Location = new Point(150, 96);
            this.comboBoxClusterLayoutType.Name = "comboBoxClusterLayoutType";
            this.comboBoxClusterLayoutType.Size = new Size(145, 21);
            this.comboBoxClusterLayoutType.TabIndex = 10;
            // 
            // infoPictureControl
            // 
            this.infoPictureControl.Location = new Point(87, 16);
            this.infoPictureControl.Name = "infoPictureControl";
            this.infoPictureControl.Size = new Size(17, 17);
            this.infoPictureControl.TabIndex = 1;
            // 
            // hScrollBarClusteringBalance
            // 
            this.hScrollBarClusteringBalance.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.hScrollBarClusteringBalance.Location = new Point(150, 68);
            this.hScrollBarClusteringBalance.Maximum = 50;
            this.hScrollBarClusteringBalance.Minimum = 2;
            this.hScrollBarClusteringBalance.Name = "hScrollBarClusteringBalance";
            this.hScrollBarClusteringBalance.Size = new Size(145, 16);
            this.hScrollBarClusteringBalance.TabIndex = 8;
            this.hScrollBarClusteringBalance.Value = 50;
            // 
            // hScrollBarClusterSpacing
            // 
            this.hScrollBarClusterSpacing.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.hScrollBarClusterSpacing.Location = new Point(150, 42);
            this.hScrollBarClusterSpacing.Maximum = 200;
            this.hScrollBarClusterSpacing.Name = "hScrollBarClusterSpacing";
            this.hScrollBarClusterSpacing.Size = new Size(145, 16);
            this.hScrollBarClusterSpacing.TabIndex = 6;
            // 
            // hScrollBarNodeSpacing
            // 
            this.hScrollBarNodeSpacing.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.hScrollBarNodeSpacing.Location = new Point(150, 16);
            this.hScrollBarNodeSpacing.Maximum = 200;
            this.hScrollBarNodeSpacing.Minimum = -75;
            this.hScrollBarNodeSpacing.Name = "hScrollBarNodeSpacing";
            this.hScrollBarNodeSpacing.Size = new Size(145, 16);
            this.hScrollBarNodeSpacing.TabIndex = 4;
            this.hScrollBarNodeSpacing.ValueChanged += new EventHandler(this.hScrollBarNodeSpacing_ValueChanged);
            // 
            // CircularSettingsControl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.infoPictureControl);
            this.Controls.Add(this.hScrollBarClusteringBalance);
            this.Controls.Add(this.hScrollBarClusterSpacing);
            this.Controls.Add(this.hScrollBarNodeSpacing);
            this.Controls.Add(this.comboBoxClusterLayoutType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(labelMax);
            this.Controls.Add(labelMin);
            this.Name = "CircularSettingsControl";
            this.Size = new Size(301, 128);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
