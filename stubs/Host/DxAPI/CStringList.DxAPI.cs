// Stands in for MFC's iteration of the host's string containers as DxAPI walks them: a CStringList
// (head at +4; each node: next at +0, its CString at +8) and a CMapStringToString (whose keys name the
// value slots the host keeps for it). Compiled into DxAPI.
using System;
using System.Collections.Generic;
using Host;

internal static unsafe partial class Module1
{
    internal static List<string> CStringList_GetStrings(CStringList* list)
    {
        List<string> strings = new List<string>();
        if (list == null) return strings;
        for (int node = *(int*)((byte*)list + 4); node != 0; node = *(int*)node)
            strings.Add(new string(NativeHeap.Chars(((ATL.ab*)(node + 8))->Handle)));
        return strings;
    }

    internal static List<KeyValuePair<string, string>> CMapStringToString_GetPairs(CMapStringToString* map)
    {
        List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
        Dictionary<string, IntPtr> slots = map == null ? null : NativeHeap.Get<Dictionary<string, IntPtr>>(map);
        if (slots == null) return pairs;
        foreach (KeyValuePair<string, IntPtr> slot in slots)
            pairs.Add(new KeyValuePair<string, string>(slot.Key, new string(NativeHeap.Chars(((ATL.ab*)slot.Value)->Handle))));
        return pairs;
    }
}
