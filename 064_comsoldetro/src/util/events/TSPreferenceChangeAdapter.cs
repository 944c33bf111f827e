/*
 * Adapter for preference change listeners that turns each event into one call per change record,
 * so subclasses override only the data overload. A single event passes its data straight through,
 * and a group event passes each item of its data list in list order. The data overload does
 * nothing by default. Serialization copies state through the runtime's object stream helpers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using com.soldetro.util.events;
using java.io;
using java.util;

namespace com.soldetro.util.events
{
    ///
    [Implements(new string[] {"com.soldetro.util.events.TSPreferenceChangeListener", "java.io.Serializable"})]
    [Serializable]
    public class TSPreferenceChangeAdapter : java.lang.Object, TSPreferenceChangeListener, Serializable.__Interface, ISerializable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSPreferenceChangeAdapter()
        {
        }

        // Empty hook called once per change; override this rather than the event overload to
        // receive both single and grouped changes.
        public virtual void preferenceChanged(TSPreferenceChangeEventData tspced)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void preferenceChanged(TSPreferenceChangeEvent tspce)
        {
            // Group data must hold only TSPreferenceChangeEventData items; otherwise the cast
            // fails partway through the loop, after earlier items were already delivered.
            if (!tspce.isGroupEvent())
            {
                this.preferenceChanged((TSPreferenceChangeEventData)tspce.getData());
            }
            else
            {
                java.util.Iterator iterator = ((TSGroupEventData)tspce.getData()).getDataList().iterator();
                while (iterator.hasNext())
                {
                    this.preferenceChanged((TSPreferenceChangeEventData)iterator.next());
                }
            }
        }

        [HideFromJava]
        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Writes this object's serializable state into info; the protected constructor below
            // reads it back.
            ikvm.@internal.Serialization.writeObject(this, info);
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        [HideFromJava]
        protected TSPreferenceChangeAdapter(SerializationInfo info, StreamingContext context)
        {
            ikvm.@internal.Serialization.readObject(this, info);
        }
    }
}
