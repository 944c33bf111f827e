/*
 * Creates one Excel.Global COM object when the class is first used and holds it in a shared static
 * field.
 */
using System;

namespace ImportMyLibrary
{
	internal static class UpgradeSupport
	{
		internal static Excel.Global ExcelGlobal_definst = (Excel.Global)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00020812-0000-0000-C000-000000000046")));
	}
}
