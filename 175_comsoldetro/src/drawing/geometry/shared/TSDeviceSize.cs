/*
 * Holds a width and height in device units, as produced by TSBaseTransform.sizeToDevice. Outside
 * code has no setter, so after construction the values change only through deserialization.
 * Equality compares both values exactly, and toString prints them as width x height. Serialization
 * is handed to the Java serialization bridge in both directions.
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

[Implements(new string[] {"java.io.Serializable"})]
[System.Serializable]
public class TSDeviceSize : 
  Object,
  ISerializable,
  Serializable.__Interface
{
    private double width;
    private double height;
    private const long serialVersion = 1;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSDeviceSize(double d1, double d2)
    {
      this.width = d1;
      this.height = d2;
    }

    public double getHeight() => this.height;

    public double getWidth() => this.width;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSDeviceSize()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSDeviceSize(TSDeviceSize tsds)
    {
      // Reads the source's fields directly, so a null source throws NullReferenceException. This
      // differs from TSDevicePoint's copy constructor, which accepts null.
      this.width = tsds.width;
      this.height = tsds.height;
    }

    public override bool equals(object obj)
    {
      if (obj == (object) this)
        return true;
      // Equal for the same reference or when both values match exactly; a NaN value makes two
      // sizes unequal.
      return obj is TSDeviceSize && ((TSDeviceSize) obj).width == this.width && ((TSDeviceSize) obj).height == this.height;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string toString() => new StringBuilder().append(this.width).append(" x ").append(this.height).toString();

    [HideFromJava]
    public static implicit operator Serializable(TSDeviceSize tsDeviceSize)
    {
      return Serializable.Cast(tsDeviceSize);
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
      // Routes the interface call to the protected virtual method so subclasses can replace the
      // written state.
      this.GetObjectData(p0, p1);
    }

    [HideFromJava]
    protected TSDeviceSize(
      SerializationInfo serializationInfo,
      StreamingContext streamingContext)
    {
      Serialization.readObject((object) this, serializationInfo);
    }
}
