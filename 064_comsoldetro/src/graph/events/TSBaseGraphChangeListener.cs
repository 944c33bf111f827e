namespace com.soldetro.graph.events
{
	/// <summary>
	/// Common base of the graph change listeners (PrinoVanChangeListener, TSVetoableGraphChangeListener)
	/// that TSEventManager registers on a graph object.
	/// </summary>
	[IKVM.Attributes.Implements(new string[] { "java.util.EventListener" })]
	public interface TSBaseGraphChangeListener : java.util.EventListener
	{
	}
}
