/*
 * Creates two shared Excel automation objects on first use: an Application and a Global instance
 * built from its COM class ID.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;


namespace CustomReport
{
	[StandardModule]
	sealed class UpgradeSupport
	{
		internal static Excel.Application Application_definst = new Excel.Application();
		internal static Excel.Global ExcelGlobal_definst = (Excel.Global)Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("00020812-0000-0000-C000-000000000046")));
	}
}
