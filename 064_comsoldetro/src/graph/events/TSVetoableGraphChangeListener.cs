using com.soldetro.common;
using com.soldetro.util.events;

namespace com.soldetro.graph.events
{
	/// <summary>
	/// Interface for notification of changes applying to a graph.
	/// </summary>
	/// <seealso cref="PrinoVanChangeListener"/>
	public interface TSVetoableGraphChangeListener : java.util.EventListener,TSBaseGraphChangeListener,com.soldetro.util.events.TSVetoableChangeListener
	{
		/// <summary>
		/// Indicates that a graph is being changed.
		/// </summary>
		/// <returns> false to veto the change, true to allow it. </returns>
		bool graphChanging(PrinoVanChangeEvent tsgce);
	} // TSVetoableGraphChangeListener

} // com.soldetro.graph.events
