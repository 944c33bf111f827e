/*
 * Holds shared default instances created when the class is first used: a document object, plus one
 * Word and one Excel COM object, each created from a CLSID and cast to that application's Global
 * interface.
 */
using System;
using System.Runtime.InteropServices;
using ELTERIXDocument = privaZa.elterixDocument;

namespace garnoLin
{
	internal static class UpgradeSupport
	{
		internal static ELTERIXDocument ELTERIXDocument_definst = new ELTERIXDocument();

		internal static Microsoft.Office.Interop.Word.Global WordGlobal_definst = (Microsoft.Office.Interop.Word.Global)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("000209F0-0000-0000-C000-000000000046")));

		internal static Microsoft.Office.Interop.Excel.Global ExcelGlobal_definst = (Microsoft.Office.Interop.Excel.Global)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00020812-0000-0000-C000-000000000046")));
	}
}
