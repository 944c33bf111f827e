/*
 * User control for swapping a device in the drawing for an alternative product, with a panel of
 * promotion program details. Refresh with device details first checks the promotion license;
 * without it the control is disabled and cleared, otherwise it stores the device identifiers,
 * fills the promotion panel, reloads the alternatives list and disables Replace. Picking an
 * alternative raises ListItemSelectedEvent, which stores the chosen device in GetSelectedDevice
 * and enables Replace. ReplaceButton_Click checks for a demo user and stale promotion data, calls
 * DxAPI.Application.ReplaceDevice, logs the outcome and reports it to the user. ScaleControl
 * accumulates the DPI scale that the Fix methods apply to split containers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ReplaceMatrixAlternativesCtrl;

using JalreTix;
using Solbetia.DX.DAL.Utils;
using Solbetia.WpfControls.Utils;

using DxAPI;

namespace SoldaLin.Design_to_Profit
{
    public class NnetReplaceMatrixCtrl : UserControl
    {
        /// <summary>
        /// Cumulative scale factor, starting at 1 by 1 and multiplied on each ScaleControl call.
        /// </summary>
        private SizeF scale = new SizeF(1, 1);
        private bool IsDemoUser { get; set; }

        public NnetReplaceMatrixCtrl()
        {
            InitializeComponent();
            // Subscribing after InitializeComponent is required because InitializeComponent sets
            // ListItemSelectedEvent to null, which would discard an earlier handler.
            replaceMatrixAlternativesCtrl.ListItemSelectedEvent += GetSelectedDevice;
        }

        /// <summary>
        /// Call back method for the List item selected event in the ReplaceMatrixAlternativeControl.
        /// Gets invoked whenever a device is selected in the alternative device list. 
        /// This method would save the selected device in the ReplacedDevice field and set the control to enabled state( ready for replace).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pReplacedDev"></param>
        private void GetSelectedDevice(object sender, RelativeDevice pReplacedDev)
        {
            // A null selection disables Replace but leaves the previously stored ReplacedDevice in
            // place.
            if (pReplacedDev == null)
            {
                EnableControl(false);
                return;
            }

            ReplacedDevice = pReplacedDev;
            EnableControl(true);
        }

        public void Refresh(string catalogNum, string vendor, long pProductID, long shapeGrapgicsID)
        {
			// Get PromotionXpert License status from DxAPI
            if (!DxAPI.Application.GetPromotionXpertStatus) 
			{         
				// Calls the parameterless override below, which clears the alternatives list and
				// the promotion panel.
				Enabled = false;
				Refresh();
				return;
			}

            Enabled  = true;

            // Must be set before UpdateVIP, which looks the promotion up by DeviceCatalogNum.
            DeviceGraphicsID  = shapeGrapgicsID;
            DeviceCatalogNum  = catalogNum;
            DeviceProductID   = pProductID;

            UpdateVIP();
            replaceMatrixAlternativesCtrl.Refresh(catalogNum, vendor, shapeGrapgicsID);
            // Replace stays disabled until the user picks an alternative.
            EnableControl(false);
        }

        private void EnableControl(bool bEnabled, string status = null)
        {
            replaceButton.Enabled = bEnabled;
            UpdateStatus(status);
        }
        
        /// <summary>
        /// Does not call base.Refresh, so it clears content and disables Replace rather than
        /// forcing a repaint.
        /// </summary>
        public override void Refresh()
        {
            //disable the replace button , dont allow replace
            replaceMatrixAlternativesCtrl.Clear();
            EnableControl(false);
            replaceMatrixVipCtrl.Clear();
        }
        
        private void UpdateVIP()
        {
            // Get VIP Info Based on SKU
            VipInfoData promotionData = PromotionXpert.GetVIPInfoIdBySku(DeviceCatalogNum);

            // Format
            if (promotionData != null)
            {
                string programDuration = string.Empty;
                // Duration text is built only when both dates exist, as the current culture's
                // short dates joined by " - ".
                if (promotionData.StartDate != null && promotionData.EndDate != null)
                {
                    string format = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                    programDuration = promotionData.StartDate.Value.ToString(format) + " - " + promotionData.EndDate.Value.ToString(format);
                }

                replaceMatrixVipCtrl.ProgramData     = promotionData.Name;
                replaceMatrixVipCtrl.ProgramDuration = String.IsNullOrEmpty(programDuration) ? string.Empty : programDuration;
                
                // Get Program refresh date
                string lastUpdate = string.Empty;

                DateTime lastUpdateTime;
                // When no update time is available, LastUpdate is set to an empty string.
                if (PromotionXpert.GetLastUpdateTime(out lastUpdateTime))
                    lastUpdate = lastUpdateTime.ToString();

                replaceMatrixVipCtrl.LastUpdate = lastUpdate;
			}
			else
			{
				// No promotion for this SKU, so the panel is emptied.
				replaceMatrixVipCtrl.Clear();
			}
		}

        /// <summary>
        /// Set by Refresh with device details and read by UpdateVIP and the Replace click handler.
        /// </summary>
        string DeviceCatalogNum { get; set; }
        long   DeviceGraphicsID { get; set; }
        long   DeviceProductID  { get; set; }

        /// <summary>
        /// Alternative chosen in the list; only GetSelectedDevice assigns it.
        /// </summary>
        RelativeDevice ReplacedDevice { get; set; }

        private bool IsVIPUpToDate { get; set; }        

        private void ReplaceButton_Click(object sender, EventArgs e)
        {
            // DEMO projects cannot export or perform any save operation
            if (VxPUtils.IsDemoUser())
            {
                VxPUtils.showDemoUserDialog();
                return;
            }
            
            // With stale promotion data the user is asked; only a No answer aborts, and any other
            // result continues.
            if (!VxPUtils.IsVIPUpToDate())
            {
                DialogResult result = VxPUtils.ShowUpToDateDialog();
                if (result.Equals(DialogResult.No))
                    return;                
            }
            // The {0} placeholder takes a connecting phrase: catalog numbers A and B with the
            // success phrase give "Device A  replaced with  B.", with double spaces from the
            // phrase's own spacing.
            var sourceDevDetails = "Device " + DeviceCatalogNum + " {0} " + ReplacedDevice.CatalogNum + ".";
            // Both identifiers are narrowed from long to int, so they must fit in the int range to
            // pass through unchanged.
            bool succeeded = DxAPI.Application.ReplaceDevice((int)DeviceGraphicsID, (int)ReplacedDevice.ProductID, true);
            string message = succeeded ? string.Format(sourceDevDetails, " replaced with ") : string.Format(sourceDevDetails, " failed Replacement with Device ");
            ElterixLogger.Instance.DefaultLogger.WriteInfo(message);
            if (succeeded)
            {
                // After success, Replace is disabled and a new selection is needed before another
                // replace.
                EnableControl(false, message);
                MessageBox.Show(message, Resource.NnetReplaceMatrixCtrl_UpdateStatus_PromotionXpert, MessageBoxButtons.OK);
            }
            else
            {
                // Since replace has failed, use status bar to send message.
                DxAPI.Application.SendOutputData(message, OutputDestination.Screen);
            }
        }

        private void UpdateStatus(string status)
        {
        }

        protected override void ScaleControl(SizeF factor,  BoundsSpecified specified)
        {
            // Factors multiply across calls: 1.25 followed by 1.2 gives a stored scale of 1.5.
            scale = new SizeF(scale.Width * factor.Width, scale.Height * factor.Height);
            
            base.ScaleControl(factor, specified);
        }

        /// <summary>
        /// Walks the child tree recursively; a SplitContainer is passed to the SplitContainer
        /// overload and then both of its panels are walked.
        /// </summary>
        void Fix(Control c)
        {
            foreach (Control it in c.Controls)
            {
                if (it is SplitContainer)
                {
                    var sp = (SplitContainer)it;

                    Fix(sp);
                    Fix(sp.Panel1);
                    Fix(sp.Panel2);
                }
                else
                {
                    Fix(it);
                }
            }
        }

        void Fix(SplitContainer sp)
        {
           // Vertical orientation places the panels side by side, so the width factor applies;
           // horizontal orientation uses the height factor.
           var factor = sp.Orientation == Orientation.Vertical ? scale.Width : scale.Height;

           if (sp.FixedPanel == FixedPanel.Panel1)
           {
              // A fixed Panel1 has its splitter distance scaled directly: 91 at factor 1.5 gives
              // 136.5, which Math.Round rounds to even, giving 136.
              sp.SplitterDistance = (int)Math.Round(sp.SplitterDistance * factor);
           }
           else
           if (sp.FixedPanel == FixedPanel.Panel2)
           {
              var size = sp.Orientation == Orientation.Vertical ? sp.Panel2.ClientSize.Width : sp.Panel2.ClientSize.Height;

              var csize = (int)(size * factor);

              // A fixed Panel2 keeps its scaled size by moving the splitter back by the growth: a
              // size of 200 at factor 1.25 becomes 250, so the distance drops by 50.
              sp.SplitterDistance -= csize - size;
           }
        }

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
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            panel1 = new Panel();
            replaceButton = new Button();
            statusLabel = new Label();
            replaceMatrixVipCtrl = new ReplaceMatrixVipCtrl.ReplaceMatrixVipCtrl();
            splitContainerPanel = new SplitContainer();
            replaceMatrixAlternativesCtrl = new ReplaceMatrixAlternativesCtrl.ReplaceMatrixAlternativesCtrl();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainerPanel)).BeginInit();
            splitContainerPanel.Panel1.SuspendLayout();
            splitContainerPanel.Panel2.SuspendLayout();
            splitContainerPanel.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(replaceButton);
            panel1.Controls.Add(statusLabel);
            panel1.Dock = DockStyle.Bottom;
            panel1.Location = new Point(3, 303);
            panel1.MaximumSize = new Size(0, 28);
            panel1.MinimumSize = new Size(0, 28);
            panel1.Name = "panel1";
            panel1.Padding = new Padding(0, 0, 3, 1);
            panel1.Size = new Size(568, 28);
            panel1.TabIndex = 3;
            // 
            // replaceButton
            // 
            replaceButton.Dock = DockStyle.Right;
            replaceButton.Location = new Point(490, 0);
            replaceButton.MaximumSize = new Size(75, 28);
            replaceButton.MinimumSize = new Size(75, 28);
            replaceButton.Name = "replaceButton";
            replaceButton.Padding = new Padding(3, 0, 3, 0);
            replaceButton.Size = new Size(75, 28);
            replaceButton.TabIndex = 0;
            replaceButton.Text = "Replace";
            replaceButton.UseVisualStyleBackColor = true;
            replaceButton.Click += ReplaceButton_Click;
            // 
            // statusLabel
            // 
            statusLabel.Dock = DockStyle.Left;
            statusLabel.Font = new Font("Microsoft Sans Serif", 7.8F);
            statusLabel.ForeColor = SystemColors.ControlText;
            statusLabel.Location = new Point(0, 0);
            statusLabel.Margin = new Padding(3, 3, 3, 3);
            statusLabel.Name = "statusLabel";
            statusLabel.Padding = new Padding(3, 0, 3, 0);
            statusLabel.Size = new Size(490, 27);
            statusLabel.TabIndex = 1;
            statusLabel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // replaceMatrixVipCtrl
            // 
            replaceMatrixVipCtrl.AutoSize = true;
            replaceMatrixVipCtrl.BackColor = Color.Transparent;
            replaceMatrixVipCtrl.Dock = DockStyle.Fill;
            replaceMatrixVipCtrl.LastUpdate = "";
            replaceMatrixVipCtrl.Location = new Point(0, 0);
            replaceMatrixVipCtrl.Margin = new Padding(6, 6, 6, 6);
            replaceMatrixVipCtrl.Name = "replaceMatrixVipCtrl";
            replaceMatrixVipCtrl.Padding = new Padding(3, 0, 3, 0);
            replaceMatrixVipCtrl.ProgramData = "";
            replaceMatrixVipCtrl.ProgramDuration = "";
            replaceMatrixVipCtrl.Size = new Size(568, 135);
            replaceMatrixVipCtrl.TabIndex = 10;
            // 
            // splitContainerPanel
            // 
            splitContainerPanel.Dock = DockStyle.Fill;
            splitContainerPanel.FixedPanel = FixedPanel.Panel1;
            splitContainerPanel.Location = new Point(3, 0);
            splitContainerPanel.Name = "splitContainerPanel";
            splitContainerPanel.Orientation = Orientation.Horizontal;
            // 
            // splitContainerPanel.Panel1
            // 
            splitContainerPanel.Panel1.Controls.Add(replaceMatrixVipCtrl);
            // 
            // splitContainerPanel.Panel2
            // 
            splitContainerPanel.Panel2.Controls.Add(replaceMatrixAlternativesCtrl);
            splitContainerPanel.Panel2MinSize = 100;
            splitContainerPanel.Size = new Size(568, 303);
            splitContainerPanel.SplitterDistance = 91;
            splitContainerPanel.SplitterWidth = 1;
            splitContainerPanel.TabIndex = 12;
            double splitDistancePercent = 1D * splitContainerPanel.SplitterDistance / splitContainerPanel.Size.Height;
            // 
            // replaceMatrixAlternativesCtrl
            // 
            replaceMatrixAlternativesCtrl.AutoScroll = true;
            replaceMatrixAlternativesCtrl.AutoSize = true;
            replaceMatrixAlternativesCtrl.BackColor = Color.Transparent;
            replaceMatrixAlternativesCtrl.Dock = DockStyle.Fill;
            replaceMatrixAlternativesCtrl.ListItemSelectedEvent = null;
            replaceMatrixAlternativesCtrl.Location = new Point(0, 0);
            replaceMatrixAlternativesCtrl.Margin = new Padding(6, 6, 6, 6);
            replaceMatrixAlternativesCtrl.MinimumSize = new Size(0, 150);
            replaceMatrixAlternativesCtrl.Name = "replaceMatrixAlternativesCtrl";
            replaceMatrixAlternativesCtrl.Padding = new Padding(3, 0, 3, 0);
            replaceMatrixAlternativesCtrl.Size = new Size(568, 167);
            replaceMatrixAlternativesCtrl.TabIndex = 11;
            // 
            // NnetReplaceMatrixCtrl
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            AutoScrollMinSize = new Size(0, 200);
            BackColor = Color.FromArgb(230, 234, 239);
            Controls.Add(splitContainerPanel);
            Controls.Add(panel1);
            Name = "NnetReplaceMatrixCtrl";
            Padding = new Padding(3, 0, 3, 0);
            Size = new Size(574, 331);
            panel1.ResumeLayout(false);
            splitContainerPanel.Panel1.ResumeLayout(false);
            splitContainerPanel.Panel1.PerformLayout();
            splitContainerPanel.Panel2.ResumeLayout(false);
            splitContainerPanel.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(splitContainerPanel)).EndInit();
            splitContainerPanel.ResumeLayout(false);
            splitContainerPanel.SplitterDistance = Convert.ToInt32(splitDistancePercent * splitContainerPanel.Size.Height);
            ResumeLayout(false);
        }

        private Panel panel1;
        private Label statusLabel;
        private Button replaceButton;
        private ReplaceMatrixVipCtrl.ReplaceMatrixVipCtrl replaceMatrixVipCtrl;
        private SplitContainer splitContainerPanel;
        private ReplaceMatrixAlternativesCtrl.ReplaceMatrixAlternativesCtrl replaceMatrixAlternativesCtrl;

        #endregion
    }
}
