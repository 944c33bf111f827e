/*
 * Receives graph change events and hands their data, one PrinoVanChangeEventData at a time, to a
 * graphChanged overload that does nothing here, so a subclass needs to override only that
 * overload. Group events are unpacked into their entries in list order, and single events pass
 * their data directly. Serialization goes through the IKVM helpers, and an implicit conversion
 * wraps the adapter as a java.io.Serializable.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using com.soldetro.util.events;
using IKVM.Attributes;
using java.lang;
using java.util;
#nullable disable

#pragma warning disable 1591

namespace com.soldetro.graph.events
{
  [SourceFile(null)]
  [Implements(new string[] {"com.soldetro.graph.events.PrinoVanChangeListener", "java.io.Serializable"})]
  [System.Serializable]
  public class PrinoVanChangeAdapter : Object, java.io.Serializable.__Interface, ISerializable, EventListener, TSBaseGraphChangeListener, PrinoVanChangeListener
  {
    private const long SerialVersion = -4667248757120524701;

    // Empty hook that the event overload calls once per data item.
    public virtual void graphChanged(PrinoVanChangeEventData _event)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public PrinoVanChangeAdapter()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void graphChanged(PrinoVanChangeEvent tsgce)
    {
      // A group event is assumed to carry TSGroupEventData whose entries are all
      // PrinoVanChangeEventData. Any other entry type fails the cast.
      if (tsgce.isGroupEvent())
      {
        Iterator iterator = ((TSGroupEventData) tsgce.getData()).getDataList().iterator();
        while (iterator.hasNext())
          this.graphChanged((PrinoVanChangeEventData) iterator.next());
      }
      else
        this.graphChanged((PrinoVanChangeEventData) tsgce.getData());
    }

    [HideFromJava]
    public static implicit operator java.io.Serializable(PrinoVanChangeAdapter obj)
    {
      java.io.Serializable serializable1;
      serializable1.__n419d09ce27d40ccf8a2fb2a7 = obj;
      return serializable1;
    }

    [HideFromJava]
    [SecurityCritical]
    protected virtual void GetObjectData(
      System.Runtime.Serialization.SerializationInfo obj,
      System.Runtime.Serialization.StreamingContext obj1)
    {
      // Writes the object's state through IKVM serialization; the deserializing constructor below
      // reads it back with readObject.
      ikvm.@internal.Serialization.writeObject((object) this, obj);
    }

    void ISerializable.GetObjectData(
      System.Runtime.Serialization.SerializationInfo obj,
      System.Runtime.Serialization.StreamingContext obj1)
    {
      this.GetObjectData(obj, obj1);
    }

    [HideFromJava]
    protected PrinoVanChangeAdapter(
      System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context)
    {
      ikvm.@internal.Serialization.readObject((object) this, info);
    }
  }
}
