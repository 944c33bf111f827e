namespace com.soldetro.drawing.complexity.events
{
	/// <summary>
	/// Common base of the complexity change listeners (TSComplexityChangeListener,
	/// TSVetoableComplexityChangeListener) that TSDEventManager registers on a graph object.
	/// </summary>
	[IKVM.Attributes.Implements(new string[] { "java.util.EventListener" })]
	public interface TSBaseComplexityChangeListener : java.util.EventListener
	{
	}
}
