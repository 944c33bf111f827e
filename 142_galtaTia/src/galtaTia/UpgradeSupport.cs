/*
 * Holds one shared elterixReport instance, built during type initialization.
 */
namespace galtaTia
{
	[Microsoft.VisualBasic.CompilerServices.StandardModule]
	internal sealed class UpgradeSupport
	{
		internal static elterixReport elterixReport_definst = new elterixReport();
	}
}
