/*
 * Holds a device-space point as two doubles that outside callers can read but not change. Only
 * code inside the assembly or a subclass can change it, through the setters. The default
 * constructor gives (0,0). Equality compares both coordinates exactly.
 */
#nullable disable
using java.lang;
using System.Runtime.CompilerServices;

namespace com.soldetro.drawing.geometry.shared;

public class TSDevicePoint : Object
{
    private double x;
    private double y;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSDevicePoint(double d1, double d2)
    {
      this.x = d1;
      this.y = d2;
    }

    public double getX() => this.x;

    public double getY() => this.y;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSDevicePoint()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSDevicePoint(TSDevicePoint tsdp)
    {
      // A null source leaves the new point at (0,0) instead of throwing.
      if (tsdp == null)
          return;
      this.x = tsdp.x;
      this.y = tsdp.y;
    }

    public override bool equals(object obj)
    {
      if (obj == (object) this)
        return true;
      return obj is TSDevicePoint && ((TSDevicePoint) obj).x == this.x && ((TSDevicePoint) obj).y == this.y;
    }

    protected internal void setX(double d) => this.x = d;

    protected internal void setY(double d) => this.y = d;
}
