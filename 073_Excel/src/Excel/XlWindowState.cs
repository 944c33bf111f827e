/*
 * Excel window states; Class_Init uses xlMinimized to keep the started Excel out of view.
 */
using System.Runtime.InteropServices;

namespace Excel
{
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Excel.XlWindowState")]
	public enum XlWindowState
	{
		xlMaximized = -4137,
		xlMinimized = -4140,
		xlNormal = -4143
	}
}
