/*
 * Holds a device-space rectangle as an origin plus a width and height, and either extent may be
 * negative. The min, max and center accessors work correctly whatever the signs are. Equality is
 * judged against any TSDeviceRectangle implementation by its four values. Serialization goes
 * through the Java serialization bridge.
 */
#nullable disable
using IKVM.Attributes;
using ikvm.@internal;
using java.io;
using java.lang;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

namespace com.soldetro.drawing.geometry.shared;

[Implements(new string[] {"com.soldetro.drawing.geometry.shared.TSDeviceRectangle"})]
[System.Serializable]
public class TSDeviceRect : 
  Object,
  TSDeviceRectangle,
  ISerializable,
  Serializable.__Interface
{
    protected internal double height;
    protected internal double width;
    protected internal double x;
    protected internal double y;
    private const long serialVersion = 1;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSDeviceRect(double d1, double d2, double d3, double d4)
    {
      this.x = d1;
      this.y = d2;
      this.width = d3;
      this.height = d4;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSDeviceRect(TSDeviceRectangle tsdr) => this.setBounds(tsdr);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual bool equalGeometry(TSDeviceRectangle tsdr)
    {
      // True for the same reference, or when x, y, width and height all match exactly. Two
      // rectangles that cover the same area with opposite signs of extent are not equal.
      return (tsdr != this && (tsdr.getX() != this.x || tsdr.getY() != this.y || tsdr.getWidth() != this.width || tsdr.getHeight() != this.height) ? 0 : 1) != 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void setBounds(TSDeviceRectangle tsdr)
    {
      this.x = tsdr.getX();
      this.y = tsdr.getY();
      this.width = tsdr.getWidth();
      this.height = tsdr.getHeight();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSDeviceRect()
    {
    }

    public virtual void setBounds(double d1, double d2, double d3, double d4)
    {
      this.x = d1;
      this.y = d2;
      this.width = d3;
      this.height = d4;
    }

    // Stays correct with a negative extent: x 10 and width -4 give a center of 8.
    public virtual double getCenterX() => this.x + this.width / 2.0;

    public virtual double getCenterY() => this.y + this.height / 2.0;

    public double getX() => this.x;

    public void setX(double d) => this.x = d;

    public double getY() => this.y;

    public void setY(double d) => this.y = d;

    public double getWidth() => this.width;

    public void setWidth(double d) => this.width = d;

    public double getHeight() => this.height;

    public void setHeight(double d) => this.height = d;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual double getMaxX() => Math.max(this.x, this.x + this.width);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual double getMaxY() => Math.max(this.y, this.y + this.height);

    // The smaller of the origin and the far edge is returned, so a negative extent is handled.
    public virtual double getMinX() => Math.min(this.x, this.x + this.width);

    public virtual double getMinY() => Math.min(this.y, this.y + this.height);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool equals(object obj) => obj is TSDeviceRectangle && this.equalGeometry((TSDeviceRectangle) obj);

    [HideFromJava]
    public static implicit operator Serializable(TSDeviceRect tsDeviceRect)
    {
      return Serializable.Cast(tsDeviceRect);
    }

    [SecurityCritical]
    [HideFromJava]
    protected virtual void GetObjectData(
      SerializationInfo serializationInfo,
      StreamingContext streamingContext)
    {
      // State is written through the Java serialization bridge, and the matching protected
      // constructor below reads it back.
      Serialization.writeObject((object) this, serializationInfo);
    }

    void ISerializable.GetObjectData(
      SerializationInfo p0,
      StreamingContext p1)
    {
      this.GetObjectData(p0, p1);
    }

    [HideFromJava]
    protected TSDeviceRect(
      SerializationInfo serializationInfo,
      StreamingContext streamingContext)
    {
      Serialization.readObject((object) this, serializationInfo);
    }
}
