// Stands in for the host's GDrawing, a drawing (page) of the open project, and the drawing functions
// DxAPI calls (its object lists, moving it under another drawing, the drawing browser). A pointer to
// it names a Host.HostDrawing. Compiled into DxAPI.
using System.Linq;
using Host;

public struct GDrawing
{
}

internal static unsafe partial class Module1
{
    /// <summary>
    /// GObjContainer::GetList: the graphical objects of a drawing in one list: the foreground (and
    /// root) list holds the devices placed on it and the links between them; the background none.
    /// </summary>
    internal static GObjList* GObjContainer_GetList(GObjContainer* container, GListId listId)
    {
        HostDrawing d = NativeHeap.Get<HostDrawing>(container);
        if (d == null) return null;
        object[] items = listId == GListId.LIST_BACKGROUND ? new object[0]
            : d.Root.Sons.Cast<object>().Concat(d.Project.Links.Where(l => d.Root.Sons.Contains(l.From.Device) || d.Root.Sons.Contains(l.To.Device))).ToArray();
        return GObjList.Make(items);
    }

    /// <summary>The run-time class of drawings (NXIDrawing).</summary>
    internal static CRuntimeClass* NXIDrawing_GetThisClass()
    {
        return DxClasses.Ptr(DxClasses.NXIDrawing);
    }

    /// <summary>
    /// Moves a drawing under another one (the stand-in keeps drawings in one list, so the move only
    /// records the new parent); the moved drawing, or null when either is no drawing of the project.
    /// </summary>
    internal static NXIDrawing* NXIDrawing_Move(int flags, NXIDrawing* drawing, ElterixAPI.NXIBaseObject* newParent, int a, int b)
    {
        HostDrawing d = NativeHeap.Get<HostDrawing>(drawing);
        HostDrawing parent = NativeHeap.Get<HostDrawing>(newParent);
        if (d == null || parent == null || d == parent || d.Project != parent.Project) return null;
        HostDrawings.SetParent(d, parent);
        return drawing;
    }

    /// <summary>The drawing browser and the drawings' window extents: the stand-in draws no windows.</summary>
    internal static void dre(int what, int a, int b) { }

    internal static void dre(int what, void* a, void* b) { }

    internal static void dwp(int what) { }

    /// <summary>Viewport and window extents of a drawing view, in logical units.</summary>
    internal static int GetViewportExt() { return 1000; }

    internal static int GetWindowExt() { return 1000; }
}

internal static unsafe partial class Module1
{
    internal static string GDrawing_GetName(GDrawing* drawing)
    {
        HostDrawing d = NativeHeap.Get<HostDrawing>(drawing);
        return d == null ? null : d.Name;
    }

    internal static GDrawing* GDrawing_GetParent(GDrawing* drawing)
    {
        return (GDrawing*)DxClasses.Of(HostDrawings.ParentOf(NativeHeap.Get<HostDrawing>(drawing)));
    }

    /// <summary>The view showing the drawing: only the main frame's active drawing is open in one.</summary>
    internal static GView* GDrawing_GetView(GDrawing* drawing)
    {
        HostMainFrame f = HostMainFrame.Current;
        HostDrawing d = NativeHeap.Get<HostDrawing>(drawing);
        return f != null && d != null && f.ActiveDrawing == d ? (GView*)drawing : null;
    }

    /// <summary>Draws the drawing's devices and links (boxes with names, lines) into a JPEG file.</summary>
    internal static bool GDrawing_WritePreview(GDrawing* drawing, string path)
    {
        HostDrawing d = NativeHeap.Get<HostDrawing>(drawing);
        if (d == null) return false;
        System.Drawing.RectangleF all = new System.Drawing.RectangleF(0, 0, 200, 150);
        foreach (HostDevice dev in d.Root.Sons) all = System.Drawing.RectangleF.Union(all, HostGraphics.Of(dev));
        using (System.Drawing.Bitmap image = new System.Drawing.Bitmap((int)all.Right + 20, (int)all.Bottom + 20))
        using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(image))
        using (System.Drawing.Font font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8))
        {
            g.Clear(System.Drawing.Color.White);
            foreach (HostLink l in d.Project.Links)
            {
                System.Drawing.RectangleF a = HostGraphics.Of(l.From.Device), b = HostGraphics.Of(l.To.Device);
                if (d.Root.Sons.Contains(l.From.Device) && d.Root.Sons.Contains(l.To.Device))
                    g.DrawLine(System.Drawing.Pens.Gray, a.X + a.Width / 2, a.Y + a.Height / 2, b.X + b.Width / 2, b.Y + b.Height / 2);
            }
            foreach (HostDevice dev in d.Root.Sons)
            {
                System.Drawing.RectangleF r = HostGraphics.Of(dev);
                g.FillRectangle(System.Drawing.Brushes.LightSteelBlue, r);
                g.DrawRectangle(System.Drawing.Pens.Black, r.X, r.Y, r.Width, r.Height);
                g.DrawString(dev.Name, font, System.Drawing.Brushes.Black, r);
            }
            image.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
        }
        return true;
    }
}
