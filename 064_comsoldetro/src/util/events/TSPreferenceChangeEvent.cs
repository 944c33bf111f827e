/*
 * Event that carries one preference change and dispatches itself to TSPreferenceChangeListener
 * instances. The static constructor sets the supported listener list to that single interface, and
 * fireNotification calls the listener's event overload with this event.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using com.soldetro.util.events;
using java.util;

namespace com.soldetro.util.events
{
    ///
    [Serializable]
    [Implements(new string[] {"com.soldetro.util.events.TSEventNotificationDispatch"})]
    public class TSPreferenceChangeEvent : TSEvent, TSEventNotificationDispatch
    {
        // Shared by all instances and returned unchanged by getSupportedDispatchListeners, so
        // editing its contents affects every event.
        protected internal static java.lang.Class[] supportedListeners;
        public const long PREFERENCE_CHANGED = 1L;

        static TSPreferenceChangeEvent()
        {
            java.lang.Class[] listeners = new java.lang.Class[] {ikvm.@internal.ClassLiteral<TSPreferenceChangeListener>.Value};
            TSPreferenceChangeEvent.supportedListeners = listeners;
        }

        // Empty, but calling it runs the static constructor first, so supportedListeners is set
        // before use.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitializeEvent()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSPreferenceChangeEvent(long l, TSPreferenceChangeEventData tspced) : base(l, tspced)
        {
        }

        // A listener of another type causes a cast failure rather than being ignored.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void fireNotification(java.util.EventListener el)
        {
            ((TSPreferenceChangeListener)el).preferenceChanged(this);
        }

        public virtual java.lang.Class[] getSupportedDispatchListeners()
        {
            return TSPreferenceChangeEvent.supportedListeners;
        }

        // Uses type 1, the same value as PREFERENCE_CHANGED.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSPreferenceChangeEvent(TSPreferenceChangeEventData tspced) : base(1L, tspced)
        {
        }

        [HideFromJava]
        protected TSPreferenceChangeEvent(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
