/*
 * Contract for an event source that can report its parent event source.
 */
using IKVM.Attributes;

namespace com.soldetro.util.events
{
	public interface TSChildEventSource
	{
		object getParentEventSource();
	}
}
