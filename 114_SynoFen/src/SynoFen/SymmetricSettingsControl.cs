/*
 * Edits symmetric-layout settings through one scroll bar. Values at or above zero become node
 * spacing with node size proportion 1.0, and negative values become zero spacing with a node size
 * proportion below 1.0. InitFromConfig loads the bar and ApplyToConfig writes back, and the info
 * picture shows only while the value is negative.
 */
using System;
using System.Windows.Forms;

namespace SynoFen
{
    public partial class SymmetricSettingsControl : UserControl
    {
        public SymmetricSettingsControl()
        {
            InitializeComponent();
        }
        public void InitFromConfig(LayoutManagerConfig.SymmetricSettings settings)
        {
            hScrollBarNodeSpacing.InitEx((int)settings.nodeSpacing, (int)settings.nodeSpacingMax, settings.nodeSizeProportional, settings.nodeSizeProportionalMin);
            UpdateInfoPictureControl();
        }

        public void ApplyToConfig(LayoutManagerConfig.SymmetricSettings settings)
        {
            if (hScrollBarNodeSpacing.Value >= 0)
            {
                settings.nodeSpacing = hScrollBarNodeSpacing.Value;
                settings.nodeSizeProportional = 1.0;
            }
            else
            {
                settings.nodeSpacing = 0.0;
                // For example, a bar value of -25 gives (100 - 25) / 100 = 0.75.
                settings.nodeSizeProportional = ((100.0 + (double)hScrollBarNodeSpacing.Value) / 100.0);
            }
            settings.nodeSpacingMax = hScrollBarNodeSpacing.GetMaximumValue();
            // With the designer minimum of -75 this stores (100 - 75) / 100 = 0.25.
            settings.nodeSizeProportionalMin = ((100.0 + (double)hScrollBarNodeSpacing.Minimum) / 100.0);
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
            }
            else
            {
                infoPictureControl.Visible = false;
            }
        }
    }
}
