/*
 * Helpers over native MFC-style collections and archives, plus bridges between native handles and
 * managed objects. The linked-list helpers walk, empty and recycle nodes: GetHeadPosition yields a
 * starting position, GetNext steps it forward and returns a pointer to the element stored 8 bytes
 * into each node, and FreeNode hands nodes back to the list's free chain, resetting the whole list
 * when the count reaches zero. Serialize and SerializeElements move raw element bytes through a
 * CArchive, choosing read or write from bit 0 of the archive mode. GetContextWrapper lazily
 * attaches a native wrapper to a device; the rule engine's wrapper holds a GCHandle to a per-type
 * dictionary of bound relations, which GetBoundRelation, GetNotifyNames and GetDxName query.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using ElterixAPI;
using NreAPI;

internal partial class Module1
{
	/// <summary>
	/// Compares through Compare against the string GetString extracts from str2 after casting it to
	/// ATL.am*, so the two arguments go through different paths. Only a zero result counts as
	/// equal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringsEqual(ATL.ab* str1, ATL.ab* str2)
	{
		return Compare(str1, GetString((ATL.am*)str2)) == 0;
	}

	/// <summary>
	/// Returns 1 or 0 as an int flag rather than a bool, as do the other IsEmpty overloads.
	/// </summary>
	internal unsafe static int IsEmpty(ap* list)
	{
		return list->m_nCount == 0 ? 1 : 0;
	}

	internal unsafe static int IsEmpty(BaseObjectList* list)
	{
		return list->m_nCount == 0 ? 1 : 0;
	}

	/// <summary>
	/// The head node pointer doubles as the position, so an empty list yields null and a loop over
	/// GetNext stops at once.
	/// </summary>
	internal unsafe static __POSITION* GetHeadPosition(BaseObjectList* list)
	{
		return (__POSITION*)list->m_pNodeHead;
	}

	/// <summary>
	/// The position must be non-null: it is read as a node, advanced to that node's pNext, and the
	/// element address 8 bytes into the node is returned. After the tail, the position becomes
	/// null.
	/// </summary>
	internal unsafe static NXIBaseObject** GetNext(BaseObjectList* list, __POSITION** rPosition)
	{
		BaseObjectList.CNode* node = (BaseObjectList.CNode*)*rPosition;
		*rPosition = (__POSITION*)node->pNext;
		return (NXIBaseObject**)((byte*)node + 8);
	}

	internal unsafe static int GetSize(IntArray* array)
	{
		return array->m_nSize;
	}

	/// <summary>
	/// Valid indexes run from 0 to m_nSize - 1. With m_nSize 3, index 2 returns m_pData + 2, while
	/// 3 or -1 raise an invalid-argument exception.
	/// </summary>
	internal unsafe static int* ElementAt(IntArray* array, int nIndex)
	{
		if (nIndex >= 0 && nIndex < array->m_nSize)
		{
			return array->m_pData + nIndex;
		}
		AfxThrowInvalidArgException();
		return null;
	}

	/// <summary>
	/// Storing writes the count and then the elements. Loading reads the count and resizes through
	/// SetSize before reading, so m_pData can hold that many ints when SerializeElements fills it
	/// using the updated m_nSize.
	/// </summary>
	internal unsafe static void Serialize(IntArray* array, CArchive* archive)
	{
		if ((archive->m_nMode & 1) == 0)
		{
			WriteCount(archive, (uint)array->m_nSize);
		}
		else
		{
			// SetSize gets -1 as its last argument; the count is cast from uint to int.
			uint size = ReadCount(archive);
			SetSize(array, (int)size, -1);
		}
		SerializeElements(archive, array->m_pData, array->m_nSize);
	}

	internal unsafe static int IsEmpty(NreDeviceList* list)
	{
		return list->m_nCount == 0 ? 1 : 0;
	}

	internal unsafe static NreDevice** GetHead(NreDeviceList* list)
	{
		NreDeviceList.CNode* head = list->m_pNodeHead;
		if (head == null)
		{
			AfxThrowInvalidArgException();
		}
		return (NreDevice**)((byte*)head + 8);
	}

	internal unsafe static int IsEmpty(jq* list)
	{
		return list->m_nCount == 0 ? 1 : 0;
	}

	internal unsafe static int IsEmpty(jt* list)
	{
		return list->m_nCount == 0 ? 1 : 0;
	}

	/// <summary>
	/// Bit 0 of m_nMode clear means store: m_pVars is written. When it is set, it is read back in
	/// place. The four overloads below follow the same pattern for their holder types.
	/// </summary>
	internal unsafe static void Serialize(jf* holder, CArchive* ar)
	{
		if ((ar->m_nMode & 1) == 0)
		{
			WriteInt(ar, holder->m_pVars);
		}
		else
		{
			ReadInt(ar, &holder->m_pVars);
		}
	}

	internal unsafe static void Serialize(je* holder, CArchive* ar)
	{
		if ((ar->m_nMode & 1) == 0)
		{
			WriteInt(ar, holder->m_pVars);
		}
		else
		{
			ReadInt(ar, &holder->m_pVars);
		}
	}

	internal unsafe static void Serialize(jd* holder, CArchive* ar)
	{
		if ((ar->m_nMode & 1) == 0)
		{
			WriteInt(ar, holder->m_pVars);
		}
		else
		{
			ReadInt(ar, &holder->m_pVars);
		}
	}

	internal unsafe static void Serialize(jc* holder, CArchive* ar)
	{
		if ((ar->m_nMode & 1) == 0)
		{
			WriteInt(ar, holder->m_pVars);
		}
		else
		{
			ReadInt(ar, &holder->m_pVars);
		}
	}

	internal unsafe static void Serialize(ja* holder, CArchive* ar)
	{
		if ((ar->m_nMode & 1) == 0)
		{
			WriteInt(ar, holder->m_pVars);
		}
		else
		{
			ReadInt(ar, &holder->m_pVars);
		}
	}

	/// <summary>
	/// Pushes the node onto the free chain and drops the count. When the list empties, auq is
	/// called on it, where the other FreeNode overloads call RemoveAll.
	/// </summary>
	internal unsafe static void FreeNode(ap* list, ap.CNode* node)
	{
		node->pNext = list->m_pNodeFree;
		list->m_pNodeFree = node;
		list->m_nCount--;
		if (list->m_nCount == 0)
		{
			auq(list);
		}
	}

	/// <summary>
	/// Clears every link and the count before freeing the block chain, so no node pointer into the
	/// released blocks survives. The RemoveAll overloads below do the same for their list types.
	/// </summary>
	internal unsafe static void RemoveAll(BaseObjectList* list)
	{
		list->m_nCount = 0;
		list->m_pNodeFree = null;
		list->m_pNodeHead = null;
		list->m_pNodeTail = null;
		FreeDataChain(list->m_pBlocks);
		list->m_pBlocks = null;
	}

	/// <summary>
	/// A freed node's memory is reused through m_pNodeFree. Once the count hits zero, RemoveAll
	/// discards the free chain too and releases all blocks, so the list starts fresh.
	/// </summary>
	internal unsafe static void FreeNode(BaseObjectList* list, BaseObjectList.CNode* node)
	{
		node->pNext = list->m_pNodeFree;
		list->m_pNodeFree = node;
		list->m_nCount--;
		if (list->m_nCount == 0)
		{
			RemoveAll(list);
		}
	}

	internal unsafe static void RemoveAll(NreDeviceList* list)
	{
		list->m_nCount = 0;
		list->m_pNodeFree = null;
		list->m_pNodeHead = null;
		list->m_pNodeTail = null;
		FreeDataChain(list->m_pBlocks);
		list->m_pBlocks = null;
	}

	internal unsafe static void RemoveAll(jq* list)
	{
		list->m_nCount = 0;
		list->m_pNodeFree = null;
		list->m_pNodeHead = null;
		list->m_pNodeTail = null;
		FreeDataChain(list->m_pBlocks);
		list->m_pBlocks = null;
	}

	internal unsafe static void FreeNode(jq* list, jq.CNode* node)
	{
		node->pNext = list->m_pNodeFree;
		list->m_pNodeFree = node;
		list->m_nCount--;
		if (list->m_nCount == 0)
		{
			RemoveAll(list);
		}
	}

	internal unsafe static void RemoveAll(jt* list)
	{
		list->m_nCount = 0;
		list->m_pNodeFree = null;
		list->m_pNodeHead = null;
		list->m_pNodeTail = null;
		FreeDataChain(list->m_pBlocks);
		list->m_pBlocks = null;
	}

	internal unsafe static void FreeNode(jt* list, jt.CNode* node)
	{
		node->pNext = list->m_pNodeFree;
		list->m_pNodeFree = node;
		list->m_nCount--;
		if (list->m_nCount == 0)
		{
			RemoveAll(list);
		}
	}

	/// <summary>
	/// Copies nCount ints as raw bytes. Zero elements with a null pointer is accepted, while a
	/// positive count with null throws.
	/// </summary>
	internal unsafe static void SerializeElements(CArchive* ar, int* pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		// Storing. Work proceeds in chunks of at most int.MaxValue / 4 = 536870911 elements, so
		// each byte count, 536870911 × 4 = 2147483644, stays below int.MaxValue. For example,
		// 600000000 elements go as 536870911 and then 63129089.
		if ((ar->m_nMode & 1) == 0)
		{
			uint remaining = (uint)nCount;
			int* cursor = pElements;
			if (remaining > 0u)
			{
				do
				{
					uint chunk = remaining >= (uint)(int.MaxValue / 4) ? (uint)(int.MaxValue / 4) : remaining;
					Write(ar, cursor, chunk * 4u);
					remaining -= chunk;
					cursor = (int*)((byte*)cursor + chunk * 4u);
				}
				while (remaining > 0u);
			}
		}
		else
		{
			// Loading. Any short read raises an archive exception with code 3 rather than leaving
			// part of the buffer silently unfilled.
			uint remaining = (uint)nCount;
			int* cursor = pElements;
			if (remaining > 0u)
			{
				do
				{
					uint chunk = remaining >= (uint)(int.MaxValue / 4) ? (uint)(int.MaxValue / 4) : remaining;
					uint bytes = chunk * 4u;
					if (Read(ar, cursor, bytes) != bytes)
					{
						AfxThrowArchiveException(3, null);
					}
					remaining -= chunk;
					cursor = (int*)((byte*)cursor + bytes);
				}
				while (remaining > 0u);
			}
		}
	}

	/// <summary>
	/// Pointer elements are copied as raw 4-byte values, matching the 4-byte size assumed in the
	/// chunk arithmetic. The same chunked write/read scheme is used here and in the pointer
	/// overloads that follow.
	/// </summary>
	internal unsafe static void SerializeElements(CArchive* ar, NXIBaseObject** pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((ar->m_nMode & 1) == 0)
		{
			uint remaining = (uint)nCount;
			NXIBaseObject** cursor = pElements;
			if (remaining > 0u)
			{
				do
				{
					uint chunk = remaining >= (uint)(int.MaxValue / 4) ? (uint)(int.MaxValue / 4) : remaining;
					Write(ar, cursor, chunk * 4u);
					remaining -= chunk;
					cursor = (NXIBaseObject**)((byte*)cursor + chunk * 4u);
				}
				while (remaining > 0u);
			}
		}
		else
		{
			uint remaining = (uint)nCount;
			NXIBaseObject** cursor = pElements;
			if (remaining > 0u)
			{
				do
				{
					uint chunk = remaining >= (uint)(int.MaxValue / 4) ? (uint)(int.MaxValue / 4) : remaining;
					uint bytes = chunk * 4u;
					if (Read(ar, cursor, bytes) != bytes)
					{
						AfxThrowArchiveException(3, null);
					}
					remaining -= chunk;
					cursor = (NXIBaseObject**)((byte*)cursor + bytes);
				}
				while (remaining > 0u);
			}
		}
	}

	/// <summary>
	/// The pointer values themselves are written, not the devices they point to.
	/// </summary>
	internal unsafe static void SerializeElements(CArchive* ar, NreDevice** pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((ar->m_nMode & 1) == 0)
		{
			uint remaining = (uint)nCount;
			NreDevice** cursor = pElements;
			if (remaining > 0u)
			{
				do
				{
					uint chunk = remaining >= (uint)(int.MaxValue / 4) ? (uint)(int.MaxValue / 4) : remaining;
					Write(ar, cursor, chunk * 4u);
					remaining -= chunk;
					cursor = (NreDevice**)((byte*)cursor + chunk * 4u);
				}
				while (remaining > 0u);
			}
		}
		else
		{
			uint remaining = (uint)nCount;
			NreDevice** cursor = pElements;
			if (remaining > 0u)
			{
				do
				{
					uint chunk = remaining >= (uint)(int.MaxValue / 4) ? (uint)(int.MaxValue / 4) : remaining;
					uint bytes = chunk * 4u;
					if (Read(ar, cursor, bytes) != bytes)
					{
						AfxThrowArchiveException(3, null);
					}
					remaining -= chunk;
					cursor = (NreDevice**)((byte*)cursor + bytes);
				}
				while (remaining > 0u);
			}
		}
	}

	/// <summary>
	/// Serializes the ap pointers themselves with the same 4-byte chunking.
	/// </summary>
	internal unsafe static void SerializeElements(CArchive* ar, ap** pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((ar->m_nMode & 1) == 0)
		{
			uint remaining = (uint)nCount;
			ap** cursor = pElements;
			if (remaining > 0u)
			{
				do
				{
					uint chunk = remaining >= (uint)(int.MaxValue / 4) ? (uint)(int.MaxValue / 4) : remaining;
					Write(ar, cursor, chunk * 4u);
					remaining -= chunk;
					cursor = (ap**)((byte*)cursor + chunk * 4u);
				}
				while (remaining > 0u);
			}
		}
		else
		{
			uint remaining = (uint)nCount;
			ap** cursor = pElements;
			if (remaining > 0u)
			{
				do
				{
					uint chunk = remaining >= (uint)(int.MaxValue / 4) ? (uint)(int.MaxValue / 4) : remaining;
					uint bytes = chunk * 4u;
					if (Read(ar, cursor, bytes) != bytes)
					{
						AfxThrowArchiveException(3, null);
					}
					remaining -= chunk;
					cursor = (ap**)((byte*)cursor + bytes);
				}
				while (remaining > 0u);
			}
		}
	}

	/// <summary>
	/// Same chunked raw copy for NreUpdateDeviceTreeInfo pointers.
	/// </summary>
	internal unsafe static void SerializeElements(CArchive* ar, NreUpdateDeviceTreeInfo** pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((ar->m_nMode & 1) == 0)
		{
			uint remaining = (uint)nCount;
			NreUpdateDeviceTreeInfo** cursor = pElements;
			if (remaining > 0u)
			{
				do
				{
					uint chunk = remaining >= (uint)(int.MaxValue / 4) ? (uint)(int.MaxValue / 4) : remaining;
					Write(ar, cursor, chunk * 4u);
					remaining -= chunk;
					cursor = (NreUpdateDeviceTreeInfo**)((byte*)cursor + chunk * 4u);
				}
				while (remaining > 0u);
			}
		}
		else
		{
			uint remaining = (uint)nCount;
			NreUpdateDeviceTreeInfo** cursor = pElements;
			if (remaining > 0u)
			{
				do
				{
					uint chunk = remaining >= (uint)(int.MaxValue / 4) ? (uint)(int.MaxValue / 4) : remaining;
					uint bytes = chunk * 4u;
					if (Read(ar, cursor, bytes) != bytes)
					{
						AfxThrowArchiveException(3, null);
					}
					remaining -= chunk;
					cursor = (NreUpdateDeviceTreeInfo**)((byte*)cursor + bytes);
				}
				while (remaining > 0u);
			}
		}
	}

	/// <summary>
	/// Runs memcpy_s and maps its return code to an exception. Codes 0 and 80 pass quietly, 12
	/// raises a memory exception, and every other code raises an invalid-argument exception.
	/// </summary>
	internal unsafe static void CheckedMemcpy(void* _S1, uint _S1max, void* _S2, uint _N)
	{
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

	/// <summary>
	/// Stores the raw time value and returns the target, so the call can be used as an expression.
	/// </summary>
	internal unsafe static ATL.CTime* ConstructTime(ATL.CTime* target, long time)
	{
		target->m_time = time;
		return target;
	}

	internal unsafe static ATL.CTime* ConstructTime(ATL.CTime* target)
	{
		target->m_time = 0L;
		return target;
	}

	/// <summary>
	/// A non-empty map yields ~0, all bits set, as a non-null sentinel. An empty map yields null,
	/// so iteration never starts.
	/// </summary>
	internal unsafe static __POSITION* GetStartPosition(CMapStringToString* map)
	{
		int position = 0;
		if (map->m_nCount != 0)
		{
			position = ~position;
		}
		return (__POSITION*)position;
	}

	/// <summary>
	/// GetValueSlot gives the slot for the key, and Assign writes the new value into it.
	/// </summary>
	internal unsafe static void SetAt(CMapStringToString* map, char* key, char* newValue)
	{
		Assign(GetValueSlot(map, key), newValue);
	}

	/// <summary>
	/// The same code mapping as CheckedMemcpy. Passing codes come back unchanged; the default
	/// branch returns 0 after raising its exception.
	/// </summary>
	internal static int AfxCrtErrorCheck(int error)
	{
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

	/// <summary>
	/// Placement form: the size and tag are ignored and the caller's memory is returned as is, so
	/// construction happens in place.
	/// </summary>
	internal unsafe static void* @new(uint size, void* _Where, i.__clr_placement_new_t placement)
	{
		return _Where;
	}

	/// <summary>
	/// The first 4 bytes at root are read as a GCHandle value, and its target is cast to
	/// ExternalRule. The slot must hold an allocated handle, since GCHandle.FromIntPtr rejects a
	/// zero value.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static ExternalRule GetExternalRule(ExternalRuleHandle* root)
	{
		return (ExternalRule)GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Target;
	}

	/// <summary>
	/// Same lookup as GetExternalRule.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static ExternalRule ToExternalRule(ExternalRuleHandle* root)
	{
		return (ExternalRule)GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Target;
	}

	/// <summary>
	/// Replaces the target of the handle already stored at root instead of allocating a new one, so
	/// every holder of that handle sees the new factory.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static RuleFactoryHandle* SetRuleFactory(RuleFactoryHandle* root, Func<Rule> factory)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		handle.Target = factory;
		return root;
	}

	/// <summary>
	/// The kj list helpers follow the same count, reset and free-chain rules as the other lists.
	/// </summary>
	internal unsafe static int IsEmpty(kj* list)
	{
		return list->m_nCount == 0 ? 1 : 0;
	}

	internal unsafe static void RemoveAll(kj* list)
	{
		list->m_nCount = 0;
		list->m_pNodeFree = null;
		list->m_pNodeHead = null;
		list->m_pNodeTail = null;
		FreeDataChain(list->m_pBlocks);
		list->m_pBlocks = null;
	}

	internal unsafe static void FreeNode(kj* list, kj.CNode* node)
	{
		node->pNext = list->m_pNodeFree;
		list->m_pNodeFree = node;
		list->m_nCount--;
		if (list->m_nCount == 0)
		{
			RemoveAll(list);
		}
	}

	/// <summary>
	/// Same chunked raw copy for ClrNreRule pointers.
	/// </summary>
	internal unsafe static void SerializeElements(CArchive* ar, ClrNreRule** pElements, int nCount)
	{
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		if ((ar->m_nMode & 1) == 0)
		{
			uint remaining = (uint)nCount;
			ClrNreRule** cursor = pElements;
			if (remaining > 0u)
			{
				do
				{
					uint chunk = remaining >= (uint)(int.MaxValue / 4) ? (uint)(int.MaxValue / 4) : remaining;
					Write(ar, cursor, chunk * 4u);
					remaining -= chunk;
					cursor = (ClrNreRule**)((byte*)cursor + chunk * 4u);
				}
				while (remaining > 0u);
			}
		}
		else
		{
			uint remaining = (uint)nCount;
			ClrNreRule** cursor = pElements;
			if (remaining > 0u)
			{
				do
				{
					uint chunk = remaining >= (uint)(int.MaxValue / 4) ? (uint)(int.MaxValue / 4) : remaining;
					uint bytes = chunk * 4u;
					if (Read(ar, cursor, bytes) != bytes)
					{
						AfxThrowArchiveException(3, null);
					}
					remaining -= chunk;
					cursor = (ClrNreRule**)((byte*)cursor + bytes);
				}
				while (remaining > 0u);
			}
		}
	}

	internal unsafe static __POSITION* GetHeadPosition(ap* list)
	{
		return (__POSITION*)list->m_pNodeHead;
	}

	/// <summary>
	/// Same walk as the BaseObjectList GetNext, but the element 8 bytes into the node is returned
	/// as an int pointer.
	/// </summary>
	internal unsafe static int* GetNext(ap* list, __POSITION** rPosition)
	{
		ap.CNode* node = (ap.CNode*)*rPosition;
		*rPosition = (__POSITION*)node->pNext;
		return (int*)((byte*)node + 8);
	}

	internal unsafe static object VariantToObject(tagVARIANT* var)
	{
		return Marshal.GetObjectForNativeVariant(new IntPtr(var));
	}

	/// <summary>
	/// A null object returns false and leaves the variant untouched. Otherwise the old contents are
	/// cleared first, so nothing they held is leaked when the marshaller overwrites them.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ObjectToComVariant(object @object, ATL.CComVariant* var)
	{
		IntPtr ptr = new IntPtr(var);
		if (@object == null)
		{
			return false;
		}
		VariantClear((tagVARIANT*)var);
		Marshal.GetNativeVariantForObject(@object, ptr);
		return true;
	}

	/// <summary>
	/// An empty list throws an invalid-argument exception rather than returning a pointer.
	/// </summary>
	internal unsafe static LINK_CONFIG** GetHead(LinkConfigList* list)
	{
		LinkConfigList.CNode* head = list->m_pNodeHead;
		if (head == null)
		{
			AfxThrowInvalidArgException();
		}
		return (LINK_CONFIG**)((byte*)head + 8);
	}

	internal unsafe static __POSITION* GetHeadPosition(LinkConfigList* list)
	{
		return (__POSITION*)list->m_pNodeHead;
	}

	/// <summary>
	/// Advances the position as the other GetNext overloads do; the caller stops once it becomes
	/// null.
	/// </summary>
	internal unsafe static LINK_CONFIG** GetNext(LinkConfigList* list, __POSITION** rPosition)
	{
		LinkConfigList.CNode* node = (LinkConfigList.CNode*)*rPosition;
		*rPosition = (__POSITION*)node->pNext;
		return (LINK_CONFIG**)((byte*)node + 8);
	}

	internal unsafe static int GetCount(CLinkConfigList* list)
	{
		return list->m_nCount;
	}

	internal unsafe static __POSITION* GetHeadPosition(CLinkConfigList* list)
	{
		return (__POSITION*)list->m_pNodeHead;
	}

	/// <summary>
	/// CLinkConfigList nodes use the same 8-byte element offset.
	/// </summary>
	internal unsafe static CLinkConfig** GetNext(CLinkConfigList* list, __POSITION** rPosition)
	{
		CLinkConfigList.CNode* node = (CLinkConfigList.CNode*)*rPosition;
		*rPosition = (__POSITION*)node->pNext;
		return (CLinkConfig**)((byte*)node + 8);
	}

	/// <summary>
	/// Always creates and attaches a wrapper when the device has none; a null device returns null.
	/// </summary>
	internal unsafe static NreApiContextWrapper* GetContextWrapper(NreDevice* pDev)
	{
		if (pDev == null)
		{
			return null;
		}
		// A device with no attached context gets a fresh 16-byte wrapper here.
		NreApiContextWrapper* wrapper = (NreApiContextWrapper*)GetAttachedContext((NXIBaseObject*)pDev);
		if (wrapper == null)
		{
			NreApiContextWrapper* memory = (NreApiContextWrapper*)@new(16u);
			bool constructed = false;
			NreApiContextWrapper* created;
			try
			{
				if (memory != null)
				{
					created = ConstructContextWrapper(memory);
				}
				else
				{
					created = null;
				}
				constructed = true;
			}
			finally
			{
				// The allocation is released only if the constructor throws. On success, ownership
				// passes to the device through AttachContext.
				if (!constructed)
				{
					atr(memory);
				}
			}
			// If allocation returned null, null is attached. The wrapper is then read back from
			// the device, so the caller receives whatever the device now holds.
			AttachContext((NXIBaseObject*)pDev, (NXIBaseObject*)created);
			wrapper = (NreApiContextWrapper*)GetAttachedContext((NXIBaseObject*)pDev);
		}
		return wrapper;
	}

	/// <summary>
	/// Same as the single-argument form, but when no wrapper exists and bCreateIfNotExists is
	/// false, it returns null without allocating.
	/// </summary>
	internal unsafe static NreApiContextWrapper* GetContextWrapper(NreDevice* pDev, [MarshalAs(UnmanagedType.U1)] bool bCreateIfNotExists)
	{
		if (pDev == null)
		{
			return null;
		}
		NreApiContextWrapper* wrapper = (NreApiContextWrapper*)GetAttachedContext((NXIBaseObject*)pDev);
		if (wrapper == null)
		{
			if (!bCreateIfNotExists)
			{
				return null;
			}
			NreApiContextWrapper* memory = (NreApiContextWrapper*)@new(16u);
			bool constructed = false;
			NreApiContextWrapper* created;
			try
			{
				if (memory != null)
				{
					created = ConstructContextWrapper(memory);
				}
				else
				{
					created = null;
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					atr(memory);
				}
			}
			AttachContext((NXIBaseObject*)pDev, (NXIBaseObject*)created);
			wrapper = (NreApiContextWrapper*)GetAttachedContext((NXIBaseObject*)pDev);
		}
		return wrapper;
	}

	/// <summary>
	/// Does nothing for a null device. The wrapper's variable slot sits 4 bytes in.
	/// </summary>
	internal unsafe static void InvokePostModifyAction(NreApiContextWrapper* wrapper, NreDevice* pCur)
	{
		if (pCur != null)
		{
			Variable variable = GetVariableOrNull((VariableHandle*)((byte*)wrapper + 4));
			if (variable != null)
			{
				try
				{
					// An entry missing under ".PostModifyAction" casts to null and is skipped. Any
					// exception from the lookup, the cast or the action itself is swallowed, so a
					// failing callback never reaches the caller.
					Action<Device> action = (Action<Device>)variable[".PostModifyAction"];
					if (action != null)
					{
						action(new Device((NXIBase*)pCur));
					}
				}
				catch (Exception)
				{
				}
			}
		}
	}

	/// <summary>
	/// Registers each type once. A null type is ignored, and a repeated type keeps its first
	/// BoundDxToNotifyRelations rather than reloading it.
	/// </summary>
	internal unsafe static void RegisterBoundRelations(Type type)
	{
		if (!(type == null))
		{
			NreRuleEngine* engine = (NreRuleEngine*)GetRuleEngine();
			if (engine != null)
			{
				// The rule engine is treated as a device so it can carry a context wrapper, which
				// is created if needed. The relations handle lives 16 bytes into it.
				NreApiContextWrapperForEngine* wrapper = (NreApiContextWrapperForEngine*)GetContextWrapper((NreDevice*)engine, true);
				if (wrapper != null)
				{
					BoundRelationsHandle* root = (BoundRelationsHandle*)((byte*)wrapper + 16);
					Dictionary<Type, BoundDxToNotifyRelations> dictionary = GetBoundRelations(root);
					if (dictionary == null)
					{
						// Built lazily on the first registration and stored through the existing
						// handle.
						dictionary = new Dictionary<Type, BoundDxToNotifyRelations>();
						SetBoundRelations(root, dictionary);
					}
					if (!dictionary.ContainsKey(type))
					{
						BoundDxToNotifyRelations boundDxToNotifyRelations = new BoundDxToNotifyRelations();
						boundDxToNotifyRelations.LoadType(type);
						dictionary.Add(type, boundDxToNotifyRelations);
					}
				}
			}
		}
	}

	/// <summary>
	/// Read-only: the wrapper is requested without creation, so a lookup never allocates. A missing
	/// engine, wrapper, dictionary or type each return null.
	/// </summary>
	internal static BoundDxToNotifyRelations GetBoundRelation(Type type)
	{
		Dictionary<Type, BoundDxToNotifyRelations> dictionary = null;
		unsafe
		{
			NreRuleEngine* engine = (NreRuleEngine*)GetRuleEngine();
			if (engine == null)
			{
				return null;
			}
			NreApiContextWrapperForEngine* wrapper = (NreApiContextWrapperForEngine*)GetContextWrapper((NreDevice*)engine, false);
			if (wrapper == null)
			{
				return null;
			}
			dictionary = GetBoundRelations((BoundRelationsHandle*)((byte*)wrapper + 16));
		}
		if (dictionary == null)
		{
			return null;
		}
		if (!dictionary.ContainsKey(type))
		{
			return null;
		}
		return dictionary[type];
	}

	/// <summary>
	/// Returns null both when the type is unregistered and when dxName has no entry, because
	/// TryGetValue sets the out value to null on a miss.
	/// </summary>
	internal static List<string> GetNotifyNames(Type type, string dxName)
	{
		List<string> result = null;
		BoundDxToNotifyRelations boundRelation = GetBoundRelation(type);
		if (boundRelation == null)
		{
			return null;
		}
		result = null;
		boundRelation.m_MapDxNameToNotifyName.TryGetValue(dxName, out result);
		return result;
	}

	/// <summary>
	/// Maps a property name back to its Dx name through m_NotyfyNameToDX. Any miss yields null.
	/// </summary>
	internal static string GetDxName(Type type, string propName)
	{
		string result = null;
		BoundDxToNotifyRelations boundRelation = GetBoundRelation(type);
		if (boundRelation == null)
		{
			return null;
		}
		result = null;
		boundRelation.m_NotyfyNameToDX.TryGetValue(propName, out result);
		return result;
	}

	/// <summary>
	/// Reads the 4-byte GCHandle value at root and casts its target. The result is null until
	/// SetBoundRelations stores a dictionary.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Dictionary<Type, BoundDxToNotifyRelations> GetBoundRelations(BoundRelationsHandle* root)
	{
		return (Dictionary<Type, BoundDxToNotifyRelations>)GCHandle.FromIntPtr(new IntPtr(*(int*)root)).Target;
	}

	/// <summary>
	/// Like SetRuleFactory, this retargets the existing handle, so the dictionary stays reachable
	/// through it.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static BoundRelationsHandle* SetBoundRelations(BoundRelationsHandle* root, Dictionary<Type, BoundDxToNotifyRelations> relations)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
		handle.Target = relations;
		return root;
	}
}
