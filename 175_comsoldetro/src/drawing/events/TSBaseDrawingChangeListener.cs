namespace com.soldetro.drawing.events
{
	/// <summary>
	/// Common base of the drawing change listeners (TSDrawingChangeListener,
	/// TSVetoableDrawingChangeListener) that TSDEventManager registers on a graph object.
	/// </summary>
	[IKVM.Attributes.Implements(new string[] { "java.util.EventListener" })]
	public interface TSBaseDrawingChangeListener : java.util.EventListener
	{
	}
}
