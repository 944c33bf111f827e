namespace com.soldetro.util.events
{
	/// <summary>
	/// Marks a listener that is asked before a change and may veto it; TSBaseEventManager hands such
	/// listeners to fireVeto instead of the ordinary notification.
	/// </summary>
	[IKVM.Attributes.Implements(new string[] { "java.util.EventListener" })]
	public interface TSVetoableChangeListener : java.util.EventListener
	{
	}
}
