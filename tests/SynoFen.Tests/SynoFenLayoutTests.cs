/*
 * Tests the layout plug-in's labels settings page, the XML round trip of a fixed-point constraint
 * across cultures, and a layout run without settings. The constructor copies Network.xml from
 * beside the test assembly into a new folder and opens that copy in the host. Dispose restores the
 * thread's culture and removes the folder.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DxAPI;
using Host;
using SynoFen;
using Xunit;

/// <summary>
/// The labels settings page, the fixed-point constraint as kept on the drawing, and a layout run
/// without settings, on the drawing of six linked devices.
/// </summary>
public class SynoFenLayoutTests : IDisposable
{
    private static readonly string Dir = Path.GetDirectoryName(typeof(SynoFenLayoutTests).Assembly.Location);
    private readonly string folder = Path.Combine(Path.GetTempPath(), "synofen-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Captured when the test instance is built so that Dispose can undo the culture changes the
    /// fixed-point test makes.
    /// </summary>
    private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;

    public SynoFenLayoutTests()
    {
        Directory.CreateDirectory(folder);
        string copy = Path.Combine(folder, "Network.xml");
        File.Copy(Path.Combine(Dir, "Network.xml"), copy);
        NativeHost.Open(HostProject.Load(copy, DeviceLibrary.LoadDefault()));
    }

    public void Dispose()
    {
        Thread.CurrentThread.CurrentCulture = culture;
        Directory.Delete(folder, true);
    }

    private static T Find<T>(Control parent, string name) where T : Control
    {
        // Searches all nested controls. Single throws unless exactly one control has that name.
        return (T)parent.Controls.Find(name, true).Single();
    }

    [Fact]
    public void AutoLabelingChosenAfterTheCentreButtonIsSavedAsAuto()
    {
        LayoutManagerConfig config = new LayoutManagerConfig();
        // Orientation 0 makes the page check the inside-centre button. Choosing auto labelling
        // then saves as orientation 1 with region 4.
        config.labelingSettings.nodeLabelSettings.orientation = 0;
        using (LabelsSettingsControl page = new LabelsSettingsControl())
        {
            page.InitFromConfig(config);
            Assert.True(Find<RadioButton>(page, "radioButton_InsideCenterCenter").Checked);
            Find<RadioButton>(page, "radioButton_autoNodeLabeling").Checked = true;

            page.ApplyToConfig(config);
        }

        Assert.Equal(1, config.labelingSettings.nodeLabelSettings.orientation);
        Assert.Equal(4, config.labelingSettings.nodeLabelSettings.region);
    }

    [Fact]
    public void AnEdgeLabelRegionTheListDoesNotHoldIsKeptWhenTheSettingsAreSaved()
    {
        LayoutManagerConfig config = new LayoutManagerConfig();
        // A region of 0 has no entry in the page's list, yet it must survive loading and saving
        // unchanged.
        config.labelingSettings.edgeLabelSettings.region = 0;
        using (LabelsSettingsControl page = new LabelsSettingsControl())
        {
            page.InitFromConfig(config);
            page.ApplyToConfig(config);
        }

        Assert.Equal(0, config.labelingSettings.edgeLabelSettings.region);
    }

    [Fact]
    public void AFixedPointSavedUnderADecimalCommaIsReadBackUnderADecimalPoint()
    {
        // The value is written under German number formatting and read back under US formatting,
        // so 12.5 and -7.25 must survive the switch.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        string xml = "";
        Assert.True(new PointFixedRegionConstraint(12.5, -7.25).attrsToXml(ref xml));

        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        PointFixedRegionConstraint read = new PointFixedRegionConstraint((Shape)null);
        Assert.True(read.loadFromXml(xml));
        Assert.Equal(12.5, read.X);
        Assert.Equal(-7.25, read.Y);
    }

    [Fact]
    public void ALayoutOfTheDrawingWithoutSettingsEndsAtTheLicenceCheck()
    {
        // With no settings given, processing the drawing returns false.
        Assert.False(new LayoutManager().ProcessDrawing("Campus LAN", null));
    }
}
