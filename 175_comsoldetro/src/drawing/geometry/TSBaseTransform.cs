/*
 * Converts between world coordinates and device coordinates using an independent linear map for
 * each axis. The map is device = round(world * scale + offset), and its inverse world = (device -
 * offset) / scale is applied without rounding. A new transform starts with scales of 1 and offsets
 * of 0. Length and size conversions use the absolute scale, so a negative scale, which flips an
 * axis, still gives positive extents. Any world conversion returns NaN for an axis whose scale is
 * zero. Shift and magnify calls add to or multiply the current values, while the setters replace
 * them.
 */
#nullable disable
using com.soldetro.drawing.geometry.shared;
using com.soldetro.util;
using IKVM.Attributes;
using ikvm.@internal;
using java.io;
using java.lang;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

namespace com.soldetro.drawing.geometry;

[System.Serializable]
[Implements(new string[] {"java.io.Serializable", "java.lang.Cloneable"})]
public class TSBaseTransform : Object,
  Cloneable.__Interface,
  Serializable.__Interface,
  ISerializable
{
    // The scale multiplies the world x before offsetX is added; a negative value mirrors the axis.
    internal double scaleX;
    internal double scaleY;
    internal double offsetX;
    internal double offsetY;
    private const long serialVersion = 1;

    // Takes a world rectangle as left, bottom, right, top. Example: with scaleX 2, offsetX 10,
    // scaleY -2, offsetY 100, the rectangle (0, 0, 5, 10) gives x 10, y round(-20+100)=80, width
    // round(20)-10=10 and height round(100)-80=20.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual TSDeviceRectangle boundsToDevice(
      double d1,
      double d2,
      double d3,
      double d4)
    {
        // Each edge is rounded on its own and the extents are differences of rounded edges, so the
        // result matches the corners pointToDevice would give. The origin is the image of the top
        // edge, and the height comes out positive only when scaleY is negative.
        double num = (double) Math.round(d1 * this.scaleX + this.offsetX);
        return (TSDeviceRectangle) new TSDeviceRect(num, (double) Math.round(d4 * this.scaleY + this.offsetY), (double) Math.round(d3 * this.scaleX + this.offsetX) - num, (double) Math.round(d2 * this.scaleY + this.offsetY) - (double) Math.round(d4 * this.scaleY + this.offsetY));
    }

    public double getOffsetX() => this.offsetX;

    public double getOffsetY() => this.offsetY;

    public double getScaleX() => this.scaleX;

    public double getScaleY() => this.scaleY;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual double heightToWorld(double d)
    {
      // Dividing by the absolute scale keeps a world length positive on a flipped axis: scaleY -4
      // and a height of 8 give 2.
      return this.scaleY != 0.0 ? d / Math.abs(this.scaleY) : double.NaN;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual double heightToWorld(int i)
    {
      return this.scaleY != 0.0 ? (double) i / Math.abs(this.scaleY) : double.NaN;
    }

    // Multiplies rather than replaces, so calls compound: magnifyX(2) applied twice gives four
    // times the starting scale.
    public virtual void magnifyX(double d) => this.scaleX *= d;

    public virtual void magnifyY(double d) => this.scaleY *= d;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual TSDevicePoint pointToDevice(TSConstPoint tscp)
    {
        // Java Math.round rounds halves upward (2.5 to 3, -2.5 to -2), and the whole result is
        // stored back as a double.
        return new TSDevicePoint((double) Math.round(tscp.getX() * this.scaleX + this.offsetX), (double) Math.round(tscp.getY() * this.scaleY + this.offsetY));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual TSConstPoint pointToWorld(TSDevicePoint tsdp)
    {
        TSConstPoint.NoOp();
        // Each axis is converted separately, so only an axis whose scale is zero becomes NaN.
        return new TSConstPoint(this.xToWorld(tsdp.getX()), this.yToWorld(tsdp.getY()));
    }

    public virtual void setScaleX(double d)
    {
      if (this.scaleX != d)
        this.scaleX = d;
    }

    public virtual void setScaleY(double d)
    {
      if (this.scaleY != d)
        this.scaleY = d;
    }

    // Adds to the current offset, so repeated shifts accumulate.
    public virtual void shiftX(double d) => this.offsetX += d;

    public virtual void shiftY(double d) => this.offsetY += d;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual double widthToWorld(double d)
    {
      return this.scaleX != 0.0 ? d / Math.abs(this.scaleX) : double.NaN;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual double widthToWorld(int i)
    {
      return this.scaleX != 0.0 ? (double) i / Math.abs(this.scaleX) : double.NaN;
    }

    public virtual double xToWorld(double d)
    {
      // Exact inverse of xToDevice without rounding, and unlike widthToWorld it keeps the sign:
      // with scaleX 2 and offsetX 10, device 30 maps to world 10.
      return this.scaleX != 0.0 ? (d - this.offsetX) / this.scaleX : double.NaN;
    }

    public virtual double xToWorld(int i)
    {
      return this.scaleX != 0.0 ? ((double) i - this.offsetX) / this.scaleX : double.NaN;
    }

    public virtual double yToWorld(double d)
    {
      return this.scaleY != 0.0 ? (d - this.offsetY) / this.scaleY : double.NaN;
    }

    public virtual double yToWorld(int i)
    {
      // The int is widened to double through the subtraction with offsetY, so this overload gives
      // the same result as the double one.
      return this.scaleY != 0.0 ? (double) (i - this.offsetY) / this.scaleY : double.NaN;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSBaseTransform()
    {
      // Only the scales need setting; the offsets keep their default of 0, which gives the
      // identity map.
      this.setScaleX(1.0);
      this.setScaleY(1.0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual int xToDevice(double d)
    {
      // Rounded the same way as pointToDevice and then narrowed to int.
      return (int) Math.round(d * this.scaleX + this.offsetX);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual int yToDevice(double d)
    {
      return (int) Math.round(d * this.scaleY + this.offsetY);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual TSDevicePoint pointToDevice(double d1, double d2)
    {
        return new TSDevicePoint((double) Math.round(d1 * this.scaleX + this.offsetX), (double) Math.round(d2 * this.scaleY + this.offsetY));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual TSConstPoint pointToWorld(int i1, int i2)
    {
      TSConstPoint.NoOp();
      return new TSConstPoint(this.xToWorld(i1), this.yToWorld(i2));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual int widthToDevice(double d)
    {
      // Uses the absolute scale so that a length stays non-negative for non-negative input on a
      // flipped axis.
      return (int) Math.round(d * Math.abs(this.scaleX));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual int heightToDevice(double d)
    {
      return (int) Math.round(d * Math.abs(this.scaleY));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual TSDeviceSize sizeToDevice(TSConstSize tscs)
    {
        return new TSDeviceSize((double) Math.round(tscs.getWidth() * Math.abs(this.scaleX)), (double) Math.round(tscs.getHeight() * Math.abs(this.scaleY)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual TSDeviceSize sizeToDevice(double d1, double d2)
    {
        return new TSDeviceSize((double) Math.round(d1 * Math.abs(this.scaleX)), (double) Math.round(d2 * Math.abs(this.scaleY)));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual TSDeviceRectangle boundsToDevice(TSConstRect tscr)
    {
      // The arguments are passed in the order left, bottom, right, top, as the four-double
      // overload expects.
      return this.boundsToDevice(tscr.getLeft(), tscr.getBottom(), tscr.getRight(), tscr.getTop());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual int distanceToDevice(TSConstPoint tscp1, TSConstPoint tscp2)
    {
      // Both endpoints are rounded to device points before measuring. For example, points that
      // land on (0,0) and (3,4) give round(5.0)=5.
      TSDevicePoint tsdp = this.pointToDevice(tscp1);
      TSDevicePoint tsp = this.pointToDevice(tscp2);
      double x1 = (double) (tsp.getX() - tsdp.getX());
      double y1 = (double) (tsp.getY() - tsdp.getY());
      return (int) Math.round(Math.sqrt(x1 * x1 + y1 * y1));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual TSConstSize sizeToWorld(TSDeviceSize tsds)
    {
      return new TSConstSize(this.widthToWorld(tsds.getWidth()), this.heightToWorld(tsds.getHeight()));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual TSConstSize sizeToWorld(int i1, int i2)
    {
      return new TSConstSize(this.widthToWorld(i1), this.heightToWorld(i2));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual TSConstRect boundsToWorld(TSDeviceRectangle tsdr)
    {
      TSConstRect.RunStaticInit();
      // Reverses boundsToDevice: the device top y + height maps to the world bottom and y maps to
      // the world top. On a flipped axis this makes bottom smaller than top.
      return new TSConstRect(this.xToWorld(tsdr.getX()), this.yToWorld(tsdr.getY() + tsdr.getHeight()), this.xToWorld(tsdr.getX() + tsdr.getWidth()), this.yToWorld(tsdr.getY()));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual TSConstRect boundsToWorld(int i1, int i2, int i3, int i4)
    {
      TSConstRect.RunStaticInit();
      return new TSConstRect(this.xToWorld(i1), this.yToWorld(i2 + i4), this.xToWorld(i1 + i3), this.yToWorld(i2));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual double distanceToWorld(
      TSDevicePoint tsdp1,
      TSDevicePoint tsdp2)
    {
      // Works in unrounded world values, so a zero scale on either axis makes the distance NaN.
      TSConstPoint tscp = this.pointToWorld(tsdp1);
      TSConstPoint tscp1 = this.pointToWorld(tsdp2);
      double x1 = (double) (tscp1.getX() - tscp.getX());
      double y1 = (double) (tscp1.getY() - tscp.getY());
      return Math.sqrt(x1 * x1 + y1 * y1);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void setScale(double d)
    {
      // Applies the same value to both axes through the per-axis setters, so overrides of those
      // setters are used.
      this.setScaleX(d);
      this.setScaleY(d);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void magnify(double d)
    {
      this.magnifyX(d);
      this.magnifyY(d);
    }

    public virtual void setOffsetX(double d)
    {
      if (this.offsetX != d)
        this.offsetX = d;
    }

    public virtual void setOffsetY(double d)
    {
      if (this.offsetY != d)
        this.offsetY = d;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void shift(double d)
    {
      this.shiftX(d);
      this.shiftY(d);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool equals(object obj)
    {
        // Compares all four values exactly through the other object's getters, so an instance of
        // any subclass with the same values is equal. A NaN field is never equal to anything.
        return obj is TSBaseTransform && (((TSBaseTransform) obj).getScaleX() != this.scaleX || ((TSBaseTransform) obj).getScaleY() != this.scaleY || ((TSBaseTransform) obj).getOffsetX() != this.offsetX || ((TSBaseTransform) obj).getOffsetY() != this.offsetY ? 0 : 1) != 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override int hashCode()
    {
      long scaleXBits = Double.doubleToLongBits(this.scaleX);
      long scaleYBits = Double.doubleToLongBits(this.scaleY);
      long offsetXBits = Double.doubleToLongBits(this.offsetX);
      long offsetYBits = Double.doubleToLongBits(this.offsetY);
      // Each double's bit pattern is folded to an int by XOR of its high and low halves.
      int hash1 = (int) (scaleXBits ^ (long) ((ulong) scaleXBits >> 32));
      int hash2 = (int) (scaleYBits ^ (long) ((ulong) scaleYBits >> 32));
      int hash3 = (int) (offsetXBits ^ (long) ((ulong) offsetXBits >> 32));
      int hash4 = (int) (offsetYBits ^ (long) ((ulong) offsetYBits >> 32));
      // The folded values are combined with unsigned shifts of 8, 16 and 24 bits, so each field
      // lands in different bits.
      return hash1 ^ (int) ((uint) hash2 >> 8) ^ (int) ((uint) hash3 >> 16) ^ (int) ((uint) hash4 >> 24);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string toString()
    {
      StringBuilder builder = new StringBuilder();
      // Produces a block that starts with the class name and a brace, then one tab-indented name =
      // value line per field, with lines separated by TSSystem.eol.
      builder.append(this.getClass().getName()).append(TSSystem.eol).append('{').append(TSSystem.eol);
      builder.append("\tscaleX = ").append(this.scaleX).append(TSSystem.eol);
      builder.append("\tscaleY = ").append(this.scaleY).append(TSSystem.eol);
      builder.append("\toffsetX = ").append(this.offsetX).append(TSSystem.eol);
      builder.append("\toffsetY = ").append(this.offsetY).append(TSSystem.eol);
      builder.append('}');
      return builder.toString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override object clone()
    {
        try
        {
            // The copy is shallow, but all state is four doubles. The class declares Cloneable, so
            // the catch only turns the checked exception into an InternalError.
            return base.clone();
        }
        catch (CloneNotSupportedException ex)
        {
            throw new InternalError(ex.getMessage());
        }
    }

    public virtual void copy(object obj)
    {
      // A non-TSBaseTransform argument raises a cast exception. The fields are copied directly, so
      // overridden setters are not run.
      TSBaseTransform tsBaseTransform = (TSBaseTransform) obj;
      this.scaleX = tsBaseTransform.scaleX;
      this.scaleY = tsBaseTransform.scaleY;
      this.offsetX = tsBaseTransform.offsetX;
      this.offsetY = tsBaseTransform.offsetY;
    }

    [HideFromJava]
    public static implicit operator Serializable(
      TSBaseTransform tsBaseTransform)
    {
      return Serializable.Cast(tsBaseTransform);
    }

    [HideFromJava]
    public static implicit operator Cloneable(
      TSBaseTransform tsBaseTransform)
    {
      return Cloneable.Cast(tsBaseTransform);
    }

    [SecurityCritical]
    [HideFromJava]
    protected virtual void GetObjectData(
      SerializationInfo serializationInfo,
      StreamingContext streamingContext)
    {
      Serialization.writeObject((object) this, serializationInfo);
    }

    void ISerializable.GetObjectData(
      SerializationInfo p0,
      StreamingContext p1)
    {
      // Explicit interface calls are routed to the protected virtual method so that subclasses can
      // change what is written.
      this.GetObjectData(p0, p1);
    }

    [HideFromJava]
    protected TSBaseTransform(
      SerializationInfo serializationInfo,
      StreamingContext streamingContext)
    {
      // State is restored through the Java serialization bridge instead of the normal
      // constructors.
      Serialization.readObject((object) this, serializationInfo);
    }
}
