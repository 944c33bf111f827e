/*
 * Event manager restricted to preference change events. Every add and remove call passes the
 * TSPreferenceChangeEvent class held in eventClass to the base manager, and the overloads without
 * a long argument pass -1. Notification checks the types of both the listener and the event before
 * casting. Vetoable delivery is not supported: fireVeto throws for any input.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using com.soldetro.util.events;
using com.soldetro.util.preference;

namespace com.soldetro.util.events
{
    ///
    [Serializable]
    public class TSPreferenceEventManager : TSBaseEventManager
    {
        /// <summary>
        /// Set once by the static constructor and used for registration, listener bookkeeping and
        /// default event class registration.
        /// </summary>
        private static java.lang.Class eventClass;

        static TSPreferenceEventManager()
        {
            java.lang.Class changeEventClass = ikvm.@internal.ClassLiteral<TSPreferenceChangeEvent>.Value;
            TSPreferenceEventManager.eventClass = changeEventClass;
        }

        /// <summary>
        /// Empty, but calling it runs the static constructor, so eventClass is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InitializeManager()
        {
        }

        /// <summary>
        /// The preference data object and the listener are handed to the base manager together with
        /// the preference event class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addPreferenceChangeListener(TSPreferenceData tspd, TSPreferenceChangeListener tspcl, long l)
        {
            this.addListener(tspd, tspcl, l, TSPreferenceEventManager.eventClass);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void removeAllPreferenceChangeListeners(TSPreferenceData tspd, long l)
        {
            this.removeAllListeners(tspd, l, TSPreferenceEventManager.eventClass);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void removePreferenceChangeListener(TSPreferenceData tspd, TSPreferenceChangeListener tspcl, long l)
        {
            this.removeListener(tspd, tspcl, l, TSPreferenceEventManager.eventClass);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TSPreferenceEventManager()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void registerDefaultEventClasses()
        {
            this.registerEventClass(TSPreferenceEventManager.eventClass);
        }

        /// <summary>
        /// Overridden to do nothing, so this manager registers no discardable source.
        /// </summary>
        public override void registerDiscardableEventSource(object obj)
        {
        }

        /// <summary>
        /// Passes -1 as the long argument; the two overloads below do the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void addPreferenceChangeListener(TSPreferenceData tspd, TSPreferenceChangeListener tspcl)
        {
            this.addPreferenceChangeListener(tspd, tspcl, -1L);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void removePreferenceChangeListener(TSPreferenceData tspd, TSPreferenceChangeListener tspcl)
        {
            this.removePreferenceChangeListener(tspd, tspcl, -1L);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void removeAllPreferenceChangeListeners(TSPreferenceData tspd)
        {
            this.removeAllPreferenceChangeListeners(tspd, -1L);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override void fireNotification(java.util.EventListener el, TSEvent tse)
        {
            // Both the listener and the event must match; a mismatch in either raises
            // IllegalArgumentException instead of skipping the listener.
            if (!(el is TSPreferenceChangeListener) || !(tse is TSPreferenceChangeEvent))
            {
                string s = "Wrong event class";
                throw new java.lang.IllegalArgumentException(s);
            }
            else
            {
                ((TSPreferenceChangeListener)el).preferenceChanged((TSPreferenceChangeEvent)tse);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override bool fireVeto(TSVetoableChangeListener tsvcl, TSEvent tse)
        {
            // Always throws, whatever the arguments.
            string s = "Wrong event class";
            throw new java.lang.IllegalArgumentException(s);
        }

        [HideFromJava]
        protected TSPreferenceEventManager(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
