/*
 * An event listener with one callback, onLayout, which receives a SynoFenEvent.
 */
namespace com.soldetro.drawing.events
{
	[global::IKVM.Attributes.ImplementsAttribute(new string[] { "java.util.EventListener" })]
	[global::IKVM.Attributes.SourceFile(null)]
	public interface SynoFenEventListener : global::java.util.EventListener
	{
		void onLayout(global::com.soldetro.drawing.events.SynoFenEvent tsle);
	}
}
