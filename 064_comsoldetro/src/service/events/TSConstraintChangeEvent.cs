/*
 * Constraint change event whose type is one of the inserted, removed or changed flags and whose
 * data is a TSConstraintChangeEventData. It delivers itself by calling constraintChanged on the
 * listener. Its supported-listener list, built once in the static constructor, holds only
 * TSConstraintChangeListener, which TSEventManager.fireNotification checks before calling
 * fireNotification here.
 */
using System;
using ikvm.runtime;
using ikvm.@internal;
using com.soldetro.util.events;
using java.io;
using java.util;

namespace com.soldetro.service.events
{
    [Serializable]
    [IKVM.Attributes.ImplementsAttribute(new string[] { "com.soldetro.util.events.TSEventNotificationDispatch" })]
    public class TSConstraintChangeEvent : com.soldetro.util.events.TSEvent, com.soldetro.util.events.TSEventNotificationDispatch
    {
        protected internal static java.lang.Class[] supportedListeners;
        private const long SerialVersion = -8843175621391528833L;
        // TSConstraintManager fires 1 when a constraint is added and 2 when one is removed.
        public const long CONSTRAINT_INSERTED = 1L;
        public const long CONSTRAINT_REMOVED = 2L;
        public const long CONSTRAINT_CHANGED = 4L;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void EnsureInitialized() {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSConstraintChangeEvent(long l, TSConstraintChangeEventData tscced) : base(l, (com.soldetro.util.events.TSEventData)tscced) {
        }
        // The cast relies on the caller having already matched the listener against
        // supportedListeners; any other listener type makes the cast throw.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void fireNotification(java.util.EventListener el) {
            ((TSConstraintChangeListener)(object)el).constraintChanged(this);
        }
        public virtual java.lang.Class[] getSupportedDispatchListeners() {
            // Returns the shared static array itself, so every instance reports the same list.
            return supportedListeners;
        }
        static TSConstraintChangeEvent() {
            supportedListeners = new java.lang.Class[]{ikvm.@internal.ClassLiteral<TSConstraintChangeListener>.Value};
        }
        [IKVM.Attributes.HideFromJavaAttribute]
        protected TSConstraintChangeEvent(System.Runtime.Serialization.SerializationInfo e, System.Runtime.Serialization.StreamingContext f) : base(e, f) {
        }
    }
}
