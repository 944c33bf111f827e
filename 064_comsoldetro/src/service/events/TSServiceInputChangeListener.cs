using com.soldetro.common;

namespace com.soldetro.service.events
{
	/// <summary>
	/// Listener for changes to a service input.
	/// </summary>
	public interface TSServiceInputChangeListener : java.util.EventListener
	{

		/// <summary>
		/// Indicates that a service input option has changed.
		/// </summary>
		/// <param name="tssice">The event object holding information about the change.</param>
		void serviceInputChanged(TSServiceInputChangeEvent tssice);
	} // TSServiceInputChangeListener

}
