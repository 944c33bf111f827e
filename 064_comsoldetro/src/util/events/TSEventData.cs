/*
 * Base for event payloads; each payload points back at the event that owns it, so getType and
 * getContext can be read from the data alone. A shared static NullEvent, with type -1 and no data,
 * serves as owner when none is given, so those reads return values instead of failing.
 * TSEvent.SetData sets the link, and clone copies the data with the link as it was.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using ikvm.@internal;
using java.io;
using java.lang;

namespace com.soldetro.util.events
{
    [Serializable]
    [Implements(new string[] { "java.io.Serializable", "java.lang.Cloneable" })]
    public abstract class TSEventData : java.lang.Object, Cloneable.__Interface, Serializable.__Interface, ISerializable
    {
        [Serializable]
        internal class NullEvent : TSEvent
        {
            private const long SerialVersion = 1L;

            /// <summary>
            /// Type -1 and null data, so constructing it never calls SetOwnerEvent on any data.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public NullEvent()
                : base(-1L, (TSEventData)null)
            {
            }

            [HideFromJava]
            protected NullEvent(SerializationInfo info, StreamingContext context) : base(info, context)
            {
            }
        }

        private TSEvent ownerEvent;
        // Assigned by the static constructor before any instance exists, so the default
        // constructor and SetOwnerEvent find it already set.
        private static TSEvent nullEvent;

        private const long SerialVersion = 1L;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        protected internal static void EnsureInitialized()
        {
        }

        internal virtual void SetOwnerEvent(TSEvent tse)
        {
            if (tse != null)
            {
                ownerEvent = tse;
            }
            else
            {
                // A null owner is replaced by nullEvent, so getType then returns -1 and getContext
                // returns 0.
                ownerEvent = nullEvent;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object clone()
        {
            try
            {
                // Shallow copy: the copy keeps the same ownerEvent until TSEvent.clone relinks it
                // to the cloned event.
                return (TSEventData)base.clone();
            }
            catch (CloneNotSupportedException ex)
            {
                // The exception becomes an InternalError carrying the same message.
                throw new InternalError(ex.getMessage());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal TSEventData(TSEvent tse)
            : base()
        {
            ownerEvent = tse;
        }

        // The owner starts as nullEvent and stays so until TSEvent.SetData calls SetOwnerEvent.
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal TSEventData()
            : this(nullEvent)
        {
        }

        public virtual TSEvent getOwnerEvent()
        {
            return ownerEvent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual long getType()
        {
            // Reads through the owner, so the result changes if the data is attached to another
            // event.
            return ownerEvent.getType();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getContext()
        {
            return ownerEvent.getContext();
        }

        static TSEventData()
        {
            nullEvent = new TSEventData.NullEvent();
        }

        [HideFromJava]
        public static implicit operator Serializable(TSEventData eventData)
        {
            Serializable serializable0;
            serializable0.__n419d09ce27d40ccf8a2fb2a7 = eventData;
            return serializable0;
        }

        [HideFromJava]
        public static implicit operator Cloneable(TSEventData eventData)
        {
            Cloneable cloneable0;
            cloneable0.__n419d09ce27d40ccf8a2fb2a7 = eventData;
            return cloneable0;
        }

        [SecurityCritical]
        [HideFromJava]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Serialization.writeObject(this, info);
        }

        void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
        {
            this.GetObjectData(p0, p1);
        }

        [HideFromJava]
        protected TSEventData(SerializationInfo info, StreamingContext context)
        {
            Serialization.readObject(this, info);
        }
    }
}
