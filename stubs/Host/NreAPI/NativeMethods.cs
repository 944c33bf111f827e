// Stands in for the native engine functions NreAPI's wrappers call (NativeMethods): what the host's
// NreDevice, NreRuleEngine, rule, link and library classes do, worked on the host stand-in's
// objects (Host.HostDevice, HostProject, HostRuleEngine, ...). Compiled into 153.
using System;
using System.Collections.Generic;
using System.Linq;
using ElterixAPI;
using Host;
using NreAPI;

internal static unsafe class NativeMethods
{
    private static HostDevice Dev(void* p)
    {
        return NativeHeap.Get<HostDevice>(p);
    }

    private static HostRuleEngine Engine(void* p)
    {
        return NativeHeap.Get<HostRuleEngine>(p);
    }

    internal static void* @new(uint size)
    {
        return Module1.@new(size);
    }

    internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> deleter, void* memory)
    {
        deleter(memory);
    }

    // ---- run-time classes

    internal static int IsKindOf(CObject* obj, CRuntimeClass* cls)
    {
        return Module1.IsKindOf(obj, cls);
    }

    private static CRuntimeClass* Cls(HostClass c)
    {
        return (CRuntimeClass*)NativeHeap.Ptr(c);
    }

    internal static CRuntimeClass* GetNreDeviceClass() { return Cls(HostClass.NreDevice); }
    internal static CRuntimeClass* GetExcludedDeviceClass() { return Cls(HostClass.NreGraphicDevice); }
    internal static CRuntimeClass* GetNreLinkDeviceClass() { return Cls(HostClass.NreLinkDevice); }
    internal static CRuntimeClass* GetNreLibraryDeviceBaseClass() { return Cls(HostClass.NreLibraryDeviceBase); }

    // ---- the engine and the managed API's contexts

    internal static void* GetRuleEngine()
    {
        return NativeHeap.Ptr(NativeHost.RuleEngine);
    }

    internal static NreApiContextWrapper* GetApiContextWrapper(NreDevice* device)
    {
        return Module1.GetContextWrapper(device);
    }

    internal static NreApiContextWrapper* GetApiContextWrapper(NreDevice* device, bool bCreateIfNotExists)
    {
        return Module1.GetContextWrapper(device, bCreateIfNotExists);
    }

    /// <summary>The engine's own context (second argument 1: made when missing).</summary>
    internal static NreApiContextWrapper* GetApiContextWrapper(NreRuleEngine* engine, int bCreateIfNotExists)
    {
        return Module1.GetContextWrapper((NreDevice*)engine, bCreateIfNotExists != 0);
    }

    internal static void* GetApiContextWrapperIfExists(NreDevice* device)
    {
        return Module1.GetContextWrapper(device, false);
    }

    /// <summary>The context's Variable, made on first use.</summary>
    internal static Variable GetVariableWrap(NreApiContext* context)
    {
        VariableHandle* slot = (VariableHandle*)context;
        Variable variable = Module1.GetVariableOrNull(slot);
        if (variable == null)
        {
            variable = new Variable();
            Module1.AssignGCRoot(slot, variable);
        }
        return variable;
    }

    internal static int GetIsValidateEntireTreeMode(NreRuleEngine* engine)
    {
        HostRuleEngine e = Engine(engine);
        return e != null && e.ValidateEntireTree ? 1 : 0;
    }

    internal static int GetIsCloneEngineMode(NreRuleEngine* engine)
    {
        HostRuleEngine e = Engine(engine);
        return e != null && e.CloneMode ? 1 : 0;
    }

    internal static int SetShouldRefreshOutputWindowFlag(NreRuleEngine* engine, int flag)
    {
        return Engine(engine) != null ? 1 : 0;
    }

    internal static void MarkDeviceValid(NreRuleEngine* engine, ElterixDevice* device)
    {
        HostDevice d = Dev(device);
        if (d != null) d.ErrorPrevention.IsValid = true;
    }

    /// <summary>Prices are recomputed from the library at once.</summary>
    internal static void RuleEngine_UpdatePricesAsync(NreRuleEngine* engine)
    {
        HostRuleEngine e = Engine(engine);
        if (e == null) return;
        foreach (HostDevice d in e.Project.Devices)
            if (d.Entry != null) d.SetProperty(HostProperty.PriceId, d.Entry.Price);
        e.PricesUpdated = true;
    }

    // ---- device tree

    internal static NXICollection* GetSonsAsVector(NreDevice* device, bool bRecursive)
    {
        HostDevice d = Dev(device);
        return d == null ? null : (NXICollection*)NativeHeap.Ptr(new HostCollection(d.GetSons(bRecursive)));
    }

    internal static NXICollection* GetChangedChildren(NreDevice* device, NreDevice.Nre_Modify_Mode mode)
    {
        HostDevice d = Dev(device);
        return d == null ? null : (NXICollection*)NativeHeap.Ptr(new HostCollection(d.GetSons(true).Where(s => s.Modified)));
    }

    internal static ElterixDevice* GetFirstChild(NreDevice* device)
    {
        HostDevice d = Dev(device);
        return d == null || d.Sons.Count == 0 ? null : (ElterixDevice*)NativeHeap.Ptr(d.Sons[0]);
    }

    internal static int HasFirstChild(NreDevice* device)
    {
        HostDevice d = Dev(device);
        return d != null && d.Sons.Count > 0 ? 1 : 0;
    }

    internal static int IsRemovable(NreDevice* device)
    {
        HostDevice d = Dev(device);
        return d != null && d.Parent != null ? 1 : 0;
    }

    internal static int Remove(NreDevice* device)
    {
        HostDevice d = Dev(device);
        return d != null && d.Remove() ? 1 : 0;
    }

    internal static int Remove(NreDevice* device, int bForceRemove)
    {
        return Remove(device);
    }

    internal static void RemoveDeviceWithSysRelation(NreDevice* device)
    {
        Remove(device);
    }

    /// <summary>A device placed in a drawing is its own site; one attached inside another has its parent's.</summary>
    internal static ElterixDevice* GetSite(NreDevice* device)
    {
        HostDevice d = Dev(device);
        while (d != null && d.Parent != null && d.Parent.Entry != null) d = d.Parent;
        return (ElterixDevice*)NativeHeap.Ptr(d);
    }

    /// <summary>Moves the device under the given site; 0 when either is missing.</summary>
    internal static int SetSite(NreDevice* device, ElterixDevice* site)
    {
        HostDevice d = Dev(device), s = Dev(site);
        if (d == null || s == null || d.Parent == null || d == s) return 0;
        d.Parent.Sons.Remove(d);
        s.Sons.Add(d);
        d.Parent = s;
        return 1;
    }

    internal static NreDevice* ParentAs(NreDevice* device)
    {
        HostDevice d = Dev(device);
        return d == null || d.Parent == null || d.Parent.Entry == null ? null : (NreDevice*)NativeHeap.Ptr(d.Parent);
    }

    internal static int AddToParent(NreDevice* parent, NreDevice* item, int startPoint)
    {
        HostDevice p = Dev(parent), i = Dev(item);
        if (p == null || i == null || i == p) return 0;
        if (i.Parent != null) i.Parent.Sons.Remove(i);
        p.Sons.Insert(Math.Max(0, Math.Min(startPoint, p.Sons.Count)), i);
        i.Parent = p;
        return 1;
    }

    internal static void DetachFrom(NreDevice* device)
    {
        HostDevice d = Dev(device);
        if (d == null || d.Parent == null || d.Parent.Parent == null) return;
        HostDevice site = d.Parent;
        while (site.Parent != null && site.Parent.Entry != null) site = site.Parent;
        d.Parent.Sons.Remove(d);
        site.Parent.Sons.Add(d);
        d.Parent = site.Parent;
    }

    /// <summary>The device a reference resolves to: itself, as the host keeps no references.</summary>
    internal static NreDevice* Resolve(NreDevice* device)
    {
        return Dev(device) == null ? null : device;
    }

    internal static NreDevice* GetReference(NreDevice* device, NreDevice* source)
    {
        return null;
    }

    internal static NreDevice* GetReferenceAnyway(NreDevice* device, NreDevice* source)
    {
        return null;
    }

    internal static NreDevice* GetSourceRefObject(NreDevice* device)
    {
        return null;
    }

    internal static ElterixDevice* GetCloneSrcObject(NreDevice* device)
    {
        return null;
    }

    internal static int AmRootOrUnderScopeOrSalesBundle(NreDevice* device)
    {
        HostDevice d = Dev(device);
        return d != null && (d.Parent == null || d.Parent.Entry == null) ? 1 : 0;
    }

    internal static int GetObjectHandle(NreObject* obj)
    {
        HostDevice d = Dev((byte*)obj - 32);
        return d == null ? 0 : d.Index;
    }

    internal static int GetIsModified(NreDevice* device)
    {
        HostDevice d = Dev(device);
        return d != null && d.Modified ? 1 : 0;
    }

    internal static void ClearOptionalValues(NreDevice* device)
    {
        HostDevice d = Dev(device);
        if (d != null) d.OptionalValues = null;
    }

    internal static int IsOptionClass(NreDevice* device) { return NativeCatalog.IsOptionClass(Dev(device)) ? 1 : 0; }
    internal static int IsFieldType(int type) { return 0; }
    internal static int IsPersistentProperty(int propID) { return HostProperty.NameOf(propID).StartsWith("Property") ? 0 : 1; }

    internal static int IsLinkSource(NreLinkDevice* link, NreDevice* endPoint)
    {
        HostDevice l = Dev(link), e = Dev(endPoint);
        return l != null && e != null && l.Ports.Count > 0 && l.Ports[0].Link != null && l.Ports[0].Link.Other(l.Ports[0]).Device == e ? 1 : 0;
    }

    internal static NreLibraryDevice* AsLibDevice(NreDevice* device)
    {
        HostDevice d = Dev(device);
        return d == null || d.Entry == null || d.Project == null ? null : (NreLibraryDevice*)NativeHeap.Ptr(d.Project.Library.DeviceOf(d.Entry));
    }

    internal static NreLibraryLightDevice* AsLibLightDevice(NreDevice* device)
    {
        return null;
    }

    // ---- quantities and prices

    internal static void SetQuantity(ElterixDevice* device, double quantity)
    {
        HostDevice d = Dev(device);
        if (d != null) d.SetProperty(HostProperty.QuantityId, quantity);
    }

    private static double Quantity(HostDevice d)
    {
        object q = d.GetProperty(HostProperty.QuantityId);
        return q == null ? 1.0 : Convert.ToDouble(q);
    }

    /// <summary>The device's price times its quantity, with what is attached inside it.</summary>
    internal static double GetBOMPrice(NreDevice* device)
    {
        HostDevice d = Dev(device);
        return d == null ? 0.0 : BomPrice(d);
    }

    private static double BomPrice(HostDevice d)
    {
        double own = d.Entry == null ? 0.0 : Convert.ToDouble(d.GetProperty(HostProperty.PriceId)) * Quantity(d);
        return own + d.Sons.Sum(BomPrice);
    }

    internal static double GetPriceByPlid(NreDevice* device, int plID)
    {
        HostDevice d = Dev(device);
        return d == null || d.Entry == null ? 0.0 : Convert.ToDouble(d.GetProperty(HostProperty.PriceId));
    }

    internal static double GetAccumulatedQuantityForBOM(NreDevice* device, int flags)
    {
        HostDevice d = Dev(device);
        double q = 1.0;
        for (; d != null && d.Entry != null; d = d.Parent) q *= Quantity(d);
        return q;
    }

    internal static int IsQtyAllow(NreDevice* device) { return Dev(device) != null ? 1 : 0; }
    /// <summary>The months of a service device's contract, as NreAPI's SetServiceDurationInMonth keeps them.</summary>
    internal static int GetServiceDurationInMonth(NreDevice* device)
    {
        HostDevice d = Dev(device);
        HostAttribute a = d == null ? null : d.FindAttribute("Service Duration Months");
        int months;
        return a != null && int.TryParse(a.Value, out months) ? months : 0;
    }
    internal static int GetBundleExpandedFlag(NXIDevice* device) { return 0; }
    internal static int GetUploadToCiscoCom(NreDevice* device) { HostDevice d = Dev(device); return d != null && d.Entry != null && d.Entry.Vendor == "Cisco" ? 1 : 0; }
    internal static bool GetShouldAvoidUpload(NreDevice* device) { return GetUploadToCiscoCom(device) == 0; }
    internal static int ShouldUseListBOMForReference(NreDevice* device) { return 0; }
    internal static int GetIsExtSys(NreDevice* device) { return 0; }
    internal static int GetIsEadDevice(NreDevice* device) { return 0; }
    internal static bool GetIsPriceListValid(NreDevice* device) { return Dev(device) != null; }
    internal static int GetIsCountryValid(NreDevice* device) { return Dev(device) != null ? 1 : 0; }
    internal static int GetIsFlexValid(NreDevice* device) { return Dev(device) != null ? 1 : 0; }

    internal static int GetIsVendorDeviceVisible(NreDevice* device, int vendorID)
    {
        HostRuleEngine e = NativeHost.RuleEngine;
        return e == null || e.ExcludeVendorId != vendorID ? 1 : 0;
    }

    internal static int IsValidDevice(NreDevice* device, int flags)
    {
        HostDevice d = Dev(device);
        return d != null && d.ErrorPrevention.IsValid ? 1 : 0;
    }

    // ---- engine flags kept for a device

    internal static void StorePrerequisites(NreDevice* device) { }
    internal static void StoreProtectedNonChangedValue(NreDevice* device, int bRecursive) { }
    internal static bool AmINonInitializedConfigControl(NreDevice* device) { return false; }
    internal static void InitFindPackageCache(NreDevice* device, bool bRecursive) { }
    internal static void SetAvoidTreeUpdateForPreRequisite(NreDevice* device, int flag) { }
    internal static void SetShouldMonitorCustomChanges(NreDevice* device, bool flag) { }
    internal static void AvoidConsiderChildrenForFindChildQuantityDevice(NreDevice* device, bool flag) { }

    // ---- options

    internal static bool ErrorPreventionData_GetIsValid(ElterixErrorPreventionData* p) { HostErrorPrevention e = NativeHeap.Get<HostErrorPrevention>(p); return e == null || e.IsValid; }
    internal static void ErrorPreventionData_SetIsValid(ElterixErrorPreventionData* p, bool value) { HostErrorPrevention e = NativeHeap.Get<HostErrorPrevention>(p); if (e != null) e.IsValid = value; }
    internal static int ErrorPreventionData_GetMaximumQuantity(ElterixErrorPreventionData* p) { HostErrorPrevention e = NativeHeap.Get<HostErrorPrevention>(p); return e == null ? -1 : e.MaximumQuantity; }
    internal static void ErrorPreventionData_SetMaximumQuantity(ElterixErrorPreventionData* p, int value) { HostErrorPrevention e = NativeHeap.Get<HostErrorPrevention>(p); if (e != null) e.MaximumQuantity = value; }
    internal static int ErrorPreventionData_GetMinimumQuantity(ElterixErrorPreventionData* p) { HostErrorPrevention e = NativeHeap.Get<HostErrorPrevention>(p); return e == null ? -1 : e.MinimumQuantity; }
    internal static void ErrorPreventionData_SetMinimumQuantity(ElterixErrorPreventionData* p, int value) { HostErrorPrevention e = NativeHeap.Get<HostErrorPrevention>(p); if (e != null) e.MinimumQuantity = value; }

    // ---- the library database

    internal static bool DBLib_IsSQLServer() { return NativeHost.LibraryDatabase == "SQLServer"; }
    internal static bool DBLib_IsSQLite() { return NativeHost.LibraryDatabase == "SQLite"; }
    internal static bool DBLib_IsOracle() { return NativeHost.LibraryDatabase == "Oracle"; }

    // ---- GUI attributes

    internal static NXIAttrType GuiApiAttribute_GetType(NreGUIApiAttribute* attribute)
    {
        HostAttribute a = NativeHeap.Get<HostAttribute>(attribute);
        return a == null ? NXIAttrType.STRING_TYPE : (NXIAttrType)(int)a.Type;
    }

    internal static NXIAttrAccessRights GuiApiAttribute_GetAccessRights(NreGUIApiAttribute* attribute)
    {
        HostAttribute a = NativeHeap.Get<HostAttribute>(attribute);
        return a != null && a.ReadOnly ? NXIAttrAccessRights.READ_ONLY : NXIAttrAccessRights.READ_WRITE;
    }

    // ---- rules: definitions, failures and external engines

    internal static ClrNreRule* ClrNreRule_Construct(ClrNreRule* memory)
    {
        NativeHeap.SetClass(memory, HostClass.ClrNreRule);
        Module1.AllocRuleFactoryHandle((RuleFactoryHandle*)((byte*)memory + 24));
        return memory;
    }

    internal static void ClrNreRule_Delete(void* memory)
    {
        NativeHeap.Free(memory);
    }

    internal static void RuleCreatorRoot_Assign(RuleCreatorRoot* root, Func<Rule> creator)
    {
        Module1.SetRuleFactory((RuleFactoryHandle*)root, creator);
    }

    internal static void NreRule_SetOrder(ElterixAPI.NreRule* rule, int order) { *(int*)((byte*)rule + 4) = order; }
    internal static void NreRule_SetPrice(ElterixAPI.NreRule* rule, int price) { *(int*)((byte*)rule + 8) = price; }
    internal static void NreRule_SetFailureActionCode(ClrNreRule* rule, ElterixFailureActionCode code) { Module1.SetFailureAction((ClrNreRule*)rule, code); }

    internal static void Rules_Add(Rules* rules, ClrNreRule* rule)
    {
        List<IntPtr> list = NativeHeap.Get<List<IntPtr>>(rules);
        if (list != null) list.Add((IntPtr)rule);
    }

    internal static NreRuleClrExternalImpl* ExternalEngine_CreateRule(NreExternalClrEngineImpl* engine, int deviceIndex)
    {
        return Module1.CreateExternalRule(engine, deviceIndex);
    }

    internal static ExternalRuleRoot_Ref ExternalRuleRoot_Target(ExternalRuleRoot* root)
    {
        return new ExternalRuleRoot_Ref(root);
    }

    /// <summary>The external rule of a slot, made (empty, bound to its native rule) on first use.</summary>
    internal static ExternalRule ExternalRuleRoot_Get(ExternalRuleRoot* root)
    {
        return new ExternalRuleRoot_Ref(root).Rule;
    }

    internal static void ExternalRuleBase_SetFailureActionCode(NreRuleClrExternalBase* rule, ElterixFailureActionCode code)
    {
        *(int*)((byte*)rule + 8) = (int)code;
    }

    internal static NreFailedStatementExt* ExternalRuleBase_GetFailedStatementExt(NreRuleClrExternalBase* rule)
    {
        return (NreFailedStatementExt*)NativeHeap.Ptr(new List<HostCorrection>());
    }

    internal static void FailedStatementExt_AppendToAddList(NreFailedStatementExt* ext, ElterixDevice* device, ElterixDevice* item, int quantity, bool readOnly)
    {
        NreFailedStatementExt.AddToAddList((IntPtr)ext, (IntPtr)device, (IntPtr)item, quantity, readOnly);
    }

    internal static void FailedStatementExt_AppendToRemoveList(NreFailedStatementExt* ext, ElterixDevice* device, int quantity, bool readOnly)
    {
        NreFailedStatementExt.AddToRemoveList((IntPtr)ext, (IntPtr)device, quantity, readOnly);
    }

    internal static void FailedStatementExt_AppendToReplaceList(NreFailedStatementExt* ext, ElterixDevice* removed, ElterixDevice* parent, ElterixDevice* item, int quantity, bool readOnly)
    {
        NreFailedStatementExt.AddToReplaceList((IntPtr)ext, (IntPtr)removed, (IntPtr)parent, (IntPtr)item, quantity, readOnly);
    }

    // ---- links and their media

    internal static char* String_GetString(ATL.NativeString* str)
    {
        return ((psmisc.UString*)str)->ucs2();
    }

    private static HostLink Link(void* p)
    {
        return NativeHeap.Get<HostLink>(p);
    }

    internal static void* PhysicalMedia_GetMediaType(CLinkPhysicalMedia* media) { HostLink l = Link(media); return psmisc.UString.Make(l == null ? "" : l.MediaType); }
    internal static void* PhysicalMedia_GetPhysicalMedia(CLinkPhysicalMedia* media) { HostLink l = Link(media); return psmisc.UString.Make(l == null ? "" : l.MediaType + (l.CableType.Length > 0 ? " " + l.CableType : "")); }
    internal static void* PhysicalMedia_GetCableType(CLinkPhysicalMedia* media) { HostLink l = Link(media); return psmisc.UString.Make(l == null ? "" : l.CableType); }
    internal static void* PhysicalMedia_GetSpeedUnit(CLinkPhysicalMedia* media) { return psmisc.UString.Make("Mbps"); }
    internal static void* PhysicalMedia_GetLengthUnit(CLinkPhysicalMedia* media) { return psmisc.UString.Make("m"); }
    internal static uint PhysicalMedia_GetLinkSpeed(CLinkPhysicalMedia* media) { HostLink l = Link(media); return l == null ? 0u : l.Speed; }
    internal static void PhysicalMedia_SetLinkSpeed(CLinkPhysicalMedia* media, uint value) { HostLink l = Link(media); if (l != null) l.Speed = value; }
    internal static uint PhysicalMedia_GetCableLength(CLinkPhysicalMedia* media) { HostLink l = Link(media); return l == null ? 0u : l.CableLength; }
    internal static void PhysicalMedia_SetCableLength(CLinkPhysicalMedia* media, uint value) { HostLink l = Link(media); if (l != null) l.CableLength = value; }
    internal static bool PhysicalMedia_Apply(CLinkPhysicalMedia* media) { return Link(media) != null; }

    internal static void* LinkConfig_GetDescription(CLinkConfig* config)
    {
        HostLink l = Link(config);
        return psmisc.UString.Make(l == null ? "" : l.Description.Length > 0 ? l.Description
            : l.From.Device.Name + " " + l.From.Name + " - " + l.To.Device.Name + " " + l.To.Name);
    }

    internal static void LinkConfig_Apply(CLinkConfig* config)
    {
        HostLink l = Link(config);
        if (l != null) l.From.Device.Modified = l.To.Device.Modified = true;
    }

    internal static CLinkPhysicalMedia* LinkConfig_GetPhysicalMedia(CLinkConfig* config)
    {
        return (CLinkPhysicalMedia*)NativeHeap.Ptr(Link(config));
    }
}

/// <summary>
/// The managed slot of an external rule (a gcroot at the rule root), as NativeMethods hands it out:
/// its target rule, made on first use.
/// </summary>
internal unsafe class ExternalRuleRoot_Ref
{
    private readonly ExternalRuleHandle* slot;

    public ExternalRuleRoot_Ref(ExternalRuleRoot* root)
    {
        slot = (ExternalRuleHandle*)root;
    }

    public ExternalRule Rule
    {
        get
        {
            ExternalRule rule = Module1.GetExternalRuleOrNull(slot);
            if (rule == null)
            {
                rule = (ExternalRule)Activator.CreateInstance(typeof(ExternalRule), true);
                rule.m_pRule = (NreRuleClrExternalImpl*)((byte*)slot - 112);
                Module1.AssignGCRoot(slot, rule);
            }
            return rule;
        }
    }

    public string m_RuleID
    {
        get { return Rule.m_RuleID; }
        set { Rule.m_RuleID = value; }
    }
}

/// <summary>
/// Engine functions behind the members of NreAPI's Device, Attribute, Rule and RuleCompound that
/// reach the host: devices by index or name, attributes and their values, attaching from the
/// library, relations, rule definitions.
/// </summary>
internal static unsafe partial class NativeDevices
{
    private static HostDevice Dev(void* p)
    {
        return NativeHeap.Get<HostDevice>(p);
    }

    private static DeviceLibrary Library
    {
        get { return NativeHost.Project == null ? null : NativeHost.Project.Library; }
    }

    internal static NreDevice* GetDeviceByIndex(int index)
    {
        HostProject project = NativeHost.Project;
        return project == null ? null : (NreDevice*)NativeHeap.Ptr(project.GetDevice(index));
    }

    /// <summary>The library's device of a product named by id, catalog number or name.</summary>
    internal static NreLibraryDeviceBase* GetLibraryDeviceByName(string name)
    {
        DeviceLibrary library = Library;
        return library == null ? null : (NreLibraryDeviceBase*)NativeHeap.Ptr(library.DeviceOf(library.Find(name)));
    }

    internal static NreLibraryDeviceBase* GetLibraryDeviceById(int productId)
    {
        DeviceLibrary library = Library;
        return library == null ? null : (NreLibraryDeviceBase*)NativeHeap.Ptr(library.DeviceOf(library.Find(productId)));
    }

    internal static double GetLibraryPrice(int productId)
    {
        DeviceLibrary library = Library;
        LibraryEntry entry = library == null ? null : library.Find(productId);
        return entry == null ? 0.0 : entry.Price;
    }

    /// <summary>An attribute by name; for a name the device lacks, an empty one that it takes when written.</summary>
    internal static NXIBaseObject* GetAttribute(NreDevice* device, string name)
    {
        HostDevice d = Dev(device);
        if (d == null || string.IsNullOrEmpty(name)) return null;
        return (NXIBaseObject*)NativeHeap.Ptr(d.FindAttribute(name) ?? new HostAttribute(d, name, HostAttributeType.String));
    }

    /// <summary>Sets an attribute of a group ("group/name"), adding it when missing.</summary>
    internal static bool SetAttributeValue(NreDevice* device, string group, string name, string value)
    {
        HostDevice d = Dev(device);
        if (d == null || string.IsNullOrEmpty(name)) return false;
        d.AddAttribute(string.IsNullOrEmpty(group) ? name : group + "/" + name, value);
        d.Modified = true;
        return true;
    }

    /// <summary>The value of an attribute (typed by its attribute type) or of a property.</summary>
    internal static object GetValue(NXIBaseObject* obj)
    {
        HostAttribute a = NativeHeap.Get<HostAttribute>(obj);
        if (a != null)
        {
            if (a.Value == null) return null;
            switch (a.Type)
            {
                case HostAttributeType.Int: int i; return int.TryParse(a.Value, out i) ? (object)i : a.Value;
                case HostAttributeType.Float: double f; return double.TryParse(a.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f) ? (object)f : a.Value;
                case HostAttributeType.Bool: bool b; return bool.TryParse(a.Value, out b) ? (object)b : a.Value;
                default: return a.Value;
            }
        }
        HostProperty p = NativeHeap.Get<HostProperty>(obj);
        return p == null ? null : p.Value;
    }

    /// <summary>Sets an attribute (kept as text) or a property; the device is then modified.</summary>
    internal static void SetValue(NXIBaseObject* obj, object value)
    {
        HostAttribute a = NativeHeap.Get<HostAttribute>(obj);
        if (a != null)
        {
            if (a.ReadOnly) throw new InvalidOperationException("Attribute '" + a.Name + "' is read-only.");
            a.Value = value == null ? null : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            // An empty attribute (see GetAttribute) joins its device when first written.
            if (!a.Device.Attributes.Contains(a) && !(a is HostNameAttribute)) a.Device.AddAttribute(a.Name, a.Value, a.Type);
            a.Device.Modified = true;
            return;
        }
        HostProperty p = NativeHeap.Get<HostProperty>(obj);
        if (p != null) p.Value = value;
        HostProject project = NativeHost.Project;
        if (p != null && project != null)
            foreach (HostDevice d in project.Devices)
                if (d.Properties.Contains(p)) d.Modified = true;
    }

    private static LibraryEntry Entry(object productIDOrName)
    {
        DeviceLibrary library = Library;
        if (library == null || productIDOrName == null) return null;
        if (productIDOrName is int) return library.Find((int)productIDOrName);
        return library.Find(Convert.ToString(productIDOrName));
    }

    /// <summary>
    /// Attaches copies of a library item (by id, catalog number or name, or another device's item)
    /// inside the device, or below the son the item path names: as that many devices, or with
    /// consolidation as the quantity of one (an equal son when there is one). Null when the item or
    /// the path is unknown.
    /// </summary>
    internal static NXICollection* Attach(NreDevice* device, object productIDOrNameOrDevice, int numOfCopies, string itemPath, bool bConsolidateQty)
    {
        HostDevice parent = Dev(device);
        if (parent == null || numOfCopies <= 0) return null;
        void* other = productIDOrNameOrDevice is ElterixObject ? ((ElterixObject)productIDOrNameOrDevice).GetActualObject() : null;
        LibraryEntry entry = other != null ? (Dev(other) == null ? null : Dev(other).Entry) : Entry(productIDOrNameOrDevice);
        return AttachEntry(parent, entry, numOfCopies, itemPath, bConsolidateQty);
    }

    internal static NXICollection* AttachByCatalogAndVendor(NreDevice* device, string catalogNum, string vendorName, int numOfCopies, bool bConsolidateQty)
    {
        HostDevice parent = Dev(device);
        DeviceLibrary library = Library;
        if (parent == null || library == null || numOfCopies <= 0) return null;
        return AttachEntry(parent, library.Find(catalogNum, vendorName), numOfCopies, null, bConsolidateQty);
    }

    private static NXICollection* AttachEntry(HostDevice parent, LibraryEntry entry, int numOfCopies, string itemPath, bool bConsolidateQty)
    {
        if (entry == null) return null;
        if (!string.IsNullOrEmpty(itemPath))
        {
            foreach (string step in itemPath.Split('/', '\\'))
            {
                if (step.Length == 0) continue;
                parent = parent.Sons.FirstOrDefault(s => string.Equals(s.Name, step, StringComparison.OrdinalIgnoreCase));
                if (parent == null) return null;
            }
        }
        List<object> attached = new List<object>();
        if (bConsolidateQty)
        {
            // One device takes the copies as its quantity: an equal son when there is one.
            HostDevice same = parent.Sons.FirstOrDefault(s => s.Entry == entry);
            double before = 0.0;
            if (same == null) same = parent.Attach(entry);
            else before = Convert.ToDouble(same.GetProperty(HostProperty.QuantityId) ?? 1.0);
            same.SetProperty(HostProperty.QuantityId, before + numOfCopies);
            attached.Add(same);
        }
        else
        {
            for (int i = 0; i < numOfCopies; i++) attached.Add(parent.Attach(entry));
        }
        return (NXICollection*)NativeHeap.Ptr(new HostCollection(attached));
    }

    /// <summary>Attaches one item at a slot, whether or not the engine's rules would allow it.</summary>
    internal static NreDevice* ForcedAttach(NreDevice* device, string productIDOrName, string itemPath, int slotIndex)
    {
        HostDevice parent = Dev(device);
        LibraryEntry entry = Entry(productIDOrName);
        if (parent == null || entry == null) return null;
        NXICollection* c = AttachEntry(parent, entry, 1, itemPath, false);
        HostCollection col = NativeHeap.Get<HostCollection>(c);
        if (col == null || col.Items.Count == 0) return null;
        HostDevice son = (HostDevice)col.Items[0];
        if (son.Parent != null && slotIndex >= 0 && slotIndex < son.Parent.Sons.Count)
        {
            son.Parent.Sons.Remove(son);
            son.Parent.Sons.Insert(slotIndex, son);
        }
        return (NreDevice*)NativeHeap.Ptr(son);
    }

    /// <summary>The first son named so (or made from an item of that catalog number or name).</summary>
    internal static NreDevice* FindSon(NreDevice* device, string name)
    {
        HostDevice d = Dev(device);
        if (d == null || name == null) return null;
        HostDevice son = d.Sons.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase))
            ?? d.Sons.FirstOrDefault(s => s.Entry != null && (string.Equals(s.Entry.CatalogNumber, name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(s.Entry.Name, name, StringComparison.OrdinalIgnoreCase)));
        return (NreDevice*)NativeHeap.Ptr(son);
    }

    internal static NXICollection* GetSons(NreDevice* device)
    {
        HostDevice d = Dev(device);
        return d == null ? null : (NXICollection*)NativeHeap.Ptr(new HostCollection(d.Sons));
    }

    /// <summary>Devices related to this one by name (direction 1) or relating to it (direction 2).</summary>
    internal static NXICollection* RelatedDevices(NreDevice* device, int direction, string relationName)
    {
        HostDevice d = Dev(device);
        if (d == null || relationName == null) return null;
        IEnumerable<HostDevice> related = direction == 2
            ? d.Project.Devices.Where(o => o.Relations.ContainsKey(relationName) && o.Relations[relationName].Contains(d))
            : (d.Relations.ContainsKey(relationName) ? d.Relations[relationName] : new List<HostDevice>());
        return (NXICollection*)NativeHeap.Ptr(new HostCollection(related.ToList()));
    }

    /// <summary>Relates the device to another (its "goto" of a field), replacing the one before.</summary>
    internal static bool SetGoto(NreDevice* device, NreDevice* target, string dxName)
    {
        HostDevice d = Dev(device), t = Dev(target);
        if (d == null || t == null || string.IsNullOrEmpty(dxName)) return false;
        d.Relations[dxName] = new List<HostDevice> { t };
        return true;
    }

    internal static NreDevice* GetDeviceByUniqueId(string uniqueID)
    {
        int index;
        return int.TryParse(uniqueID, out index) ? GetDeviceByIndex(index) : null;
    }

    /// <summary>Adds a managed rule definition (class and assembly) to the device's rules.</summary>
    internal static bool AddRuleDefinition(NreDevice* device, string className, string assemblyName, int orderMode, ElterixFailureActionCode code, bool bCheckIfExists)
    {
        HostDevice d = Dev(device);
        if (d == null || string.IsNullOrEmpty(className) || string.IsNullOrEmpty(assemblyName)) return false;
        if (bCheckIfExists && d.RuleDefinitions.Any(r => r.ClassName == className && r.AssemblyName == assemblyName)) return false;
        d.RuleDefinitions.Add(new HostRuleDefinition { ClassName = className, AssemblyName = assemblyName, RunsAfter = orderMode != 0, FailureAction = code });
        return true;
    }

    internal static Rules* Rules_Construct()
    {
        return (Rules*)NativeHeap.Ptr(new List<IntPtr>());
    }

    internal static void Rules_Destroy(Rules* rules)
    {
        NativeHeap.Release(rules);
    }

    /// <summary>The two ends of a link as their devices' link data.</summary>
    internal static NreLinkData* LinkEnd(CLinkConfig* config, bool source, out ILinkDataContainer* container)
    {
        HostLink l = NativeHeap.Get<HostLink>(config);
        HostDevice d = l == null ? null : (source ? l.From : l.To).Device;
        container = d == null ? null : HostLinkData.ContainerOf(d);
        return (NreLinkData*)NativeHeap.Ptr(d);
    }
}

/// <summary>The engine's options of a device (ElterixAction) and their error-prevention data.</summary>
internal static unsafe class NativeOptions
{
    internal static ElterixErrorPreventionData* GetErrorPreventionData(ElterixAction* action)
    {
        HostAction a = NativeHeap.Get<HostAction>(action);
        return a == null ? null : (ElterixErrorPreventionData*)NativeHeap.Ptr(a.ErrorPrevention);
    }
}
