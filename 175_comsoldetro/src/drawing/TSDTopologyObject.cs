namespace com.soldetro.drawing
{
	/// <summary>
	/// Marks the drawing objects that take part in the graph topology: nodes, edges and
	/// connectors.
	/// </summary>
	public interface TSDTopologyObject
	{
	}
}
