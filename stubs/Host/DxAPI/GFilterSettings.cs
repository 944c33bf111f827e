// Stands in for the host's visibility filter settings of drawing views and the global that holds the
// loaded ones (cgi, a 32-bit pointer slot, zero while none are loaded). Compiled into DxAPI.
using Host;

public struct GFilterSettings
{
}

internal static unsafe partial class Module1
{
    private static int* filterSlot;

    internal static int* cgi
    {
        get { return filterSlot != null ? filterSlot : (filterSlot = (int*)NativeHeap.Alloc(4)); }
    }

    /// <summary>GFilterSettings::Cleanup.</summary>
    internal static void GFilterSettings_Cleanup(GFilterSettings* settings) { }
}
