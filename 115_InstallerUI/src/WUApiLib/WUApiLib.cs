/*
 * Declares the Windows Update searcher members used to read update history, plus the enums its
 * entries report for operation kind and outcome.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;

namespace WUApiLib
{
    [ComImport]
    [TypeIdentifier]
    [Guid("8F45ABF1-F9AE-4B95-A933-F0F66E5056EA")]
    public interface IUpdateSearcher
    {
        /// <summary>
        /// Asks for Count entries starting at startIndex; pair it with GetTotalHistoryCount to page
        /// through the history.
        /// </summary>
        [DispId(1610743819)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IUpdateHistoryEntryCollection QueryHistory([In] int startIndex, [In] int Count);

        [DispId(1610743822)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetTotalHistoryCount();
    }

    /// <summary>
    /// The library and type name let the runtime match this enum to the Windows Update type
    /// library's OperationResultCode.
    /// </summary>
    [TypeIdentifier("b596cc9f-56e5-419e-a622-e01bb457431e", "WUApiLib.OperationResultCode")]
    public enum OperationResultCode
    {
        orcNotStarted = 0,
        orcInProgress = 1,
        orcSucceeded = 2,
        orcSucceededWithErrors = 3,
        orcFailed = 4,
        orcAborted = 5
    }

    [TypeIdentifier("b596cc9f-56e5-419e-a622-e01bb457431e", "WUApiLib.UpdateOperation")]
    public enum UpdateOperation
    {
        uoInstallation = 1,
        uoUninstallation = 2
    }
}
