/*
 * A complexity-change listener that is also a TSVetoableChangeListener. Its complexityChanging
 * receives the same TSComplexityChangeEvent type as complexityChanged but returns a bool to the
 * caller.
 */
namespace com.soldetro.drawing.complexity.events
{
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "com.soldetro.drawing.complexity.events.TSBaseComplexityChangeListener", "com.soldetro.util.events.TSVetoableChangeListener" })]
	[global::IKVM.Attributes.SourceFile(null)]
	public interface TSVetoableComplexityChangeListener : global::com.soldetro.drawing.complexity.events.TSBaseComplexityChangeListener, global::java.util.EventListener, global::com.soldetro.util.events.TSVetoableChangeListener
	{
		bool complexityChanging(global::com.soldetro.drawing.complexity.events.TSComplexityChangeEvent tscce);
	}
}
