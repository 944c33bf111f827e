/*
 * An event carrying TSServiceInputChangeEventData that dispatches itself to listeners.
 * fireNotification casts each listener to TSServiceInputChangeListener and calls
 * serviceInputChanged. getSupportedDispatchListeners reports that listener type, and the cast in
 * fireNotification fails for any other kind of listener.
 */
using System;
using System.Runtime.CompilerServices;

namespace com.soldetro.service.events
{

	[Serializable]
	public class TSServiceInputChangeEvent : com.soldetro.util.events.TSEvent, com.soldetro.util.events.TSEventNotificationDispatch
	{

		private const long serialVersionUID = -7064713039409893469L;
        protected internal static java.lang.Class[] supportedListeners;
        public const long OPTION_SET = 1L;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitializeClass()
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public TSServiceInputChangeEvent(long l, TSServiceInputChangeEventData tssiced) : base(l, tssiced)
		{
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void fireNotification(java.util.EventListener el)
		{
			((TSServiceInputChangeListener)el).serviceInputChanged(this);
		}

		public virtual java.lang.Class[] getSupportedDispatchListeners()
		{
            return supportedListeners;
		}

	    static TSServiceInputChangeEvent()
	    {
	        // The static constructor fills the shared array before any instance or getter uses it.
	        // The getter returns this array itself, not a copy.
	        supportedListeners = new java.lang.Class[] { ikvm.@internal.ClassLiteral<TSServiceInputChangeListener>.Value };
	    }

		protected TSServiceInputChangeEvent(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}

}
