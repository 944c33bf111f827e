// Stands in for the native half of the ElterixAPI mixed assembly (019): the C++ functions its managed
// wrappers call (decompiled as Module1), working on the host stand-in's objects. Compiled into 019.
using System;
using System.Data;
using ElterixAPI;
using Host;
using JalreTix;
using JalreTix.Analytics;

internal static unsafe partial class Module1
{
    internal static void* @new(uint size)
    {
        return NativeHeap.Alloc(size);
    }

    internal static void delete(void* p, uint size)
    {
        NativeHeap.Free(p);
    }

    // ---- start-up: the host takes the managed API's interface, logger, tracker, image helper

    internal static NXIClrObjHelper* COM2CLR__NXIClrObjHelper()
    {
        object helper = NativeHost.ClrObjHelper;
        return helper == null ? null : (NXIClrObjHelper*)NativeHeap.Ptr(helper);
    }

    internal static EvreNexIntfImpl* EvreNexIntfImpl_Construct(EvreNexIntfImpl* p)
    {
        // The stub writes a fixed 1 where a C++ constructor would store the address of the class's
        // vtable.
        p->Base.VTable = 1;
        return p;
    }

    internal static void CLR2COM__NXIClrObjHelper(NXIClrObjHelper* helper, EvreNexIntf* intf)
    {
        NativeHost.ManagedApi = (IntPtr)intf;
    }

    /// <summary>Hands the host a logger writing to the suite's default logger (JalreTix).</summary>
    internal static IElterixLogger GetLog()
    {
        CppElterixLogger log = new CppElterixLogger(ElterixLogger.Instance.DefaultLogger);
        NativeHost.Logger = log;
        return log;
    }

    /// <summary>Hands the host the usage tracker, forwarding to the suite's tracker (JalreTix).</summary>
    internal static IElterixUsageTracker GetTracker()
    {
        CppElterixUsageTracker tracker = (CppElterixUsageTracker)CppElterixUsageTracker.IElterixUsageTracker_Instance();
        tracker.Assign(new CppElterixUsageTracker(UsageTracker.Instance));
        NativeHost.UsageTracker = tracker;
        return tracker;
    }

    internal static ElterixClrImageHelperImpl GetClrImageHelper()
    {
        ElterixClrImageHelperImpl helper = new ElterixClrImageHelperImpl();
        NativeHost.ClrImageHelper = helper;
        return helper;
    }

    internal static void HandleElterixException(Exception exception)
    {
        IElterixLogger logger = NativeHost.Logger;
        if (logger != null) logger.WriteError(exception.ToString());
    }

    internal static object GetLongOperationHandler()
    {
        return NativeHost.LongOperationHandler;
    }

    // ---- strings

    internal static char* COM2CLR__SimpleTString(ATL.BaseSimpleTString* str)
    {
        return NativeHeap.Chars(str->Handle);
    }

    internal static bool WasMethodEventMapEnableMethodToMethodEvent(ATL.BaseSimpleTString* eventMap)
    {
        return new string(NativeHeap.Chars(eventMap->Handle)).Length > 0;
    }

    // ---- smart pointers, collections, iterators

    internal static NXISmartPtr* NXISmartPtr_Construct(NXIBase* obj)
    {
        NXISmartPtr* p = (NXISmartPtr*)NativeHeap.Alloc((uint)sizeof(NXISmartPtr));
        p->Object = obj;
        return p;
    }

    internal static void NXISmartPtr_Destroy(NXISmartPtr* p)
    {
        p->Object = null;
        NativeHeap.Free(p);
    }

    internal static NXIBase* NXISmartPtr_GetObject(NXISmartPtr* p)
    {
        return p->Object;
    }

    internal static int NXICollection_GetCount(NXICollection* c)
    {
        HostCollection collection = NativeHeap.Get<HostCollection>(c);
        return collection == null ? 0 : collection.Items.Count;
    }

    internal static void NXICollection_Release(NXICollection* c)
    {
        NativeHeap.Release(c);
    }

    internal static NXIIterator* NXICollection_CreateIterator(NXICollection* c)
    {
        HostCollection collection = NativeHeap.Get<HostCollection>(c);
        return collection == null ? null : (NXIIterator*)NativeHeap.Ptr(new HostIterator(collection));
    }

    internal static void* NXIIterator_Current(NXIIterator* it)
    {
        HostIterator iterator = NativeHeap.Get<HostIterator>(it);
        return iterator == null ? null : NativeHeap.Ptr(iterator.Current);
    }

    internal static int NXIIterator_Next(NXIIterator* it)
    {
        HostIterator iterator = NativeHeap.Get<HostIterator>(it);
        if (iterator == null || iterator.Position >= iterator.Collection.Items.Count) return 0;
        iterator.Position++;
        return iterator.Position < iterator.Collection.Items.Count ? 1 : 0;
    }

    internal static void NXIIterator_Reset(NXIIterator* it)
    {
        HostIterator iterator = NativeHeap.Get<HostIterator>(it);
        if (iterator != null) iterator.Position = 0;
    }

    internal static void NXIIterator_Release(NXIIterator* it)
    {
        NativeHeap.Release(it);
    }

    // ---- devices

    private static HostDevice Dev(void* p)
    {
        return NativeHeap.Get<HostDevice>(p);
    }

    internal static ElterixDevice* ELTERIXDevice_GetByIndex(int index)
    {
        HostProject project = NativeHost.Project;
        return project == null ? null : (ElterixDevice*)NativeHeap.Ptr(project.GetDevice(index));
    }

    internal static int ELTERIXDevice_GetID(ElterixDevice* p)
    {
        HostDevice d = Dev(p);
        return d == null ? 0 : d.ProductId;
    }

    internal static int ELTERIXDevice_GetIndex(ElterixDevice* p)
    {
        HostDevice d = Dev(p);
        return d == null ? 0 : d.Index;
    }

    internal static long ELTERIXDevice_IsNoSort(ElterixDevice* p)
    {
        HostDevice d = Dev(p);
        return d != null && d.NoSort ? 1 : 0;
    }

    internal static long DeviceAllowsDrop(ElterixDevice* p)
    {
        HostDevice d = Dev(p);
        return d != null && d.AllowsDrop ? 1 : 0;
    }

    internal static long ELTERIXDevice_FloatColumnPresicion(ElterixDevice* p)
    {
        HostDevice d = Dev(p);
        return d == null ? 0 : d.FloatColumnPrecision;
    }

    internal static ElterixDevice* ELTERIXDevice_GetDeviceExtension(ElterixDevice* p, int slot)
    {
        HostDevice d = Dev(p), ext;
        return d != null && d.Extensions.TryGetValue(slot, out ext) ? (ElterixDevice*)NativeHeap.Ptr(ext) : null;
    }

    internal static int ELTERIXDevice_GetState(ElterixDevice* p)
    {
        HostDevice d = Dev(p);
        return d == null ? 0 : d.State;
    }

    internal static void ELTERIXDevice_SetState(ElterixDevice* p, int state)
    {
        HostDevice d = Dev(p);
        if (d != null) d.State = state;
    }

    /// <summary>The sons of a device: those attached inside it and those placed under it alike.</summary>
    internal static NXICollection* ELTERIXDevice_GetPhysicalAndLogicalSons(ElterixDevice* p)
    {
        HostDevice d = Dev(p);
        return d == null ? null : (NXICollection*)NativeHeap.Ptr(new HostCollection(d.Sons));
    }

    /// <summary>A property of a device by id, or by name when id is 0; null when it has none such.</summary>
    internal static NXIBase* ELTERIXDevice_GetProperty(ElterixDevice* p, int id, string name)
    {
        HostDevice d = Dev(p);
        if (d == null) return null;
        HostProperty property = id != 0 ? d.FindProperty(id) : d.FindProperty(name);
        return (NXIBase*)NativeHeap.Ptr(property);
    }

    /// <summary>The value of a device's property by id, or by name when id is 0; null when it has none.</summary>
    internal static object ELTERIXDevice_GetPropertyValue(ElterixDevice* p, int id, string name)
    {
        HostDevice d = Dev(p);
        if (d == null) return null;
        HostProperty property = id != 0 ? d.FindProperty(id) : d.FindProperty(name);
        return property == null ? null : property.Value;
    }

    /// <summary>The ElterixAPI context of a device; made when create is 1, else null until made.</summary>
    internal static EvreNexContextImpl* ELTERIXDevice_GetContext(ElterixDevice* p, int create)
    {
        HostDevice d = Dev(p);
        if (d == null) return null;
        if (d.ElterixContext == null)
        {
            if (create == 0) return null;
            d.ElterixContext = new HostApiContext(d);
        }
        // The optional values are the context's first member, so the context's pointer is theirs too.
        return (EvreNexContextImpl*)NativeHeap.Ptr(d.ElterixContext, (uint)sizeof(EvreNexContextImpl));
    }

    internal static DataTable GetOptionalValues(OptionalValuesHolder* holder)
    {
        HostApiContext context = NativeHeap.Get<HostApiContext>(holder);
        HostDevice d = context == null ? null : context.Owner as HostDevice;
        return d == null ? null : d.OptionalValues;
    }

    internal static void SetOptionalValuesTable(OptionalValuesHolder* holder, DataTable table)
    {
        HostApiContext context = NativeHeap.Get<HostApiContext>(holder);
        HostDevice d = context == null ? null : context.Owner as HostDevice;
        if (d != null) d.OptionalValues = table;
    }

    // ---- options

    internal static bool ELTERIXErrorPreventionData_GetIsValid(ElterixErrorPreventionData* p)
    {
        HostErrorPrevention e = NativeHeap.Get<HostErrorPrevention>(p);
        return e == null || e.IsValid;
    }

    internal static void ELTERIXErrorPreventionData_PutIsValid(ElterixErrorPreventionData* p, bool value)
    {
        HostErrorPrevention e = NativeHeap.Get<HostErrorPrevention>(p);
        if (e != null) e.IsValid = value;
    }

    internal static int ELTERIXErrorPreventionData_GetMaximumQuantityAllowed(ElterixErrorPreventionData* p)
    {
        HostErrorPrevention e = NativeHeap.Get<HostErrorPrevention>(p);
        return e == null ? -1 : e.MaximumQuantity;
    }

    internal static void ELTERIXErrorPreventionData_PutMaximumQuantityAllowed(ElterixErrorPreventionData* p, int value)
    {
        HostErrorPrevention e = NativeHeap.Get<HostErrorPrevention>(p);
        if (e != null) e.MaximumQuantity = value;
    }

    // ---- searches

    internal static NXIQueryCriteria* NXIQueryCriteria_Construct()
    {
        return (NXIQueryCriteria*)NativeHeap.Alloc((uint)sizeof(NXIQueryCriteria));
    }

    internal static void NXIQueryCriteria_Destroy(NXIQueryCriteria* p)
    {
        NativeHeap.Free(p);
    }
}
