/*
 * A drawing-change listener that is also a TSVetoableChangeListener. Its drawingChanging receives
 * a TSDrawingChangeEvent and, unlike drawingChanged, returns a bool to the caller.
 */
namespace com.soldetro.drawing.events
{
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "com.soldetro.drawing.events.TSBaseDrawingChangeListener", "com.soldetro.util.events.TSVetoableChangeListener" })]
	[global::IKVM.Attributes.SourceFile(null)]
	public interface TSVetoableDrawingChangeListener : global::java.util.EventListener, global::com.soldetro.util.events.TSVetoableChangeListener, global::com.soldetro.drawing.events.TSBaseDrawingChangeListener
	{
		bool drawingChanging(global::com.soldetro.drawing.events.TSDrawingChangeEvent tsdce);
	}
}
