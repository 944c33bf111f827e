using com.soldetro.common;
using com.soldetro.util.events;

namespace com.soldetro.graph.events
{
	/// <summary>
	/// Interface for notification of changes applying to a graph.
	/// </summary>
	public interface PrinoVanChangeListener : java.util.EventListener,TSBaseGraphChangeListener
	{
		/// <summary>
		/// Indicates that a graph has changed.
		/// </summary>
		void graphChanged(PrinoVanChangeEvent tsgce);
	} // PrinoVanChangeListener

} // com.soldetro.graph.events
