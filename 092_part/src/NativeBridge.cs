/*
 * Converts raw native function pointers for a result callback and a progress callback into nint
 * handles and passes them to the InitCallbacks methods of three helpers (CLI, Juniper, WMI).
 * Debug-mode switches are exposed for the CLI and Juniper helpers.
 */
using NDClientWrapper;
using NDJuniperHelper;
using ZenriDex;
using System;

internal class NativeBridge
{
    internal static unsafe void InitCliCallbacks(void* onCommandResult, void* onProgress)
    {
        nint resultPtr;
        // No null check is done, so a null pointer is passed on as zero.
        nint progressPtr = new IntPtr(onProgress);
        resultPtr = new IntPtr(onCommandResult);
        // The CLI variant reports nothing back, unlike the Juniper and WMI variants.
        BaseICLiCommandHelper.InitCallbacks(resultPtr, progressPtr);
    }

    internal static void EnableCliDebugMode()
    {
        BaseICLiCommandHelper.EnableDebugMode();
    }

    internal static unsafe bool InitJuniperCallbacks(void* onCommandResult, void* onProgress)
    {
        nint resultPtr;
        nint progressPtr = new IntPtr(onProgress);
        resultPtr = new IntPtr(onCommandResult);
        // Passes the helper's bool result through unchanged.
        return NDJuniperParserCLI.InitCallbacks(resultPtr, progressPtr);
    }

    internal static void EnableJuniperDebugMode()
    {
        NDJuniperParserCLI.EnableDebugMode();
    }

    internal static unsafe bool InitWmiCallbacks(void* onCommandResult, void* onProgress)
    {
        nint resultPtr;
        nint progressPtr = new IntPtr(onProgress);
        resultPtr = new IntPtr(onCommandResult);
        return WmiCommandHelper.InitCallbacks(resultPtr, progressPtr);
    }
}
