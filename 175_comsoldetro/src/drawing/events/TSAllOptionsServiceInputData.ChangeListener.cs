namespace com.soldetro.drawing.events
{
	public partial class TSAllOptionsServiceInputData
	{
		/// <summary>
		/// The listener this input data registers with the graph manager's event manager, for both
		/// graph changes and drawing changes.
		/// </summary>
		public interface IOptionsChangeListener : com.soldetro.graph.events.TSBaseGraphChangeListener, TSBaseDrawingChangeListener, java.util.EventListener
		{
		}
	}
}
