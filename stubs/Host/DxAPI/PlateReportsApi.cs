// Stands in for the host's PlateReportsApi: whether the Design Center can open. The stand-in has no
// Design Center. Compiled into DxAPI.
internal static class PlateReportsApi
{
    public static bool CanDCOpen()
    {
        return false;
    }
}
