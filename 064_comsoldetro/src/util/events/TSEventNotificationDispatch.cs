/*
 * Contract for firing a notification at a listener and listing the listener classes it supports.
 */
using IKVM.Attributes;

namespace com.soldetro.util.events
{
	public interface TSEventNotificationDispatch
	{
		void fireNotification(global::java.util.EventListener el);

		global::java.lang.Class[] getSupportedDispatchListeners();
	}
}
