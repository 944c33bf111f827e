using com.soldetro.common;

namespace com.soldetro.service.events
{
	/// <summary>
	/// Listener for changes of the constraint.
	/// </summary>
	public interface TSConstraintChangeListener : java.util.EventListener
	{

		/// <summary>
		/// Indicates that a constraint has changed.
		/// </summary>
		/// <param name="tscce">The event object holding information about the change.</param>
		void constraintChanged(TSConstraintChangeEvent tscce);
	} // TSConstraintChangeListener

}
