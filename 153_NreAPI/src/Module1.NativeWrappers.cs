/*
 * Static helpers that connect native structures to managed objects. Managed objects are kept alive
 * through GCHandles, and each handle is stored as a 32-bit integer in the first four bytes of a
 * handle struct. Each handle kind has the same life cycle: InitGCRoot allocates a strong handle,
 * AssignGCRoot sets its target, GetGCRootTarget or DerefGCRoot reads the target back, and
 * FreeGCRoot releases the handle and zeroes the slot. The callback invokers and rule accessors
 * read such handles at fixed byte offsets inside native objects. The rest of the file walks native
 * linked lists and maps, copies BSTR, VARIANT and GUID values, and tracks module and app-domain
 * load and unload state in shared static fields.
 */
using System;
using ElterixAPI;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Diagnostics;

internal partial class Module1
{
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeGCRoot(BoundRelationsHandle* self)
	{
		// Rebuilds the GCHandle from the integer stored in the slot. The slot must hold a handle
		// from InitGCRoot that has not yet been freed. Afterwards the slot is zeroed so that stale
		// use is visible as 0.
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe BoundRelationsHandle* InitGCRoot(BoundRelationsHandle* self)
	{
		// GCHandle.Alloc(null) creates a strong (Normal) handle with no target yet. Its integer
		// value is written into the slot so that AssignGCRoot and the readers can find it later.
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)value.ToPointer();
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeGCRoot(BoundEntityHandle* self)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe BoundEntityHandle* InitGCRoot(BoundEntityHandle* self)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)value.ToPointer();
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeGCRoot(BoundObjectsHandle* self)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe BoundObjectsHandle* InitGCRoot(BoundObjectsHandle* self)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)value.ToPointer();
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe VariableHandle* AssignGCRoot(VariableHandle* self, NreAPI.Variable value)
	{
		// Only changes the target of the existing handle: no new handle is allocated, so
		// InitGCRoot must have run on this slot first.
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Target = value;
		return self;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeGCRoot(VariableHandle* self)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe VariableHandle* InitGCRoot(VariableHandle* self)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)value.ToPointer();
		return self;
	}

	/// <summary>
	/// Runs the managed copy-content callback attached to a native clone-site object and returns 1
	/// or 0 in place of a bool for native callers. The callback handle sits at byte offset 36 and
	/// the device ID at offset 32.
	/// </summary>
	internal static unsafe int InvokePostCopyContent(NreCloneSiteDeviceParamImpl* self)
	{
		uint nDeviceID;
		NreAPI.Device.PostCopyContentMethod user = GetGCRootTarget((PostCopyContentMethodHandle*)((nint)self + 36));
		// A slot whose handle has no target yields null, which is treated as "nothing to do" and
		// returns 0.
		if (user == null)
		{
			return 0;
		}
		nDeviceID = *(uint*)((nint)self + 32);
		// A device ID of 0 is treated as no device, and the callback is not called.
		if (nDeviceID == 0)
		{
			return 0;
		}
		NreAPI.Device device = new NreAPI.Device(nDeviceID);
		// For example, with ID 7 and a callback that returns true, the result is 1; if the
		// callback returns false, the result is 0.
		return user(device) ? 1 : 0;
	}

	[SecuritySafeCritical]
	internal static unsafe NreAPI.Device.PostCopyContentMethod GetGCRootTarget(PostCopyContentMethodHandle* self)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		return (NreAPI.Device.PostCopyContentMethod)((GCHandle)handle).Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeGCRoot(PostCopyContentMethodHandle* self)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe PostCopyContentMethodHandle* InitGCRoot(PostCopyContentMethodHandle* self)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)value.ToPointer();
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool InvokeBoolDeviceMethod(NreClrDevBoolMethodImpl* self, NreDevice* pDev)
	{
		if (pDev == null)
		{
			return false;
		}
		// The bool-returning delegate's handle is stored 4 bytes into the native method object. A
		// null device pointer or a missing delegate both give false before any managed Device is
		// built.
		NreAPI.Device.BoolDeviceMethod target = GetGCRootTarget((BoolDeviceMethodHandle*)((nint)self + 4));
		if (target == null)
		{
			return false;
		}
		NreAPI.Device device = new NreAPI.Device((NXIBase*)pDev);
		return target(device);
	}

	[SecuritySafeCritical]
	internal static unsafe NreAPI.Device.BoolDeviceMethod GetGCRootTarget(BoolDeviceMethodHandle* self)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		return (NreAPI.Device.BoolDeviceMethod)((GCHandle)handle).Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeGCRoot(BoolDeviceMethodHandle* self)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe BoolDeviceMethodHandle* InitGCRoot(BoolDeviceMethodHandle* self)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)value.ToPointer();
		return self;
	}

	internal static unsafe NreRuleClrExternalImpl* CreateExternalRule(NreExternalClrEngineImpl* self, int devIndex)
	{
		NreRuleClrExternalImpl* pReturn;
		// Allocates 120 bytes for the native rule. If construction throws, active stays false and
		// the finally block runs the unwind delete helper on the raw memory, so the partly built
		// object is released.
		NreRuleClrExternalImpl* pReggy = (NreRuleClrExternalImpl*)@new(120u);
		bool active = false;
		try
		{
			if (pReggy != null)
			{
				pReturn = ConstructClrExternalRule(pReggy, devIndex);
				active = true;
			}
			else
			{
				pReturn = null;
				active = true;
			}
		}
		finally
		{
			if (!active)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&atr), pReggy);
			}
		}
		// The result is appended to the engine's object list at byte offset 4, after the
		// try/finally has completed.
		AddTail((BaseObjectList*)((nint)self + 4), (NXIBaseObject*)pReturn);
		return pReturn;
	}

	internal static unsafe int CreateMediator(NreExternalClrEngineImpl* self, NXIClrMethodInfo* methodInfo)
	{
		// The mediator handle slot lives 36 bytes into the engine object. The cast to the engine
		// type only gives that address the signature it needs.
		NreExternalClrEngineImpl* thisReference = (NreExternalClrEngineImpl*)((nint)self + 36);
		// If a mediator already exists, the method returns 1 without creating another one, so
		// repeated calls are idempotent.
		if (DerefGCRoot((ExternalEngineMediatorHandle*)thisReference) != null)
		{
			return 1;
		}
		Type mediatorType = GetMediatorType(methodInfo);
		if (mediatorType == null)
		{
			return 0;
		}
		// Activator.CreateInstance needs a public parameterless constructor and throws otherwise.
		// The cast throws if the type does not implement IExternalEngineMediator, so a return of 0
		// comes only from a null type or a null instance.
		NreAPI.IExternalEngineMediator mediator = (NreAPI.IExternalEngineMediator)Activator.CreateInstance(mediatorType);
		if (mediator == null)
		{
			return 0;
		}
		// Stores the new mediator in the existing handle. The slot must already hold a handle from
		// InitGCRoot.
		AssignGCRoot((ExternalEngineMediatorHandle*)thisReference, mediator);
		return 1;
	}

	[SecuritySafeCritical]
	internal static unsafe NreAPI.IExternalEngineMediator GetGCRootTarget(ExternalEngineMediatorHandle* self)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		return (NreAPI.IExternalEngineMediator)((GCHandle)handle).Target;
	}

	[SecuritySafeCritical]
	internal static unsafe NreAPI.IExternalEngineMediator DerefGCRoot(ExternalEngineMediatorHandle* self)
	{
		// Reads exactly the same target as GetGCRootTarget for this handle kind.
		IntPtr handle = new IntPtr(*((int*)self));
		return (NreAPI.IExternalEngineMediator)((GCHandle)handle).Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ExternalEngineMediatorHandle* AssignGCRoot(ExternalEngineMediatorHandle* self, NreAPI.IExternalEngineMediator value)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Target = value;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeGCRoot(ExternalEngineMediatorHandle* self)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe ExternalEngineMediatorHandle* InitGCRoot(ExternalEngineMediatorHandle* self)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)value.ToPointer();
		return self;
	}

	[SecuritySafeCritical]
	internal static unsafe NreAPI.ExternalEngine GetGCRootTarget(ExternalEngineHandle* self)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		return (NreAPI.ExternalEngine)((GCHandle)handle).Target;
	}

	[SecuritySafeCritical]
	internal static unsafe NreAPI.ExternalEngine DerefGCRoot(ExternalEngineHandle* self)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		return (NreAPI.ExternalEngine)((GCHandle)handle).Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ExternalEngineHandle* AssignGCRoot(ExternalEngineHandle* self, NreAPI.ExternalEngine value)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Target = value;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeGCRoot(ExternalEngineHandle* self)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe ExternalEngineHandle* InitGCRoot(ExternalEngineHandle* self)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)value.ToPointer();
		return self;
	}

	internal static unsafe void delete(void* memory, void* place, k.__clr_placement_new_t tag)
	{
	}

	/// <summary>
	/// Placement form of new: no memory is allocated, and the caller's address is returned as is.
	/// The matching delete above does nothing, because the memory belongs to the caller.
	/// </summary>
	internal static unsafe void* @new(uint size, void* _Where, k.__clr_placement_new_t tag)
	{
		return _Where;
	}

	[SecuritySafeCritical]
	internal static unsafe MethodInfo GetGCRootTarget(MethodInfoHandle* self)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		return (MethodInfo)((GCHandle)handle).Target;
	}

	[SecuritySafeCritical]
	internal static unsafe MethodInfo DerefGCRoot(MethodInfoHandle* self)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		return (MethodInfo)((GCHandle)handle).Target;
	}

	/// <summary>
	/// Copies the target of another handle into this one. The two slots keep separate GCHandles
	/// that then reference the same MethodInfo, so each must still be freed on its own.
	/// </summary>
	internal static unsafe MethodInfoHandle* AssignGCRoot(MethodInfoHandle* self, MethodInfoHandle* other)
	{
		MethodInfo methodInfo = DerefGCRoot(other);
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Target = methodInfo;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe MethodInfoHandle* AssignGCRoot(MethodInfoHandle* self, MethodInfo value)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Target = value;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeGCRoot(MethodInfoHandle* self)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe MethodInfoHandle* InitGCRoot(MethodInfoHandle* self)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)value.ToPointer();
		return self;
	}

	/// <summary>
	/// Records the rule held at byte offset 112 as skipped for its device. The device index is read
	/// from the second 32-bit field of the rule object.
	/// </summary>
	internal static unsafe void SkipRuleForDevice(NreRuleClrExternalImpl* self)
	{
		NreRuleClrExternalImpl* thisReference = (NreRuleClrExternalImpl*)((nint)self + 112);
		if (GetExternalRuleOrNull((ExternalRuleHandle*)thisReference) != null)
		{
			NreAPI.Device device = NreAPI.Device.GetDevice(*((int*)self + 1));
			if (device != null)
			{
				// The as-cast gives null both when the key is absent and when it holds some other
				// type. In either case a new list replaces the value under "NreSkipRules".
				List<string> list = device.Variable["NreSkipRules"] as List<string>;
				if (list == null)
				{
					list = new List<string>();
					device.Variable["NreSkipRules"] = list;
				}
				// Add does not check for duplicates, so calling this twice for the same rule
				// stores its ID twice.
				list.Add(bdk((ExternalRuleHandle*)thisReference).m_RuleID);
			}
		}
	}

	/// <summary>
	/// Returns -1 when no managed rule is attached; otherwise it returns the rule's group order
	/// unchanged. The message-order getter below follows the same pattern.
	/// </summary>
	internal static unsafe int GetExternalRuleGroupOrder(NreRuleClrExternalImpl* self)
	{
		NreAPI.ExternalRule rule = GetExternalRuleOrNull((ExternalRuleHandle*)((nint)self + 112));
		if (rule == null)
		{
			return -1;
		}
		return rule.m_nGroupOrder;
	}

	internal static unsafe int GetExternalRuleMessageOrder(NreRuleClrExternalImpl* self)
	{
		NreAPI.ExternalRule rule = GetExternalRuleOrNull((ExternalRuleHandle*)((nint)self + 112));
		if (rule == null)
		{
			return -1;
		}
		return rule.m_nMessageOrder;
	}

	internal static unsafe ExternalRuleHandle* AssignGCRoot(ExternalRuleHandle* self, ExternalRuleHandle* other)
	{
		// Takes the rule from another handle, which may be null, and stores it as this handle's
		// target. Both slots keep separate handles.
		NreAPI.ExternalRule weak = GetExternalRuleOrNull(other);
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Target = weak;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ExternalRuleHandle* AssignGCRoot(ExternalRuleHandle* self, NreAPI.ExternalRule value)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Target = value;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeGCRoot(ExternalRuleHandle* self)
	{
		IntPtr handle = new IntPtr(*((int*)self));
		GCHandle gcHandle = (GCHandle)handle;
		gcHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Unlike the parameterless overload, this allocates the handle with its target already set, so
	/// no AssignGCRoot call is needed.
	/// </summary>
	internal static unsafe ExternalRuleHandle* InitGCRoot(ExternalRuleHandle* self, NreAPI.ExternalRule value)
	{
		IntPtr allocated = (IntPtr)GCHandle.Alloc(value);
		*(int*)self = (int)allocated.ToPointer();
		return self;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe ExternalRuleHandle* InitGCRoot(ExternalRuleHandle* self)
	{
		IntPtr value = (IntPtr)GCHandle.Alloc(null);
		*(int*)self = (int)value.ToPointer();
		return self;
	}

	internal static unsafe __POSITION* GetHeadPosition(de* self)
	{
		// The list head pointer is stored at byte offset 4. A null head means the list is empty.
		return *((__POSITION**)((nint)self + 4));
	}

	internal static unsafe NreLinkDataPort** GetNext(de* self, __POSITION** rPosition)
	{
		// Each node begins with its next pointer and carries the element at byte offset 8. The
		// position is advanced to the next node before the current element's address is returned,
		// so after the last node the position becomes that node's link.
		de.CNode* ptr = (de.CNode*)(*rPosition);
		*rPosition = *(__POSITION**)ptr;
		return (NreLinkDataPort**)((nint)ptr + 8);
	}

	internal static unsafe void delete(void* memory, void* place, c.__clr_placement_new_t tag)
	{
	}

	internal static unsafe void* @new(uint size, void* _Where, c.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal static unsafe __POSITION* GetHeadPosition(eq* self)
	{
		return *((__POSITION**)((nint)self + 4));
	}

	internal static unsafe ATL.CComVariant* GetNext(eq* self, __POSITION** rPosition)
	{
		eq.CNode* ptr = (eq.CNode*)(*rPosition);
		*rPosition = *(__POSITION**)ptr;
		return (ATL.CComVariant*)((nint)ptr + 8);
	}

	internal static unsafe void delete(void* memory, void* place, d.__clr_placement_new_t tag)
	{
	}

	internal static unsafe void* @new(uint size, void* _Where, d.__clr_placement_new_t tag)
	{
		return _Where;
	}

	internal static unsafe void* DestroySearchComponentNode(NreSearchComponentNode* self, uint flags)
	{
		// First tears down the node through the single-argument overload. It frees the 64-byte
		// block only when bit 0 of flags is set; the pointer is returned in either case.
		DestroySearchComponentNode(self);
		if ((flags & 1) != 0)
		{
			delete(self, 64u);
		}
		return self;
	}

	internal static unsafe int IsEmpty(le* self)
	{
		// The element count is the 32-bit field at byte offset 12. The method returns 1 when the
		// count is 0 and 0 otherwise.
		if (*((uint*)self + 3) != 0)
		{
			return 0;
		}
		return 1;
	}

	internal static unsafe void RemoveAll(ea* self)
	{
		ea.CNode* ptr = *((ea.CNode**)self + 1);
		if (ptr != null)
		{
			do
			{
				ptr = *(ea.CNode**)ptr;
			}
			while (ptr != null);
		}
		*((uint*)self + 3) = 0;
		*((int*)self + 4) = 0;
		*((int*)self + 2) = 0;
		*((int*)self + 1) = 0;
		FreeDataChain(*((ea.CNode**)self + 5));
		*((int*)self + 5) = 0;
	}

	internal static unsafe void RemoveAll(le* self)
	{
		le.CNode* ptr = *((le.CNode**)self + 1);
		if (ptr != null)
		{
			do
			{
				ptr = *(le.CNode**)ptr;
			}
			while (ptr != null);
		}
		*((uint*)self + 3) = 0;
		*((int*)self + 4) = 0;
		*((int*)self + 2) = 0;
		*((int*)self + 1) = 0;
		FreeDataChain(*((le.CNode**)self + 5));
		*((int*)self + 5) = 0;
	}

	/// <summary>
	/// Pushes the node onto the free list at offset 16 by making its first field point to the
	/// previous free head. It then decrements the count at offset 12 and, when the count reaches 0,
	/// clears the whole list.
	/// </summary>
	internal static unsafe void FreeNode(le* self, le.CNode* node)
	{
		*(int*)node = *((int*)self + 4);
		*((int*)self + 4) = (int)node;
		*(int*)((nint)self + 12) = *(int*)((nint)self + 12) - 1;
		if (*((uint*)self + 3) == 0)
		{
			RemoveAll(self);
		}
	}

	/// <summary>
	/// Same free-list push and count decrement as the overload above. When the count reaches 0 it
	/// calls bcp on the list.
	/// </summary>
	internal static unsafe void FreeNode(NreDeviceList* self, NreDeviceList.CNode* node)
	{
		*(int*)node = *((int*)self + 4);
		*((int*)self + 4) = (int)node;
		*(int*)((nint)self + 12) = *(int*)((nint)self + 12) - 1;
		if (*((uint*)self + 3) == 0)
		{
			bcp(self);
		}
	}

	internal static unsafe void SerializeElements(CArchive* ar, NreSearchComponentNode** pElements, int nCount)
	{
		// A null array is allowed only when nCount is 0; otherwise an invalid-argument exception
		// is thrown.
		if (nCount != 0 && pElements == null)
		{
			AfxThrowInvalidArgException();
		}
		// Bit 0 of the archive's 32-bit field at byte offset 24 selects the direction. When the
		// bit is clear the elements are written; when it is set they are read.
		if ((*((uint*)ar + 6) & 1) == 0)
		{
			uint remaining = (uint)nCount;
			NreSearchComponentNode** cursor = pElements;
			if ((uint)nCount > 0u)
			{
				do
				{
					// Each pass moves at most 536870911 pointers of 4 bytes, that is 2147483644
					// bytes. For example, nCount = 600000000 runs as 536870911 elements and then
					// 63129089.
					uint chunk = ((remaining >= 536870911) ? 536870911u : remaining);
					Write(ar, cursor, chunk * 4u);
					remaining -= chunk;
					cursor += chunk;
				}
				while (remaining > 0);
			}
		}
		else
		{
			uint remaining = (uint)nCount;
			NreSearchComponentNode** cursor = pElements;
			if ((uint)nCount > 0)
			{
				uint chunk;
				uint byteCount;
				do
				{
					chunk = ((remaining >= 536870911) ? 536870911u : remaining);
					byteCount = chunk * 4u;
					// A short read throws an archive exception with code 3, so a partial load is
					// never returned silently.
					if (Read(ar, cursor, byteCount) != byteCount)
					{
						AfxThrowArchiveException(3, 0);
					}
					remaining -= chunk;
					cursor += chunk;
				}
				while (remaining > 0);
			}
		}
	}

	internal static unsafe __POSITION* GetHeadPosition(gl* self)
	{
		return *((__POSITION**)((nint)self + 4));
	}

	internal static unsafe ElterixDevice** GetNext(gl* self, __POSITION** rPosition)
	{
		gl.CNode* ptr = (gl.CNode*)(*rPosition);
		*rPosition = *(__POSITION**)ptr;
		return (ElterixDevice**)((nint)ptr + 8);
	}

	[SpecialName]
	internal static unsafe ATL.CComBSTR* CopyBstr(ATL.CComBSTR* self, ATL.CComBSTR* src)
	{
		// The copy is stored before the check. A null source gives a null copy without error, but
		// a non-null source that could not be copied throws.
		char* ptr = CopyBstrString(src);
		*(int*)self = (int)ptr;
		if (*(int*)src != 0 && ptr == null)
		{
			AtlThrow(-2147024882);
		}
		return self;
	}

	internal static unsafe char* CopyBstrString(ATL.CComBSTR* self)
	{
		uint bstr = *(uint*)self;
		if (bstr == 0)
		{
			return null;
		}
		if (bstr != 0)
		{
			// SysAllocStringByteLen copies the exact byte length reported by SysStringByteLen, so
			// embedded null characters are kept.
			return SysAllocStringByteLen((char*)(*(int*)self), SysStringByteLen(bstr));
		}
		return SysAllocStringByteLen(null, 0u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsBstrNull(ATL.CComBSTR* self)
	{
		return *(int*)self == 0;
	}

	[SpecialName]
	internal static unsafe ATL.CComVariant* InitVariantCopy(ATL.CComVariant* self, ATL.CComVariant* varSrc)
	{
		*(short*)self = 0;
		// The type field is first set to 0 (empty), because VariantCopy clears the destination
		// before copying. On failure the type is set to 10 and the failing result is stored at
		// byte offset 8 before throwing.
		int result = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
		if (result < 0)
		{
			*(short*)self = 10;
			*(int*)((nint)self + 8) = result;
			AtlThrow(result);
		}
		return self;
	}

	[SpecialName]
	internal static unsafe ATL.CFileTimeSpan* CopyFileTimeSpan(ATL.CFileTimeSpan* self, ATL.CFileTimeSpan* span)
	{
		*(long*)self = *(long*)span;
		return self;
	}

	internal static int _AfxInitManaged()
	{
		return 0;
	}

	[SpecialName]
	internal static unsafe CArchive* CopyArchive(CArchive* self, CArchive* arSrc)
	{
		DestroyString((ATL.ab*)((nint)self + 20));
		return self;
	}

	[SpecialName]
	internal static unsafe CDumpContext* CopyDumpContext(CDumpContext* self, CDumpContext* dcSrc)
	{
		return self;
	}

	/// <summary>
	/// Each InitTraceCategory overload ignores the category name and returns self unchanged.
	/// </summary>
	internal static unsafe ATL.me* InitTraceCategory(ATL.me* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.mg* InitTraceCategory(ATL.mg* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.mi* InitTraceCategory(ATL.mi* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.mk* InitTraceCategory(ATL.mk* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.mm* InitTraceCategory(ATL.mm* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.mo* InitTraceCategory(ATL.mo* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.mq* InitTraceCategory(ATL.mq* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.ms* InitTraceCategory(ATL.ms* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.mu* InitTraceCategory(ATL.mu* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.mw* InitTraceCategory(ATL.mw* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.my* InitTraceCategory(ATL.my* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.na* InitTraceCategory(ATL.na* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.nc* InitTraceCategory(ATL.nc* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.ne* InitTraceCategory(ATL.ne* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.ng* InitTraceCategory(ATL.ng* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.ni* InitTraceCategory(ATL.ni* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.nk* InitTraceCategory(ATL.nk* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.nm* InitTraceCategory(ATL.nm* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.no* InitTraceCategory(ATL.no* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.nq* InitTraceCategory(ATL.nq* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.ns* InitTraceCategory(ATL.ns* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.nu* InitTraceCategory(ATL.nu* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ATL.nw* InitTraceCategory(ATL.nw* self, char* pszCategoryName)
	{
		return self;
	}

	internal static unsafe int GetCount(af* self)
	{
		// The element count is the 32-bit field at byte offset 12.
		return (int)(*(uint*)((nint)self + 12));
	}

	internal static unsafe __POSITION* GetMapStartPosition(af* self)
	{
		int position = 0;
		if (*(uint*)((nint)self + 12) != 0)
		{
			// A non-empty map starts at the sentinel position -1 (~0). An empty map returns a null
			// position, so the caller's iteration ends at once.
			position = ~position;
		}
		return (__POSITION*)position;
	}

	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		// Wraps both the exception that stopped module load and a later one raised during cleanup,
		// so neither is lost.
		throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
	}

	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		// The handler is queued with the module uninitializer; DomainUnload is registered this way
		// by InitializeUninitializer.
		CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[SecuritySafeCritical]
	internal static unsafe Guid ToGuid(_GUID* guid)
	{
		// Follows the standard GUID layout: a 32-bit Data1, two 16-bit fields at offsets 4 and 6,
		// and eight single bytes from offsets 8 to 15.
		return new Guid(*(uint*)guid, (ushort)(*(short*)((nint)guid + 4)), (ushort)(*(short*)((nint)guid + 6)), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		// Returns true for any recorded DllMain reason other than 0 or 1.
		return __scrt_native_dllmain_reason != 0 && __scrt_native_dllmain_reason != 1;
	}

	[SecuritySafeCritical]
	internal static unsafe int KeepAliveCallback(void* cookie)
	{
		// The cookie is not read, and the callback always reports 0.
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsNativeInitialization()
	{
		// Returns true when per-process initialization exists but has not run. It also returns
		// true when native initialization exists, has not run, and the native startup state is
		// still uninitialized.
		if (!(HasPerProcessInitialization() && !perProcessInitialized) && (!HasNativeInitialization() || nativeInitialized || __scrt_current_native_startup_state != __scrt_native_startup_state.uninitialized))
		{
			return false;
		}
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsModuleFlagSet()
	{
		return moduleFlag;
	}

	internal static void ResetInitialized()
	{
		// These Reset methods put the shared init flags and progress markers back to their
		// starting values, so a later initialization pass starts from scratch.
		initialized = 0;
	}

	internal static void ResetUninitialized()
	{
		uninitialized = 0;
	}

	internal static void ResetIsDefaultDomain()
	{
		isDefaultDomain = false;
	}

	internal static void ResetPerAppDomainInitProgress()
	{
		perAppDomainInitProgress = CrtImplementationDetails.Progress.Initial;
	}

	internal static void ResetPerProcessInitProgress()
	{
		perProcessInitProgress = CrtImplementationDetails.Progress.Initial;
	}

	internal static void ResetVtablesInitProgress()
	{
		vtablesInitProgress = CrtImplementationDetails.Progress.Initial;
	}

	internal static void ResetNativeInitProgress()
	{
		nativeInitProgress = CrtImplementationDetails.Progress.Initial;
	}

	[SecuritySafeCritical]
	internal static unsafe void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* self)
	{
		// The stage message is recorded before the step runs, so the stored error text names the
		// step that was in progress. InitializeUninitializer below follows the same order.
		SetErrorMessage((rt*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		InitializeDefaultDomain();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void InitializeUninitializer(CrtImplementationDetails.LanguageSupport* self)
	{
		SetErrorMessage((rt*)self, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(DomainUnload);
	}

	[SecurityCritical]
	internal static void RunAppExitCallbacks()
	{
		_app_exit_callback();
	}

	[SecurityCritical]
	internal static unsafe int NativeExitCallback(void* cookie)
	{
		// Runs the registered exit callbacks first, then clears the per-process flag.
		_exit_callback();
		perProcessInitialized = false;
		// The C runtime is shut down and marked uninitialized only when this module started it, so
		// native startup owned by another module is left untouched.
		if (nativeStartedByModule)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			nativeStartedByModule = false;
		}
		nativeInitialized = false;
		return 0;
	}

	[SecurityCritical]
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void DomainUnload(object value, EventArgs e)
	{
		// Exchange on uninitialized makes sure the unload work runs at most once per domain even if several
		// unload events fire.
		if (initialized != 0 && Interlocked.Exchange(ref uninitialized, 1) == 0)
		{
			// The domain count is decremented atomically. The default domain is torn down only by
			// the caller that brings the count to 0, after this domain's exit callbacks have run.
			bool isLast = Interlocked.Decrement(ref domainCount) == 0;
			RunAppExitCallbacks();
			if (isLast)
			{
				UninitializeDefaultDomain();
			}
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void Cleanup(CrtImplementationDetails.LanguageSupport* self, Exception innerException)
	{
		try
		{
			// Same unload sequence as DomainUnload but without the once-only guard. Any failure is
			// rethrown as a nested load exception that carries the original innerException.
			bool isLast = Interlocked.Decrement(ref domainCount) == 0;
			RunAppExitCallbacks();
			if (isLast)
			{
				UninitializeDefaultDomain();
			}
		}
		catch (Exception nestedException)
		{
			ThrowNestedModuleLoadException(innerException, nestedException);
		}
	}

	[SecurityCritical]
	internal static unsafe CrtImplementationDetails.LanguageSupport* ConstructLanguageSupport(CrtImplementationDetails.LanguageSupport* self)
	{
		// Allocates the error message buffer that SetErrorMessage writes into.
		// DestroyLanguageSupport releases it.
		AllocErrorMessage((rt*)self);
		return self;
	}

	[SecurityCritical]
	internal static unsafe void DestroyLanguageSupport(CrtImplementationDetails.LanguageSupport* self)
	{
		FreeErrorMessage((rt*)self);
	}
}
