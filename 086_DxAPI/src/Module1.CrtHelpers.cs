/*
 * Helpers that rename DataTable columns for display, do overflow-checked arithmetic and
 * allocation, and turn CRT and COM error codes into exceptions. The methods share no state and can
 * be called in any order. Each arithmetic helper computes in a wider type or checks headroom
 * first; on success it writes through the pointer and returns 0, otherwise it returns one fixed
 * negative code and leaves the destination untouched.
 */
using System;
using System.Data;

internal partial class Module1
{
    // Normalize DataTable column names from backend to UI-friendly headers.
    internal static void FixDataTable(DataTable dt)
    {
        if (dt == null)
            return;

        // Each rename runs only if the source name exists, so tables with any subset of these
        // columns are accepted. Both "Catalog Num" and "CATALOG_NUM" map to "Part Number".
        if (dt.Columns["Catalog Num"] != null)
        {
            dt.Columns["Catalog Num"].ColumnName = "Part Number";
        }
        if (dt.Columns["CATALOG_NUM"] != null)
        {
            dt.Columns["CATALOG_NUM"].ColumnName = "Part Number";
        }
        if (dt.Columns["Shrt. Prod. Descr."] != null)
        {
            dt.Columns["Shrt. Prod. Descr."].ColumnName = "Description";
        }
        if (dt.Columns["Vendor Name"] != null)
        {
            dt.Columns["Vendor Name"].ColumnName = "Vendor";
        }
        if (dt.Columns[".ProjectName"] != null)
        {
            dt.Columns[".ProjectName"].ColumnName = "Project";
        }
        if (dt.Columns[".DxDrawingName"] != null)
        {
            dt.Columns[".DxDrawingName"].ColumnName = "Drawing";
        }
        if (dt.Columns[".ChildComponent"] != null)
        {
            dt.Columns[".ChildComponent"].ColumnName = "Component";
        }
        // The renames above run before this loop, so a column at index 7 or later is already
        // renamed before its dots are replaced. For example, "Qty.Ordered" becomes "Qty_Ordered";
        // the first seven columns keep their dots.
        for (int j = 7; j < dt.Columns.Count; j++)
        {
            DataColumn dataColumn = dt.Columns[j];
            if (dataColumn != null)
            {
                dataColumn.ColumnName = dataColumn.ColumnName.Replace('.', '_');
            }
        }
        dt.AcceptChanges();
    }

    /// <summary>
    /// Codes 0 and 80 are returned unchanged. Code 12 throws a memory exception. Every other code
    /// throws an invalid-argument exception.
    /// </summary>
    internal static int AfxCrtErrorCheck(int error)
    {
        // Map CRT error codes to MFC exceptions
        switch (error)
        {
            case 0:
            case 80:
                return error;
            case 12:
                AfxThrowMemoryException();
                return error;
            case 22:
            case 34:
                AfxThrowInvalidArgException();
                return error;
            default:
                AfxThrowInvalidArgException();
                return 0;
        }
    }

    // Overflow-checked multiplication helpers
    internal static unsafe int MultiplyUInt32Checked(uint* piResult, uint iLeft, uint iRight)
    {
        // Widening to 64 bits keeps the product from wrapping. For example, 65536 * 65536 =
        // 4294967296 exceeds uint.MaxValue, so the error code is returned.
        ulong num = (ulong)iLeft * (ulong)iRight;
        if (num > 0xFFFFFFFFUL)
        {
            return -2147024362;
        }
        *piResult = (uint)num;
        return 0;
    }

    internal static unsafe int MultiplyUInt32CheckedAlt(uint* piResult, uint iLeft, uint iRight)
    {
        ulong num = (ulong)iLeft * (ulong)iRight;
        if (num > 0xFFFFFFFFUL)
        {
            return -2147024362;
        }
        *piResult = (uint)num;
        return 0;
    }

    internal static unsafe void* AllocateCoTaskArray(uint nCount, uint nSize)
    {
        ulong totalSize = (ulong)nCount * (ulong)nSize;
        uint byteCount;
        // On overflow this returns null without calling CoTaskMemAlloc, so a wrapped, too-small
        // size is never requested.
        if (totalSize <= 0xFFFFFFFFUL)
        {
            byteCount = (uint)totalSize;
        }
        else
        {
            return null;
        }
        return CoTaskMemAlloc(byteCount);
    }

    internal static unsafe void RaiseSehException(uint dwExceptionCode, uint dwExceptionFlags)
    {
        RaiseException(dwExceptionCode, dwExceptionFlags, 0u, null);
    }

    internal static unsafe void ValidateStringCopy(void* _S1, uint _S1max, void* _S2, uint _N)
    {
        // The result of memcpy_s goes through the same code mapping as AfxCrtErrorCheck.
        switch (memcpy_s(_S1, _S1max, _S2, _N))
        {
            case 0:
            case 80:
                break;
            case 12:
                AfxThrowMemoryException();
                break;
            case 22:
            case 34:
                AfxThrowInvalidArgException();
                break;
            default:
                AfxThrowInvalidArgException();
                break;
        }
    }

    internal static int _AfxInitManaged() => 0;

    internal static void ThrowIfFailed(int hr)
    {
        // Only negative values are treated as failures; zero and positive values pass silently.
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
    }

    // Overflow-checked addition helpers
    internal static unsafe int TryAddUInt32(uint* ptResult, uint tLeft, uint tRight)
    {
        // Checking headroom avoids computing a wrapped sum. For example, tLeft = 4294967290 leaves
        // 5 of headroom, so tRight = 10 fails.
        if (uint.MaxValue - tLeft < tRight)
        {
            return -2147024362;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    internal static unsafe int TryAddUInt32Checked(uint* ptResult, uint tLeft, uint tRight)
    {
        if (uint.MaxValue - tLeft < tRight)
        {
            return -2147024362;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    internal static unsafe int TryAddInt32(int* ptResult, int tLeft, int tRight)
    {
        // The sum is done in long, so both overflow above int.MaxValue and underflow below
        // int.MinValue are detected.
        if ((long)tLeft + tRight > int.MaxValue || (long)tLeft + tRight < int.MinValue)
        {
            return -2147024362;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    internal static int AlignUp(int n, uint nAlign)
    {
        // This rounds n up to a multiple of nAlign, which holds only when nAlign is a power of
        // two. For example, n = 13 and nAlign = 8 gives (13 + 7) & ~7 = 16, while 16 stays 16.
        return (n + (int)nAlign - 1) & ~((int)nAlign - 1);
    }
}
