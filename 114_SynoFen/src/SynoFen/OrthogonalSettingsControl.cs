/*
 * Edits the orthogonal layout spacing settings with four sliders: horizontal and vertical spacing
 * between nodes, and horizontal and vertical spacing between edges. InitFromConfig loads a
 * LayoutManagerConfig.OrthogonalSettings into the sliders, and ApplyToConfig writes the slider
 * positions back into one. The node sliders run from -75 to 200, and their negative part stands
 * for a node-size proportion instead of a spacing. An info icon beside each node slider is shown
 * while that slider is negative, and the ValueChanged handlers keep it in step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace SynoFen
{
   public class OrthogonalSettingsControl : UserControl
   {
      #region Fields
      private System.ComponentModel.IContainer components;
      private Label label1;
      private Label label2;
      private Label label3;
      private Label label4;
      /// <summary>
      /// The two node sliders get the range -75 to 200 in InitializeComponent; ApplyToConfig reads
      /// the negative part as a size proportion.
      /// </summary>
      private HScrollBarEx hScrollBarNodesHorzSpacing;
      private HScrollBarEx hScrollBarNodesVertSpacing;
      private HScrollBarEx hScrollBarEdgesHorzSpacing;
      private HScrollBarEx hScrollBarEdgesVertSpacing;
      private InfoPictureControl infoPictureControlHorz;
      private InfoPictureControl infoPictureControlVert;
      #endregion
      #region Constructor && Destructor.
      public OrthogonalSettingsControl()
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
      public void InitFromConfig(LayoutManagerConfig.OrthogonalSettings settings)
      {
         // The casts truncate fractional spacings, so 12.7 loads as 12. InitEx also receives the
         // proportional factor and its minimum, which ApplyToConfig derives from the negative
         // slider range.
         this.hScrollBarNodesHorzSpacing.InitEx((int)settings.nodesHorizontalSpacing, (int)settings.nodesHorizontalSpacingMax, settings.nodeSizeProportionalX, settings.nodeSizeProportionalMinX);
         this.hScrollBarNodesVertSpacing.InitEx((int)settings.nodesVerticalSpacing,   (int)settings.nodesVerticalSpacingMax  , settings.nodeSizeProportionalY, settings.nodeSizeProportionalMinY);
         this.hScrollBarEdgesHorzSpacing.Init((int)settings.edgesHorizontalSpacing, (int)settings.edgesHorizontalSpacingMax);
         this.hScrollBarEdgesVertSpacing.Init((int)settings.edgesVerticalSpacing,   (int)settings.edgesVerticalSpacingMax  );
         // Called directly so that the icons match the loaded values without relying on a
         // ValueChanged event being raised.
         this.UpdateInfoPictureControlHorz();
         this.UpdateInfoPictureControlVert();
      }
      #endregion
      #region Apply to Config
      public void ApplyToConfig(LayoutManagerConfig.OrthogonalSettings settings)
      {
         // A non-negative position is a plain spacing, with nodes kept at full size (proportion
         // 1).
         if (this.hScrollBarNodesHorzSpacing.Value >= 0)
         {
            settings.nodesHorizontalSpacing = this.hScrollBarNodesHorzSpacing.Value;
            settings.nodeSizeProportionalX = 1;
         }
         else
         {
            settings.nodesHorizontalSpacing = 0;
            // A negative position becomes a size fraction and the spacing is forced to 0. For
            // example, a value of -40 gives (100 - 40) / 100 = 0.6.
            settings.nodeSizeProportionalX = (double)(100 + this.hScrollBarNodesHorzSpacing.Value) / 100;
         }
         settings.nodesHorizontalSpacingMax = this.hScrollBarNodesHorzSpacing.GetMaximumValue();
         // The lower bound of the proportion follows the slider minimum. With the designer minimum
         // of -75 this is (−75 + 100) / 100 = 0.25.
         settings.nodeSizeProportionalMinX = (double)(this.hScrollBarNodesHorzSpacing.Minimum + 100) / 100;

         if (this.hScrollBarNodesVertSpacing.Value >= 0)
         {
            settings.nodesVerticalSpacing = this.hScrollBarNodesVertSpacing.Value;
            settings.nodeSizeProportionalY = 1;
         }
         else
         {
            settings.nodesVerticalSpacing = 0;
            settings.nodeSizeProportionalY = (double)(100 + this.hScrollBarNodesVertSpacing.Value) / 100;
         }
         settings.nodesVerticalSpacingMax = this.hScrollBarNodesVertSpacing.GetMaximumValue();
         settings.nodeSizeProportionalMinY = (double)(this.hScrollBarNodesVertSpacing.Minimum + 100) / 100;

         // The edge sliders have no negative meaning, so their values are copied across unchanged.
         settings.edgesHorizontalSpacing = this.hScrollBarEdgesHorzSpacing.Value;
         settings.edgesHorizontalSpacingMax = this.hScrollBarEdgesHorzSpacing.GetMaximumValue();

         settings.edgesVerticalSpacing = this.hScrollBarEdgesVertSpacing.Value;
         settings.edgesVerticalSpacingMax = this.hScrollBarEdgesVertSpacing.GetMaximumValue();
      }
      #endregion
      #region Handle events
      private void hScrollBarNodesHorzSpacing_ValueChanged(object sender, EventArgs e)
      {
         this.UpdateInfoPictureControlHorz();  
      }
      /// <summary>
      /// Shows the icon only while the horizontal node slider is in its negative, proportional
      /// range.
      /// </summary>
      void UpdateInfoPictureControlHorz()
      {
         if (this.hScrollBarNodesHorzSpacing.Value < 0)
         {
            this.infoPictureControlHorz.Visible = true;
         }
         else
         {
            this.infoPictureControlHorz.Visible = false;
         }
      }

      private void hScrollBarNodesVertSpacing_ValueChanged(object sender, EventArgs e)
      {
         this.UpdateInfoPictureControlVert();
      }
      void UpdateInfoPictureControlVert()
      {
         if (this.hScrollBarNodesVertSpacing.Value < 0)
         {
            this.infoPictureControlVert.Visible = true;
         }
         else
         {
            this.infoPictureControlVert.Visible = false;
         }
      }
      #endregion
      #endregion

      #region Component Designer generated code
      /// <summary>
      /// The node slider ranges are set before their ValueChanged handlers are attached. Only the
      /// two node sliders have handlers; the edge sliders have none.
      /// </summary>
      private void InitializeComponent()
      {
         this.label1 = new Label();
         this.label2 = new Label();
         this.label3 = new Label();
         this.label4 = new Label();
         this.infoPictureControlVert = new InfoPictureControl();
         this.infoPictureControlHorz = new InfoPictureControl();
         this.hScrollBarEdgesVertSpacing = new HScrollBarEx();
         this.hScrollBarEdgesHorzSpacing = new HScrollBarEx();
         this.hScrollBarNodesVertSpacing = new HScrollBarEx();
         this.hScrollBarNodesHorzSpacing = new HScrollBarEx();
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
         // label1
         // 
         this.label1.AutoSize = true;
         this.label1.Location = new Point(6, 42);
         this.label1.Name = "label1";
         this.label1.Size = new Size(112, 13);
         this.label1.TabIndex = 5;
         this.label1.Text = "Vertical node spacing:";
         // 
         // label2
         // 
         this.label2.AutoSize = true;
         this.label2.Location = new Point(6, 16);
         this.label2.Name = "label2";
         this.label2.Size = new Size(124, 13);
         this.label2.TabIndex = 0;
         this.label2.Text = "Horizontal node spacing:";
         // 
         // label3
         // 
         this.label3.AutoSize = true;
         this.label3.Location = new Point(6, 97);
         this.label3.Name = "label3";
         this.label3.Size = new Size(112, 13);
         this.label3.TabIndex = 10;
         this.label3.Text = "Vertical edge spacing:";
         // 
         // label4
         // 
         this.label4.AutoSize = true;
         this.label4.Location = new Point(6, 69);
         this.label4.Name = "label4";
         this.label4.Size = new Size(124, 13);
         this.label4.TabIndex = 8;
         this.label4.Text = "Horizontal edge spacing:";
         // 
         // infoPictureControlVert
         // 
         this.infoPictureControlVert.Location = new Point(130, 42);
         this.infoPictureControlVert.Name = "infoPictureControlVert";
         this.infoPictureControlVert.Size = new Size(17, 17);
         this.infoPictureControlVert.TabIndex = 6;
         // 
         // infoPictureControlHorz
         // 
         this.infoPictureControlHorz.Location = new Point(130, 16);
         this.infoPictureControlHorz.Name = "infoPictureControlHorz";
         this.infoPictureControlHorz.Size = new Size(17, 17);
         this.infoPictureControlHorz.TabIndex = 1;
         // 
         // hScrollBarEdgesVertSpacing
         // 
         this.hScrollBarEdgesVertSpacing.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.hScrollBarEdgesVertSpacing.Location = new Point(150, 96);
         this.hScrollBarEdgesVertSpacing.Name = "hScrollBarEdgesVertSpacing";
         this.hScrollBarEdgesVertSpacing.Size = new Size(145, 16);
         this.hScrollBarEdgesVertSpacing.TabIndex = 11;
         // 
         // hScrollBarEdgesHorzSpacing
         // 
         this.hScrollBarEdgesHorzSpacing.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.hScrollBarEdgesHorzSpacing.Location = new Point(150, 69);
         this.hScrollBarEdgesHorzSpacing.Name = "hScrollBarEdgesHorzSpacing";
         this.hScrollBarEdgesHorzSpacing.Size = new Size(145, 16);
         this.hScrollBarEdgesHorzSpacing.TabIndex = 9;
         // 
         // hScrollBarNodesVertSpacing
         // 
         this.hScrollBarNodesVertSpacing.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.hScrollBarNodesVertSpacing.Location = new Point(150, 42);
         this.hScrollBarNodesVertSpacing.Maximum = 200;
         this.hScrollBarNodesVertSpacing.Minimum = -75;
         this.hScrollBarNodesVertSpacing.Name = "hScrollBarNodesVertSpacing";
         this.hScrollBarNodesVertSpacing.Size = new Size(145, 16);
         this.hScrollBarNodesVertSpacing.TabIndex = 7;
         this.hScrollBarNodesVertSpacing.ValueChanged += new EventHandler(this.hScrollBarNodesVertSpacing_ValueChanged);
         // 
         // hScrollBarNodesHorzSpacing
         // 
         this.hScrollBarNodesHorzSpacing.Anchor = AnchorStyles.Top | AnchorStyles.Right;
         this.hScrollBarNodesHorzSpacing.Location = new Point(150, 16);
         this.hScrollBarNodesHorzSpacing.Maximum = 200;
         this.hScrollBarNodesHorzSpacing.Minimum = -75;
         this.hScrollBarNodesHorzSpacing.Name = "hScrollBarNodesHorzSpacing";
         this.hScrollBarNodesHorzSpacing.Size = new Size(145, 16);
         this.hScrollBarNodesHorzSpacing.TabIndex = 4;
         this.hScrollBarNodesHorzSpacing.ValueChanged += new EventHandler(this.hScrollBarNodesHorzSpacing_ValueChanged);
         // 
         // OrthogonalSettingsControl
         // 
         this.AutoScaleMode = AutoScaleMode.Inherit;
         this.Controls.Add(this.infoPictureControlVert);
         this.Controls.Add(this.infoPictureControlHorz);
         this.Controls.Add(this.hScrollBarEdgesVertSpacing);
         this.Controls.Add(this.hScrollBarEdgesHorzSpacing);
         this.Controls.Add(this.hScrollBarNodesVertSpacing);
         this.Controls.Add(this.hScrollBarNodesHorzSpacing);
         this.Controls.Add(this.label3);
         this.Controls.Add(this.label4);
         this.Controls.Add(this.label2);
         this.Controls.Add(this.label1);
         this.Controls.Add(labelMax);
         this.Controls.Add(labelMin);
         this.Name = "OrthogonalSettingsControl";
         this.Size = new Size(301, 120);
         this.ResumeLayout(false);
         this.PerformLayout();
      }
      #endregion
   }
}
