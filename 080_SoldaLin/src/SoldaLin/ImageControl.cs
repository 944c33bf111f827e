/*
 * Edits a shape's image settings inside the format-shape form, which it reaches through the static
 * FormatShapeForm.Init. InitControls reads the current values from the parent's GStyle, turns most
 * of them into 0–100 percent positions on scrollBarText bars, and tags each bar with a callback
 * token. OnValueChanged uses that token to pick the setting, converts the position back, writes it
 * into GActiveStyle, enables Apply and repaints the preview. The preview's Paint handler draws the
 * parent's Shape with GStyle, and GetCustPreviewRect computes a centred rectangle for a symbol
 * from the drawing API's viewport and window extents.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ZenviNo;
using DxAPI;
using BribeTia;

namespace SoldaLin
{
    /// <summary>
    /// Control to edit the image settings of a shape
    /// </summary>
    public class ImageControl : UserControl
    {
        IntPtr m_SymbolPtr = IntPtr.Zero;
        #region Data Member
        private System.ComponentModel.IContainer components;
        private GroupBox groupBox1;
        private PictureBox pictureBoxPreview;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private scrollBarText scrollBarContrast;
        private scrollBarText scrollBarIntensity;
        private scrollBarText scrollBarSharpness;
        private scrollBarText scrollBarAlphaBlend;
        private Label label5;
        private scrollBarText scrollBarTextGamma;
        #endregion

        public ImageControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialize controls based on the parent
        /// </summary>
        public void InitControls()
        {
            // If no parent form exists yet, no handlers are attached and every bar keeps its
            // designer value of 0.
            FormatShapeForm parent = FormatShapeForm.Init;
            if (parent == null)
                return;

            int transparency = parent.GStyle.ImageAlphaBlend;
            // Tokens 22 to 26 must match the cases in OnValueChanged. Each call of InitControls
            // adds one more handler per bar, so calling it twice makes every change run
            // OnValueChanged twice.
            scrollBarAlphaBlend.CallbackToken = 22;
            scrollBarAlphaBlend.valueChangedCallBacks +=
                new ValueChangedEventHandler(OnValueChanged);

            scrollBarAlphaBlend.Init(0, 100, 1, 5);
            // ImageAlphaBlend runs from 0 to 255, with 255 shown as 0% transparency. For example,
            // an alpha of 128 gives (255 - 128) / 2.55 = 49.8, which truncates to 49.
            scrollBarAlphaBlend.Value = (int)((255 - transparency) / 2.55f);

            int nContrast = parent.GStyle.ImageContrast;
            scrollBarContrast.CallbackToken = 23;
            scrollBarContrast.valueChangedCallBacks +=
                new ValueChangedEventHandler(OnValueChanged);

            scrollBarContrast.Init(0, 100, 1, 5);
            // Contrast, brightness and sharpness are stored in the style's own range and shown as
            // a percentage of that range.
            scrollBarContrast.Value =
                ValueToPercentage(nContrast,
                    GraphicStyle.ImageContrastMin, GraphicStyle.ImageContrastMax);

            int nIntensity = parent.GStyle.ImageIntensity;
            scrollBarIntensity.CallbackToken = 24;
            scrollBarIntensity.valueChangedCallBacks +=
                new ValueChangedEventHandler(OnValueChanged);
            scrollBarIntensity.Init(0, 100, 1, 5);
            scrollBarIntensity.Value =
                ValueToPercentage(nIntensity,
                    GraphicStyle.ImageIntensityMin, GraphicStyle.ImageIntensityMax);


            int nGamma = parent.GStyle.ImageGamma;
            scrollBarTextGamma.CallbackToken = 25;
            scrollBarTextGamma.valueChangedCallBacks +=
                new ValueChangedEventHandler(OnValueChanged);
            // Gamma is the only bar that works in the style's own units rather than percent, with
            // steps of 10 and 100, so OnValueChanged stores its value unchanged.
            scrollBarTextGamma.Init(GraphicStyle.ImageGammaMin, GraphicStyle.ImageGammaMax, 10, 100);
            scrollBarTextGamma.textMode = scrollBarText.TextMode.DecimalValue; // showing decimal like .01
            scrollBarTextGamma.decimalDigitNum = 2; // showing 2 decimal places
            scrollBarTextGamma.Value = nGamma;

            int nSharpness = parent.GStyle.ImageSharpness;
            scrollBarSharpness.CallbackToken = 26;
            scrollBarSharpness.valueChangedCallBacks +=
                new ValueChangedEventHandler(OnValueChanged);
            scrollBarSharpness.Init(0, 100, 1, 5);
            scrollBarSharpness.Value =
                ValueToPercentage(nSharpness,
                    GraphicStyle.ImageSharpnessMin, GraphicStyle.ImageSharpnessMax);

            // The values are still loaded when effects are unsupported; the bars are only made
            // read-only.
            if (!parent.GStyle.SupportsImageEffects)
            {
                scrollBarAlphaBlend.Enabled = false;
                scrollBarContrast.Enabled = false;
                scrollBarIntensity.Enabled = false;
                scrollBarTextGamma.Enabled = false;
                scrollBarSharpness.Enabled = false;
            }
        }

        /// <summary>
        /// convert value to percentage
        /// </summary>
        /// <param name="nVal">value</param>
        /// <param name="nMin">minimum value</param>
        /// <param name="nMax">maximum value</param>
        /// <returns>percentage value</returns>
        private int ValueToPercentage(int nVal, int nMin, int nMax)
        {
            // This maps nVal linearly onto 0–100 and truncates the result, and it requires nMax !=
            // nMin. For example, 0 in the range -100..100 gives 100 * 100 / 200 = 50.
            return (int)(((nVal - nMin) * 100.0) / (nMax - nMin));
        }

        /// <summary>
        /// convert percentage to value
        /// </summary>
        /// <param name="nPercentage">percentage</param>
        /// <param name="nMin">minimum value</param>
        /// <param name="nMax">maximum value</param>
        /// <returns>value</returns>
        private int PercentageToValue(int nPercentage, int nMin, int nMax)
        {
            // This is the inverse of ValueToPercentage, but truncation can lose a step. In the
            // range 0..3, a value of 1 becomes 33%, and 33% becomes 3 * 33 / 100 = 0.99, which
            // truncates to 0.
            return (int)((nMax - nMin) * nPercentage / 100.0 + nMin);
        }

        /// <summary>
        /// Value changed event handler
        /// </summary>
        private void OnValueChanged(object sender, ValueChangedEventArgs args)
        {
            FormatShapeForm parent = FormatShapeForm.Init;
            if (parent == null)
                return;

            // Apply is enabled before the token is checked, so an unknown token still enables it
            // but skips the repaint.
            parent.ApplyButtonEnabled = true;

            switch (args.CallbackToken)
            {
                case 22:
                    // This is the inverse of the transparency mapping. For example, 50% gives 50 *
                    // 2.55 = 127.5, which truncates to 127, so alpha is 255 - 127 = 128. Inputs
                    // from 0 to 100 keep the result within 0..255, so the byte cast does not wrap.
                    parent.GActiveStyle.ImageAlphaBlend = (byte)(255 - (int)(args.Value * 2.55f));
                    break;

                case 23:
                    parent.GActiveStyle.ImageContrast =
                        PercentageToValue(args.Value,
                            GraphicStyle.ImageContrastMin, GraphicStyle.ImageContrastMax);
                    break;

                case 24:
                    parent.GActiveStyle.ImageIntensity =
                        PercentageToValue(args.Value,
                            GraphicStyle.ImageIntensityMin, GraphicStyle.ImageIntensityMax);
                    break;

                case 25:
                    parent.GActiveStyle.ImageGamma = args.Value;
                    break;

                case 26:
                    parent.GActiveStyle.ImageSharpness =
                        PercentageToValue(args.Value,
                            GraphicStyle.ImageSharpnessMin, GraphicStyle.ImageSharpnessMax);
                    break;

                default:
                    return;
            }
            // Refresh redraws the preview immediately through pictureBoxPreview_Paint.
            pictureBoxPreview.Refresh();
        }

        #region PictureBox events
        /// <summary>
        /// Paint event handler of the picturebox
        /// </summary>
        private void pictureBoxPreview_Paint(object sender, PaintEventArgs e)
        {
            FormatShapeForm parent = FormatShapeForm.Init;
            // Without a shadow style nothing is drawn, and the white background stays empty.
            if (parent == null || parent.GShadowStyle == null)
                return;

            // The shadow is copied into GStyle and GStyle is assigned to the shape before every
            // draw, so the preview always uses the current parent state.
            parent.GStyle.GShadowStyle = parent.GShadowStyle;
            parent.Shape.GStyle = parent.GStyle;
            Rectangle rect = pictureBoxPreview.ClientRectangle;
            // This shrinks the area by 7 pixels on each side. For example, a 104x104 client area
            // becomes 90x90 at (7,7).
            rect.Inflate(-7, -7);
            parent.Shape.Draw(e.Graphics, rect);
        }

        internal IntPtr SymbolPtr
        {
            get
            {
                return this.m_SymbolPtr;
            }
            set
            {
                this.m_SymbolPtr = value;
            }
        }


        /// <summary>
        /// Get the viewport size of the symbol, e.g., in this control, a customized
        /// symbol is draw to preview. This function calculate the view port size of the
        /// drawing symbol.
        /// 
        /// Important note: The portview size based on window size, thus this function
        /// will not return the exact viewport size, especially the display window is
        /// smaller than the window size.
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        public Rectangle GetCustPreviewRect(SymbolShape symbol)
        {
            Rectangle custPreviewRect = this.pictureBoxPreview.ClientRectangle;
            Size providerSize = DxAPI.Drawing.GetViewportExt();
            Size windowExt = DxAPI.Drawing.GetWindowExt();

            // The client size is scaled by the ratio of viewport extent to window extent, which
            // requires nonzero window extents. For example, a width of 104 with a viewport of 200
            // and a window of 100 becomes 208.
            custPreviewRect.Width = (int)(((float)custPreviewRect.Width * (float)providerSize.Width) / (float)windowExt.Width);
            custPreviewRect.Height = (int)(((float)custPreviewRect.Height * (float)providerSize.Height) / (float)windowExt.Height);

            Size custShapeSize = symbol.CalcFitSize(custPreviewRect.Width, custPreviewRect.Height); ;

            // The fitted size is centred in the scaled area, with the origin at (0,0). For
            // example, a 100x50 fit inside 208x208 gives a rectangle at (54,79).
            return new Rectangle(custPreviewRect.Width / 2 - custShapeSize.Width / 2,
                                 custPreviewRect.Height / 2 - custShapeSize.Height / 2,
                                 custShapeSize.Width,
                                 custShapeSize.Height);
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; the child controls are released by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.scrollBarSharpness = new ZenviNo.scrollBarText();
            this.scrollBarIntensity = new ZenviNo.scrollBarText();
            this.scrollBarContrast = new ZenviNo.scrollBarText();
            this.scrollBarAlphaBlend = new ZenviNo.scrollBarText();
            this.label5 = new System.Windows.Forms.Label();
            this.scrollBarTextGamma = new ZenviNo.scrollBarText();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pictureBoxPreview);
            this.groupBox1.Location = new System.Drawing.Point(350, 110);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(110, 123);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Preview";
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.BackColor = System.Drawing.Color.White;
            this.pictureBoxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxPreview.InitialImage = null;
            this.pictureBoxPreview.Location = new System.Drawing.Point(3, 16);
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size(104, 104);
            this.pictureBoxPreview.TabIndex = 7;
            this.pictureBoxPreview.TabStop = false;
            this.pictureBoxPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxPreview_Paint);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 95);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Brightness:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Contrast:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 133);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Gamma:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 171);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(50, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Sharpen:";
            // 
            // scrollBarSharpness
            // 
            this.scrollBarSharpness.CallbackToken = 0;
            this.scrollBarSharpness.decimalDigitNum = 0;
            this.scrollBarSharpness.Location = new System.Drawing.Point(92, 170);
            this.scrollBarSharpness.Name = "scrollBarSharpness";
            this.scrollBarSharpness.Size = new System.Drawing.Size(180, 23);
            this.scrollBarSharpness.TabIndex = 9;
            this.scrollBarSharpness.textMode = ZenviNo.scrollBarText.TextMode.Percentage;
            this.scrollBarSharpness.Value = 0;
            // 
            // scrollBarIntensity
            // 
            this.scrollBarIntensity.CallbackToken = 0;
            this.scrollBarIntensity.decimalDigitNum = 0;
            this.scrollBarIntensity.Location = new System.Drawing.Point(92, 94);
            this.scrollBarIntensity.Name = "scrollBarIntensity";
            this.scrollBarIntensity.Size = new System.Drawing.Size(180, 23);
            this.scrollBarIntensity.TabIndex = 5;
            this.scrollBarIntensity.textMode = ZenviNo.scrollBarText.TextMode.Percentage;
            this.scrollBarIntensity.Value = 0;
            // 
            // scrollBarContrast
            // 
            this.scrollBarContrast.CallbackToken = 0;
            this.scrollBarContrast.decimalDigitNum = 0;
            this.scrollBarContrast.Location = new System.Drawing.Point(92, 56);
            this.scrollBarContrast.Name = "scrollBarContrast";
            this.scrollBarContrast.Size = new System.Drawing.Size(180, 23);
            this.scrollBarContrast.TabIndex = 3;
            this.scrollBarContrast.textMode = ZenviNo.scrollBarText.TextMode.Percentage;
            this.scrollBarContrast.Value = 0;
            // 
            // scrollBarAlphaBlend
            // 
            this.scrollBarAlphaBlend.CallbackToken = 0;
            this.scrollBarAlphaBlend.decimalDigitNum = 0;
            this.scrollBarAlphaBlend.Location = new System.Drawing.Point(92, 18);
            this.scrollBarAlphaBlend.Name = "scrollBarAlphaBlend";
            this.scrollBarAlphaBlend.Size = new System.Drawing.Size(180, 23);
            this.scrollBarAlphaBlend.TabIndex = 1;
            this.scrollBarAlphaBlend.textMode = ZenviNo.scrollBarText.TextMode.Percentage;
            this.scrollBarAlphaBlend.Value = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 18);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(75, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Transparency:";
            // 
            // scrollBarTextGamma
            // 
            this.scrollBarTextGamma.CallbackToken = 0;
            this.scrollBarTextGamma.decimalDigitNum = 0;
            this.scrollBarTextGamma.Location = new System.Drawing.Point(92, 132);
            this.scrollBarTextGamma.Name = "scrollBarTextGamma";
            this.scrollBarTextGamma.Size = new System.Drawing.Size(180, 23);
            this.scrollBarTextGamma.TabIndex = 7;
            this.scrollBarTextGamma.textMode = ZenviNo.scrollBarText.TextMode.Percentage;
            this.scrollBarTextGamma.Value = 0;
            // 
            // ImageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scrollBarTextGamma);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.scrollBarAlphaBlend);
            this.Controls.Add(this.scrollBarSharpness);
            this.Controls.Add(this.scrollBarIntensity);
            this.Controls.Add(this.scrollBarContrast);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox1);
            this.Name = "ImageControl";
            this.Size = new System.Drawing.Size(460, 238);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
