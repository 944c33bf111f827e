/*
 * A complexity-change listener whose complexityChanged receives a TSComplexityChangeEvent and
 * returns nothing. The vetoable variant returns a bool instead; both share
 * TSBaseComplexityChangeListener.
 */
namespace com.soldetro.drawing.complexity.events
{
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "com.soldetro.drawing.complexity.events.TSBaseComplexityChangeListener" })]
	[global::IKVM.Attributes.SourceFile(null)]
	public interface TSComplexityChangeListener : global::com.soldetro.drawing.complexity.events.TSBaseComplexityChangeListener, global::java.util.EventListener
	{
		void complexityChanged(global::com.soldetro.drawing.complexity.events.TSComplexityChangeEvent tscce);
	}
}
