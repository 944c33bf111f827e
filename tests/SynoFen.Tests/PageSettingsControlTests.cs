/*
 * Loads page settings whose margin maximum is 50 into the page settings control, checks that the
 * left margin box accepts up to 50, and saves it into fresh settings, expecting the left margin of
 * 40 and top of 10 back unchanged.
 */
using System.Windows.Forms;
using SynoFen;
using Xunit;

/// <summary>
/// The page settings page: margins loaded from the settings and saved back.
/// </summary>
public class PageSettingsControlTests
{
    [Fact]
    public void AMarginAboveThirtyFiveUnderAHigherMaximumIsLoadedAndSavedAsItIs()
    {
        LayoutManagerConfig.PageSettings settings = new LayoutManagerConfig.PageSettings();
        settings.pageMarginMax = 50;
        // 40 is above 35 but under the maximum of 50, so it is expected back as it is.
        settings.pageMarginLeft = 40;
        settings.pageMarginTop = 10;
        using (PageSettingsControl page = new PageSettingsControl())
        {
            page.InitFromConfig(settings);
            Assert.Equal(50m, ((NumericUpDown)page.Controls.Find("numericUpDownMarginLeft", true)[0]).Maximum);

            // Fresh settings show that the saved values come from the control, not from the
            // settings it was loaded from.
            LayoutManagerConfig.PageSettings saved = new LayoutManagerConfig.PageSettings();
            page.ApplyToConfig(saved);
            Assert.Equal(40, saved.pageMarginLeft);
            Assert.Equal(10, saved.pageMarginTop);
        }
    }
}
