/*
 * Gathers low-level helpers that build, walk, serialize and tear down MFC-, ATL- and GDI+-style
 * structures through raw pointers, plus a few bridges from that native side into managed dialogs
 * and services. Constructor-style helpers fill a block the caller supplies and return the same
 * pointer, so each one pairs with a matching destroy or free helper and owns no memory.
 * Serialization helpers branch on bit 0 of the archive mode, reading when it is set and writing
 * when it is clear, and move element arrays in bounded chunks. The managed bridges look up the
 * current application, project or state first, and return 0 or null without showing anything when
 * that lookup fails.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Builds the key string in place at the start of the node, which the cast treats as the key's
    /// storage, and returns the same pointer so calls can be chained.
    /// </summary>
    internal unsafe static hc.CAssoc* ConstructAssocKey(hc.CAssoc* e, char* key)
    {
        ConstructString((ATL.eh*)e, key);
        return e;
    }

    internal unsafe static gz.CAssoc* ConstructAssocKey(gz.CAssoc* e, char* key)
    {
        ConstructString((ATL.eh*)e, key);
        return e;
    }

    /// <summary>
    /// Pair nodes, like association nodes, keep their key string at offset zero, so the same
    /// in-place string constructor serves both node kinds.
    /// </summary>
    internal unsafe static hc.CPair* ConstructPairKey(hc.CPair* e, char* keyval)
    {
        ConstructString((ATL.eh*)e, keyval);
        return e;
    }

    internal unsafe static gz.CPair* ConstructPairKey(gz.CPair* e, char* keyval)
    {
        ConstructString((ATL.eh*)e, keyval);
        return e;
    }

    /// <summary>
    /// Returns 1 when the stored string equals the pointed-to string and 0 otherwise, because
    /// Convert.ToByte maps true to 1. A null on either side raises an invalid-argument exception
    /// before anything is dereferenced.
    /// </summary>
    internal unsafe static int CompareElements(ATL.eh* pElement1, char** pElement2)
    {
        if (pElement1 is null || pElement2 is null)
        {
            AfxThrowInvalidArgException();
        }
        return System.Convert.ToByte(CompareString(pElement1, *pElement2) == 0);
    }

    /// <summary>
    /// Moves nCount four-byte elements between the buffer and the archive. A zero count with a null
    /// buffer is allowed and does nothing, since both loops are skipped.
    /// </summary>
    internal unsafe static void SerializeElements(CArchive* ar, uint* pElements, int nCount)
    {
        if (nCount != 0 && pElements is null)
        {
            AfxThrowInvalidArgException();
        }
        // Caps each chunk so that the chunk size times 4 bytes still fits in a signed 32-bit
        // count. For nCount 600000000, the first pass moves 536870911 elements (2147483644 bytes)
        // and the second pass moves the remaining 63129089.
        const int Windows_MaxBytesToRead = 536870911; // INT_MAX / 4
        void* pStart = pElements;
        if ((ar->m_nMode & 1) != 0)
        {
            // reading, not writing
            uint nLeft = (uint)nCount;
            while (nLeft > 0)
            {
                // Despite its name, this value counts elements, not bytes; the next line turns it
                // into a byte total.
                uint BytesToRead = (uint)(nLeft < Windows_MaxBytesToRead ? nLeft : Windows_MaxBytesToRead);
                uint byteCount = BytesToRead * 4;
                // A short read means the archive ran out early. It raises an archive exception
                // with code 3, so a partly filled buffer is never returned silently.
                if (ArchiveRead(ar, pStart, byteCount) != byteCount)
                {
                    AfxThrowArchiveException(3, 0);
                }
                nLeft -= BytesToRead;
                // Advances the cursor by the bytes just moved, so the next chunk lands right after
                // the previous one.
                pStart = (byte*)pStart + (BytesToRead * 4);
            }
        }
        else
        {
            // writing, not reading
            uint nLeft = (uint)nCount;
            while (nLeft > 0)
            {
                uint BytesToWrite = (uint)(nLeft < Windows_MaxBytesToRead ? nLeft : Windows_MaxBytesToRead);
                ArchiveWrite(ar, pStart, BytesToWrite * 4);
                nLeft -= BytesToWrite;
                pStart = (byte*)pStart + (BytesToWrite * 4);
            }
        }
    }

    /// <summary>
    /// Returns 1 when the two integers are equal and 0 otherwise; a null pointer raises an
    /// invalid-argument exception first.
    /// </summary>
    internal unsafe static int CompareElements(int* pElement1, int* pElement2)
    {
        if ((pElement1 is null) || (pElement2 is null))
        {
            AfxThrowInvalidArgException();
        }
        return System.Convert.ToByte(*pElement1 == *pElement2);
    }

    /// <summary>
    /// Integer keys are stored directly in the first four bytes of the node, with no separate key
    /// object to construct.
    /// </summary>
    internal unsafe static hd.CPair* ConstructPairKey(hd.CPair* e, int keyval)
    {
        *(int*)e = keyval;
        return e;
    }

    internal unsafe static hd.CAssoc* ConstructAssocKey(hd.CAssoc* e, int key)
    {
        *(int*)e = key;
        return e;
    }

    /// <summary>
    /// Stores newValue through the slot pointer that GetValueAt returns for key.
    /// </summary>
    internal unsafe static void SetAt(hd* e, int key, int newValue)
    {
        int* pElement;
        pElement = GetValueAt(e, key);

        *pElement = newValue;
    }

    /// <summary>
    /// A position is simply the current node pointer. The call moves it to the next node, which is
    /// null after the tail, and returns the address of the current node's data slot, so the caller
    /// can read or replace the stored pointer. A null position raises an invalid-argument
    /// exception, so iteration must end once the position becomes null.
    /// </summary>
    internal unsafe static void** GetNext(CPtrList* e, __POSITION** rPosition)
    {
        CPtrList.CNode* node;
        node = (CPtrList.CNode*)*rPosition;
        if (node is null)
        {
            AfxThrowInvalidArgException();
        }
        *rPosition = (__POSITION*)node->pNext;
        return &node->data;
    }

    /// <summary>
    /// The head node doubles as the first position, so an empty list gives null straight away.
    /// </summary>
    internal unsafe static __POSITION* GetHeadPosition(CPtrList* e)
    {
        return (__POSITION*)e->m_pNodeHead;
    }

    /// <summary>
    /// Locates no node. It returns all bits set as a non-null marker when the map holds entries,
    /// and null when it is empty. For example, with a count of 3, value becomes ~0, which is -1.
    /// </summary>
    internal unsafe static __POSITION* GetStartPosition(CMapStringToString* e)
    {
        int value = 0;
        if (e->m_nCount != 0)
        {
            value = ~value;
        }
        return (__POSITION*)value;
    }

    /// <summary>
    /// Assigns newValue into the string slot that GetValueAt returns for key.
    /// </summary>
    internal unsafe static void SetAt(CMapStringToString* e, char* key, char* newValue)
    {
        AssignString(GetValueAt(e, key), newValue);
    }

    /// <summary>
    /// Walks a string list the same way GetNext walks the pointer list, but returns the string
    /// embedded in the node.
    /// </summary>
    internal unsafe static ATL.eh* GetNext(CStringList* e, __POSITION** rPosition)
    {
        CStringList.CNode* node;
        node = (CStringList.CNode*)*rPosition;
        if (node is null)
        {
            AfxThrowInvalidArgException();
        }
        *rPosition = (__POSITION*)node->pNext;
        return (ATL.eh*)&node->data;
    }

    /// <summary>
    /// Performs the same null check, advance and returned address as GetNext above.
    /// </summary>
    internal unsafe static ATL.eh* GetNextConst(CStringList* e, __POSITION** rPosition)
    {
        CStringList.CNode* node;
        node = (CStringList.CNode*)*rPosition;
        if (node is null)
        {
            AfxThrowInvalidArgException();
        }
        *rPosition = (__POSITION*)node->pNext;
        return (ATL.eh*)&node->data;
    }

    internal unsafe static __POSITION* GetHeadPosition(CStringList* e)
    {
        return (__POSITION*)e->m_pNodeHead;
    }

    /// <summary>
    /// Frees the BSTR but leaves m_str holding the released pointer, so the wrapper must not be
    /// used or freed again afterwards.
    /// </summary>
    internal unsafe static void DestroyComBSTR(ATL.CComBSTR* e)
    {
        SysFreeString(e->m_str);
    }

    /// <summary>
    /// Returns 1 when the list count is zero and 0 otherwise.
    /// </summary>
    internal unsafe static int IsEmpty(CStringList* e)
    {
        return System.Convert.ToByte(e->m_nCount == 0);
    }

    /// <summary>
    /// This placement delete releases nothing, because placement new never allocated anything; the
    /// memory belongs to whoever supplied where.
    /// </summary>
    internal unsafe static void delete(void* pointer, void* where, i.__clr_placement_new_t placement)
    {
    }

    /// <summary>
    /// Element storage starts 8 bytes past the start of the block, just after its header.
    /// </summary>
    internal unsafe static void* GetPlexData(CPlex* e)
    {
        return (byte*)e + 8;
    }

    /// <summary>
    /// Uses the same chunked transfer as the unsigned-element overload, here for signed four-byte
    /// elements; the bytes are copied unchanged.
    /// </summary>
    internal unsafe static void SerializeElements(CArchive* ar, int* pElements, int nCount)
    {
        if (nCount != 0 && pElements is null)
        {
            AfxThrowInvalidArgException();
        }
        const int Windows_MaxBytesToRead = 536870911; // INT_MAX / 4
        void* pStart = pElements;
        if ((ar->m_nMode & 1) != 0)
        {
            // reading, not writing
            uint nLeft = (uint)nCount;
            while (nLeft > 0)
            {
                uint BytesToRead = (uint)(nLeft < Windows_MaxBytesToRead ? nLeft : Windows_MaxBytesToRead);
                uint byteCount = BytesToRead * 4;
                if (ArchiveRead(ar, pStart, byteCount) != byteCount)
                {
                    AfxThrowArchiveException(3, 0);
                }
                nLeft -= BytesToRead;
                pStart = (byte*)pStart + (BytesToRead * 4);
            }
        }
        else
        {
            // writing, not reading
            uint nLeft = (uint)nCount;
            while (nLeft > 0)
            {
                uint BytesToWrite = (uint)(nLeft < Windows_MaxBytesToRead ? nLeft : Windows_MaxBytesToRead);
                ArchiveWrite(ar, pStart, BytesToWrite * 4);
                nLeft -= BytesToWrite;
                pStart = (byte*)pStart + (BytesToWrite * 4);
            }
        }
    }

    /// <summary>
    /// Runs the bounded move and turns its result code into exceptions. Codes 0 and 80 are
    /// accepted, 12 raises a memory exception, and any other code raises an invalid-argument
    /// exception.
    /// </summary>
    internal unsafe static void CheckedMemMove(void* _S1, uint _S1max, void* _S2, uint _N)
    {
        int err = memmove_s(_S1, _S1max, _S2, _N);
        switch (err)
        {
            case 0:
            case 80:
                break;
            case 12:
                {
                    AfxThrowMemoryException();
                    break;
                }

            default:
                {
                    AfxThrowInvalidArgException();
                    break;
                }
        }
    }

    /// <summary>
    /// Ignores the size and returns the address it was given, so construction happens in memory the
    /// caller already owns.
    /// </summary>
    internal unsafe static void* @new(uint _Size, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Inverts the mode and keeps bit 0, giving 1 when the reading bit is clear. For example, mode
    /// 0 gives 1, mode 1 gives 0, and mode 2 gives 1.
    /// </summary>
    internal unsafe static int IsStoring(CArchive* e)
    {
        return ~e->m_nMode & 0x1;
    }

    /// <summary>
    /// Requires exactly nCount bytes; getting fewer raises archive exception code 3.
    /// </summary>
    internal unsafe static void EnsureRead(CArchive* e, void* lpBuf, uint nCount)
    {
        if (ArchiveRead(e, lpBuf, nCount) != nCount)
        {
            AfxThrowArchiveException(3, 0);
        }
    }

    /// <summary>
    /// Each CRect takes 16 bytes, so the cap of 134217727 elements per chunk gives at most
    /// 2147483632 bytes. The same read-check and write loops as the four-byte overloads apply.
    /// </summary>
    internal unsafe static void SerializeElements(CArchive* ar, CRect* pElements, int nCount)
    {
        if (nCount != 0 && pElements is null)
        {
            AfxThrowInvalidArgException();
        }
        const int Windows_MaxBytesToRead = 134217727; // INT_MAX / sizeof(CRect)
        void* pStart = pElements;
        if ((ar->m_nMode & 1) != 0)
        {
            // reading, not writing
            uint nLeft = (uint)nCount;
            while (nLeft > 0)
            {
                uint BytesToRead = (uint)(nLeft < Windows_MaxBytesToRead ? nLeft : Windows_MaxBytesToRead);
                uint byteCount = BytesToRead * 16;
                if (ArchiveRead(ar, pStart, byteCount) != byteCount)
                {
                    AfxThrowArchiveException(3, 0);
                }
                nLeft -= BytesToRead;
                pStart = (byte*)pStart + (BytesToRead * 16);
            }
        }
        else
        {
            // writing, not reading
            uint nLeft = (uint)nCount;
            while (nLeft > 0)
            {
                uint BytesToWrite = (uint)(nLeft < Windows_MaxBytesToRead ? nLeft : Windows_MaxBytesToRead);
                ArchiveWrite(ar, pStart, BytesToWrite * 16);
                nLeft -= BytesToWrite;
                pStart = (byte*)pStart + (BytesToWrite * 16);
            }
        }
    }

    /// <summary>
    /// When storing, it writes the element count and then the elements. When loading, it reads the
    /// count, resizes the array to that count, and then transfers the elements. m_pElements and
    /// m_nSize are read only after the resize, so loading fills the newly sized buffer; reading
    /// them earlier would target the old allocation and size.
    /// </summary>
    internal unsafe static void Serialize(ic* e, CArchive* ar)
    {
        if ((ar->m_nMode & 1) == 0)
        {
            WriteCount(ar, (uint)e->m_nSize);
        }
        else
        {
            uint nOldSize = ReadCount(ar);
            SetSize(e, (int)nOldSize, -1);
        }
        SerializeElements(ar, e->m_pElements, e->m_nSize);
    }

    /// <summary>
    /// Starts the date value at 0.0 with status 0.
    /// </summary>
    internal unsafe static ATL.COleDateTime* ConstructOleDateTime(ATL.COleDateTime* e)
    {
        e->m_dt = 0.0;
        e->m_status = 0;
        return e;
    }

    /// <summary>
    /// The base serialize, validity and dump hooks are empty, so calling them on a plain object has
    /// no effect.
    /// </summary>
    internal unsafe static void SerializeObject(CObject* e, CArchive* ar)
    {
    }

    internal unsafe static void AssertValidObject(CObject* e)
    {
    }

    internal unsafe static void DumpObject(CObject* e, CDumpContext* dc)
    {
    }

    /// <summary>
    /// Returns true only when CompareString returns 0; the result is marshalled as a one-byte
    /// boolean.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringEquals(ATL.eh* str1, char* psz2)
    {
        return CompareString(str1, psz2) == 0;
    }

    /// <summary>
    /// Codes 0 and 80 pass through as the return value, 12 raises a memory exception, and every
    /// other code, including 22 and 34, raises an invalid-argument exception. The return of 0 on
    /// the default branch is reached only if that raise returns.
    /// </summary>
    internal static int AfxCrtErrorCheck(int error)
    {
        switch (error)
        {
            case 0:
            case 80:
                break;
            case 12:
                {
                    AfxThrowMemoryException();
                    break;
                }

            case 22:
            case 34:
                {
                    AfxThrowInvalidArgException();
                    break;
                }

            default:
                {
                    AfxThrowInvalidArgException();
                    return 0;
                }
        }
        return error;
    }

    /// <summary>
    /// Constructing and destroying a plain object changes no memory; the pointer is just handed
    /// back.
    /// </summary>
    internal unsafe static CObject* ConstructObject(CObject* e)
    {
        return e;
    }

    internal unsafe static void DestroyObject(CObject* e)
    {
    }

    /// <summary>
    /// Zeroes all four edges, giving an empty rectangle at the origin.
    /// </summary>
    internal unsafe static CRect* ConstructRect(CRect* e)
    {
        e->left = 0;
        e->top = 0;
        e->right = 0;
        e->bottom = 0;
        return e;
    }

    /// <summary>
    /// Allocates through the single-argument new. FreeMemory is the matching release for blocks
    /// from that overload, as EnsureClrHelper shows when it cleans up.
    /// </summary>
    internal unsafe static void* AllocateMemory(uint nSize)
    {
        return @new(nSize);
    }

    internal unsafe static void FreeMemory(void* p)
    {
        delete(p);
    }

    /// <summary>
    /// Zeroes both extents, like the point constructor below.
    /// </summary>
    internal unsafe static CSize* ConstructSize(CSize* e)
    {
        e->cx = 0;
        e->cy = 0;
        return e;
    }

    internal unsafe static CPoint* ConstructPoint(CPoint* e)
    {
        e->x = 0;
        e->y = 0;
        return e;
    }

    /// <summary>
    /// Placement new for the i marker type returns the given address; the delete overload with the
    /// same marker is its no-op partner.
    /// </summary>
    internal unsafe static void* @new(uint size, void* _Where, i.__clr_placement_new_t placement)
    {
        return _Where;
    }

    /// <summary>
    /// Clears the count, the free list, the tail and the head before the block chain is released.
    /// The nodes live inside those blocks, so no pointer to them may survive the free. No
    /// per-element cleanup runs in this method.
    /// </summary>
    internal unsafe static void RemoveAll(ha* e)
    {
        e->m_nCount = 0;
        e->m_pNodeFree = null;
        e->m_pNodeTail = null;
        e->m_pNodeHead = null;
        FreeDataChain(e->m_pBlocks);
        e->m_pBlocks = null;
    }

    /// <summary>
    /// Transfers the raw four-byte pointer values, not the devices they point to, using the same
    /// chunked loops as the integer overloads.
    /// </summary>
    internal unsafe static void SerializeElements(CArchive* ar, NreDevice** pElements, int nCount)
    {
        if (nCount != 0 && pElements is null)
        {
            AfxThrowInvalidArgException();
        }
        const int Windows_MaxBytesToRead = 536870911; // INT_MAX / 4
        void* pStart = pElements;
        if ((ar->m_nMode & 1) != 0)
        {
            // reading, not writing
            uint nLeft = (uint)nCount;
            while (nLeft > 0)
            {
                uint BytesToRead = (uint)(nLeft < Windows_MaxBytesToRead ? nLeft : Windows_MaxBytesToRead);
                uint byteCount = BytesToRead * 4;
                if (ArchiveRead(ar, pStart, byteCount) != byteCount)
                {
                    AfxThrowArchiveException(3, 0);
                }
                nLeft -= BytesToRead;
                pStart = (byte*)pStart + (BytesToRead * 4);
            }
        }
        else
        {
            // writing, not reading
            uint nLeft = (uint)nCount;
            while (nLeft > 0)
            {
                uint BytesToWrite = (uint)(nLeft < Windows_MaxBytesToRead ? nLeft : Windows_MaxBytesToRead);
                ArchiveWrite(ar, pStart, BytesToWrite * 4);
                nLeft -= BytesToWrite;
                pStart = (byte*)pStart + (BytesToWrite * 4);
            }
        }
    }

    internal unsafe static void delete(void* pointer, void* where, w.__clr_placement_new_t placement)
    {
    }

    /// <summary>
    /// Placement pair for the w marker type: new returns the given address and the matching delete
    /// does nothing.
    /// </summary>
    internal unsafe static void* @new(uint size, void* _Where, w.__clr_placement_new_t placement)
    {
        return _Where;
    }

    /// <summary>
    /// Turns the stored pointer back into its GCHandle, frees it and nulls the field. Each handle
    /// made by ConstructHandle is meant to be freed exactly once this way.
    /// </summary>
    [DebuggerStepThrough()]
    [SecurityCritical]
    internal unsafe static void FreeHandle(yh* e)
    {
        GCHandle handle;
        handle = ((GCHandle)new IntPtr(e->pointer));
        handle.Free();
        e->pointer = null;
    }

    /// <summary>
    /// Allocates a normal GCHandle with no target and keeps its raw value, so the block holds a
    /// live handle until FreeHandle runs.
    /// </summary>
    [DebuggerStepThrough()]
    [SecuritySafeCritical]
    internal unsafe static yh* ConstructHandle(yh* e)
    {
        IntPtr pointer;
        pointer = ((IntPtr)GCHandle.Alloc(null));
        e->pointer = pointer.ToPointer();
        return e;
    }

    /// <summary>
    /// Takes the running application from the module state, casts it to GApp, and returns whatever
    /// its DoMessageBox returns. Here the caption is passed as text.
    /// </summary>
    internal unsafe static int CaneMessageBox(char* lpszText, char* lpszCaption, uint nType, uint nIDHelp)
    {
        GApp* thisApp;
        thisApp = (GApp*)AfxGetModuleState()->m_pCurrentWinApp;
        return DoMessageBox(thisApp, lpszText, lpszCaption, nType, nIDHelp);
    }

    /// <summary>
    /// Same as above, but the caption is given as a resource id.
    /// </summary>
    internal unsafe static int CaneMessageBox(char* lpszText, uint nIDCaption, uint nType, uint nIDHelp)
    {
        GApp* thisApp;
        thisApp = (GApp*)AfxGetModuleState()->m_pCurrentWinApp;
        return DoMessageBox(thisApp, lpszText, nIDCaption, nType, nIDHelp);
    }

    internal unsafe static GApp* GetTheApp()
    {
        return (GApp*)AfxGetModuleState()->m_pCurrentWinApp;
    }

    /// <summary>
    /// The parameterless form starts the application's bar with an argument of 1.
    /// </summary>
    internal unsafe static GProgressDlg* StartProgressBar()
    {
        return StartAppProgressBar((GApp*)AfxGetModuleState()->m_pCurrentWinApp, 1);
    }

    internal unsafe static GProgressDlg* StartProgressBar(char* str, int max)
    {
        // A maximum of 0 is raised to 1 before the bar starts; every other value, including
        // negative ones, passes unchanged.
        if (max == 0)
        {
            max = 1;
        }
        return StartAppProgressBar((GApp*)AfxGetModuleState()->m_pCurrentWinApp, str, max);
    }

    internal unsafe static void EndProgressBar(int bHide)
    {
        EndAppProgressBar((GApp*)AfxGetModuleState()->m_pCurrentWinApp, bHide);
    }

    /// <summary>
    /// These assignment helpers copy the two fields memberwise and return the target, so
    /// assignments can be chained.
    /// </summary>
    [SpecialName]
    internal unsafe static Gdiplus.SizeF* AssignSizeF(Gdiplus.SizeF* e, Gdiplus.SizeF* size)
    {
        e->Width = size->Width;
        e->Height = size->Height;
        return e;
    }

    [SpecialName]
    internal unsafe static Gdiplus.Size* AssignSize(Gdiplus.Size* e, Gdiplus.Size* size)
    {
        e->Width = size->Width;
        e->Height = size->Height;
        return e;
    }

    [SpecialName]
    internal unsafe static Gdiplus.PointF* AssignPointF(Gdiplus.PointF* e, Gdiplus.PointF* point)
    {
        e->X = point->X;
        e->Y = point->Y;
        return e;
    }

    [SpecialName]
    internal unsafe static Gdiplus.Point* AssignPoint(Gdiplus.Point* e, Gdiplus.Point* point)
    {
        e->X = point->X;
        e->Y = point->Y;
        return e;
    }

    /// <summary>
    /// Clears the target handle first, then clones the source's native format into it and keeps the
    /// clone status as lastError. The copy gets its own handle and never shares the source's.
    /// </summary>
    [SpecialName]
    internal unsafe static Gdiplus.StringFormat* CopyStringFormat(Gdiplus.StringFormat* e, Gdiplus.StringFormat* source)
    {
        e->nativeFormat = null;
        e->lastError = GdipCloneStringFormat(source->nativeFormat, &e->nativeFormat);
        return e;
    }

    internal unsafe static void SetNativePath(Gdiplus.GraphicsPath* e, Gdiplus.GpPath* nativePath)
    {
        e->nativePath = nativePath;
    }

    /// <summary>
    /// A non-zero status is recorded and returned. A status of 0 returns 0 and leaves any earlier
    /// lastError in place.
    /// </summary>
    internal unsafe static Gdiplus.Status SetStatus(Gdiplus.GraphicsPath* e, Gdiplus.Status status)
    {
        if (status != 0)
        {
            e->lastError = status;
            return status;
        }
        return 0;
    }

    /// <summary>
    /// Constructs the GDI+ initializer before the DC cache initializer and returns the untouched
    /// pointer.
    /// </summary>
    internal unsafe static ATL.ATLImplementationDetails.CImageStaticInitializer* ConstructImageStaticInitializer(ATL.ATLImplementationDetails.CImageStaticInitializer* e)
    {
        ConstructGdiPlusInitializer();
        ConstructDCCacheInitializer();
        return e;
    }

    /// <summary>
    /// Zeroes the token and the result fields, then sets up the critical section that
    /// ReleaseGDIPlus later locks.
    /// </summary>
    internal unsafe static ATL.CImage.CInitGDIPlus* ConstructInitGDIPlus(ATL.CImage.CInitGDIPlus* e)
    {
        e->m_nGdiplusToken = 0;
        e->hr = 0;
        e->initializeResult = 0;
        int rc = InitializeCriticalSectionHelper(&e->m_cs, 0u, 0u);
        if (rc == 0)
        {
            // Turns the last error into a negative code by keeping its low 16 bits under
            // 0x80070000; for example, error 8 becomes 0x80070008. Values that are zero or already
            // negative as an int are kept as they are.
            uint err = GetLastError();
            int result;
            if ((int)err <= 0)
            {
                result = (int)err;
            }
            else
            {
                result = ((int)err & 0xFFFF) | unchecked((int)0x80070000);
            }
            e->initializeResult = result;
        }
        return e;
    }

    internal unsafe static void DestroyInitGDIPlus(ATL.CImage.CInitGDIPlus* e)
    {
        ReleaseGDIPlus(e);
    }

    /// <summary>
    /// Runs under the critical section, so two concurrent releases cannot both shut down with the
    /// same token. Resetting the token to 0 makes any later call a no-op.
    /// </summary>
    internal unsafe static void ReleaseGDIPlus(ATL.CImage.CInitGDIPlus* e)
    {
        EnterCriticalSection(&e->m_cs);
        uint nGdiPlusToken = (uint)e->m_nGdiplusToken;
        if (nGdiPlusToken != 0)
        {
            GdiplusShutdown(nGdiPlusToken);
        }
        e->m_nGdiplusToken = 0;
        LeaveCriticalSection(&e->m_cs);
    }

    internal unsafe static ATL.CImage.CDCCache* ConstructDCCache(ATL.CImage.CDCCache* e)
    {
        e->m_24bppCache = 0;
        e->m_32bppCache = 0;
        e->m_16bppCache = 0;
        e->m_8bppCache = 0;
        return e;
    }

    /// <summary>
    /// Reads the cache as four consecutive handle slots from its start and deletes each non-zero
    /// one. Slots still zero from ConstructDCCache are skipped, and slots are not reset afterwards.
    /// </summary>
    internal unsafe static void DestroyDCCache(ATL.CImage.CDCCache* e)
    {
        const int DCCacheSize = 4;
        uint* pCache;
        pCache = (uint*)e;
        int idx = 0;
        do
        {
            uint hDC = pCache[idx];
            if (hDC != 0)
            {
                DeleteDC(hDC);
            }
            idx += 1;
        }
        while (idx < DCCacheSize);
    }

    /// <summary>
    /// Creates the shared helper lazily on the first call: a 12-byte block is allocated,
    /// constructed in place and stored in the shared slot. If construction throws, the flag stays
    /// false and the finally block releases the block through FreeMemory while the exception
    /// propagates. A null allocation stores null, so a later call tries again.
    /// </summary>
    internal unsafe static void EnsureClrHelper()
    {
        if (*clrHelperInstance == null)
        {
            NreDXClrHelperImplEx* alloc;
            alloc = (NreDXClrHelperImplEx*)@new(12u);
            NreDXClrHelperImplEx* helper;
            bool constructed = false;
            try
            {
                if (alloc != null)
                {
                    helper = ConstructClrHelper(alloc);
                    constructed = true;
                }
                else
                {
                    helper = null;
                    constructed = true;
                }
            }
            finally
            {
                if (!constructed)
                {
                    ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&FreeMemory), alloc);
                }
            }
            *clrHelperInstance = helper;
        }
    }

    /// <summary>
    /// Shows upload errors on the main frame when there is one, and returns 1 either way.
    /// </summary>
    internal unsafe static int ShowMainFrameUploadErrors()
    {
        CMainFrame* pMainWnd;
        pMainWnd = (CMainFrame*)AfxGetMainWnd();
        if (pMainWnd is not null)
        {
            ShowUploadErrors(pMainWnd);
        }
        return 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool OpenDeviceConfiguration(int devGObjId, ref bool bIsValid)
    {
        return DxAPI.Application.OpenConfiguration(devGObjId, ref bIsValid);
    }

    /// <summary>
    /// A null or empty list returns null and marks nothing. Both VALID and VALID_WITH_WARNING count
    /// as passing.
    /// </summary>
    internal static Dictionary<int, bool> ValidateDevices(List<Solbetia.WpfControls.Model.ValidateConfiguration.ValidateDevice> devices, [MarshalAs(UnmanagedType.U1)]
    bool bModeAggregate, [MarshalAs(UnmanagedType.U1)]
    bool bSilent)
    {
        Dictionary<int, bool> functionReturnValue = default;
        ValidateAllHelper.ValidationResults validateResult;
        if ((devices is not null) && devices.Count > 0)
        {
            Dictionary<int, bool> retVal = new();
            foreach (Solbetia.WpfControls.Model.ValidateConfiguration.ValidateDevice dev in devices)
            {
                int gObId = dev.GraphicsID;
                validateResult = new ValidateAllHelper().ValidateDevice(NreAPI.Device.GetDevice(gObId), bSilent);
                // A project that cannot be opened stops the whole device loop; results gathered so
                // far are still marked and returned.
                if (validateResult == ValidateAllHelper.ValidationResults.UNABLE_TO_OPEN_PROJECT)
                {
                    break;
                }
                bool bFlag = validateResult == 
                    ValidateAllHelper.ValidationResults.VALID || 
                    validateResult == ValidateAllHelper.ValidationResults.VALID_WITH_WARNING;
                // An id that appears twice, including an id listed both as a device and as a
                // consolidated device, keeps its latest result.
                retVal[(int)gObId] = bFlag;
                // Consolidated devices are checked only in aggregate mode, and only when their
                // parent device passed.
                if (bModeAggregate && bFlag)
                {
                    foreach (var consolDevGObjId in dev.ConsolidateObjIds)
                    {
                        validateResult = new ValidateAllHelper().ValidateDevice(NreAPI.Device.GetDevice(consolDevGObjId), bSilent);
                        if (validateResult == ValidateAllHelper.ValidationResults.UNABLE_TO_OPEN_PROJECT)
                        {
                            // This break ends only the consolidated loop; the outer loop goes on
                            // with the next device.
                            break;
                        }
                        bFlag = validateResult == 
                            ValidateAllHelper.ValidationResults.VALID || 
                            validateResult == ValidateAllHelper.ValidationResults.VALID_WITH_WARNING;
                        retVal[(int)consolDevGObjId] = bFlag;
                    }
                }
            }
            // Only ids whose latest result is true are passed on to be marked valid.
            List<int> validDevs = new();
            foreach (int gObjId in retVal.Keys)
            {
                if (retVal[gObjId])
                {
                    validDevs.Add(gObjId);
                }
            }
            new ValidateAllHelper().MarkAllDevicesAsValid(validDevs.ConvertAll(NreAPI.Device.GetDevice));
            functionReturnValue = retVal;
            return functionReturnValue;
        }
        functionReturnValue = null;
        return functionReturnValue;
    }

    /// <summary>
    /// Builds a VLAN manager for the project of objId. If that yields null, it returns 0 without
    /// showing the form; otherwise it shows the port form in the given mode and returns 1.
    /// </summary>
    internal unsafe static int ShowPortsConfig(NreDXClrHelperImplEx* e, NreDXClrHelper.PORTS_CONFIG* config)
    {
        NreAPI.VlanManager vlanMan;
        vlanMan = CreateVlanManager(GetProject((int)config->objId));
        if (vlanMan is null)
        {
            return 0;
        }
        SoldaLin.LinkExpert.PortConfigForm.Show(NreAPI.PortConfig.ConvertToPorts((void*)config->objId, (void*)config->connGObjId), vlanMan, (SoldaLin.LinkExpert.ELinkXpertMode)config->mode);
        return 1;
    }

    internal unsafe static int ShowLinksConfig(NreDXClrHelperImplEx* e, NreDXClrHelper.LINKS_CONFIG* config)
    {
        NreAPI.VlanManager vlanMan;
        // Unlike the ports path, the project here is found from connGObjId, not objId.
        vlanMan = CreateVlanManager(GetProject((int)config->connGObjId));
        if (vlanMan is null)
        {
            return 0;
        }
        SoldaLin.LinkExpert.LinkConfigForm.Show(NreAPI.LinkHelper.ConvertToLinks((void*)config->objId, (void*)config->connGObjId, (void*)config->cloudFlowGObjId), vlanMan, (SoldaLin.LinkExpert.ELinkXpertMode)config->mode);
        return 1;
    }

    /// <summary>
    /// Returns -1 when the state has no project path, 0 when no intermediate state is found, and
    /// otherwise the result of the conflict dialog.
    /// </summary>
    internal unsafe static int ResolveConflicts(NreDXClrHelperImplEx* e, CWnd* pWnd, ElterixCCWIntermidateState* state)
    {
        bool noUploadErrDlg = true;
        LibraryWrapper.UploadManager.ConflictResolutionWrapper crWrapper;
        int retValue = -1;
        uint offset = (uint)state->projectPath;
        if (offset != 0)
        {
            // The intermediate state is looked up 4 bytes past the stored project-path value.
            CCWMediator.IntemidiateState tmpVaribale = GetIntermediateState((zs*)(offset + 4u));
            if (tmpVaribale is not null)
            {
                crWrapper = new();
                crWrapper.IntemidiateState = tmpVaribale;
                crWrapper.Show();
                // Compares the dialog's OK flag with true: OK gives 0, and anything else gives ~0,
                // which is -1 and matches the no-path return.
                retValue = (crWrapper.IsGetDialogResultOk != noUploadErrDlg ? ~0 : 0);
            }
            else
            {
                retValue = 0;
            }
        }
        return retValue;
    }

    /// <summary>
    /// Returns -1 for a null response. IsQuote is tested first, so a response that is both a quote
    /// and an estimate gives 3; an estimate alone gives 2, and anything else gives 1.
    /// </summary>
    internal static NreOrderInfoHelper.NreOrderInfoType GetOrderTypeFromGetConfigSetServiceResponse(BeldeTia.Services.GetConfigSetServiceResponse response)
    {
        if (response is null)
        {
            return (NreOrderInfoHelper.NreOrderInfoType)(-1);
        }
        return (response.IsQuote ? 
            (NreOrderInfoHelper.NreOrderInfoType)3 : (NreOrderInfoHelper.NreOrderInfoType)
            ((response.IsEstimate) ? 2 : 1));
    }

    /// <summary>
    /// Each missing piece (state, path, response or split result) returns 0 before anything is
    /// instantiated.
    /// </summary>
    internal unsafe static int InstantiateConfigSets(NreDXClrHelperImplEx* e, ElterixCCWIntermidateState* pState, CPtrList* NreDeviceList)
    {
        if (pState is null)
        {
            return 0;
        }
        uint offset = (uint)pState->projectPath;
        if (offset == 0)
        {
            return 0;
        }
        // Uses the same 4-byte step past the project-path value as ResolveConflicts.
        BeldeTia.Services.GetConfigSetServiceResponse tmpVaribale = GetConfigSetResponse((yh*)(offset + 4u));
        if (tmpVaribale is null)
        {
            return 0;
        }
        // The response object itself is treated as the sequence of config items and split into
        // groups; both the groups and the response are then passed on.
        IEnumerable<IEnumerable<BeldeTia.ConfigItem>> splitConfigSets = BeldeTia.ConfigCheckServiceOAGI.SplitPayLoad((IEnumerable<BeldeTia.ConfigItem>)tmpVaribale);
        if (splitConfigSets is null)
        {
            return 0;
        }
        return InstantiateConfigFiles(e, tmpVaribale, splitConfigSets, NreDeviceList);
    }
}
