/*
 * Connects native lists, archives, variants and memory blocks to managed rule objects by reading
 * fixed offsets in raw memory. The list helpers read the word at offset 4 as the head node, 8 as
 * the tail, 12 as the count, 16 as the free-node chain and 20 as the block chain. Each node links
 * to the next through its first word and holds its payload at offset 8. Archive helpers branch on
 * bit 0 of the word at offset 24, where a set bit means loading. Managed objects are reached
 * through GCHandle values stored as 32-bit words.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using ATL;
using NcAPILib;
using NreAPI;
using NXDBINTF;
using NXIBASELib;
using psmisc;
using stdole;

internal static partial class Module1
{
	internal unsafe static void delete(void* pointer, void* place, h.__clr_placement_new_t tag)
	{
	}

	/// <summary>
	/// Placement form that returns _Where unchanged, so the caller supplies the storage and size is
	/// ignored.
	/// </summary>
	internal unsafe static void* @new(uint size, void* _Where, h.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal unsafe static string ToSysStr(char* strParam)
	{
		return new string(strParam);
	}

	internal unsafe static __POSITION* GetLinkHeadPosition(cw* list)
	{
		// Reads the head node pointer at offset 4, which is null for an empty list and then ends a
		// GetNextLink loop at once.
		return (__POSITION*)(*(int*)((nint)list + 4));
	}

	internal unsafe static NreLinkData** GetNextLink(cw* list, __POSITION** rPosition)
	{
		// The position is the current node itself, and its first word is the next node. The
		// position moves forward before the payload address at offset 8 is returned. There is no
		// null check, so the caller must stop once the position becomes null.
		cw.CNode* node = (cw.CNode*)(*(int*)rPosition);
		*(int*)rPosition = *(int*)node;
		return (NreLinkData**)((nint)node + 8);
	}

	internal unsafe static __POSITION* GetMapStartPosition(cx* map)
	{
		int position = 0;
		// Gives all bits set (-1) as a non-null start marker when the count at offset 12 is
		// nonzero, and null when it is zero. For example, a count of 3 gives -1 and a count of 0
		// gives null.
		if (*(int*)((nint)map + 12) != 0)
		{
			position = ~position;
		}
		return (__POSITION*)position;
	}

	internal unsafe static void RemoveAllNodes(cw* list)
	{
		// Walks the node chain without touching any payload, because these elements need no
		// cleanup per node, unlike RemoveAllVariants.
		cw.CNode* node = (cw.CNode*)(*(int*)((nint)list + 4));
		while (node != null)
		{
			node = (cw.CNode*)(*(int*)node);
		}
		*(int*)((nint)list + 12) = 0;
		*(int*)((nint)list + 16) = 0;
		*(int*)((nint)list + 8) = 0;
		*(int*)((nint)list + 4) = 0;
		// The head, tail, count and free fields are reset, and then the block chain at offset 20
		// is released. The chain word is zeroed after that so a later call does not release it
		// again.
		FreeDataChain((void*)(*(int*)((nint)list + 20)));
		*(int*)((nint)list + 20) = 0;
	}

	internal unsafe static void SerializeLinkElements(CArchive* ar, NreLinkData** pElements, int nCount)
	{
		// A null buffer is rejected only when there is something to transfer. A count of 0 with
		// null passes, and neither loop runs.
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		uint remaining = (uint)nCount;
		NreLinkData** lpBuf = pElements;
		// A clear bit 0 means storing, so this branch writes; a set bit falls through to the
		// reading loop.
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			while (remaining > 0u)
			{
				// Chunks are capped at 536870911 elements so that chunk*4 (at most 2147483644
				// bytes) fits in the int used to move the pointer. For example, 10 elements go out
				// in a single 40-byte write.
				uint chunk = (remaining >= 536870911u) ? 536870911u : remaining;
				uint size = chunk * 4u;
				Write(ar, lpBuf, size);
				remaining -= chunk;
				lpBuf = (NreLinkData**)((int)size + (nint)lpBuf);
			}
			return;
		}
		while (remaining > 0u)
		{
			uint chunk = (remaining >= 536870911u) ? 536870911u : remaining;
			uint size = chunk * 4u;
			// A short read means the archive ended early, and it raises an archive exception
			// instead of leaving the buffer partly filled. The return below is reached only if
			// that call comes back.
			if (Read(ar, lpBuf, size) != size)
			{
				AfxThrowArchiveException(3, 0);
				return;
			}
			remaining -= chunk;
			lpBuf = (NreLinkData**)((int)size + (nint)lpBuf);
		}
	}

	internal unsafe static void DumpObject(CObject* obj, CDumpContext* dc)
	{
	}

	internal unsafe static void AssertObjectValid(CObject* obj)
	{
	}

	internal unsafe static void ReadArchiveExact(CArchive* ar, void* lpBuf, uint nCount)
	{
		// Applies the same exact-length rule as the element serializers: any shortfall throws.
		if (Read(ar, lpBuf, nCount) != nCount)
		{
			AfxThrowArchiveException(3, 0);
		}
	}

	internal unsafe static void* @new(uint _Size, void* _Where)
	{
		return _Where;
	}

	internal unsafe static void* GetPlexData(CPlex* plex)
	{
		// The block payload starts 8 bytes past the block's own header.
		return (void*)((nint)plex + 8);
	}

	internal unsafe static void DeleteObject(void* p)
	{
		delete(p);
	}

	internal unsafe static CObject* AsObject(CObject* obj)
	{
		return obj;
	}

	internal unsafe static int IsArchiveStoring(CArchive* ar)
	{
		// The inverse of IsArchiveLoading: it returns 1 when bit 0 at offset 24 is clear and 0
		// when it is set.
		return ~*(int*)((nint)ar + 24) & 1;
	}

	internal unsafe static void SerializeObject(CObject* obj, CArchive* ar)
	{
	}

	internal unsafe static void CheckObject(CObject* obj)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringEquals(ATL.ab* str1, char* psz2)
	{
		// Compare returns 0 for equal text, so this is true only on a match as Compare defines it.
		return Compare(str1, psz2) == 0;
	}

	internal unsafe static int GetVariantListCount(eq* list)
	{
		// Reads the count at offset 12, the word RemoveAllVariants resets to 0.
		return *(int*)((nint)list + 12);
	}

	internal unsafe static ATL.CComVariant* GetVariantListHead(eq* list)
	{
		uint node;
		// An empty list has a null head, which throws rather than returning an address just above
		// zero. Otherwise the variant is the payload at offset 8 of the head node.
		if ((node = (uint)(*(int*)((nint)list + 4))) == 0)
		{
			AfxThrowInvalidArgException();
		}
		return (ATL.CComVariant*)(node + 8u);
	}

	internal unsafe static ATL.CComVariant* GetVariantListTail(eq* list)
	{
		uint node;
		// Works like the head accessor but starts from the tail node stored at offset 8 of the
		// list.
		if ((node = (uint)(*(int*)((nint)list + 8))) == 0)
		{
			AfxThrowInvalidArgException();
		}
		return (ATL.CComVariant*)(node + 8u);
	}

	internal unsafe static void SerializeArrayCount(dw* array, CArchive* ar)
	{
		// Storing writes the count word at offset 4 of the array, and loading overwrites that word
		// in place. Only the count moves here.
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			WriteInt(ar, *(int*)((nint)array + 4));
			return;
		}
		ReadInt(ar, (int*)((nint)array + 4));
	}

	internal unsafe static void RemoveAllNodes(ap* list)
	{
		ap.CNode* node = (ap.CNode*)(*(int*)((nint)list + 4));
		while (node != null)
		{
			node = (ap.CNode*)(*(int*)node);
		}
		*(int*)((nint)list + 12) = 0;
		*(int*)((nint)list + 16) = 0;
		*(int*)((nint)list + 8) = 0;
		*(int*)((nint)list + 4) = 0;
		FreeDataChain((void*)(*(int*)((nint)list + 20)));
		*(int*)((nint)list + 20) = 0;
	}

	internal unsafe static void RemoveAllVariants(eq* list)
	{
		eq.CNode* node = (eq.CNode*)(*(int*)((nint)list + 4));
		while (node != null)
		{
			// Each variant is cleared before the blocks are released, so the strings or interfaces
			// it holds are freed too. This is what sets this method apart from the RemoveAllNodes
			// overloads.
			VariantClear((tagVARIANT*)((nint)node + 8));
			node = (eq.CNode*)(*(int*)node);
		}
		*(int*)((nint)list + 12) = 0;
		*(int*)((nint)list + 16) = 0;
		*(int*)((nint)list + 8) = 0;
		*(int*)((nint)list + 4) = 0;
		FreeDataChain((void*)(*(int*)((nint)list + 20)));
		*(int*)((nint)list + 20) = 0;
	}

	internal unsafe static void SerializeIntElements(CArchive* ar, int* pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		uint remaining = (uint)nCount;
		int* lpBuf = pElements;
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			while (remaining > 0u)
			{
				// Uses the same chunking as the link serializer, with each int taking 4 bytes.
				uint chunk = (remaining >= 536870911u) ? 536870911u : remaining;
				uint size = chunk * 4u;
				Write(ar, lpBuf, size);
				remaining -= chunk;
				lpBuf = (int*)((int)size + (nint)lpBuf);
			}
			return;
		}
		while (remaining > 0u)
		{
			uint chunk = (remaining >= 536870911u) ? 536870911u : remaining;
			uint size = chunk * 4u;
			if (Read(ar, lpBuf, size) != size)
			{
				AfxThrowArchiveException(3, 0);
				return;
			}
			remaining -= chunk;
			lpBuf = (int*)((int)size + (nint)lpBuf);
		}
	}

	internal unsafe static void SerializeVariantElements(CArchive* ar, ATL.CComVariant* pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		uint remaining = (uint)nCount;
		ATL.CComVariant* lpBuf = pElements;
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			while (remaining > 0u)
			{
				// Variants take 16 bytes here, so chunks stop at 134217727 elements, at most
				// 2147483632 bytes per call, which still fits the int pointer step. The bytes are
				// raw, so loading overwrites the destination variants without clearing them first.
				uint chunk = (remaining >= 134217727u) ? 134217727u : remaining;
				uint size = chunk * 16u;
				Write(ar, lpBuf, size);
				remaining -= chunk;
				lpBuf = (ATL.CComVariant*)((int)size + (nint)lpBuf);
			}
			return;
		}
		while (remaining > 0u)
		{
			uint chunk = (remaining >= 134217727u) ? 134217727u : remaining;
			uint size = chunk * 16u;
			if (Read(ar, lpBuf, size) != size)
			{
				AfxThrowArchiveException(3, 0);
				return;
			}
			remaining -= chunk;
			lpBuf = (ATL.CComVariant*)((int)size + (nint)lpBuf);
		}
	}

	internal unsafe static void* DestroyVariant(ATL.CComVariant* variant, uint flags)
	{
		// The variant is always cleared. Bit 0 of flags also frees its 16 bytes, and after that
		// the returned pointer must not be used.
		VariantClear((tagVARIANT*)variant);
		if ((flags & 1u) != 0u)
		{
			delete(variant, 16u);
		}
		return variant;
	}

	internal unsafe static int IsArchiveLoading(CArchive* ar)
	{
		// Returns bit 0 of the mode word at offset 24: 1 for loading, 0 for storing.
		return *(int*)((nint)ar + 24) & 1;
	}

	internal unsafe static int CopyVariant(ATL.CComVariant* variant, tagVARIANT* pSrc)
	{
		// Returns VariantCopy's HRESULT instead of throwing, and a negative value means the copy
		// failed.
		return VariantCopy((tagVARIANT*)variant, pSrc);
	}

	internal unsafe static void CopyVariantOrThrow(ATL.CComVariant* variant, tagVARIANT* pSrc)
	{
		int hr;
		// On failure the destination gets type tag 10, with hr in its value slot at offset 8,
		// before ThrowHResult runs. The destination then holds the failure code rather than
		// leftover data.
		if ((hr = VariantCopy((tagVARIANT*)variant, pSrc)) < 0)
		{
			*(short*)variant = 10;
			*(int*)((nint)variant + 8) = hr;
			ThrowHResult(hr);
		}
	}

	internal unsafe static ATL.CComVariant* AssignVariant(ATL.CComVariant* variant, ATL.CComVariant* varSrc)
	{
		// Self-assignment is skipped because VariantCopy clears the destination first, and here
		// that would also clear the source.
		if (variant != varSrc)
		{
			int hr;
			if ((hr = VariantCopy((tagVARIANT*)variant, (tagVARIANT*)varSrc)) < 0)
			{
				*(short*)variant = 10;
				*(int*)((nint)variant + 8) = hr;
				ThrowHResult(hr);
			}
		}
		return variant;
	}

	internal unsafe static void ClearVariant(ATL.CComVariant* variant)
	{
		VariantClear((tagVARIANT*)variant);
	}

	internal unsafe static ATL._ATL_SAFE_ALLOCA_IMPL.gf* InitSafeAllocator(ATL._ATL_SAFE_ALLOCA_IMPL.gf* allocator)
	{
		*(int*)allocator = 0;
		return allocator;
	}

	internal unsafe static void FreeMemory(void* p)
	{
		free(p);
	}

	internal unsafe static int ClearVariantResult(ATL.CComVariant* variant)
	{
		// The non-throwing counterpart of ClearVariantOrThrow, so the caller has to check the
		// returned HRESULT.
		return VariantClear((tagVARIANT*)variant);
	}

	internal unsafe static void ClearVariantOrThrow(ATL.CComVariant* variant)
	{
		int hr;
		if ((hr = VariantClear((tagVARIANT*)variant)) < 0)
		{
			ThrowHResult(hr);
		}
	}

	internal unsafe static int MultiplyChecked(int* piResult, int iLeft, int iRight)
	{
		// The product is formed in 64 bits. Adding 2^31 then maps the whole int range onto
		// 0..uint.MaxValue. For example, 65536*32768 = 2147483648 becomes 4294967296, which is out
		// of range, so the failure code is returned and *piResult is left unwritten.
		long product = (long)iLeft * (long)iRight;
		if ((ulong)(product + 2147483648L) <= uint.MaxValue)
		{
			*piResult = (int)product;
			return 0;
		}
		return -2147024362;
	}

	internal unsafe static void* AllocateMemory(uint nBytes)
	{
		return malloc(nBytes);
	}

	internal unsafe static int AddChecked(uint* ptResult, uint tLeft, uint tRight)
	{
		// Checks the headroom before adding so the sum cannot wrap. For example, a tLeft of
		// 4294967290 leaves room for 5, so a tRight of 6 fails and *ptResult is not written.
		if (uint.MaxValue - tLeft >= tRight)
		{
			*ptResult = tLeft + tRight;
			return 0;
		}
		return -2147024362;
	}

	internal static uint AddOrThrow(uint tLeft, uint tRight)
	{
		// This stays 0 and is returned only if ThrowHResult comes back after an overflow.
		uint result = 0u;
		if (uint.MaxValue - tLeft >= tRight)
		{
			result = tLeft + tRight;
		}
		else
		{
			ThrowHResult(-2147024362);
		}
		return result;
	}

	internal unsafe static void* GetBufferNodeData(ATL._ATL_SAFE_ALLOCA_IMPL.gf.CAtlSafeAllocBufferNode* node)
	{
		return (void*)((nint)node + 8);
	}

	internal unsafe static void* SafeAllocate(ATL._ATL_SAFE_ALLOCA_IMPL.gf* allocator, uint nRequestedSize)
	{
		sbyte* block;
		// Adds 8 bytes for the link header and throws on overflow. A failed malloc returns null
		// and leaves the chain as it was.
		if ((block = (sbyte*)malloc(AddOrThrow(nRequestedSize, 8u))) != null)
		{
			*((int*)block) = *(int*)allocator;
			*(int*)allocator = (int)block;
			// The new block becomes the chain head, and the caller gets the address just past its
			// header, the same offset GetBufferNodeData uses.
			return block + 8;
		}
		return null;
	}

	internal unsafe static ATL.CComVariant* InitVariantFromString(ATL.CComVariant* variant, sbyte* lpszSrc)
	{
		*(short*)variant = 0;
		// The type tag is zeroed first so that ConstructVariant starts from an empty variant.
		ConstructVariant(variant, lpszSrc);
		return variant;
	}

	internal static uint GetConversionCodePage()
	{
		return 3u;
	}

	internal static int HRESULT_FROM_WIN32(uint x)
	{
		// Zero and negative values pass through unchanged. Positive codes keep their low 16 bits
		// under the 0x8007 prefix, so 5 becomes 0x80070005.
		return (int)(((int)x <= 0) ? x : ((x & 0xFFFF) | 0x80070000u));
	}

	internal unsafe static ATL.IAtlStringMgr* GetStringManager()
	{
		return AfxGetStringManager();
	}

	internal static void ThrowHResult(int hr)
	{
		// This one code goes to the memory exception, and every other code becomes an OLE
		// exception carrying hr.
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}

	internal static void Test(object sender, PropertyChangedEventArgs e)
	{
	}

	[SecuritySafeCritical]
	internal unsafe static BoundEntityCompound GetBoundEntity(BoundEntityHandle* handle)
	{
		// The handle word holds a GCHandle value. The cast throws if the target is of another
		// type, and a null target comes back as null.
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (BoundEntityCompound)gcHandle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static BoundEntityCompound ToBoundEntity(BoundEntityHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		// Performs the same lookup as GetBoundEntity.
		return (BoundEntityCompound)gcHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static BoundEntityHandle* SetBoundEntity(BoundEntityHandle* handle, BoundEntityCompound t)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		// Replaces the target in place while the handle value stays the same, so every holder of
		// this word sees the new object.
		gcHandle.Target = t;
		return handle;
	}

	[SecuritySafeCritical]
	internal unsafe static List<BoundObject> GetBoundObjects(BoundObjectsHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (List<BoundObject>)gcHandle.Target;
	}

	internal unsafe static int IsNodeListEmpty(gl* list)
	{
		// Returns 1 when the count at offset 12 is zero and 0 otherwise.
		return (*(int*)((nint)list + 12) == 0) ? 1 : 0;
	}

	internal unsafe static void RemoveAllNodes(gl* list)
	{
		gl.CNode* node = (gl.CNode*)(*(int*)((nint)list + 4));
		while (node != null)
		{
			node = (gl.CNode*)(*(int*)node);
		}
		*(int*)((nint)list + 12) = 0;
		*(int*)((nint)list + 16) = 0;
		*(int*)((nint)list + 8) = 0;
		*(int*)((nint)list + 4) = 0;
		FreeDataChain((void*)(*(int*)((nint)list + 20)));
		*(int*)((nint)list + 20) = 0;
	}

	/// <summary>
	/// Puts the node back on the free chain at offset 16 by linking it in front of the old free
	/// head, then lowers the count.
	/// </summary>
	internal unsafe static void FreeNode(gl* list, gl.CNode* node)
	{
		*(int*)node = *(int*)((nint)list + 16);
		*(int*)((nint)list + 16) = (int)node;
		*(int*)((nint)list + 12) = *(int*)((nint)list + 12) - 1;
		// When the count reaches 0, for example after freeing the only node, RemoveAllNodes resets
		// the list and releases every block. The node must not be used after that.
		if (*(int*)((nint)list + 12) == 0)
		{
			RemoveAllNodes(list);
		}
	}

	internal unsafe static void SerializeDeviceElements(CArchive* ar, ElterixDevice** pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		uint remaining = (uint)nCount;
		ElterixDevice** lpBuf = pElements;
		if ((*(int*)((nint)ar + 24) & 1) == 0)
		{
			while (remaining > 0u)
			{
				// Device pointers are moved as raw 4-byte values, in the same chunks as the other
				// element serializers.
				uint chunk = (remaining >= 536870911u) ? 536870911u : remaining;
				uint size = chunk * 4u;
				Write(ar, lpBuf, size);
				remaining -= chunk;
				lpBuf = (ElterixDevice**)((int)size + (nint)lpBuf);
			}
			return;
		}
		while (remaining > 0u)
		{
			uint chunk = (remaining >= 536870911u) ? 536870911u : remaining;
			uint size = chunk * 4u;
			if (Read(ar, lpBuf, size) != size)
			{
				AfxThrowArchiveException(3, 0);
				return;
			}
			remaining -= chunk;
			lpBuf = (ElterixDevice**)((int)size + (nint)lpBuf);
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static BoundObjectsHandle* SetBoundObjects(BoundObjectsHandle* handle, List<BoundObject> t)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Target = t;
		return handle;
	}

	internal unsafe static CRuntimeClass* GetClrNreRuleClass()
	{
		return ClrNreRuleClass();
	}

	internal unsafe static ElterixFailureActionCode GetFailureAction(ClrNreRule* rule)
	{
		// The rule's failure action lives in the word at offset 28, the same word SetFailureAction
		// writes.
		return (ElterixFailureActionCode)(*(int*)((nint)rule + 28));
	}

	internal unsafe static void SetFailureAction(ClrNreRule* rule, ElterixFailureActionCode code)
	{
		*(int*)((nint)rule + 28) = (int)code;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsRuleValid(ClrNreRule* rule)
	{
		return true;
	}

	internal unsafe static void NormalizeRuleName(ClrNreRule* rule, ATL.ab* name)
	{
		// Trims the name in place without reading the rule.
		Trim((ATL.am*)name);
	}

	internal unsafe static int GetRuleStatus(ClrNreRule* rule)
	{
		return 0;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeRuleFactoryHandle(RuleFactoryHandle* handle)
	{
		// Frees the managed handle and zeroes the word, so a later lookup fails on the zero value
		// instead of reaching a freed slot.
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Free();
		*(int*)handle = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static RuleFactoryHandle* AllocRuleFactoryHandle(RuleFactoryHandle* handle)
	{
		// Allocates a handle with no target, and the word's target stays null until it is
		// assigned.
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)handle = (int)value;
		return handle;
	}

	internal unsafe static void* Allocate(uint nSize)
	{
		return @new(nSize);
	}

	internal unsafe static void DestroyExceptionPtr(std.exception_ptr* exception)
	{
		__ExceptionPtrDestroy(exception);
	}

	[SpecialName]
	internal unsafe static std.exception_ptr* CopyExceptionPtr(std.exception_ptr* exception, std.exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy(exception, _Rhs);
		return exception;
	}

	internal unsafe static void InitIteratorBase(std._Iterator_base12* iterator, std._Container_base12* _Parent)
	{
		// A null parent leaves the iterator's word null; otherwise the iterator copies the
		// parent's first word.
		if (_Parent != null)
		{
			*(int*)iterator = *(int*)_Parent;
		}
		else
		{
			*(int*)iterator = 0;
		}
	}

	internal unsafe static NreRuleRuntime* CreateRuleRuntime(NreClrRuleCreatorImpl* creator, NreRuleDefinition* pRuleDef, NreDevice* pDevice)
	{
		// Passes the work to the two-argument overload, so the creator is not used.
		return CreateRuleRuntime(pRuleDef, pDevice);
	}

	internal unsafe static Assembly LoadRuleAssembly(NreClrRuleCreatorImpl* creator, string assemblyPath)
	{
		// A null path returns null without touching the cache.
		if (assemblyPath == null)
		{
			return null;
		}
		// The cache is the Hashtable behind the handle at offset 4 of the creator, keyed by the
		// exact path string. Paths that differ only in case or form therefore get separate
		// entries.
		Hashtable hashtable = GetAssemblyCache((AssemblyCacheHandle*)((nint)creator + 4));
		Assembly assembly;
		if ((assembly = (Assembly)hashtable[assemblyPath]) == null)
		{
			// On a miss the assembly is loaded and stored, so later calls with the same path reuse
			// it.
			if ((assembly = Assembly.LoadFrom(assemblyPath)) == null)
			{
				return null;
			}
			hashtable[assemblyPath] = assembly;
		}
		return assembly;
	}

	internal unsafe static void SetDeviceColumns(NreClrRuleCreatorImpl* creator, NreDevice* pDevice, ATL.ab* keyName, CStringList* ColumnsList)
	{
		// An empty list returns early, so no variable is written for the key.
		if (*(int*)((nint)ColumnsList + 12) == 0)
		{
			return;
		}
		Device device = new Device((NXIBase*)pDevice);
		string[] columnNames = new string[*(int*)((nint)ColumnsList + 12)];
		// Walks from the head at offset 4, with the string at offset 8 of each node, so the names
		// fill the array in list order.
		__POSITION* pos = (__POSITION*)(*(int*)((nint)ColumnsList + 4));
		int index = 0;
		while (pos != null)
		{
			CStringList.CNode* pNode = (CStringList.CNode*)pos;
			pos = (__POSITION*)(*(int*)pos);
			columnNames[index] = new string(GetString((ATL.am*)((nint)pNode + 8)));
			index++;
		}
		string key = new string(GetString((ATL.am*)keyName));
		// For example, the list {"A","B"} under the key "Cols" stores the array ["A","B"] on the
		// device.
		device.Variable[key] = columnNames;
	}

	internal unsafe static CObject* CreateClrRuleRuntime()
	{
		ClrRuleRuntime* memory;
		// Allocates 376 bytes for the runtime and returns null if the allocation gives null.
		if ((memory = (ClrRuleRuntime*)@new(376u)) == null)
		{
			return null;
		}
		ClrRuleRuntime* result;
		try
		{
			result = ConstructClrRuleRuntime(memory);
		}
		catch
		{
			// If the constructor throws, the raw block is released through DeleteObject before the
			// exception is rethrown, so the block is not left behind.
			___CxxCallUnwindDelDtor((delegate*<void*, void>)&DeleteObject, memory);
			throw;
		}
		return (CObject*)result;
	}

	internal unsafe static CRuntimeClass* GetClrRuleRuntimeClass()
	{
		return ClrRuleRuntimeClass();
	}

	internal unsafe static int HasErrorStatus(ClrRuleRuntime* runtime)
	{
		int status;
		// Reads the status at offset 360, where both 0 and -1 count as no error. A status of 2,
		// for example, returns 1.
		if ((status = *(int*)((nint)runtime + 360)) != 0 && status != -1)
		{
			return 1;
		}
		return 0;
	}

	internal unsafe static void SetReturnStatus(ClrRuleRuntime* runtime, int retStatus)
	{
		*(int*)((nint)runtime + 360) = retStatus;
	}

	internal unsafe static ElterixFailureActionCode GetFailureAction(ClrRuleRuntime* runtime)
	{
		// The runtime keeps its failure action at offset 364, apart from the rule's word at offset
		// 28.
		return (ElterixFailureActionCode)(*(int*)((nint)runtime + 364));
	}

	internal unsafe static void SetFailureAction(ClrRuleRuntime* runtime, ElterixFailureActionCode code)
	{
		*(int*)((nint)runtime + 364) = (int)code;
	}

	internal unsafe static int SetAssemblyInfo(ClrRuleRuntime* runtime, ATL.ab* asmPath, ATL.ab* className)
	{
		// The inputs are trimmed in place, so callers see their own strings change.
		Trim((ATL.am*)asmPath);
		Trim((ATL.am*)className);
		ClrRuleRuntime* asmPathField = (ClrRuleRuntime*)((nint)runtime + 368);
		// If either field at offset 368 or 372 already holds text, the method returns 0 and
		// neither Assign runs.
		if (IsNotEmpty((ATL.am*)asmPathField))
		{
			return 0;
		}
		ClrRuleRuntime* classNameField = (ClrRuleRuntime*)((nint)runtime + 372);
		if (IsNotEmpty((ATL.am*)classNameField))
		{
			return 0;
		}
		// Both Assign calls run only when both fields are empty, and the return value of 1 reports
		// that.
		Assign(asmPath, (ATL.ab*)asmPathField);
		Assign(className, (ATL.ab*)classNameField);
		return 1;
	}

	internal unsafe static int GetThreadingMode(ClrSimpleRuleRuntime* runtime, ATL.ab* strAssemblyPath, bool* forceUseNonMTMode)
	{
		*(sbyte*)forceUseNonMTMode = 0;
		return 0;
	}

	internal unsafe static int IsVreRule(ClrSimpleRuleRuntime* runtime, ElterixActionList* actionList)
	{
		// Wraps each action pointer, taken from offset 8 of each node, in an Option, in list
		// order.
		List<NreAPI.Option> list = new List<NreAPI.Option>();
		__POSITION* pos = (__POSITION*)(*(int*)((nint)actionList + 4));
		while (pos != null)
		{
			__POSITION* node = pos;
			pos = (__POSITION*)(*(int*)pos);
			NreAPI.Option item = new NreAPI.Option((ElterixAction*)(*(int*)((nint)node + 8)));
			list.Add(item);
		}
		NreRuleEngine* ruleEngine;
		// Without a rule engine the result is 0.
		if ((ruleEngine = (NreRuleEngine*)GetRuleEngine()) == null)
		{
			return 0;
		}
		// This runtime is made current while the rule is created and queried, and the previous
		// runtime is restored afterwards. The engine's current runtime is therefore unchanged
		// after a normal return.
		NreRuleRuntimeBase* result = SetCurrentRuntime(ruleEngine, (NreRuleRuntimeBase*)runtime);
		bool result2 = false;
		NreAPI.Rule rule;
		if ((rule = CreateRule(runtime)) != null)
		{
			result2 = rule.IsVreRule();
		}
		SetCurrentRuntime(ruleEngine, result);
		return result2 ? 1 : 0;
	}

	internal unsafe static NreAPI.Rule CreateRule(ClrSimpleRuleRuntime* runtime)
	{
		// The word at offset 36 must point to an object of the class awm() returns; otherwise no
		// rule is built.
		if (*(int*)((nint)runtime + 36) == 0)
		{
			return null;
		}
		if (IsKindOf((CObject*)(*(int*)((nint)runtime + 36)), awm()) == 0)
		{
			return null;
		}
		Func<NreAPI.Rule> ruleFactory;
		// The factory delegate is the handle target at offset 24 of that object, and a null
		// factory or a null result gives null.
		if ((ruleFactory = GetRuleFactory((RuleFactoryHandle*)(*(int*)((nint)runtime + 36) + 24))) == null)
		{
			return null;
		}
		NreAPI.Rule rule;
		if ((rule = ruleFactory.Invoke()) == null)
		{
			return null;
		}
		// The new rule is bound to this runtime before it is returned.
		rule.SetNXIBase(runtime);
		return rule;
	}

	[SecuritySafeCritical]
	internal unsafe static Func<NreAPI.Rule> GetRuleFactory(RuleFactoryHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (Func<NreAPI.Rule>)gcHandle.Target;
	}

	[SecuritySafeCritical]
	internal unsafe static Hashtable GetAssemblyCache(AssemblyCacheHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (Hashtable)gcHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static AssemblyCacheHandle* SetAssemblyCache(AssemblyCacheHandle* handle, Hashtable t)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Target = t;
		return handle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeAssemblyCacheHandle(AssemblyCacheHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Free();
		*(int*)handle = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static AssemblyCacheHandle* AllocAssemblyCacheHandle(AssemblyCacheHandle* handle)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)handle = (int)value;
		return handle;
	}

	/// <summary>
	/// Returns the head of the action list, and GetNextAction then advances through it the way
	/// GetNextLink does.
	/// </summary>
	internal unsafe static __POSITION* GetActionHeadPosition(ElterixActionList* list)
	{
		return (__POSITION*)(*(int*)((nint)list + 4));
	}

	internal unsafe static ElterixAction** GetNextAction(ElterixActionList* list, __POSITION** rPosition)
	{
		// There is no null check here, so the position must be non-null.
		ElterixActionList.CNode* node = (ElterixActionList.CNode*)(*(int*)rPosition);
		*(int*)rPosition = *(int*)node;
		return (ElterixAction**)((nint)node + 8);
	}

	internal unsafe static void delete(void* pointer, void* place, g.__clr_placement_new_t tag)
	{
	}

	internal unsafe static ATL.ab* GetNextString(CStringList* list, __POSITION** rPosition)
	{
		CStringList.CNode* node;
		// Unlike GetNextLink, this throws on a null position.
		if ((node = (CStringList.CNode*)(*(int*)rPosition)) == null)
		{
			AfxThrowInvalidArgException();
		}
		*(int*)rPosition = *(int*)node;
		return (ATL.ab*)((nint)node + 8);
	}

	internal unsafe static __POSITION* GetStringHeadPosition(CStringList* list)
	{
		return (__POSITION*)(*(int*)((nint)list + 4));
	}

	internal unsafe static int GetStringCount(CStringList* list)
	{
		// Reads the count at offset 12, the same word SetDeviceColumns uses to size its array.
		return *(int*)((nint)list + 12);
	}

	internal unsafe static int IsStringListEmpty(CStringList* list)
	{
		return (*(int*)((nint)list + 12) == 0) ? 1 : 0;
	}

	internal unsafe static void* @new(uint size, void* _Where, g.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal static ATTR_TYPE ConvertAttrType(NreAttributeType clrAttrType)
	{
		// A plain numeric cast, so each NreAttributeType value must share its number with the
		// matching ATTR_TYPE.
		return (ATTR_TYPE)clrAttrType;
	}

	internal unsafe static int ShouldConsiderParent(UpdateDeviceInfoNodeImpl* node, ElterixDevice* pDevice)
	{
		UpdateDeviceInfoNode updateDeviceInfoNode;
		// Returns 0 when no managed node sits behind offset 8 of the native node, or when that
		// node has no ParentToConsiderMethod.
		if ((updateDeviceInfoNode = GetUpdateDeviceInfoNode((UpdateDeviceInfoNodeHandle*)((nint)node + 8))) == null)
		{
			return 0;
		}
		if (updateDeviceInfoNode.ParentToConsiderMethod == null)
		{
			return 0;
		}
		// Wraps the native device so the delegate can inspect it, and the delegate's bool becomes
		// 1 or 0.
		Device arg = new Device((NXIBase*)pDevice);
		int result;
		if (!updateDeviceInfoNode.ParentToConsiderMethod(arg))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}

	[SecuritySafeCritical]
	internal unsafe static UpdateDeviceInfoNode GetUpdateDeviceInfoNode(UpdateDeviceInfoNodeHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (UpdateDeviceInfoNode)gcHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static UpdateDeviceInfoNodeHandle* SetUpdateDeviceInfoNode(UpdateDeviceInfoNodeHandle* handle, UpdateDeviceInfoNode t)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Target = t;
		return handle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void FreeUpdateDeviceInfoNodeHandle(UpdateDeviceInfoNodeHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Free();
		*(int*)handle = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static UpdateDeviceInfoNodeHandle* AllocUpdateDeviceInfoNodeHandle(UpdateDeviceInfoNodeHandle* handle)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)handle = (int)value;
		return handle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static BoolDeviceMethodHandle* SetBoolDeviceMethod(BoolDeviceMethodHandle* handle, Device.BoolDeviceMethod t)
	{
		// Stores the delegate as the handle's target, so the handle word must already hold an
		// allocated GCHandle.
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Target = t;
		return handle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static PostCopyContentMethodHandle* SetPostCopyContentMethod(PostCopyContentMethodHandle* handle, Device.PostCopyContentMethod t)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Target = t;
		return handle;
	}

	[SecuritySafeCritical]
	internal unsafe static Variable GetVariable(VariableHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (Variable)gcHandle.Target;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringNotEquals(ATL.ab* str1, ATL.ab* str2)
	{
		// Compares str1 with str2's characters, and any difference under Compare's rules gives
		// true.
		return Compare(str1, GetString((ATL.am*)str2)) != 0;
	}
}
