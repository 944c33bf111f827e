// Stands in for the native host's NXIQueryCriteria (a search in the project, library or favourites).
// The wrappers read it at the 32-bit host's offsets: +4 match value, +8 find-by, +12 search content,
// +16 find-in type, +20 SQL (string), +24 text looked for (string), +60/+64 project flags.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 72)]
public struct NXIQueryCriteria
{
}

/// <summary>Where a search looks (the find-in type at +16).</summary>
public enum SearchType
{
    Library = 0,
    Favorites = 1,
    Project = 2
}
