/*
 * Implements a drawing-change listener that does nothing by default and is meant to be subclassed.
 * The event overload turns each incoming event into one or more calls to the per-item data
 * overload. A group event is unpacked into its items, and a single event is passed straight
 * through. Subclasses usually override only the data overload. The event overload then delivers
 * grouped and single changes the same way. Serialization is handed to the Java serialization
 * bridge in both directions.
 */
#nullable disable
using com.soldetro.util.events;
using IKVM.Attributes;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;

namespace com.soldetro.drawing.events;

[System.Serializable]
[Implements(new string[] {"com.soldetro.drawing.events.TSDrawingChangeListener", "java.io.Serializable"})]
public class TSDrawingChangeAdapter : Object, 
    Serializable.__Interface,
    ISerializable,
    TSDrawingChangeListener
{
    private const long serialVersion = 1;

    // Empty by default, so a subclass overrides this overload to react to one change item, whether
    // it arrived alone or inside a group.
    public virtual void drawingChanged(TSDrawingChangeEventData tsdced)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void drawingChanged(TSDrawingChangeEvent tsdce)
    {
        // A group event carries a TSGroupEventData whose list holds the individual items.
        if (tsdce.isGroupEvent())
        {
            // Items are delivered in list order, and each is cast to TSDrawingChangeEventData, so
            // any other element type raises a cast exception partway through the group.
            Iterator iterator = ((TSGroupEventData) tsdce.getData()).getDataList().iterator();
            while (iterator.hasNext())
            {
                this.drawingChanged((TSDrawingChangeEventData) iterator.next());
            }
            // Returning here keeps the group container from also being cast and passed on as if it
            // were a single item.
            return;
        }
        this.drawingChanged((TSDrawingChangeEventData) tsdce.getData());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSDrawingChangeAdapter()
    {
    }

    [HideFromJava]
    public static implicit operator Serializable(TSDrawingChangeAdapter tsDrawingChangeAdapter)
    {
        return Serializable.Cast(tsDrawingChangeAdapter);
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
      this.GetObjectData(p0, p1);
    }

    [HideFromJava]
    protected TSDrawingChangeAdapter(
      SerializationInfo serializationInfo,
      StreamingContext streamingContext)
    {
      Serialization.readObject((object) this, serializationInfo);
    }
}
