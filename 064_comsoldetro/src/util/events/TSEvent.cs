/*
 * Base event carrying a numeric type, an integer context and an optional data object. SetData
 * links the data back to this event, so the data's own getType and getContext read from its owner.
 * clone copies the object, then clones the data and relinks that clone to the copy. getSource
 * returns a value only for single, non-group events whose data exposes a source.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.runtime;
using java.io;
using java.lang;

namespace com.soldetro.util.events
{
    [Serializable]
    [Implements(new string[] { "java.io.Serializable", "java.lang.Cloneable" })]
    public abstract class TSEvent : java.lang.Object, Cloneable.__Interface, Serializable.__Interface, ISerializable
    {
        // The meaning of the bits is set by subclasses; -1, ANY_CHANGE, is the mask that
        // TSEventManager's two-argument overloads pass.
        private long type;
        private TSEventData data;
        // Defaults to 0 and changes only through SetContext.
        private int context;

        public const long ANY_CHANGE = -1;
        private const long SerialVersion = 1L;

        public virtual TSEventData getData()
        {
            return data;
        }

        public virtual bool isGroupEvent()
        {
            // Decided by the runtime type of the data; null data does not count as a group.
            return data is TSGroupEventData;
        }

        internal virtual void SetContext(int context)
        {
            this.context = context;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void SetData(TSEventData tsed)
        {
            data = tsed;
            // Null data is stored as is, and there is no owner link to update.
            if (tsed != null)
            {
                tsed.SetOwnerEvent(this);
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object clone()
        {
            TSEvent tSEvent;
            try
            {
                // The base clone is shallow, so without the next step the copy would share the
                // data object, whose owner still points at the original.
                tSEvent = (TSEvent)base.clone();
                if (this.getData() != null)
                {
                    tSEvent.SetData((TSEventData)this.getData().clone());
                }
                tSEvent.SetContext(this.getContext());
                tSEvent.SetType(this.getType());
            }
            catch (java.lang.CloneNotSupportedException)
            {
                string message = "Clone not supported";
                throw new TSRuntimeException(message);
            }
            return tSEvent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual object getSource()
        {
            // Returns null for group events and for data that is not a TSBaseSingleEventSource, so
            // callers such as DiscardListener can receive null.
            if (!this.isGroupEvent() && data is TSBaseSingleEventSource)
            {
                return ((TSBaseSingleEventSource)data).getSource();
            }
            return null;
        }

        public virtual long getType()
        {
            return type;
        }

        // Private and called only by clone; otherwise the type is fixed at construction.
        private void SetType(long l)
        {
            type = l;
        }

        public virtual int getContext()
        {
            return context;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal TSEvent()
            : base()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSEvent(long l, TSEventData tsed)
            : base()
        {
            type = l;
            this.SetData(tsed);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            string baseText = base.toString();
            string dataText = this.getData() == null ? "" : this.getData().toString();
            // Capacity is the base text length plus the data text length plus 25 for the labels.
            // For example, texts of 30 and 40 characters give 95. A null base text falls back to
            // 64.
            java.lang.StringBuilder intRef_0000 = new java.lang.StringBuilder(baseText == null ? 64 : (java.lang.String.instancehelper_length(baseText) + java.lang.String.instancehelper_length(dataText) + 25));
            intRef_0000.append(baseText);
            intRef_0000.append(TSSystem.eol);
            intRef_0000.append("\tcontext = ");
            intRef_0000.append(this.getContext());
            intRef_0000.append(TSSystem.eol);
            intRef_0000.append("\tdata = ");
            intRef_0000.append(dataText);
            intRef_0000.append(TSSystem.eol);
            return intRef_0000.toString();
        }

        [HideFromJava]
        public static implicit operator Serializable(TSEvent tSEvent)
        {
            Serializable serializable0;
            serializable0.__n419d09ce27d40ccf8a2fb2a7 = tSEvent;
            return serializable0;
        }

        [HideFromJava]
        public static implicit operator Cloneable(TSEvent tSEvent)
        {
            Cloneable cloneable0;
            cloneable0.__n419d09ce27d40ccf8a2fb2a7 = tSEvent;
            return cloneable0;
        }

        [HideFromJava]
        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Serialization.writeObject(this, info);
        }

        void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
        {
            this.GetObjectData(p0, p1);
        }

        [HideFromJava]
        protected TSEvent(SerializationInfo info, StreamingContext context)
        {
            Serialization.readObject(this, info);
        }
    }
}
