/*
 * Copies the host's native string map and string list into managed collections the caller
 * supplies, clearing each one first so it ends holding only the source's contents.
 */
using System.Collections.Generic;

namespace DxAPI
{
	/// <summary>The other half of NreDXClrHelperImpl: the host's string containers as managed ones.</summary>
	unsafe public partial class NreDXClrHelperImpl
	{
		public static void helGetManagedCStringMap(CMapStringToString* srcMap, Dictionary<string, string> destDict)
		{
			destDict.Clear();
			foreach (KeyValuePair<string, string> pair in Module1.CMapStringToString_GetPairs(srcMap))
			{
				// The indexer rather than Add means a key seen twice keeps its last value instead
				// of throwing.
				destDict[pair.Key] = pair.Value;
			}
		}

		public static void helGetStringListManagedType(CStringList* srcList, List<string> destList)
		{
			destList.Clear();
			destList.AddRange(Module1.CStringList_GetStrings(srcList));
		}
	}
}
