/*
 * Listener contract that receives a TSPreferenceChangeEvent through preferenceChanged and extends
 * java.util.EventListener.
 */
using IKVM.Attributes;

namespace com.soldetro.util.events
{
	[Implements(new string[] { "java.util.EventListener" })]
	public interface TSPreferenceChangeListener : global::java.util.EventListener
	{
		void preferenceChanged(TSPreferenceChangeEvent tspce);
	}
}
