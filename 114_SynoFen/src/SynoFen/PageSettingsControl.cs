/*
 * Edits page settings: a fitting mode chosen with three radio buttons, a flag for adjusting
 * background objects, and four page margins given as percentages. InitFromConfig loads a
 * LayoutManagerConfig.PageSettings into the controls, and ApplyToConfig writes them back. The
 * margins drive a small preview in which panelPageCenter is sized and placed inside
 * panelPageMargins by the percentage the margins leave over. InitPanelPageCenter recomputes the
 * whole preview, while each margin's ValueChanged handler moves one edge of it. UpdateUI enables
 * or shows the controls that depend on the chosen fitting mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace SynoFen
{
   public class PageSettingsControl : UserControl
   {
      #region Fields
      private System.ComponentModel.IContainer components;
      private CheckBox checkBoxFitBackground;
      private GroupBox groupBoxMargins;
      private NumericUpDown numericUpDownMarginLeft;
      private Panel panelPageMargins;
      private Panel panelPageCenter;
      private NumericUpDown numericUpDownMarginTop;
      private NumericUpDown numericUpDownMarginBottom;
      private NumericUpDown numericUpDownMarginRight;
      private RadioButton radioButtonFitNone;
      private RadioButton radioButtonFitLayoutToPage;
      private RadioButton radioButtonFitPageToLayout;
      private GroupBox groupBoxFitingOptions;
      private InfoPictureControl infoPictureControl;
      #endregion

      #region Constructor && Destructor.
      public PageSettingsControl()
         : base()
      {
         this.InitializeComponent();
      }
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
      #endregion

      #region Methods

      #region Update UI
      //------------------------------------------------------------------------------------------------------------
      public void InitFromConfig(LayoutManagerConfig.PageSettings settings)
      {
         // Any fitting value other than the two fit modes is shown as None.
         switch (settings.fitting)
         {
            case LayoutManagerConfig.PageFitting.FitLayoutToPage: this.radioButtonFitLayoutToPage.Checked = true; break;
            case LayoutManagerConfig.PageFitting.FitPageToLayout: this.radioButtonFitPageToLayout.Checked = true; break;
            default: this.radioButtonFitNone.Checked = true; break;
         }

         this.checkBoxFitBackground.Checked = settings.fitBackgroundToPage;
         // The configured maximum replaces the designer maximum of 35 before the values are set.
         this.numericUpDownMarginLeft  .Maximum =
         this.numericUpDownMarginRight .Maximum =
         this.numericUpDownMarginTop   .Maximum =
         this.numericUpDownMarginBottom.Maximum = (int)settings.pageMarginMax;
         // Setting Value outside Minimum..Maximum throws ArgumentOutOfRangeException, so the
         // maximum is set first. A configured margin above pageMarginMax or below 0 fails here.
         // Each assignment can also raise ValueChanged and move one edge of the preview.
         this.numericUpDownMarginLeft  .Value = (int)settings.pageMarginLeft;
         this.numericUpDownMarginRight .Value = (int)settings.pageMarginRight;
         this.numericUpDownMarginTop   .Value = (int)settings.pageMarginTop;
         this.numericUpDownMarginBottom.Value = (int)settings.pageMarginBottom;

         // Setting Checked on a button that is already checked raises no CheckedChanged, so
         // UpdateUI is called directly.
         this.UpdateUI();

         // A MaxLength of 2 limits typing to two digits, so a value such as 100 cannot be typed
         // into the box.
         LimitNumericUpDownDigitsNum(this.numericUpDownMarginLeft  , 2);
         LimitNumericUpDownDigitsNum(this.numericUpDownMarginRight , 2);
         LimitNumericUpDownDigitsNum(this.numericUpDownMarginTop   , 2);
         LimitNumericUpDownDigitsNum(this.numericUpDownMarginBottom, 2);

         // Recomputes the preview from all four margins at once. This replaces whatever the
         // per-edge handlers produced while the values were being set one by one.
         this.InitPanelPageCenter();
      }
      #endregion

      #region Apply to Config
      //------------------------------------------------------------------------------------------------------------
      public void ApplyToConfig(LayoutManagerConfig.PageSettings settings)
      {
         // If no button is checked, the mode falls through to None.
         if (this.radioButtonFitLayoutToPage.Checked)
         {
            settings.fitting = LayoutManagerConfig.PageFitting.FitLayoutToPage;
         }
         else if (this.radioButtonFitPageToLayout.Checked)
         {
            settings.fitting = LayoutManagerConfig.PageFitting.FitPageToLayout;
         }
         else
         {
            settings.fitting = LayoutManagerConfig.PageFitting.None;
         }

         settings.fitBackgroundToPage  = this.checkBoxFitBackground.Checked;
         // The decimal spinner values are converted to double for the settings.
         settings.pageMarginLeft       = (double)this.numericUpDownMarginLeft  .Value;
         settings.pageMarginRight      = (double)this.numericUpDownMarginRight .Value;
         settings.pageMarginTop        = (double)this.numericUpDownMarginTop   .Value;
         settings.pageMarginBottom     = (double)this.numericUpDownMarginBottom.Value;
      }
      #endregion

      #region Support methods
      //------------------------------------------------------------------------------------------------------------
      private void LimitNumericUpDownDigitsNum(NumericUpDown numericUpDown, int nDigits)
      {
         // Relies on the child at index 1 being the edit box. If it is not a TextBox, the control
         // is left unchanged.
         if (numericUpDown.Controls.Count >= 2 &&
             numericUpDown.Controls[1] is TextBox)
         {
            TextBox textBox = (TextBox)numericUpDown.Controls[1];
            textBox.MaxLength = nDigits;
         }

      }
      //------------------------------------------------------------------------------------------------------------
      private void InitPanelPageCenter()
      {
         // The inner panel takes the share left by the margins. With the designer size of 164x120,
         // left 10 and right 15 give a width of 164*75/100 = 123 and x = 16.4, which truncates to
         // 16.
         this.panelPageCenter.Width = (int)(this.panelPageMargins.Width * (double)(100m - this.numericUpDownMarginLeft.Value - this.numericUpDownMarginRight.Value) / 100.0);
         this.panelPageCenter.Height = (int)(this.panelPageMargins.Height * (double)(100m - this.numericUpDownMarginBottom.Value - this.numericUpDownMarginTop.Value) / 100.0);
         this.panelPageCenter.Location = new Point(
            (int)(this.panelPageMargins.Width * (double)(this.numericUpDownMarginLeft.Value) / 100.0),
            (int)(this.panelPageMargins.Height * (double)(this.numericUpDownMarginTop.Value) / 100.0));
      }
      #endregion

      #region Handle events
      //------------------------------------------------------------------------------------------------------------
      private void numericUpDownMarginTop_ValueChanged(object sender, EventArgs e)
      {
         // Keeps the bottom edge in place while the top edge moves. The old Bottom is saved before
         // the Height changes.
         int oldBottom = this.panelPageCenter.Bottom;
         this.panelPageCenter.Height = (int)(this.panelPageMargins.Height * (double)(100m - this.numericUpDownMarginBottom.Value - this.numericUpDownMarginTop.Value) / 100.0);

         int newTop = (int)(this.panelPageMargins.Height * (double)(this.numericUpDownMarginTop.Value) / 100.0);
         // Truncation can leave the bottom one pixel off, so the top is nudged by at most one
         // pixel. For example, going from top 5 to 6 with bottom 5: height 106, newTop 7, 7+106 =
         // 113 < 114, so the top becomes 8.
         if (newTop + panelPageCenter.Height > oldBottom)
            newTop--;
         else if (newTop + panelPageCenter.Height < oldBottom)
            newTop++;

         this.panelPageCenter.Location = new Point(this.panelPageCenter.Location.X, newTop);
      }

      //------------------------------------------------------------------------------------------------------------
      private void numericUpDownMarginBottom_ValueChanged(object sender, EventArgs e)
      {
         // Only the height changes, because the top edge stays where it is.
         this.panelPageCenter.Height = (int)(this.panelPageMargins.Height * (double)(100m - this.numericUpDownMarginBottom.Value - this.numericUpDownMarginTop.Value) / 100.0);
      }

      //------------------------------------------------------------------------------------------------------------
      private void numericUpDownMarginLeft_ValueChanged(object sender, EventArgs e)
      {
         // This mirrors the top-margin handler: the right edge is held fixed and the left edge is
         // corrected by at most one pixel.
         int oldRight = this.panelPageCenter.Right;
         this.panelPageCenter.Width = (int)(this.panelPageMargins.Width * (double)(100m - this.numericUpDownMarginRight.Value - this.numericUpDownMarginLeft.Value) / 100.0);

         int newLeft = (int)(this.panelPageMargins.Width * (double)(this.numericUpDownMarginLeft.Value) / 100.0);
         if (newLeft + panelPageCenter.Width > oldRight)
            newLeft--;
         else if (newLeft + panelPageCenter.Width < oldRight)
            newLeft++;

         this.panelPageCenter.Location = new Point(newLeft, this.panelPageCenter.Location.Y);
      }

      //------------------------------------------------------------------------------------------------------------
      private void numericUpDownMarginRight_ValueChanged(object sender, EventArgs e)
      {
         // Only the width changes, because the left edge stays where it is.
         this.panelPageCenter.Width = (int)(this.panelPageMargins.Width * (double)(100m - this.numericUpDownMarginLeft.Value - this.numericUpDownMarginRight.Value) / 100.0);
      }

      //------------------------------------------------------------------------------------------------------------
      private void radioButtonFitting_CheckedChanged(object sender, EventArgs e)
      {
         // This runs for the button being unchecked and for the one being checked. UpdateUI reads
         // only the current Checked states, so running it twice gives the same result.
         this.UpdateUI();
      }
      //------------------------------------------------------------------------------------------------------------
      private void UpdateUI()
      {
         // The icon appears only for FitLayoutToPage, and the background option is enabled only
         // for FitPageToLayout. With None, the margins are disabled and the preview centre takes
         // the Window colour.
         this.infoPictureControl.Visible = this.radioButtonFitLayoutToPage.Checked;
         this.checkBoxFitBackground.Enabled = this.radioButtonFitPageToLayout.Checked;
         this.groupBoxMargins.Enabled = !this.radioButtonFitNone.Checked;
         this.panelPageCenter.BackColor = this.radioButtonFitNone.Checked ? SystemColors.Window : SystemColors.ControlLightLight;
      }
      #endregion
      #endregion

      #region Component Designer generated code
      /// <summary>
      /// Each margin spinner is wired to its own ValueChanged handler, and all three radio buttons
      /// share radioButtonFitting_CheckedChanged.
      /// </summary>
      private void InitializeComponent()
      {
         this.checkBoxFitBackground = new CheckBox();
         this.groupBoxMargins = new GroupBox();
         this.numericUpDownMarginLeft = new NumericUpDown();
         this.panelPageMargins = new Panel();
         this.panelPageCenter = new Panel();
         this.numericUpDownMarginTop = new NumericUpDown();
         this.numericUpDownMarginBottom = new NumericUpDown();
         this.numericUpDownMarginRight = new NumericUpDown();
         this.radioButtonFitNone = new RadioButton();
         this.radioButtonFitLayoutToPage = new RadioButton();
         this.radioButtonFitPageToLayout = new RadioButton();
         this.groupBoxFitingOptions = new GroupBox();
         this.infoPictureControl = new InfoPictureControl();
         this.groupBoxMargins.SuspendLayout();
         ((ISupportInitialize)(this.numericUpDownMarginLeft)).BeginInit();
         this.panelPageMargins.SuspendLayout();
         ((ISupportInitialize)(this.numericUpDownMarginTop)).BeginInit();
         ((ISupportInitialize)(this.numericUpDownMarginBottom)).BeginInit();
         ((ISupportInitialize)(this.numericUpDownMarginRight)).BeginInit();
         this.groupBoxFitingOptions.SuspendLayout();
         this.SuspendLayout();
         // 
         // checkBoxFitBackground
         // 
         this.checkBoxFitBackground.AutoSize = true;
         this.checkBoxFitBackground.Location = new Point(32, 83);
         this.checkBoxFitBackground.Name = "checkBoxFitBackground";
         this.checkBoxFitBackground.Size = new Size(235, 17);
         this.checkBoxFitBackground.TabIndex = 4;
         this.checkBoxFitBackground.Text = "Adjust background objects to new page size";
         this.checkBoxFitBackground.UseVisualStyleBackColor = true;
         // 
         // groupBoxMargins
         // 
         this.groupBoxMargins.Anchor = AnchorStyles.Left | AnchorStyles.Right;
         this.groupBoxMargins.Controls.Add(this.numericUpDownMarginLeft);
         this.groupBoxMargins.Controls.Add(this.panelPageMargins);
         this.groupBoxMargins.Controls.Add(this.numericUpDownMarginTop);
         this.groupBoxMargins.Controls.Add(this.numericUpDownMarginBottom);
         this.groupBoxMargins.Controls.Add(this.numericUpDownMarginRight);
         this.groupBoxMargins.Location = new Point(3, 112);
         this.groupBoxMargins.Name = "groupBoxMargins";
         this.groupBoxMargins.Size = new Size(291, 197);
         this.groupBoxMargins.TabIndex = 5;
         this.groupBoxMargins.TabStop = false;
         this.groupBoxMargins.Text = "Margins (adjust margin %)";
         // 
         // numericUpDownMarginLeft
         // 
         this.numericUpDownMarginLeft.Anchor = AnchorStyles.Top;
         this.numericUpDownMarginLeft.Location = new Point(14, 97);
         this.numericUpDownMarginLeft.Maximum = new decimal(new int[] { 35, 0, 0, 0 });
         this.numericUpDownMarginLeft.Name = "numericUpDownMarginLeft";
         this.numericUpDownMarginLeft.Size = new Size(40, 20);
         this.numericUpDownMarginLeft.TabIndex = 1;
         this.numericUpDownMarginLeft.ValueChanged += new EventHandler(this.numericUpDownMarginLeft_ValueChanged);
         // 
         // panelPageMargins
         // 
         this.panelPageMargins.Anchor = AnchorStyles.Top;
         this.panelPageMargins.BackColor = SystemColors.Control;
         this.panelPageMargins.BorderStyle = BorderStyle.FixedSingle;
         this.panelPageMargins.Controls.Add(this.panelPageCenter);
         this.panelPageMargins.Location = new Point(60, 45);
         this.panelPageMargins.Name = "panelPageMargins";
         this.panelPageMargins.Size = new Size(164, 120);
         this.panelPageMargins.TabIndex = 0;
         // 
         // panelPageCenter
         // 
         this.panelPageCenter.Anchor = AnchorStyles.Top;
         this.panelPageCenter.BackColor = SystemColors.ControlLightLight;
         this.panelPageCenter.BorderStyle = BorderStyle.FixedSingle;
         this.panelPageCenter.Location = new Point(2, 6);
         this.panelPageCenter.Name = "panelPageCenter";
         this.panelPageCenter.Size = new Size(152, 107);
         this.panelPageCenter.TabIndex = 0;
         // 
         // numericUpDownMarginTop
         // 
         this.numericUpDownMarginTop.Anchor = AnchorStyles.Top;
         this.numericUpDownMarginTop.Location = new Point(122, 19);
         this.numericUpDownMarginTop.Maximum = new decimal(new int[] { 35, 0, 0, 0 });
         this.numericUpDownMarginTop.Name = "numericUpDownMarginTop";
         this.numericUpDownMarginTop.Size = new Size(40, 20);
         this.numericUpDownMarginTop.TabIndex = 2;
         this.numericUpDownMarginTop.ValueChanged += new EventHandler(this.numericUpDownMarginTop_ValueChanged);
         // 
         // numericUpDownMarginBottom
         // 
         this.numericUpDownMarginBottom.Anchor = AnchorStyles.Top;
         this.numericUpDownMarginBottom.Location = new Point(122, 165);
         this.numericUpDownMarginBottom.Maximum = new decimal(new int[] { 35, 0, 0, 0 });
         this.numericUpDownMarginBottom.Name = "numericUpDownMarginBottom";
         this.numericUpDownMarginBottom.Size = new Size(40, 20);
         this.numericUpDownMarginBottom.TabIndex = 4;
         this.numericUpDownMarginBottom.ValueChanged += new EventHandler(this.numericUpDownMarginBottom_ValueChanged);
         // 
         // numericUpDownMarginRight
         // 
         this.numericUpDownMarginRight.Anchor = AnchorStyles.Top;
         this.numericUpDownMarginRight.Location = new Point(230, 97);
         this.numericUpDownMarginRight.Maximum = new decimal(new int[] { 35, 0, 0, 0 });
         this.numericUpDownMarginRight.Name = "numericUpDownMarginRight";
         this.numericUpDownMarginRight.Size = new Size(40, 20);
         this.numericUpDownMarginRight.TabIndex = 3;
         this.numericUpDownMarginRight.ValueChanged += new EventHandler(this.numericUpDownMarginRight_ValueChanged);
         // 
         // radioButtonFitNone
         // 
         this.radioButtonFitNone.AutoSize = true;
         this.radioButtonFitNone.Location = new Point(12, 13);
         this.radioButtonFitNone.Name = "radioButtonFitNone";
         this.radioButtonFitNone.Size = new Size(51, 17);
         this.radioButtonFitNone.TabIndex = 7;
         this.radioButtonFitNone.TabStop = true;
         this.radioButtonFitNone.Text = "None";
         this.radioButtonFitNone.UseVisualStyleBackColor = true;
         this.radioButtonFitNone.CheckedChanged += new EventHandler(this.radioButtonFitting_CheckedChanged);
         // 
         // radioButtonFitLayoutToPage
         // 
         this.radioButtonFitLayoutToPage.AutoSize = true;
         this.radioButtonFitLayoutToPage.Location = new Point(12, 36);
         this.radioButtonFitLayoutToPage.Name = "radioButtonFitLayoutToPage";
         this.radioButtonFitLayoutToPage.Size = new Size(143, 17);
         this.radioButtonFitLayoutToPage.TabIndex = 8;
         this.radioButtonFitLayoutToPage.Text = "Fit layout objects to page";
         this.radioButtonFitLayoutToPage.UseVisualStyleBackColor = true;
         this.radioButtonFitLayoutToPage.CheckedChanged += new EventHandler(this.radioButtonFitting_CheckedChanged);
         // 
         // radioButtonFitPageToLayout
         // 
         this.radioButtonFitPageToLayout.AutoSize = true;
         this.radioButtonFitPageToLayout.Location = new Point(12, 59);
         this.radioButtonFitPageToLayout.Name = "radioButtonFitPageToLayout";
         this.radioButtonFitPageToLayout.Size = new Size(143, 17);
         this.radioButtonFitPageToLayout.TabIndex = 9;
         this.radioButtonFitPageToLayout.TabStop = true;
         this.radioButtonFitPageToLayout.Text = "Fit page to layout objects";
         this.radioButtonFitPageToLayout.UseVisualStyleBackColor = true;
         this.radioButtonFitPageToLayout.CheckedChanged += new EventHandler(this.radioButtonFitting_CheckedChanged);
         // 
         // groupBoxFitingOptions
         // 
         this.groupBoxFitingOptions.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
         this.groupBoxFitingOptions.Controls.Add(this.infoPictureControl);
         this.groupBoxFitingOptions.Controls.Add(this.radioButtonFitLayoutToPage);
         this.groupBoxFitingOptions.Controls.Add(this.checkBoxFitBackground);
         this.groupBoxFitingOptions.Controls.Add(this.radioButtonFitPageToLayout);
         this.groupBoxFitingOptions.Controls.Add(this.radioButtonFitNone);
         this.groupBoxFitingOptions.Location = new Point(3, 0);
         this.groupBoxFitingOptions.Name = "groupBoxFitingOptions";
         this.groupBoxFitingOptions.Size = new Size(291, 106);
         this.groupBoxFitingOptions.TabIndex = 10;
         this.groupBoxFitingOptions.TabStop = false;
         // 
         // infoPictureControl
         // 
         this.infoPictureControl.Location = new Point(157, 36);
         this.infoPictureControl.Name = "infoPictureControl";
         this.infoPictureControl.Size = new Size(17, 17);
         this.infoPictureControl.TabIndex = 10;
         // 
         // PageSettingsControl
         // 
         this.AutoScaleDimensions = new SizeF(96F, 96F);
         this.AutoScaleMode = AutoScaleMode.Dpi;
         this.AutoSize = true;
         this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
         this.Controls.Add(this.groupBoxFitingOptions);
         this.Controls.Add(this.groupBoxMargins);
         this.Name = "PageSettingsControl";
         this.Size = new Size(297, 312);
         this.groupBoxMargins.ResumeLayout(false);
         ((ISupportInitialize)(this.numericUpDownMarginLeft)).EndInit();
         this.panelPageMargins.ResumeLayout(false);
         ((ISupportInitialize)(this.numericUpDownMarginTop)).EndInit();
         ((ISupportInitialize)(this.numericUpDownMarginBottom)).EndInit();
         ((ISupportInitialize)(this.numericUpDownMarginRight)).EndInit();
         this.groupBoxFitingOptions.ResumeLayout(false);
         this.groupBoxFitingOptions.PerformLayout();
         this.ResumeLayout(false);
      }
      #endregion
   }
}
