// Stands in for the host's GLink, the line drawn for a link between two device ports, and its end
// points and the devices at its ends. A pointer to it names a Host.HostLink. Compiled into DxAPI.
using System.Drawing;
using Host;

public struct GLink
{
}

internal static unsafe partial class Module1
{
    /// <summary>Moves one end of the link's line (the box of the line grows to hold the new point).</summary>
    internal static bool GLink_SetEndPoint(GLink* link, bool start, PointF point)
    {
        HostLink l = NativeHeap.Get<HostLink>(link);
        if (l == null) return false;
        RectangleF r = HostGraphics.Of(l);
        HostGraphics.Bounds[l] = RectangleF.Union(r, new RectangleF(point, new SizeF(1, 1)));
        return true;
    }

    /// <summary>The device at the start or end of the link.</summary>
    internal static GObj* GLink_GetEndPointObject(GLink* link, bool start)
    {
        HostLink l = NativeHeap.Get<HostLink>(link);
        return l == null ? null : (GObj*)DxClasses.Of(start ? l.From.Device : l.To.Device);
    }
}
