// Stands in for the native host's MFC CMap<K,V>::operator[] instances that the DesignXpert glue (065) calls:
// each map (by its address) keeps its slots in a managed dictionary; a missing key gets a new zeroed slot.
using System;
using System.Collections.Generic;
using Host;

internal unsafe partial class Module1
{
    private static readonly Dictionary<IntPtr, Dictionary<object, IntPtr>> mapSlots = new Dictionary<IntPtr, Dictionary<object, IntPtr>>();
    private static void* MapSlot(void* map, object key, int size)
    {
        Dictionary<object, IntPtr> slots;
        // Each map's pairs live in this static dictionary under the map's address, not in the
        // map's own memory, so the map's hash table and count stay as they were; MFC's
        // CMap::operator[], by contrast, adds the new pair to its own table and raises its count.
        if (!mapSlots.TryGetValue((IntPtr)map, out slots)) mapSlots[(IntPtr)map] = slots = new Dictionary<object, IntPtr>();
        IntPtr slot;
        if (!slots.TryGetValue(key, out slot)) { slot = (IntPtr)NativeHeap.Alloc((uint)Math.Max(size, 8)); *(long*)slot = 0; slots[key] = slot; }
        return (void*)slot;
    }

    internal static void* op_Subscript(hb* e, NreDevice* key) { return (void*)MapSlot(e, (long)key, 8); }
    internal static ATL.eh* op_Subscript(abh* e, int key) { return (ATL.eh*)MapSlot(e, key, sizeof(ATL.eh)); }
    internal static int* op_Subscript(il* e, char* key) { return (int*)MapSlot(e, new string(key), sizeof(int)); }
    internal static void* op_Subscript(abz* e, int key) { return (void*)MapSlot(e, key, 8); }
    internal static void* op_Subscript(abb* e, int key) { return (void*)MapSlot(e, key, 8); }
    internal static void* op_Subscript(abf* e, char* key) { return (void*)MapSlot(e, new string(key), 8); }
    internal static void* op_Subscript(aeu* e, char* key) { return (void*)MapSlot(e, new string(key), 8); }
    internal static OutputDevicePtr* op_Subscript(aez* e, NreDevice* key) { return (OutputDevicePtr*)MapSlot(e, (long)key, sizeof(OutputDevicePtr)); }
    internal static ChildPtr* op_Subscript(afc* e, NreDevice* key) { return (ChildPtr*)MapSlot(e, (long)key, sizeof(ChildPtr)); }
    internal static void* op_Subscript(aeh* e, char* key) { return (void*)MapSlot(e, new string(key), 8); }
    internal static ATL.eh* op_Subscript(aej* e, NreDevice* key) { return (ATL.eh*)MapSlot(e, (long)key, sizeof(ATL.eh)); }
    internal static void* op_Subscript(aby* e, char* key) { return (void*)MapSlot(e, new string(key), 8); }
    internal static DevicePtr* op_Subscript(aev* e, NreDevice* key) { return (DevicePtr*)MapSlot(e, (long)key, sizeof(DevicePtr)); }
    internal static CloudManagedDevicePtr* op_Subscript(aew* e, NreDevice* key) { return (CloudManagedDevicePtr*)MapSlot(e, (long)key, sizeof(CloudManagedDevicePtr)); }
    internal static void* op_Subscript(aey* e, NxCompareKeyList* key) { return (void*)MapSlot(e, (long)key, 8); }
    internal static void* op_Subscript(afb* e, NxCompareKeyList* key) { return (void*)MapSlot(e, (long)key, 8); }
    internal static void* op_Subscript(gz* e, char* key) { return (void*)MapSlot(e, new string(key), 8); }
    internal static void* op_Subscript(hc* e, char* key) { return (void*)MapSlot(e, new string(key), 8); }
}
