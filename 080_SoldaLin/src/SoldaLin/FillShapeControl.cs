/*
 * Edits the fill of the shape being formatted in the FormatShapeForm reached through
 * FormatShapeForm.Init, as a solid, gradient or pattern fill chosen in a combo box that selects
 * one of three docked sub-controls. InitControls loads either the shape's fill style or its shadow
 * style into the combo and sub-controls, with m_bLoading holding the combo handler off while it
 * does so. A user change of the combo writes the fill type and the chosen sub-control's colors
 * into form.GActiveStyle, enables Apply and refreshes the preview of the active tab. The preview
 * paints the form's shape with its current style and shadow style.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SoldaLin
{
    public partial class FillShapeControl : UserControl
    {
        // True while InitControls loads a style, so the combo's handler does not write to it.
        private bool m_bLoading;

        /// <summary>
        /// All three sub-controls dock to fill the same panel, so SetActivePanel decides which one
        /// is seen.
        /// </summary>
        public FillShapeControl()
        {
            InitializeComponent();

            panelFillEffect.Visible = true;
            panelFillEffect.Enabled = true;

            solidFillControl.Dock = DockStyle.Fill;
            gradientControl.Dock = DockStyle.Fill;
            patternControlPanel.Dock = DockStyle.Fill;

            comboBoxFillEffects.SelectedIndex = 0;
        }

        /// <summary>
        /// When bFillControl is true it reads form.GStyle, otherwise form.GShadowStyle. It returns
        /// without change when no form exists.
        /// </summary>
        public void InitControls(bool bFillControl)
        {
            FormatShapeForm form = FormatShapeForm.Init;
            if (form == null)
                return;

            
            m_bLoading = true;
            // FillNone and FillSolid both select index 0, with FillNone showing a transparent
            // color; any other fill type leaves the combo as it was.
            switch (bFillControl? form.GStyle.FillType : form.GShadowStyle.FillType)
            {
                case DxAPI.DxAPIFillType.FillNone:
                    // If the index changes, SelectedIndexChanged runs now but writes nothing to
                    // GActiveStyle while the style loads.
                    comboBoxFillEffects.SelectedIndex = 0;
                    solidFillControl.FillColor = Color.Transparent;
                    break;

                case DxAPI.DxAPIFillType.FillSolid:
                    comboBoxFillEffects.SelectedIndex = 0;
                    solidFillControl.FillColor = bFillControl? form.GStyle.FillColor: form.GShadowStyle.FillColor;
                    break;

                case DxAPI.DxAPIFillType.FillGradient:
                    comboBoxFillEffects.SelectedIndex = 1;
                    break;

                case DxAPI.DxAPIFillType.FillPattern:
                    comboBoxFillEffects.SelectedIndex = 2;
                    break;
            }
            m_bLoading = false;

            // Called here because the combo handler skipped it while loading.
            SetActivePanel(comboBoxFillEffects.SelectedIndex);
            int nFillAlphaBlend = bFillControl? form.GStyle.FillAlphaBlend : form.GShadowStyle.FillAlphaBlend;
            // Converts alpha to a transparency percentage, truncated: 255 gives 0, 0 gives 100,
            // and 128 gives 127/2.55 = 49.8, so 49.
            double d = (255 - nFillAlphaBlend) / 2.55f;
            int nTransparency = (int)d;
            solidFillControl.InitControl(nTransparency);
            patternControlPanel.FGroundColor = bFillControl? form.GStyle.FillPatternForeColor: form.GShadowStyle.FillPatternForeColor;
            patternControlPanel.BGroundColor = bFillControl? form.GStyle.FillPatternBackColor: form.GShadowStyle.FillPatternBackColor;
            patternControlPanel.PatternIndex = (int)(bFillControl? form.GStyle.FillPatternResourceID: form.GShadowStyle.FillPatternResourceID);

            gradientControl.GradientColor_1 = bFillControl? form.GStyle.FillGradientColor1: form.GShadowStyle.FillGradientColor1;
            gradientControl.GradientColor_2 = bFillControl? form.GStyle.FillGradientColor2 : form.GShadowStyle.FillGradientColor2;

            ShadingStyles ss = ShadingStyles.Horizontal;
            // The four corner gradient types all collapse to FromCorner, so the choice of corner
            // is not shown; unknown values fall back to Horizontal.
            switch ((uint)(bFillControl? form.GStyle.FillGradientType : form.GShadowStyle.FillGradientType))
            {
                case (uint) DxAPI.DxAPIGradientType.Vertical:
                    ss = ShadingStyles.Vertical;
                    break;
                case (uint)DxAPI.DxAPIGradientType.Horizontal:
                    ss = ShadingStyles.Horizontal;
                    break;
                case (uint)DxAPI.DxAPIGradientType.DiagonalUp:
                    ss = ShadingStyles.DiagonalUp;
                    break;
                case (uint)DxAPI.DxAPIGradientType.DiagonalDown:
                    ss = ShadingStyles.DiagonalDown;
                    break;
                case (uint)DxAPI.DxAPIGradientType.FromCorner1:
                case (uint)DxAPI.DxAPIGradientType.FromCorner2:
                case (uint)DxAPI.DxAPIGradientType.FromCorner3:
                case (uint)DxAPI.DxAPIGradientType.FromCorner4:
                    ss = ShadingStyles.FromCorner;
                    break;
                case (uint)DxAPI.DxAPIGradientType.FromCenter:
                    ss = ShadingStyles.FromCenter;
                    break;
                default:
                    ss = ShadingStyles.Horizontal;
                    break;
            }

            gradientControl.GradientShadingStyle = ss;
            Refresh();

        }

        private void comboBoxFillEffects_SelectedIndexChanged(object sender, EventArgs e)
        {
            FormatShapeForm form = FormatShapeForm.Init;
            // Returns early during InitControls and before a shape exists, including the selection
            // made in the constructor.
            if (form == null || form.Shape == null || m_bLoading)
                return;

            form.ApplyButtonEnabled = true;

            SetActivePanel(comboBoxFillEffects.SelectedIndex);

            // Only the fill type and the chosen sub-control's colors are copied; other style
            // properties in GActiveStyle stay as they were.
            switch (comboBoxFillEffects.SelectedIndex)
            {
                case 0:
                    form.GActiveStyle.FillType = DxAPI.DxAPIFillType.FillSolid;
                    form.GActiveStyle.FillColor = solidFillControl.FillColor;
                    break;

                case 1:
                    form.GActiveStyle.FillType = DxAPI.DxAPIFillType.FillGradient;
                    form.GActiveStyle.FillGradientColor1 = gradientControl.GradientColor_1;
                    form.GActiveStyle.FillGradientColor2 = gradientControl.GradientColor_2;
                    break;

                case 2:
                    form.GActiveStyle.FillType = DxAPI.DxAPIFillType.FillPattern;
                    form.GActiveStyle.FillPatternForeColor = patternControlPanel.FGroundColor;
                    form.GActiveStyle.FillPatternBackColor = patternControlPanel.BGroundColor;

                    break;
            }

            // Refreshes whichever FillShapeControl belongs to the current tab, the fill page or
            // the shadow page.
            if (form.CurActivePage == TabPageName.Fill)
                form.FillShape.Preview.Refresh();
            else
                form.ShadowFill.Preview.Refresh();
        }

        /// <summary>
        /// Any index outside 0 to 2 leaves visibility unchanged.
        /// </summary>
        private void SetActivePanel(int nIndex)
        {
            switch(nIndex)
            {
                case 0:
                    solidFillControl.Visible = true;
                    gradientControl.Visible = false;
                    patternControlPanel.Visible = false;
                    break;

                case 1:
                    solidFillControl.Visible = false;
                    gradientControl.Visible = true;
                    patternControlPanel.Visible = false;
                    break;

                case 2:
                    solidFillControl.Visible = false;
                    gradientControl.Visible = false;
                    patternControlPanel.Visible = true;
                    break;
            }

        }

        private void pictureBoxPreview_Paint(object sender, PaintEventArgs e)
        {
            FormatShapeForm form = FormatShapeForm.Init;
            if (form == null || form.GShadowStyle == null)
                return;

            // Links the shadow style into GStyle and GStyle into the shape before drawing, so the
            // preview shows both, inset by 7 pixels.
            form.GStyle.GShadowStyle = form.GShadowStyle;
            form.Shape.GStyle = form.GStyle;
            Rectangle ClientRect = pictureBoxPreview.ClientRectangle;
            ClientRect.Inflate(-7, -7);
            form.Shape.Draw(e.Graphics, ClientRect);


        }

        /// <summary>
        /// Scales the picture box's client size by the viewport-to-window extent ratio and keeps
        /// its location. Example: 104x104 with viewport 1000 and window 2000 gives 52x52.
        /// </summary>
        public Rectangle GetCustPreviewRect()
        {
            Rectangle d = pictureBoxPreview.ClientRectangle;

            Size currentViewportExtents = DxAPI.Drawing.GetViewportExt();
            Size currentWindowExtents = DxAPI.Drawing.GetWindowExt();

            d.Width = (int)((float)d.Width * (float)currentViewportExtents.Width / (float)currentWindowExtents.Width);
            d.Height = (int)((float)d.Height * (float)currentViewportExtents.Height / (float)currentWindowExtents.Height);

            return d;
        }

        /// <summary>
        /// Lets the other instance on the form refresh this preview.
        /// </summary>
        public PictureBox Preview
        {
            get { return pictureBoxPreview; }
        }
    }
}
