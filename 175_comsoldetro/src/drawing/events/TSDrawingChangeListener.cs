/*
 * A drawing-change listener whose drawingChanged receives a TSDrawingChangeEvent and returns
 * nothing. It extends TSBaseDrawingChangeListener and the standard event-listener marker.
 */
namespace com.soldetro.drawing.events
{
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "com.soldetro.drawing.events.TSBaseDrawingChangeListener" })]
	[global::IKVM.Attributes.SourceFile(null)]
	public interface TSDrawingChangeListener : global::java.util.EventListener, global::com.soldetro.drawing.events.TSBaseDrawingChangeListener
	{
		void drawingChanged(global::com.soldetro.drawing.events.TSDrawingChangeEvent tsdce);
	}
}
