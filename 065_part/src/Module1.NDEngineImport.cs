/*
 * Bridges managed NDEngine and configuration objects into native MFC-style lists, maps and
 * archives used while importing devices. Each managed value sits behind a GCHandle whose integer
 * value fills the first four bytes of a native slot. An Alloc helper creates the handle with no
 * target, Assign helpers swap the target, Get helpers read it, and Free helpers release it and
 * zero the slot, so each slot must follow that order. The list and map helpers work directly on
 * raw layouts: the head is at offset 4, the count at 12, the free-node chain at 16 and the block
 * chain at 20. ImportChildDevice and FindNreDevice feed devices into these collections, and
 * SerializeElements moves pointer arrays through a CArchive in bounded chunks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// Largest element count per Write or Read call: 536870911 elements times 4 bytes is 2147483644
	/// bytes, which fits the uint size argument and stays below 2^31.
	/// </summary>
	private const uint MaxArchiveChunk = 536870911u;

	/// <summary>
	/// Copies the device reference out of source's handle into target's existing handle, so both
	/// slots then refer to one object. Target must already hold an allocated handle; its previous
	/// target is simply dropped.
	/// </summary>
	internal static unsafe OutputDevicePtr* AssignOutputDevice(OutputDevicePtr* target, OutputDevicePtr* source)
	{
		NDEngine.Output.Device device = GetOutputDevice((OutputDeviceRoot*)source);
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
		handle.Target = device;
		return target;
	}

	/// <summary>
	/// Nothing is recorded when CreateImportedDevice yields no native device for the child. Otherwise the device is
	/// processed through RecordImportedDevice before it is appended to nreDeviceList.
	/// </summary>
	internal static unsafe void ImportChildDevice(NreDXNGNDImport* import, NDEngine.General.Device devRoot, NDEngine.General.Device contextDevice, NDEngine.Output.Device child, Dictionary<object, NDEngine.General.INode> toSourceMap, ATL.eh* syncgroupValue, aei* outList, CPtrList* nreDeviceList, aej* nreToConnectivityKeyMap)
	{
		// The device is created under devRoot but recorded against contextDevice. A null result
		// skips both the recording and the append.
		NreDevice* nreDevice = CreateImportedDevice(devRoot, child);
		if (nreDevice != null)
		{
			RecordImportedDevice(import, contextDevice, nreDevice, child, toSourceMap, syncgroupValue, outList, nreToConnectivityKeyMap);
			AddTail(nreDeviceList, (void*)nreDevice);
		}
	}

	/// <summary>
	/// Searches with SearchNodeBy 1 first and falls back to SearchNodeBy 0 only on a miss, so a
	/// match under 1 wins when both could match. Null means neither search found a device.
	/// </summary>
	internal static unsafe NreDevice* FindNreDevice(NreDXNGNDImport* import, NDEngine.General.Device device)
	{
		NreDevice* nreDevice = FindNreDeviceBy(import, device, (NreDXNGNDImport.SearchNodeBy)1);
		if (nreDevice == null)
		{
			nreDevice = FindNreDeviceBy(import, device, (NreDXNGNDImport.SearchNodeBy)0);
		}
		return nreDevice;
	}

	/// <summary>
	/// Frees the child's handle and zeroes the slot, so the slot needs a fresh handle before it is
	/// read or assigned again.
	/// </summary>
	internal static unsafe void ReleaseChild(ChildPtr* child)
	{
		FreeChildHandle((ChildRoot*)child);
	}

	/// <summary>
	/// Same reference copy as AssignOutputDevice, for child slots: no handle is allocated, and
	/// target must already hold one.
	/// </summary>
	internal static unsafe ChildPtr* AssignChildPtr(ChildPtr* target, ChildPtr* source)
	{
		NDEngine.Output.Child child = GetChildValue((ChildRoot*)source);
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
		handle.Target = child;
		return target;
	}

	/// <summary>
	/// The null check comes first because Dictionary lookups reject a null key. Result is null for
	/// a null child or one missing from toSourceMap, otherwise the mapped node's sync key.
	/// </summary>
	internal static string GetSyncKeyOf(Dictionary<object, NDEngine.General.INode> toSourceMap, object child)
	{
		string result = null;
		NDEngine.General.INode node = null;
		if (child != null && toSourceMap.TryGetValue(child, out node))
		{
			result = node.GetSyncKey();
		}
		return result;
	}

	/// <summary>
	/// Turns the slot's first four bytes back into a handle and casts its target. A slot allocated
	/// but never assigned yields null, and a zeroed slot cannot be converted back into a handle.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe NDEngine.General.CloudManagedDevice GetCloudManagedDevice(CloudManagedDeviceRoot* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		return (NDEngine.General.CloudManagedDevice)handle.Target;
	}

	/// <summary>
	/// Reads source through GetCloudManagedDeviceValue and stores the reference in target's handle.
	/// Target must come from AllocCloudManagedDeviceHandle first.
	/// </summary>
	internal static unsafe CloudManagedDeviceRoot* AssignCloudManagedDevice(CloudManagedDeviceRoot* target, CloudManagedDeviceRoot* source)
	{
		NDEngine.General.CloudManagedDevice device = GetCloudManagedDeviceValue(source);
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
		handle.Target = device;
		return target;
	}

	/// <summary>
	/// Points target's existing handle at value; passing null clears the target but keeps the
	/// handle allocated.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe CloudManagedDeviceRoot* AssignCloudManagedDevice(CloudManagedDeviceRoot* target, NDEngine.General.CloudManagedDevice value)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
		handle.Target = value;
		return target;
	}

	/// <summary>
	/// Zeroing the slot after Free means a second free or a later Get on it fails, instead of
	/// reaching a released handle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeCloudManagedDeviceHandle(CloudManagedDeviceRoot* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		handle.Free();
		*(int*)pointer = 0;
	}

	/// <summary>
	/// Allocates a handle with no target and stores its value as a 32-bit int in the slot. Until an
	/// Assign overload fills it, GetCloudManagedDevice on this slot returns null.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe CloudManagedDeviceRoot* AllocCloudManagedDeviceHandle(CloudManagedDeviceRoot* pointer)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(int*)pointer = (int)handle.ToPointer();
		return pointer;
	}

	/// <summary>
	/// The cast throws if the handle was assigned an object of another type; an unassigned handle
	/// gives null.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe NDEngine.General.Device GetDevice(DeviceRoot* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		return (NDEngine.General.Device)handle.Target;
	}

	/// <summary>
	/// Copies the reference from source's handle into target's handle, so both slots then share one
	/// device.
	/// </summary>
	internal static unsafe DeviceRoot* AssignDevice(DeviceRoot* target, DeviceRoot* source)
	{
		NDEngine.General.Device device = GetDeviceValue(source);
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
		handle.Target = device;
		return target;
	}

	/// <summary>
	/// Replaces the target of target's existing handle; no handle is allocated or freed here.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe DeviceRoot* AssignDevice(DeviceRoot* target, NDEngine.General.Device value)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
		handle.Target = value;
		return target;
	}

	/// <summary>
	/// Releases the handle, then writes zero so the slot cannot be freed or read twice by mistake.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeDeviceHandle(DeviceRoot* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		handle.Free();
		*(int*)pointer = 0;
	}

	/// <summary>
	/// The new handle starts with a null target; fill it with AssignDevice before reading.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe DeviceRoot* AllocDeviceHandle(DeviceRoot* pointer)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(int*)pointer = (int)handle.ToPointer();
		return pointer;
	}

	[SecuritySafeCritical]
	internal static unsafe NDEngine.Output.Child GetChild(ChildRoot* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		return (NDEngine.Output.Child)handle.Target;
	}

	/// <summary>
	/// Body matches GetChild; AssignChild and the afc SetAt read their source slot through this
	/// method.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe NDEngine.Output.Child GetChildValue(ChildRoot* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		return (NDEngine.Output.Child)handle.Target;
	}

	/// <summary>
	/// Shares the child object between two slots by reference; target's handle must already exist.
	/// </summary>
	internal static unsafe ChildRoot* AssignChild(ChildRoot* target, ChildRoot* source)
	{
		NDEngine.Output.Child child = GetChildValue(source);
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
		handle.Target = child;
		return target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ChildRoot* AssignChild(ChildRoot* target, NDEngine.Output.Child value)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
		handle.Target = value;
		return target;
	}

	/// <summary>
	/// Used by ReleaseChild and by the afa list helpers on each node's child slot.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeChildHandle(ChildRoot* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		handle.Free();
		*(int*)pointer = 0;
	}

	/// <summary>
	/// Every child slot must pass through here before GetChild, AssignChild or FreeChildHandle can
	/// use it.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe ChildRoot* AllocChildHandle(ChildRoot* pointer)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(int*)pointer = (int)handle.ToPointer();
		return pointer;
	}

	/// <summary>
	/// Returns the discovery model stored in the slot's handle, or null if nothing was assigned
	/// yet.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Solbetia.Configuration.Models.SolbetiaDiscoveryModel GetDiscoveryModel(aeo* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		return (Solbetia.Configuration.Models.SolbetiaDiscoveryModel)handle.Target;
	}

	/// <summary>
	/// Only a direct value overload exists for discovery models; there is no slot-to-slot copy
	/// here.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe aeo* AssignDiscoveryModel(aeo* target, Solbetia.Configuration.Models.SolbetiaDiscoveryModel value)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
		handle.Target = value;
		return target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeDiscoveryModelHandle(aeo* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		handle.Free();
		*(int*)pointer = 0;
	}

	/// <summary>
	/// Allocation and free for discovery-model slots follow the same pattern as the device slots
	/// above.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe aeo* AllocDiscoveryModelHandle(aeo* pointer)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(int*)pointer = (int)handle.ToPointer();
		return pointer;
	}

	[SecuritySafeCritical]
	internal static unsafe NDEngine.General.ExportContext GetExportContext(aep* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		return (NDEngine.General.ExportContext)handle.Target;
	}

	/// <summary>
	/// Reads the same handle the same way as GetExportContext.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe NDEngine.General.ExportContext GetExportContextValue(aep* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		return (NDEngine.General.ExportContext)handle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe aep* AssignExportContext(aep* target, NDEngine.General.ExportContext value)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
		handle.Target = value;
		return target;
	}

	/// <summary>
	/// Zeroes the slot after Free so the export-context slot can be told apart from a live one.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeExportContextHandle(aep* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		handle.Free();
		*(int*)pointer = 0;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe aep* AllocExportContextHandle(aep* pointer)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(int*)pointer = (int)handle.ToPointer();
		return pointer;
	}

	/// <summary>
	/// The dictionary comes back by reference; changes made through it are seen by every holder of
	/// the same handle.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe Dictionary<string, NDEngine.Utils.SNIContainerinfo> GetContainerInfoMap(aeq* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		return (Dictionary<string, NDEngine.Utils.SNIContainerinfo>)handle.Target;
	}

	/// <summary>
	/// Stores the dictionary reference itself; entries are not copied.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe aeq* AssignContainerInfoMap(aeq* target, Dictionary<string, NDEngine.Utils.SNIContainerinfo> value)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
		handle.Target = value;
		return target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeContainerInfoMapHandle(aeq* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		handle.Free();
		*(int*)pointer = 0;
	}

	/// <summary>
	/// The slot's map starts as null until AssignContainerInfoMap runs.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe aeq* AllocContainerInfoMapHandle(aeq* pointer)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(int*)pointer = (int)handle.ToPointer();
		return pointer;
	}

	/// <summary>
	/// The target holds a boxed DateTime or null. Unboxing to DateTime? turns a null target into a
	/// null result instead of throwing.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe DateTime? GetDateTime(aer* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		return (DateTime?)handle.Target;
	}

	/// <summary>
	/// Copies the nullable value from source, so a missing date on source clears target's target as
	/// well.
	/// </summary>
	internal static unsafe aer* AssignDateTime(aer* target, aer* source)
	{
		DateTime? value = GetDateTime(source);
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
		handle.Target = value;
		return target;
	}

	/// <summary>
	/// A null DateTime? boxes to a null reference, so assigning null leaves the handle allocated
	/// with no target.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe aer* AssignDateTime(aer* target, DateTime? value)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
		handle.Target = value;
		return target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeDateTimeHandle(aer* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		handle.Free();
		*(int*)pointer = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe aer* AllocDateTimeHandle(aer* pointer)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(int*)pointer = (int)handle.ToPointer();
		return pointer;
	}

	/// <summary>
	/// Sets the target of an output-device slot; AssignOutputDevice with two slots goes through
	/// GetOutputDevice instead.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe OutputDeviceRoot* AssignOutputDevice(OutputDeviceRoot* target, NDEngine.Output.Device value)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
		handle.Target = value;
		return target;
	}

	/// <summary>
	/// Used by both cloud-managed copy methods and by the aew SetAt to read a source slot.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe NDEngine.General.CloudManagedDevice GetCloudManagedDeviceValue(CloudManagedDeviceRoot* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		return (NDEngine.General.CloudManagedDevice)handle.Target;
	}

	/// <summary>
	/// Used by AssignDevice, AssignDevicePtr and the aev SetAt to read a source slot.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe NDEngine.General.Device GetDeviceValue(DeviceRoot* pointer)
	{
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)pointer));
		return (NDEngine.General.Device)handle.Target;
	}

	/// <summary>
	/// Returns 1 when the count word at offset 12 is zero and 0 otherwise, as an int flag rather
	/// than a bool.
	/// </summary>
	internal static unsafe int IsEmpty(dj* list)
	{
		return (*(int*)((byte*)list + 12) == 0) ? 1 : 0;
	}

	/// <summary>
	/// op_Subscript yields the entry for key and op_Assign copies newValue into it with that type's
	/// own assignment.
	/// </summary>
	internal static unsafe void SetAt(abe* map, char* key, NXISafePtr* newValue)
	{
		op_Assign(op_Subscript(map, key), newValue);
	}

	internal static unsafe int IsEmpty(aei* list)
	{
		return (*(int*)((byte*)list + 12) == 0) ? 1 : 0;
	}

	/// <summary>
	/// Appends every NreDevice pointer held in newList, walking from its head at offset 4. Each
	/// node's first word is its next link, and its value is at offset 8. The link is read before
	/// AddTail runs; a null newList throws, and an empty one adds nothing.
	/// </summary>
	internal static unsafe void AddTailList(aei* list, aei* newList)
	{
		if (newList == null)
		{
			AfxThrowInvalidArgException();
		}
		__POSITION* position = (__POSITION*)*(int*)((byte*)newList + 4);
		while (position != null)
		{
			aei.CNode* node = (aei.CNode*)position;
			position = (__POSITION*)*(int*)position;
			AddTail(list, (NreDevice**)((byte*)node + 8));
		}
	}

	/// <summary>
	/// The map keeps only the list's address as a 32-bit value; the list itself is not copied.
	/// </summary>
	internal static unsafe void SetAt(aeh* map, char* key, aei* newValue)
	{
		*(int*)op_Subscript(map, key) = (int)newValue;
	}

	/// <summary>
	/// Returns the all-ones position (~0, i.e. -1) that MFC maps use as the before-start marker
	/// when the count at offset 12 is nonzero, and null when it is zero. For example, count 3 gives
	/// -1 and count 0 gives null, so a loop that needs a non-null position never runs on an empty
	/// map.
	/// </summary>
	internal static unsafe __POSITION* GetStartPosition(aeh* map)
	{
		int position = 0;
		if (*(int*)((byte*)map + 12) != 0)
		{
			position = ~position;
		}
		return (__POSITION*)position;
	}

	/// <summary>
	/// Assignment into the slot uses ATL.eh's op_Assign, not a raw pointer store.
	/// </summary>
	internal static unsafe void SetAt(aej* map, NreDevice* key, ATL.eh* newValue)
	{
		op_Assign(op_Subscript(map, key), newValue);
	}

	internal static unsafe __POSITION* GetStartPosition(aej* map)
	{
		int position = 0;
		if (*(int*)((byte*)map + 12) != 0)
		{
			position = ~position;
		}
		return (__POSITION*)position;
	}

	/// <summary>
	/// Same entry-and-assign pattern as the char key maps, keyed by int.
	/// </summary>
	internal static unsafe void SetAt(abk* map, int key, NXISafePtr* newValue)
	{
		op_Assign(op_Subscript(map, key), newValue);
	}

	internal static unsafe int IsEmpty(acb* list)
	{
		return (*(int*)((byte*)list + 12) == 0) ? 1 : 0;
	}

	/// <summary>
	/// Stores the acb list's address in the map entry without copying the list.
	/// </summary>
	internal static unsafe void SetAt(aby* map, char* key, acb* newValue)
	{
		*(int*)op_Subscript(map, key) = (int)newValue;
	}

	internal static unsafe __POSITION* GetStartPosition(aby* map)
	{
		int position = 0;
		if (*(int*)((byte*)map + 12) != 0)
		{
			position = ~position;
		}
		return (__POSITION*)position;
	}

	internal static unsafe __POSITION* GetStartPosition(aeu* map)
	{
		int position = 0;
		if (*(int*)((byte*)map + 12) != 0)
		{
			position = ~position;
		}
		return (__POSITION*)position;
	}

	/// <summary>
	/// Copies the device reference from newValue's handle into the handle already in the slot for
	/// key. The slot must hold a live handle; afterwards both handles share one device object.
	/// </summary>
	internal static unsafe void SetAt(aev* map, NreDevice* key, DevicePtr* newValue)
	{
		DevicePtr* slot = op_Subscript(map, key);
		NDEngine.General.Device device = GetDeviceValue((DeviceRoot*)newValue);
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
		handle.Target = device;
	}

	internal static unsafe __POSITION* GetStartPosition(aev* map)
	{
		int position = 0;
		if (*(int*)((byte*)map + 12) != 0)
		{
			position = ~position;
		}
		return (__POSITION*)position;
	}

	/// <summary>
	/// Same reference copy as the aev SetAt, for cloud-managed devices.
	/// </summary>
	internal static unsafe void SetAt(aew* map, NreDevice* key, CloudManagedDevicePtr* newValue)
	{
		CloudManagedDevicePtr* slot = op_Subscript(map, key);
		NDEngine.General.CloudManagedDevice device = GetCloudManagedDeviceValue((CloudManagedDeviceRoot*)newValue);
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
		handle.Target = device;
	}

	internal static unsafe __POSITION* GetStartPosition(aew* map)
	{
		int position = 0;
		if (*(int*)((byte*)map + 12) != 0)
		{
			position = ~position;
		}
		return (__POSITION*)position;
	}

	/// <summary>
	/// Reads the element count directly from offset 12.
	/// </summary>
	internal static unsafe int GetCount(aex* list)
	{
		return *(int*)((byte*)list + 12);
	}

	internal static unsafe int IsEmpty(aex* list)
	{
		return (*(int*)((byte*)list + 12) == 0) ? 1 : 0;
	}

	/// <summary>
	/// Stores the aex list's address under a compare-key-list key; the list itself is not copied.
	/// </summary>
	internal static unsafe void SetAt(aey* map, NxCompareKeyList* key, aex* newValue)
	{
		*(int*)op_Subscript(map, key) = (int)newValue;
	}

	internal static unsafe __POSITION* GetStartPosition(aey* map)
	{
		int position = 0;
		if (*(int*)((byte*)map + 12) != 0)
		{
			position = ~position;
		}
		return (__POSITION*)position;
	}

	internal static unsafe __POSITION* GetStartPosition(aez* map)
	{
		int position = 0;
		if (*(int*)((byte*)map + 12) != 0)
		{
			position = ~position;
		}
		return (__POSITION*)position;
	}

	/// <summary>
	/// Bit 0 of the word at offset 24 of the archive picks the direction. When it is clear, the int
	/// at offset 4 of the array is written; when set, that same field is read back, so only that
	/// one int travels.
	/// </summary>
	internal static unsafe void Serialize(aek* array, CArchive* ar)
	{
		if ((*(int*)((byte*)ar + 24) & 1) == 0)
		{
			op_LeftShift(ar, *(int*)((byte*)array + 4));
		}
		else
		{
			op_RightShift(ar, (int*)((byte*)array + 4));
		}
	}

	internal static unsafe int GetCount(afa* list)
	{
		return *(int*)((byte*)list + 12);
	}

	internal static unsafe int IsEmpty(afa* list)
	{
		return (*(int*)((byte*)list + 12) == 0) ? 1 : 0;
	}

	/// <summary>
	/// Same address store as the aey SetAt, for afa lists.
	/// </summary>
	internal static unsafe void SetAt(afb* map, NxCompareKeyList* key, afa* newValue)
	{
		*(int*)op_Subscript(map, key) = (int)newValue;
	}

	internal static unsafe __POSITION* GetStartPosition(afb* map)
	{
		int position = 0;
		if (*(int*)((byte*)map + 12) != 0)
		{
			position = ~position;
		}
		return (__POSITION*)position;
	}

	internal static unsafe __POSITION* GetStartPosition(afc* map)
	{
		int position = 0;
		if (*(int*)((byte*)map + 12) != 0)
		{
			position = ~position;
		}
		return (__POSITION*)position;
	}

	/// <summary>
	/// Destruction is delegated to Destruct; the association's storage itself is not released here.
	/// </summary>
	internal static unsafe void Destruct(aby.CAssoc* assoc)
	{
		Destruct((ATL.eh*)assoc);
	}

	/// <summary>
	/// Shares one device between two DevicePtr slots by copying the reference into target's handle.
	/// </summary>
	internal static unsafe DevicePtr* AssignDevicePtr(DevicePtr* target, DevicePtr* source)
	{
		NDEngine.General.Device device = GetDeviceValue((DeviceRoot*)source);
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
		handle.Target = device;
		return target;
	}

	/// <summary>
	/// Target's handle must already exist; only its target changes.
	/// </summary>
	internal static unsafe CloudManagedDevicePtr* AssignCloudManagedDevicePtr(CloudManagedDevicePtr* target, CloudManagedDevicePtr* source)
	{
		NDEngine.General.CloudManagedDevice device = GetCloudManagedDeviceValue((CloudManagedDeviceRoot*)source);
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)target));
		handle.Target = device;
		return target;
	}

	/// <summary>
	/// Forwards to the ATL.eh Destruct on the same address, destroying the pair in place without
	/// freeing its memory.
	/// </summary>
	internal static unsafe void Destruct(aby.CPair* pair)
	{
		Destruct((ATL.eh*)pair);
	}

	/// <summary>
	/// Pushes node onto the free chain at offset 16 by storing the old chain head in the node's
	/// first word, then decrements the count at 12. The node's element is not destroyed here; cti
	/// is called once the count reaches zero.
	/// </summary>
	internal static unsafe void FreeNode(dj* list, dj.CNode* node)
	{
		*(int*)node = *(int*)((byte*)list + 16);
		*(int*)((byte*)list + 16) = (int)node;
		*(int*)((byte*)list + 12) = *(int*)((byte*)list + 12) - 1;
		if (*(int*)((byte*)list + 12) == 0)
		{
			cti(list);
		}
	}

	/// <summary>
	/// Walks the chain without per-element work, then zeroes the count, the free chain, the word at
	/// 8 and the head. The block chain at 20 then goes to FreeDataChain, so all node storage is
	/// released at once rather than node by node.
	/// </summary>
	internal static unsafe void RemoveAll(aes* list)
	{
		aes.CNode* node = (aes.CNode*)*(int*)((byte*)list + 4);
		while (node != null)
		{
			node = (aes.CNode*)*(int*)node;
		}
		*(int*)((byte*)list + 12) = 0;
		*(int*)((byte*)list + 16) = 0;
		*(int*)((byte*)list + 8) = 0;
		*(int*)((byte*)list + 4) = 0;
		FreeDataChain(*(int*)((byte*)list + 20));
		*(int*)((byte*)list + 20) = 0;
	}

	/// <summary>
	/// Same reset as the aes RemoveAll; the NreDevice pointers held in nodes are dropped, not
	/// destroyed.
	/// </summary>
	internal static unsafe void RemoveAll(aei* list)
	{
		aei.CNode* node = (aei.CNode*)*(int*)((byte*)list + 4);
		while (node != null)
		{
			node = (aei.CNode*)*(int*)node;
		}
		*(int*)((byte*)list + 12) = 0;
		*(int*)((byte*)list + 16) = 0;
		*(int*)((byte*)list + 8) = 0;
		*(int*)((byte*)list + 4) = 0;
		FreeDataChain(*(int*)((byte*)list + 20));
		*(int*)((byte*)list + 20) = 0;
	}

	/// <summary>
	/// The head node's address serves as the first position; an empty list gives null.
	/// </summary>
	internal static unsafe __POSITION* GetHeadPosition(aei* list)
	{
		return (__POSITION*)*(int*)((byte*)list + 4);
	}

	/// <summary>
	/// Returns the address of the current node's value at offset 8 and advances *position to that
	/// node's next link. For nodes A then B, the first call returns A's value and leaves the
	/// position on B; after B it becomes null.
	/// </summary>
	internal static unsafe NreDevice** GetNext(aei* list, __POSITION** position)
	{
		aei.CNode* node = (aei.CNode*)*(int*)position;
		*(int*)position = *(int*)node;
		return (NreDevice**)((byte*)node + 8);
	}

	/// <summary>
	/// Unlike the dj FreeNode, an emptied list calls RemoveAll, which also releases the block
	/// chain, so a list that briefly empties gives back all its node memory.
	/// </summary>
	internal static unsafe void FreeNode(aei* list, aei.CNode* node)
	{
		*(int*)node = *(int*)((byte*)list + 16);
		*(int*)((byte*)list + 16) = (int)node;
		*(int*)((byte*)list + 12) = *(int*)((byte*)list + 12) - 1;
		if (*(int*)((byte*)list + 12) == 0)
		{
			RemoveAll(list);
		}
	}

	internal static unsafe void RemoveAll(acb* list)
	{
		acb.CNode* node = (acb.CNode*)*(int*)((byte*)list + 4);
		while (node != null)
		{
			node = (acb.CNode*)*(int*)node;
		}
		*(int*)((byte*)list + 12) = 0;
		*(int*)((byte*)list + 16) = 0;
		*(int*)((byte*)list + 8) = 0;
		*(int*)((byte*)list + 4) = 0;
		FreeDataChain(*(int*)((byte*)list + 20));
		*(int*)((byte*)list + 20) = 0;
	}

	/// <summary>
	/// Recycles node onto the free chain; the last removal resets the whole list through RemoveAll.
	/// </summary>
	internal static unsafe void FreeNode(acb* list, acb.CNode* node)
	{
		*(int*)node = *(int*)((byte*)list + 16);
		*(int*)((byte*)list + 16) = (int)node;
		*(int*)((byte*)list + 12) = *(int*)((byte*)list + 12) - 1;
		if (*(int*)((byte*)list + 12) == 0)
		{
			RemoveAll(list);
		}
	}

	/// <summary>
	/// Stores the attribute pointer in the slot as a raw 32-bit value.
	/// </summary>
	internal static unsafe void SetAt(aeu* map, char* key, NreAttribute* newValue)
	{
		*(int*)op_Subscript(map, key) = (int)newValue;
	}

	/// <summary>
	/// Destroys the association in place, then links it onto the map's free chain at offset 16
	/// through the word at offset 8 of the association, and decrements the count. The last removal
	/// calls RemoveAll on the whole map.
	/// </summary>
	internal static unsafe void FreeAssoc(aeu* map, aeu.CAssoc* assoc)
	{
		Destruct((ATL.eh*)assoc);
		*(int*)((byte*)assoc + 8) = *(int*)((byte*)map + 16);
		*(int*)((byte*)map + 16) = (int)assoc;
		*(int*)((byte*)map + 12) = *(int*)((byte*)map + 12) - 1;
		if (*(int*)((byte*)map + 12) == 0)
		{
			RemoveAll(map);
		}
	}

	/// <summary>
	/// Each node here holds an output-device slot at offset 8, which is destructed before the walk
	/// reads the node's next link and moves on.
	/// </summary>
	internal static unsafe void RemoveAll(aex* list)
	{
		aex.CNode* node = (aex.CNode*)*(int*)((byte*)list + 4);
		while (node != null)
		{
			OutputDevicePtr* item = (OutputDevicePtr*)((byte*)node + 8);
			Destruct((OutputDeviceRoot*)item);
			node = (aex.CNode*)*(int*)node;
		}
		*(int*)((byte*)list + 12) = 0;
		*(int*)((byte*)list + 16) = 0;
		*(int*)((byte*)list + 8) = 0;
		*(int*)((byte*)list + 4) = 0;
		FreeDataChain(*(int*)((byte*)list + 20));
		*(int*)((byte*)list + 20) = 0;
	}

	/// <summary>
	/// Destructs the node's output-device slot before recycling the node, so no live slot sits on
	/// the free chain.
	/// </summary>
	internal static unsafe void FreeNode(aex* list, aex.CNode* node)
	{
		OutputDevicePtr* item = (OutputDevicePtr*)((byte*)node + 8);
		Destruct((OutputDeviceRoot*)item);
		*(int*)node = *(int*)((byte*)list + 16);
		*(int*)((byte*)list + 16) = (int)node;
		*(int*)((byte*)list + 12) = *(int*)((byte*)list + 12) - 1;
		if (*(int*)((byte*)list + 12) == 0)
		{
			RemoveAll(list);
		}
	}

	/// <summary>
	/// Copies the output device from newValue's handle into the handle already in the slot for key.
	/// </summary>
	internal static unsafe void SetAt(aez* map, NreDevice* key, OutputDevicePtr* newValue)
	{
		OutputDevicePtr* slot = op_Subscript(map, key);
		NDEngine.Output.Device device = GetOutputDevice((OutputDeviceRoot*)newValue);
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
		handle.Target = device;
	}

	/// <summary>
	/// Frees each node's child handle at offset 8 before the blocks go, so every node's slot must
	/// still hold a live handle when this runs.
	/// </summary>
	internal static unsafe void RemoveAll(afa* list)
	{
		afa.CNode* node = (afa.CNode*)*(int*)((byte*)list + 4);
		while (node != null)
		{
			ChildPtr* item = (ChildPtr*)((byte*)node + 8);
			FreeChildHandle((ChildRoot*)item);
			node = (afa.CNode*)*(int*)node;
		}
		*(int*)((byte*)list + 12) = 0;
		*(int*)((byte*)list + 16) = 0;
		*(int*)((byte*)list + 8) = 0;
		*(int*)((byte*)list + 4) = 0;
		FreeDataChain(*(int*)((byte*)list + 20));
		*(int*)((byte*)list + 20) = 0;
	}

	/// <summary>
	/// The child handle is freed first; the node then joins the free chain, and an emptied list is
	/// reset.
	/// </summary>
	internal static unsafe void FreeNode(afa* list, afa.CNode* node)
	{
		ChildPtr* item = (ChildPtr*)((byte*)node + 8);
		FreeChildHandle((ChildRoot*)item);
		*(int*)node = *(int*)((byte*)list + 16);
		*(int*)((byte*)list + 16) = (int)node;
		*(int*)((byte*)list + 12) = *(int*)((byte*)list + 12) - 1;
		if (*(int*)((byte*)list + 12) == 0)
		{
			RemoveAll(list);
		}
	}

	/// <summary>
	/// The slot for key must already hold a live child handle; only its target is replaced.
	/// </summary>
	internal static unsafe void SetAt(afc* map, NreDevice* key, ChildPtr* newValue)
	{
		ChildPtr* slot = op_Subscript(map, key);
		NDEngine.Output.Child child = GetChildValue((ChildRoot*)newValue);
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)slot));
		handle.Target = child;
	}

	/// <summary>
	/// Moves count 4-byte pointer values as raw bytes, never the objects they point to, in chunks
	/// of at most MaxArchiveChunk elements. For example, count 600000000 gives a first chunk of
	/// 536870911 (2147483644 bytes) and a second of 63129089. Count 0 does nothing and may come
	/// with a null array.
	/// </summary>
	internal static unsafe void SerializeElements(CArchive* ar, CStringArray** elements, int count)
	{
		if (count != 0 && elements == null)
		{
			AfxThrowInvalidArgException();
		}
		uint remaining = (uint)count;
		CStringArray** current = elements;
		if ((*(int*)((byte*)ar + 24) & 1) == 0)
		{
			while (remaining > 0u)
			{
				// Clamps to the chunk limit; the last pass takes whatever remains.
				uint chunk = (remaining >= MaxArchiveChunk) ? MaxArchiveChunk : remaining;
				Write(ar, (void*)current, chunk * 4u);
				remaining -= chunk;
				current = (CStringArray**)((byte*)current + chunk * 4u);
			}
		}
		else
		{
			while (remaining > 0u)
			{
				uint chunk = (remaining >= MaxArchiveChunk) ? MaxArchiveChunk : remaining;
				uint size = chunk * 4u;
				// A read that returns fewer bytes than requested raises an archive exception,
				// leaving remaining and current at the failed chunk.
				if (Read(ar, (void*)current, size) != size)
				{
					AfxThrowArchiveException(3, 0);
					break;
				}
				remaining -= chunk;
				current = (CStringArray**)((byte*)current + chunk * 4u);
			}
		}
	}

	/// <summary>
	/// Same chunked raw transfer as the CStringArray overload, applied to arrays of aei list
	/// pointers.
	/// </summary>
	internal static unsafe void SerializeElements(CArchive* ar, aei** elements, int count)
	{
		if (count != 0 && elements == null)
		{
			AfxThrowInvalidArgException();
		}
		uint remaining = (uint)count;
		aei** current = elements;
		if ((*(int*)((byte*)ar + 24) & 1) == 0)
		{
			while (remaining > 0u)
			{
				uint chunk = (remaining >= MaxArchiveChunk) ? MaxArchiveChunk : remaining;
				Write(ar, (void*)current, chunk * 4u);
				remaining -= chunk;
				current = (aei**)((byte*)current + chunk * 4u);
			}
		}
		else
		{
			while (remaining > 0u)
			{
				uint chunk = (remaining >= MaxArchiveChunk) ? MaxArchiveChunk : remaining;
				uint size = chunk * 4u;
				if (Read(ar, (void*)current, size) != size)
				{
					AfxThrowArchiveException(3, 0);
					break;
				}
				remaining -= chunk;
				current = (aei**)((byte*)current + chunk * 4u);
			}
		}
	}
}
