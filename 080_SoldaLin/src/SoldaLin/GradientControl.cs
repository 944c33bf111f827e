/*
 * Hosts a gradient editor: two color pickers, six shading-style radio buttons, and a preview
 * control that draws the gradient variants. Each event handler reads FormatShapeForm.Init and
 * returns early if it is null. Otherwise it updates and repaints the local preview, enables the
 * form's Apply button, and writes the choice into the form's active style (GActiveStyle). It then
 * repaints either the shape-fill or the shadow preview, depending on which style object is active.
 * The public properties let the host load existing values. GradientShadingStyle does so
 * indirectly, by checking a radio button and letting its handler do the work.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SoldaLin
{
    /// <summary>
    /// Gradient color options control
    /// </summary>
	public class GradientControl : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBoxShading;
		private System.Windows.Forms.RadioButton radioButtonFromCenter;
		private System.Windows.Forms.RadioButton radioButtonFromCorner;
		private System.Windows.Forms.RadioButton radioButtonDiagonalDown;
		private System.Windows.Forms.RadioButton radioButtonDiagonalUp;
		private System.Windows.Forms.RadioButton radioButtonVert;
		private System.Windows.Forms.RadioButton radioButtonHorz;
		private System.Windows.Forms.GroupBox groupBoxVariants;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
		private System.Windows.Forms.Panel panel2;
		/// <summary>
		/// Holds the current shading style, both colors and the selected variant index;
		/// GradientShadingStyle reads its style from here, so this control is the source of truth
		/// for the style, while the combos below are the source of truth for the colors.
		/// </summary>
		private GradientPreviewControl gradientPreviewControl;
		private ZenviNo.ColorPickerCombo colorPickerCombo2;
		private ZenviNo.ColorPickerCombo colorPickerCombo1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// Constructor
		/// </summary>
		public GradientControl()
		{
			// Builds the child controls and wires every handler. No radio button starts checked,
			// and the preview starts as Horizontal, White to Black with SelectedPreview -1,
			// matching the combos' initial White and Black.
			InitializeComponent();
		}
		/// <summary>
		/// occured when horizontal radio button was checked
		/// </summary>
		private void radioButtonHorz_CheckedChanged(object sender, System.EventArgs e)
		{
            // When no form instance is available the handler returns before touching the preview,
            // so neither the local preview nor the active style changes.
            FormatShapeForm fsf = FormatShapeForm.Init;
            if (fsf == null)
                return;
            // The handler does not test radioButtonHorz.Checked, so it also runs when this button
            // is unchecked because another one in the group was picked; that pass writes
            // Horizontal before the newly checked button's handler writes its own style.
            gradientPreviewControl.ShadingStyle = ShadingStyles.Horizontal;
            gradientPreviewControl.Refresh();
            fsf.ApplyButtonEnabled = true;
            fsf.GActiveStyle.FillGradientType = DxAPI.DxAPIGradientType.Horizontal;
            // Compares by reference. When the active style is the fill style the shape preview
            // repaints; any other active style repaints the shadow preview.
            if (fsf.GActiveStyle == fsf.GStyle) fsf.FillShape.Preview.Refresh();
            else fsf.ShadowFill.Preview.Refresh();

		}
		///	<summary>
		///	Occurid when Vertical radio button is checked
		///	</summary>
		private void radioButtonVert_CheckedChanged(object sender, System.EventArgs e)
		{
            FormatShapeForm fsf = FormatShapeForm.Init;
            if (fsf == null)
                return;
            gradientPreviewControl.ShadingStyle = ShadingStyles.Vertical;
            gradientPreviewControl.Refresh();
            fsf.ApplyButtonEnabled = true;
            fsf.GActiveStyle.FillGradientType = DxAPI.DxAPIGradientType.Vertical;
            if (fsf.GActiveStyle == fsf.GStyle) fsf.FillShape.Preview.Refresh();
            else fsf.ShadowFill.Preview.Refresh();

		}
        /// <summary>
        /// Occures when Diagonal up radio button is cheked
        /// </summary>
		private void radioButtonDiagonalUp_CheckedChanged(object sender, System.EventArgs e)
        {
            FormatShapeForm fsf = FormatShapeForm.Init;
            if (fsf == null)
                return;
            gradientPreviewControl.ShadingStyle = ShadingStyles.DiagonalUp;
            gradientPreviewControl.Refresh();
            fsf.ApplyButtonEnabled = true;
            fsf.GActiveStyle.FillGradientType = DxAPI.DxAPIGradientType.DiagonalUp;
            if (fsf.GActiveStyle == fsf.GStyle) fsf.FillShape.Preview.Refresh();
            else fsf.ShadowFill.Preview.Refresh();

		}
        /// <summary>
        /// Occures when Diagonal down radio button is cheked
        /// </summary>
		private void radioButtonDiagonalDown_CheckedChanged(object sender, System.EventArgs e)
        {
            FormatShapeForm fsf = FormatShapeForm.Init;
            if (fsf == null)
                return;
            gradientPreviewControl.ShadingStyle = ShadingStyles.DiagonalDown;
            gradientPreviewControl.Refresh();
            fsf.ApplyButtonEnabled = true;
            fsf.GActiveStyle.FillGradientType = DxAPI.DxAPIGradientType.DiagonalDown;
            if (fsf.GActiveStyle == fsf.GStyle) fsf.FillShape.Preview.Refresh();
            else fsf.ShadowFill.Preview.Refresh();

		}
        /// <summary>
        /// Occures when From corner radio button is cheked
        /// </summary>
		private void radioButtonFromCorner_CheckedChanged(object sender, System.EventArgs e)
        {
            FormatShapeForm fsf = FormatShapeForm.Init;
            if (fsf == null)
                return;
            gradientPreviewControl.ShadingStyle = ShadingStyles.FromCorner;
            gradientPreviewControl.Refresh();
            // Maps the selected variant index to one of four corner types: 0 gives FromCorner1, 1
            // gives FromCorner2, 2 gives FromCorner3 and 3 gives FromCorner4. For example,
            // SelectedPreview 2 stores FromCorner3. The other shading handlers store one fixed
            // type whatever the variant.
            switch (gradientPreviewControl.SelectedPreview)
            {
                case 0:
                    fsf.GActiveStyle.FillGradientType = DxAPI.DxAPIGradientType.FromCorner1;
                    break;

                case 1:
                    fsf.GActiveStyle.FillGradientType = DxAPI.DxAPIGradientType.FromCorner2;
                    break;

                case 2:
                    fsf.GActiveStyle.FillGradientType = DxAPI.DxAPIGradientType.FromCorner3;
                    break;

                case 3:
                    fsf.GActiveStyle.FillGradientType = DxAPI.DxAPIGradientType.FromCorner4;
                    break;

                // Any other index, including the design-time value -1, falls back to FromCorner1.
                default:
                    fsf.GActiveStyle.FillGradientType = DxAPI.DxAPIGradientType.FromCorner1;
                    break;
            }
            fsf.ApplyButtonEnabled = true;

            if (fsf.GActiveStyle == fsf.GStyle) fsf.FillShape.Preview.Refresh();
            else fsf.ShadowFill.Preview.Refresh();
		}
        /// <summary>
        /// Occures when From center radio button is cheked
        /// </summary>
		private void radioButtonFromCenter_CheckedChanged(object sender, System.EventArgs e)
        {
            FormatShapeForm fsf = FormatShapeForm.Init;
            if (fsf == null)
                return;
            gradientPreviewControl.ShadingStyle = ShadingStyles.FromCenter;
            gradientPreviewControl.Refresh();
            fsf.ApplyButtonEnabled = true;
            fsf.GActiveStyle.FillGradientType = DxAPI.DxAPIGradientType.FromCenter;

            if (fsf.GActiveStyle == fsf.GStyle) fsf.FillShape.Preview.Refresh();
            else fsf.ShadowFill.Preview.Refresh();
        }

        /// <summary>
        /// Gradient Color1
        /// </summary>
        public Color GradientColor_1
        {
            get
            {
                return this.colorPickerCombo1.Color;
            }
            // Updates the combo and the preview directly and repaints the preview, but writes
            // nothing to the form's active style itself.
            set
            {
                this.colorPickerCombo1.Color = value;
                this.gradientPreviewControl.Color_1 = value;
                this.gradientPreviewControl.Refresh();
            }
        }

        /// <summary>
        /// Gradient Color2
        /// </summary>
        public Color GradientColor_2
        {
            get
            {
                return this.colorPickerCombo2.Color;
            }
            // Same as GradientColor_1 for the second color: combo and preview are updated, the
            // active style is not.
            set
            {
                this.colorPickerCombo2.Color = value;
                this.gradientPreviewControl.Color_2 = value;
                this.gradientPreviewControl.Refresh();
            }
        }

        /// <summary>
        /// color 1 changed
        /// </summary>
        private void colorPickerCombo1_Changed(object sender, EventArgs e)
        {
            FormatShapeForm fsf = FormatShapeForm.Init;
            if (fsf == null)
                return;
            gradientPreviewControl.Color_1 = this.colorPickerCombo1.Color;
            gradientPreviewControl.Refresh();
            fsf.ApplyButtonEnabled = true;
            // Only the first gradient color is written; the gradient type and second color in the
            // active style stay as they were.
            fsf.GActiveStyle.FillGradientColor1 = colorPickerCombo1.Color;

             // Unlike the shading handlers, which test against GStyle, this tests against
             // GShadowStyle, so an active style that is neither repaints the fill preview here.
             if (fsf.GActiveStyle == fsf.GShadowStyle) fsf.ShadowFill.Preview.Refresh();
             else fsf.FillShape.Preview.Refresh();
        }

        /// <summary>
        /// color 2 changed
        /// </summary>
        private void colorPickerCombo2_Changed(object sender, EventArgs e)
        {
            FormatShapeForm fsf = FormatShapeForm.Init;
            if (fsf == null)
                return;
            gradientPreviewControl.Color_2 = this.colorPickerCombo2.Color;
            gradientPreviewControl.Refresh();
            fsf.ApplyButtonEnabled = true;
            // Same flow as the first color handler, writing FillGradientColor2 instead.
            fsf.GActiveStyle.FillGradientColor2 = colorPickerCombo2.Color;

            if (fsf.GActiveStyle == fsf.GShadowStyle) fsf.ShadowFill.Preview.Refresh();
            else fsf.FillShape.Preview.Refresh();
        }


        /// <summary>
        /// set preview
        /// </summary>
        public int SelectedPreview
        {
            // Write-only and does not repaint or change FillGradientType; the value is only turned
            // into a corner type when the From corner handler next runs.
            set
            {
                gradientPreviewControl.SelectedPreview = value;
            }
        }

        /// <summary>
        /// Shading Style
        /// </summary>
        public ShadingStyles GradientShadingStyle
        {
            get
            {
                return gradientPreviewControl.ShadingStyle;
            }
            // Only checks a radio button; the preview's style changes through that button's
            // CheckedChanged handler. Since CheckedChanged fires only when Checked actually
            // changes, setting the style whose button is already checked runs no handler. Because
            // the handler returns early when FormatShapeForm.Init is null, the getter can then
            // still return the previous style.
            set
            {
                switch (value)
                {
                    case ShadingStyles.Horizontal:
                        this.radioButtonHorz.Checked = true;
                        break;

                    case ShadingStyles.Vertical:
                        this.radioButtonVert.Checked = true;
                        break;

                    case ShadingStyles.DiagonalUp:
                        this.radioButtonDiagonalUp.Checked = true;
                        break;
                       
                    case ShadingStyles.DiagonalDown:
                        this.radioButtonDiagonalDown.Checked = true;
                        break;

                    case ShadingStyles.FromCorner:
                        this.radioButtonFromCorner.Checked = true;
                        break;

                    case ShadingStyles.FromCenter:
                        this.radioButtonFromCenter.Checked = true;
                        break;

                    // Any value outside the six listed styles selects Horizontal.
                    default:
                        this.radioButtonHorz.Checked = true;
                        break;
                }
            }
        }

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components are released only on an explicit Dispose, not from a finalizer;
			// base.Dispose runs in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupBoxShading = new System.Windows.Forms.GroupBox();
            this.radioButtonFromCenter = new System.Windows.Forms.RadioButton();
            this.radioButtonFromCorner = new System.Windows.Forms.RadioButton();
            this.radioButtonDiagonalDown = new System.Windows.Forms.RadioButton();
            this.radioButtonDiagonalUp = new System.Windows.Forms.RadioButton();
            this.radioButtonVert = new System.Windows.Forms.RadioButton();
            this.radioButtonHorz = new System.Windows.Forms.RadioButton();
            this.groupBoxVariants = new System.Windows.Forms.GroupBox();
            this.gradientPreviewControl = new SoldaLin.GradientPreviewControl();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.colorPickerCombo2 = new ZenviNo.ColorPickerCombo();
            this.colorPickerCombo1 = new ZenviNo.ColorPickerCombo();
            this.groupBoxShading.SuspendLayout();
            this.groupBoxVariants.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxShading
            // 
            this.groupBoxShading.Controls.Add(this.radioButtonFromCenter);
            this.groupBoxShading.Controls.Add(this.radioButtonFromCorner);
            this.groupBoxShading.Controls.Add(this.radioButtonDiagonalDown);
            this.groupBoxShading.Controls.Add(this.radioButtonDiagonalUp);
            this.groupBoxShading.Controls.Add(this.radioButtonVert);
            this.groupBoxShading.Controls.Add(this.radioButtonHorz);
            this.groupBoxShading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxShading.Location = new System.Drawing.Point(3, 3);
            this.groupBoxShading.Name = "groupBoxShading";
            this.groupBoxShading.Size = new System.Drawing.Size(159, 154);
            this.groupBoxShading.TabIndex = 2;
            this.groupBoxShading.TabStop = false;
            this.groupBoxShading.Text = "Shading Styles";
            // 
            // radioButtonFromCenter
            // 
            this.radioButtonFromCenter.AutoSize = true;
            this.radioButtonFromCenter.Location = new System.Drawing.Point(6, 134);
            this.radioButtonFromCenter.Name = "radioButtonFromCenter";
            this.radioButtonFromCenter.Size = new System.Drawing.Size(81, 17);
            this.radioButtonFromCenter.TabIndex = 5;
            this.radioButtonFromCenter.TabStop = true;
            this.radioButtonFromCenter.Text = "Fro&m center";
            this.radioButtonFromCenter.UseVisualStyleBackColor = true;
            this.radioButtonFromCenter.CheckedChanged += new System.EventHandler(this.radioButtonFromCenter_CheckedChanged);
            // 
            // radioButtonFromCorner
            // 
            this.radioButtonFromCorner.AutoSize = true;
            this.radioButtonFromCorner.Location = new System.Drawing.Point(6, 111);
            this.radioButtonFromCorner.Name = "radioButtonFromCorner";
            this.radioButtonFromCorner.Size = new System.Drawing.Size(81, 17);
            this.radioButtonFromCorner.TabIndex = 4;
            this.radioButtonFromCorner.TabStop = true;
            this.radioButtonFromCorner.Text = "&From corner";
            this.radioButtonFromCorner.UseVisualStyleBackColor = true;
            this.radioButtonFromCorner.CheckedChanged += new System.EventHandler(this.radioButtonFromCorner_CheckedChanged);
            // 
            // radioButtonDiagonalDown
            // 
            this.radioButtonDiagonalDown.AutoSize = true;
            this.radioButtonDiagonalDown.Location = new System.Drawing.Point(6, 88);
            this.radioButtonDiagonalDown.Name = "radioButtonDiagonalDown";
            this.radioButtonDiagonalDown.Size = new System.Drawing.Size(96, 17);
            this.radioButtonDiagonalDown.TabIndex = 3;
            this.radioButtonDiagonalDown.TabStop = true;
            this.radioButtonDiagonalDown.Text = "Diagonal &down";
            this.radioButtonDiagonalDown.UseVisualStyleBackColor = true;
            this.radioButtonDiagonalDown.CheckedChanged += new System.EventHandler(this.radioButtonDiagonalDown_CheckedChanged);
            // 
            // radioButtonDiagonalUp
            // 
            this.radioButtonDiagonalUp.AutoSize = true;
            this.radioButtonDiagonalUp.Location = new System.Drawing.Point(6, 65);
            this.radioButtonDiagonalUp.Name = "radioButtonDiagonalUp";
            this.radioButtonDiagonalUp.Size = new System.Drawing.Size(82, 17);
            this.radioButtonDiagonalUp.TabIndex = 2;
            this.radioButtonDiagonalUp.TabStop = true;
            this.radioButtonDiagonalUp.Text = "Diagonal &up";
            this.radioButtonDiagonalUp.UseVisualStyleBackColor = true;
            this.radioButtonDiagonalUp.CheckedChanged += new System.EventHandler(this.radioButtonDiagonalUp_CheckedChanged);
            // 
            // radioButtonVert
            // 
            this.radioButtonVert.AutoSize = true;
            this.radioButtonVert.Location = new System.Drawing.Point(6, 42);
            this.radioButtonVert.Name = "radioButtonVert";
            this.radioButtonVert.Size = new System.Drawing.Size(60, 17);
            this.radioButtonVert.TabIndex = 1;
            this.radioButtonVert.TabStop = true;
            this.radioButtonVert.Text = "&Vertical";
            this.radioButtonVert.UseVisualStyleBackColor = true;
            this.radioButtonVert.CheckedChanged += new System.EventHandler(this.radioButtonVert_CheckedChanged);
            // 
            // radioButtonHorz
            // 
            this.radioButtonHorz.AutoSize = true;
            this.radioButtonHorz.Location = new System.Drawing.Point(6, 19);
            this.radioButtonHorz.Name = "radioButtonHorz";
            this.radioButtonHorz.Size = new System.Drawing.Size(72, 17);
            this.radioButtonHorz.TabIndex = 0;
            this.radioButtonHorz.TabStop = true;
            this.radioButtonHorz.Text = "Hori&zontal";
            this.radioButtonHorz.UseVisualStyleBackColor = true;
            this.radioButtonHorz.CheckedChanged += new System.EventHandler(this.radioButtonHorz_CheckedChanged);
            // 
            // groupBoxVariants
            // 
            this.groupBoxVariants.Controls.Add(this.gradientPreviewControl);
            this.groupBoxVariants.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxVariants.Location = new System.Drawing.Point(168, 3);
            this.groupBoxVariants.Name = "groupBoxVariants";
            this.groupBoxVariants.Size = new System.Drawing.Size(160, 154);
            this.groupBoxVariants.TabIndex = 3;
            this.groupBoxVariants.TabStop = false;
            this.groupBoxVariants.Text = "Variants";
            // 
            // gradientPreviewControl
            // 
            this.gradientPreviewControl.Color_1 = System.Drawing.Color.White;
            this.gradientPreviewControl.Color_2 = System.Drawing.Color.Black;
            this.gradientPreviewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gradientPreviewControl.Location = new System.Drawing.Point(3, 16);
            this.gradientPreviewControl.Name = "gradientPreviewControl";
            this.gradientPreviewControl.SelectedPreview = -1;
            this.gradientPreviewControl.ShadingStyle = SoldaLin.ShadingStyles.Horizontal;
            this.gradientPreviewControl.Size = new System.Drawing.Size(154, 135);
            this.gradientPreviewControl.TabIndex = 0;
            this.gradientPreviewControl.TabStop = false;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Color 1:";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(176, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Color 2:";
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Inset;
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 2;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(341, 203);
            this.tableLayoutPanel.TabIndex = 6;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.groupBoxShading, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxVariants, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 38);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(331, 160);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.colorPickerCombo2);
            this.panel2.Controls.Add(this.colorPickerCombo1);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(5, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(331, 25);
            this.panel2.TabIndex = 1;
            // 
            // colorPickerCombo2
            // 
            this.colorPickerCombo2.Automatic = "";
            this.colorPickerCombo2.Color = System.Drawing.Color.Black;
            this.colorPickerCombo2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.colorPickerCombo2.DropDownHeight = 1;
            this.colorPickerCombo2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorPickerCombo2.FormattingEnabled = true;
            this.colorPickerCombo2.IntegralHeight = false;
            this.colorPickerCombo2.Location = new System.Drawing.Point(225, 3);
            this.colorPickerCombo2.MoreColors = "More Colors...";
            this.colorPickerCombo2.Name = "colorPickerCombo2";
            this.colorPickerCombo2.Size = new System.Drawing.Size(103, 21);
            this.colorPickerCombo2.TabIndex = 1;
            this.colorPickerCombo2.TabStop = false;
            this.colorPickerCombo2.Changed += new System.EventHandler(this.colorPickerCombo2_Changed);
            // 
            // colorPickerCombo1
            // 
            this.colorPickerCombo1.Automatic = "";
            this.colorPickerCombo1.Color = System.Drawing.Color.White;
            this.colorPickerCombo1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.colorPickerCombo1.DropDownHeight = 1;
            this.colorPickerCombo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorPickerCombo1.FormattingEnabled = true;
            this.colorPickerCombo1.IntegralHeight = false;
            this.colorPickerCombo1.Location = new System.Drawing.Point(67, 3);
            this.colorPickerCombo1.MoreColors = "More Colors...";
            this.colorPickerCombo1.Name = "colorPickerCombo1";
            this.colorPickerCombo1.Size = new System.Drawing.Size(104, 21);
            this.colorPickerCombo1.TabIndex = 0;
            this.colorPickerCombo1.TabStop = false;
            this.colorPickerCombo1.Changed += new System.EventHandler(this.colorPickerCombo1_Changed);
            // 
            // GradientControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel);
            this.MaximumSize = new System.Drawing.Size(900, 600);
            this.MinimumSize = new System.Drawing.Size(341, 203);
            this.Name = "GradientControl";
            this.Size = new System.Drawing.Size(341, 203);
            this.groupBoxShading.ResumeLayout(false);
            this.groupBoxShading.PerformLayout();
            this.groupBoxVariants.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion


    }
}
