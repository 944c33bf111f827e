using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.soldetro.licensing;
using DxAPI;
using Host;
using SynoFen;
using Xunit;
using Application = System.Windows.Forms.Application;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The layout plug-in on a drawing of six linked devices, opened in the host stand-in as the host
/// opens a project (a copy in a temp folder). The plug-in keeps its settings file in the host's
/// folder (Layout/), which each test removes.
/// </summary>
public class SynoFenTests : IDisposable
{
    private static readonly string Dir = Path.GetDirectoryName(typeof(SynoFenTests).Assembly.Location);
    private static readonly string SettingsDir = Path.Combine(HostMainFrame.AppPath, "Layout");
    private readonly string folder = Path.Combine(Path.GetTempPath(), "synofen-" + Guid.NewGuid().ToString("N"));
    private readonly Drawing drawing;

    public SynoFenTests()
    {
        Directory.CreateDirectory(folder);
        string copy = Path.Combine(folder, "Network.xml");
        File.Copy(Path.Combine(Dir, "Network.xml"), copy);
        NativeHost.Open(HostProject.Load(copy, DeviceLibrary.LoadDefault()));
        drawing = Drawing.GetDrawing("Campus LAN");
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
        if (Directory.Exists(SettingsDir)) Directory.Delete(SettingsDir, true);
    }

    private List<Shape> Shapes(params string[] names)
    {
        List<Shape> all = drawing.GetShapeList(Layer.DXAPI_LAYER_FOREGROUND);
        return names.Length == 0 ? all : all.Where(s => names.Contains(s.Name)).ToList();
    }

    [Fact]
    public void ALayoutOfTheDrawingStopsAtTheLicenceCheckAndLeavesTheDevicesWhereTheyAre()
    {
        List<Shape> shapes = Shapes();
        Dictionary<string, RectangleF> before = shapes.OfType<DeviceShape>().ToDictionary(s => s.Name, s => s.PositionF);
        Assert.Equal(6, before.Count);
        Assert.Equal(6, shapes.OfType<LinkShape>().Count());

        // The invoker reports failure only by an exception; the layout manager reports the refusal.
        Assert.True(SynoFenInvoker.InvokeSynoFen(LayoutManagerConfig.LAYOUT_TYPE_HIERARCHICAL, "Campus LAN", shapes, new Rectangle(0, 0, 800, 600)));
        Assert.False(new LayoutManager().ProcessDrawing(drawing, shapes, LayoutManagerConfig.Instance));
        Assert.Equal(before, Shapes().OfType<DeviceShape>().ToDictionary(s => s.Name, s => s.PositionF));
        Assert.Throws<TSLicenseRuntimeException>(() => TSLicenseManager.initTSSLicensing("TS_DEPLOYMENT_LICENSE_PLACE_HOLDER"));

        Assert.False(new LayoutManager().ProcessDrawing("Nowhere", LayoutManagerConfig.Instance));
    }

    /// <summary>
    /// Host Network.xml call SynoFen.dll SynoFen.SynoFenInvoker InvokeSynoFenAdvancedSettings: the host
    /// keeps its loop running while the window is up; the user edits a spacing and saves, which closes it.
    /// </summary>
    [Fact]
    public void TheSettingsWindowEditsTheSettingsThatAreKeptInTheSettingsFile()
    {
        LayoutManagerConfig.Instance.orthogonalSettings.nodeSizeProportionalX = 0.5;
        int shown = 0;
        Timer user = new Timer { Interval = 100 };
        user.Tick += (s, e) =>
        {
            Form form = Application.OpenForms.OfType<SynoFenSettingsForm>().SingleOrDefault(f => f.Visible);
            if (form == null || ++shown < 3) return;
            user.Stop();
            // Asked again while it is up, the invoker brings the same window forward.
            Assert.True(SynoFenInvoker.InvokeSynoFenAdvancedSettings());
            // A node spacing below zero stands for shrinking the devices: a factor of 0.5 shows as -50.
            shown = Find<HScrollBar>(form, "hScrollBarNodesHorzSpacing").Value;
            Find<HScrollBar>(form, "hScrollBarEdgesVertSpacing").Value = 40;
            Find<Button>(form, "buttonSave").PerformClick();
        };
        user.Start();
        Assert.Equal(0, Program.Main(new[] { Path.Combine(folder, "Network.xml"), "call", typeof(SynoFenInvoker).Assembly.Location,
            "SynoFen.SynoFenInvoker", "InvokeSynoFenAdvancedSettings" }));
        user.Dispose();
        Assert.Equal(-50, shown);
        Assert.Empty(Application.OpenForms.OfType<SynoFenSettingsForm>());

        LayoutManagerConfig.OrthogonalSettings saved = LayoutManagerConfig.Instance.orthogonalSettings;
        Assert.Equal(40, saved.edgesVerticalSpacing);
        Assert.Equal(0, saved.nodesHorizontalSpacing);
        Assert.Equal(0.5, saved.nodeSizeProportionalX);

        LayoutManagerConfig.Save();
        string file = Path.Combine(SettingsDir, "LayoutSettings.xml");
        Assert.True(File.Exists(file));
        // The file read back (as the factory defaults the window resets to) holds the same values.
        File.Copy(file, Path.Combine(SettingsDir, "FactoryLayoutSettings.xml"));
        LayoutManagerConfig read = new LayoutManagerConfig();
        read.LoadFactoryDefaults();
        Assert.Equal(40, read.orthogonalSettings.edgesVerticalSpacing);
        Assert.Equal(0.5, read.orthogonalSettings.nodeSizeProportionalX);
        Assert.Equal(LayoutManagerConfig.Instance.hierarchicalSettings.nodesConstVerticalSpacing, read.hierarchicalSettings.nodesConstVerticalSpacing);
    }

    /// <summary>
    /// Host Network.xml call SynoFen.dll SynoFen.SynoFenInvoker InvokeSynoFenAdvancedSettings, run three times: the
    /// host keeps the layout settings as it ends (each run a new host, its settings read anew), so a spacing saved
    /// is shown by the next run, and one changed then cancelled is not kept.
    /// </summary>
    [Fact]
    public void ASavedSpacingIsShownByTheNextRunAndACancelledOneIsNot()
    {
        Settings(45, "buttonSave");
        Assert.Equal(45, Settings(60, "buttonCancel"));
        Assert.Equal(45, Settings(60, "buttonCancel"));
    }

    /// <summary>Runs the settings window through the host: sets the edges' vertical spacing, presses the button; the spacing it showed.</summary>
    private int Settings(int spacing, string button)
    {
        int shown = 0;
        Timer user = new Timer { Interval = 100 };
        user.Tick += (s, e) =>
        {
            Form form = Application.OpenForms.OfType<SynoFenSettingsForm>().SingleOrDefault(f => f.Visible);
            if (form == null) return;
            user.Stop();
            shown = Find<HScrollBar>(form, "hScrollBarEdgesVertSpacing").Value;
            Find<HScrollBar>(form, "hScrollBarEdgesVertSpacing").Value = spacing;
            Find<Button>(form, button).PerformClick();
        };
        user.Start();
        Assert.Equal(0, Program.Main(new[] { Path.Combine(folder, "Network.xml"), "call", typeof(SynoFenInvoker).Assembly.Location,
            "SynoFen.SynoFenInvoker", "InvokeSynoFenAdvancedSettings" }));
        user.Dispose();
        // The next host reads the settings anew.
        typeof(LayoutManagerConfig).GetField("s_layoutConfig", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        return shown;
    }

    private static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true).Single();
    }

    [Fact]
    public void LayoutConstraintsAreKeptOnTheDrawingForTheDevicesTheyHold()
    {
        Shape link = Shapes().OfType<LinkShape>().First();
        List<Shape> aligned = Shapes("Access 1", "Access 2");
        aligned.Add(link);

        Assert.True(LayoutConstraintFactory.AddLayoutConstraint(DxAPILayoutConstraintType.Alignment, drawing, aligned));
        Assert.True(LayoutConstraintFactory.AddLayoutConstraint(DxAPILayoutConstraintType.FixedPoint, drawing, Shapes("Core 1", "Edge")));
        // Links are held by no layout constraint, so a selection of links alone makes none.
        Assert.False(LayoutConstraintFactory.AddLayoutConstraint(DxAPILayoutConstraintType.ClosedGroup, drawing, new List<Shape> { link }));

        List<LayoutConstraint> constraints = LayoutConstraintFactory.GetLayoutConstraints(drawing);
        Assert.Equal(3, constraints.Count);
        AlignmentConstraint alignment = Assert.IsType<AlignmentConstraint>(constraints[0]);
        Assert.Equal(new[] { "Access 1", "Access 2" }, alignment.getShapeList().Select(s => s.Name));
        Assert.Equal(AlignmentConstraint.DEFAULT_ALIGNMENT, alignment.Alignment);

        PointFixedRegionConstraint[] pinned = constraints.Skip(1).Cast<PointFixedRegionConstraint>().ToArray();
        Assert.Equal(new[] { "Core 1", "Edge" }, pinned.Select(p => p.getShape().Name));
        PointF core = pinned[0].getShape().CenterF;
        Assert.Equal(core.X, pinned[0].X, 2);
        Assert.Equal(core.Y, pinned[0].Y, 2);
    }

    /// <summary>
    /// The host's command on the selected shapes (Host Selection.xml call SynoFen.dll
    /// SynoFen.LayoutConstraintFactory AddLayoutConstraint 3 "Campus LAN"): the devices the project
    /// marks selected are the drawing's selection; with none selected no constraint is made.
    /// </summary>
    [Fact]
    public void TheHostAddsAConstraintOnTheSelectedShapes()
    {
        Assert.Contains("Drawing Campus LAN: Alignment constraint on Access 1, Access 2", HostCall("Selection.xml", "3"));
        Drawing selected = Drawing.GetDrawing("Campus LAN");
        Assert.Equal(new[] { "Access 1", "Access 2" }, selected.GetSelectedShapes(selected.ActiveLayer).Select(s => s.Name));
        Assert.Contains("returned False", HostCall("Network.xml", "3"));
    }

    private static string HostCall(string project, string type)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Assert.Equal(0, Program.Main(new[] { Path.Combine(Dir, project), "call", typeof(LayoutConstraintFactory).Assembly.Location,
                "SynoFen.LayoutConstraintFactory", "AddLayoutConstraint", type, "Campus LAN" }));
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
