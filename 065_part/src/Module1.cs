/*
 * Bridges native MFC and ATL-style structures with managed objects. Native lists, maps and arrays
 * are read at fixed offsets: a count at +12, a head node at +4, a node's next link at +0 and its
 * value at +8, with pointers stored as 32-bit ints. A HubDAL object is reached from native memory
 * through a GCHandle whose value sits in a 4-byte slot. CreateHubDalHandle must fill that slot
 * before the get and assign helpers read it, and FreeHubDalHandle releases it and zeroes it. Each
 * Serialize writes or reads an element count and then passes the sized buffer to a
 * SerializeElements overload, which moves raw bytes through CArchive in bounded chunks. The
 * remaining helpers convert between native or contract data and WPF model types, mapping location
 * enums in both directions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Solbetia.DXHubDAL;
using Solbetia.DX.DAL.Utils;



internal unsafe partial class Module1
{
    /// <summary>
    /// Only forwards e to __ExceptionPtrDestroy, with no null check of its own.
    /// </summary>
    internal static void DestroyExceptionPtr(std.exception_ptr* e)
    {
        __ExceptionPtrDestroy(e);
    }

    [SpecialName]
    internal static std.exception_ptr* CopyExceptionPtr(std.exception_ptr* e, std.exception_ptr* _Rhs)
    {
        // Copies _Rhs into e through __ExceptionPtrCopy and returns e itself, so the result can be
        // chained like an assignment.
        __ExceptionPtrCopy(e, _Rhs);
        return e;
    }

    /// <summary>
    /// The iterator's first 4-byte field receives the parent container's first 4-byte field. With
    /// no parent it is set to 0, so the iterator is detached rather than left holding an old value.
    /// </summary>
    internal static void AdoptContainer(std._Iterator_base12* e, std._Container_base12* _Parent)
    {
        if (_Parent != null)
        {
            *(int*)e = *(int*)_Parent;
        }
        else
        {
            *(int*)e = 0;
        }
    }

    internal static string ToManagedString(char* strParam)
    {
        // new string(char*) copies characters up to the first NUL. A null pointer yields an empty
        // string.
        return new string(strParam);
    }

    /// <summary>
    /// Walks the item tree depth-first, parent before children. Every item whose InstanceName is a
    /// key in discountMap gets that discount recorded under its ID. Example: with a map of {"Pump":
    /// 0.15} and an item named "Pump" with ID "12", {"12": 0.15} is added, and then the item's
    /// children are visited with the same map and target.
    /// </summary>
    internal static void UpdateDiscountMap(Dictionary<string, float> discountMap, Solbetia.SetDiscount.DiscountItem item, Dictionary<string, float> toApplyDiscount)
    {
        float discount = 0f;
        if (discountMap.TryGetValue(item.InstanceName, out discount))
        {
            // Dictionary.Add throws ArgumentException when the ID is already present. Two matching
            // items with one ID, or a target that already holds the ID, therefore stop the walk
            // with an exception.
            toApplyDiscount.Add(item.ID, discount);
        }
        // Children and its Items list are both checked, so either may be null on a leaf, and the
        // recursion ends at that item.
        if (item.Children != null && item.Children.Items != null)
        {
            foreach (Solbetia.SetDiscount.DiscountItem child in item.Children.Items)
            {
                UpdateDiscountMap(discountMap, child, toApplyDiscount);
            }
        }
    }

    internal static int IsEmpty(CMapStringToString* e)
    {
        // The count sits at +12. Zero gives 1 and any other value gives 0, returned as an int
        // rather than a bool.
        return *(int*)((nint)e + 12) == 0 ? 1 : 0;
    }

    internal static ATL.IAtlStringMgr* GetStringManager()
    {
        return AfxGetStringManager();
    }

    internal static unsafe void* @new(uint nSize, void* p, z.__clr_placement_new_t _Unknown)
    {
        // Placement form: nSize and the tag argument are ignored and the caller's buffer p is
        // returned unchanged, so nothing is allocated here.
        return p;
    }

    /// <summary>
    /// Copies the base part with op_Assign, then retargets e's existing handle at +4 to source's HubDAL
    /// object. No new handle is allocated, so e must already hold one.
    /// </summary>
    internal static unsafe CppElterixHubDAL* AssignElterixHubDal(CppElterixHubDAL* e, CppElterixHubDAL* source)
    {
        op_Assign((IElterixHubDAL*)e, (IElterixHubDAL*)source);
        // The HubDAL is read from the GCHandle slot at +4 of source. This is the same offset whose
        // handle in e is retargeted on the next lines, after the base part has been assigned.
        HubDAL hubDal = GetHubDal((gq*)((nint)source + 4));
        System.Runtime.InteropServices.GCHandle gCHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)e + 4)));
        gCHandle.Target = hubDal;
        return e;
    }

    internal static int CanOpenNdsaNdr(CppElterixHubDAL* e, ATL.eh* ndrID, ATL.eh* ndrVersion)
    {
        CppElterixHubDAL* c = (CppElterixHubDAL*)((nint)e + 4);
        // The && short-circuits, so a handle with a null target yields 0 and CanOpenNdsaNdr is
        // never called. Otherwise both ATL strings are copied into managed strings through
        // GetString, and a true result maps to 1.
        return (GetHubDal((gq*)c) != null && DereferenceHubDal((gq*)c).CanOpenNdsaNdr(new string(GetString((ATL.gh*)ndrID)), new string(GetString((ATL.gh*)ndrVersion)))) ? 1 : 0;
    }

    [System.Security.SecuritySafeCritical]
    internal static HubDAL DereferenceHubDal(gq* e)
    {
        // The slot holds a GCHandle value stored as a 32-bit int. It is turned back into a
        // GCHandle and its Target is cast to HubDAL. This is the same read that GetHubDal
        // performs.
        System.Runtime.InteropServices.GCHandle gCHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new IntPtr(*(int*)e));
        return (HubDAL)gCHandle.Target;
    }

    [System.Security.SecuritySafeCritical]
    internal static HubDAL GetHubDal(gq* e)
    {
        // A null target returns null. A target of another type makes the cast throw
        // InvalidCastException.
        System.Runtime.InteropServices.GCHandle gCHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new IntPtr(*(int*)e));
        return (HubDAL)gCHandle.Target;
    }

    /// <summary>
    /// Points e's existing handle at the same HubDAL as r's handle. The two handles stay distinct
    /// and share only the target, so each must still be freed separately.
    /// </summary>
    internal static gq* AssignHubDalHandle(gq* e, gq* r)
    {
        HubDAL hubDal = GetHubDal(r);
        System.Runtime.InteropServices.GCHandle gCHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new IntPtr(*(int*)e));
        gCHandle.Target = hubDal;
        return e;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static gq* AssignHubDalHandle(gq* e, HubDAL t)
    {
        // Retargets e's existing handle at t. A null t is accepted and leaves the handle allocated
        // but empty.
        System.Runtime.InteropServices.GCHandle gCHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new IntPtr(*(int*)e));
        gCHandle.Target = t;
        return e;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void FreeHubDalHandle(gq* e)
    {
        // Free releases the handle. Zeroing the slot afterwards keeps the stale value from being
        // turned back into a GCHandle, and GCHandle.FromIntPtr rejects zero.
        System.Runtime.InteropServices.GCHandle gCHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new IntPtr(*(int*)e));
        gCHandle.Free();
        *(int*)e = 0;
    }

    [SpecialName]
    internal static gq* CreateHubDalHandle(gq* e, gq* r)
    {
        // Copy construction. A new handle is allocated for r's current target, and its value is
        // written into e's slot, which is overwritten without being read.
        System.Runtime.InteropServices.GCHandle gCHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new IntPtr(*(int*)r));
        System.Runtime.InteropServices.GCHandle gCHandle2;
        // Each copy owns its own handle, so freeing one through FreeHubDalHandle leaves the other
        // usable.
        gCHandle2 = System.Runtime.InteropServices.GCHandle.Alloc(gCHandle.Target);
        *(int*)e = (int)System.Runtime.InteropServices.GCHandle.ToIntPtr(gCHandle2);
        return e;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static gq* CreateHubDalHandle(gq* e)
    {
        // Allocates a normal handle with no target, giving e a live slot that the assign helpers
        // can retarget later. GetHubDal on a fresh slot returns null.
        System.Runtime.InteropServices.GCHandle gCHandle = System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)e = (int)System.Runtime.InteropServices.GCHandle.ToIntPtr(gCHandle);
        return e;
    }

    internal static int IsXmlLoaded(CBCGPXmlBase* e)
    {
        // A nonzero 4-byte field at +4 counts as loaded and gives 1. Zero gives 0.
        if (*(int*)((nint)e + 4) == 0)
        {
            return 0;
        }
        return 1;
    }

    internal static int GetXmlItemCount(CBCGPXmlBase* e)
    {
        // Returns the count stored at +24 without checking whether anything is loaded.
        return *(int*)((nint)e + 24);
    }

    internal static void FreeDispIdName(ATL.CComTypeInfoHolder.stringdispid* e)
    {
        // Passes the first 4-byte field of e to SysFreeString.
        SysFreeString(*(int*)e);
    }

    internal static CBCGPDigit.XSegment* AssignSegment(CBCGPDigit.XSegment* e, CBCGPDigit.XSegment* segment)
    {
        // A segment consists of two 56-byte halves at +0 and +56, each assigned through the qx
        // overload of op_Assign. The method returns e so calls can be chained.
        op_Assign((qx*)e, (qx*)segment);
        op_Assign((qx*)((nint)e + 56), (qx*)((nint)segment + 56));
        return e;
    }

    /// <summary>
    /// The 4-byte field at +0 and the doubles at +8 and +16 are copied by value. The brushes at +24
    /// and +704 are assigned through op_Assign.
    /// </summary>
    internal static void CopyArrow(CBCGPDiagramConnector.Arrow* e, CBCGPDiagramConnector.Arrow* src)
    {
        *(int*)e = *(int*)src;
        *(double*)((nint)e + 8) = *(double*)((nint)src + 8);
        *(double*)((nint)e + 16) = *(double*)((nint)src + 16);
        op_Assign((CBCGPBrush*)((nint)e + 24), (CBCGPBrush*)((nint)src + 24));
        op_Assign((CBCGPBrush*)((nint)e + 704), (CBCGPBrush*)((nint)src + 704));
        // The point at +1384 is not copied from src. It is constructed in place with 0.0 for all
        // three coordinates.
        ConstructPoint((CBCGPPoint*)((nint)e + 1384), 0.0, 0.0, 0.0);
    }

    internal static int FillRoamingConfiguration(RoamingScopeData* srcData, Solbetia.RoamingProfilesConfigurator.ConfigurationData data)
    {
        if (data == null)
        {
            data = new Solbetia.RoamingProfilesConfigurator.ConfigurationData();
        }

        // Each path is a separate ATL string, four bytes apart from +4 to +36. The project path is
        // at +4 and the template path at +8, the reverse of the order in which they are assigned
        // here. All nine properties are overwritten, and 1 is returned on every path.
        data.ProjectTemplatePath = new string(GetString((ATL.gh*)((nint)srcData + 8)));
        data.ProjectPath = new string(GetString((ATL.gh*)((nint)srcData + 4)));
        data.ReportTemplatePath = new string(GetString((ATL.gh*)((nint)srcData + 12)));
        data.CustomizeReportPath = new string(GetString((ATL.gh*)((nint)srcData + 16)));
        data.ReportOutputPath = new string(GetString((ATL.gh*)((nint)srcData + 20)));
        data.DesignDocumentTemplatePath = new string(GetString((ATL.gh*)((nint)srcData + 24)));
        data.DesignDocumentPath = new string(GetString((ATL.gh*)((nint)srcData + 28)));
        data.UserDefinedQueryPath = new string(GetString((ATL.gh*)((nint)srcData + 32)));
        data.HubDownloadFolder = new string(GetString((ATL.gh*)((nint)srcData + 36)));
        return 1;
    }

    internal static string GetConnectionString()
    {
        return DxAPI.Application.GetConnectionString();
    }

    internal static string GetActiveProjectConnectionString()
    {
        string connectionString = null;
        connectionString = string.Empty;
        // connectionString starts as an empty string rather than null. The value returned is
        // whatever GetActiveProjectConnectionString leaves in it.
        DxAPI.Application.GetActiveProjectConnectionString(ref connectionString);
        return connectionString;
    }

    /// <summary>
    /// Adds one DeviceData for each non-null device in the native list, in list order. Entries are
    /// appended to the existing collection, which is not cleared first.
    /// </summary>
    internal static unsafe void FillDeviceDataList(ha* devList, System.Collections.ObjectModel.ObservableCollection<Solbetia.WpfControls.Model.DeviceData> clrVxpDevList)
    {
        // An empty list, with a count of zero at +12, skips even the connection string lookup.
        if (*(int*)((nint)devList + 12) != 0)
        {
            // The connection string is fetched once and passed to every DeviceData and to every
            // FillDeviceData call, so all entries share one value.
            string connectionString = DxAPI.Application.GetConnectionString();
            __POSITION* ptr = (__POSITION*)*(int*)((nint)devList + 4);
            if (ptr != null)
            {
                do
                {
                    __POSITION* p = ptr;
                    // The next link at +0 is read before the current node is used.
                    ptr = (__POSITION*)*(int*)ptr;
                    // The node's value at +8 is the device pointer. Null entries are skipped and
                    // add nothing to the collection.
                    NreDevice* ptr2 = (NreDevice*)*(int*)((nint)p + 8);
                    if (ptr2 != null)
                    {
                        Solbetia.WpfControls.Model.DeviceData deviceData = new Solbetia.WpfControls.Model.DeviceData(connectionString);
                        FillDeviceData(deviceData, ptr2, connectionString, true);
                        clrVxpDevList.Add(deviceData);
                    }
                }
                while (ptr != null);
            }
        }
    }

    internal static List<Solbetia.WpfControls.Model.LocationsConfiguration.LocationData> ToLocationDataList(BeldeTia.Contract.CCWLocationSet pLocationsSet)
    {
        // A null set, a null Locations list and an empty list all return null rather than an empty
        // list, so callers must check for null.
        if (pLocationsSet != null && pLocationsSet.Locations != null && pLocationsSet.Locations.Count != 0)
        {
            List<Solbetia.WpfControls.Model.LocationsConfiguration.LocationData> list = new List<Solbetia.WpfControls.Model.LocationsConfiguration.LocationData>();
            foreach (BeldeTia.Contract.CCWLocation location in pLocationsSet.Locations)
            {
                Solbetia.WpfControls.Model.LocationsConfiguration.LocationData locationData = new Solbetia.WpfControls.Model.LocationsConfiguration.LocationData();
                locationData.Name = location.Name;
                // The four contract types map one-to-one onto the option values. Any other value
                // falls back to General.
                switch (location.LocationType)
                {
                    case BeldeTia.Contract.CCWLocationType.Secure:
                        locationData.LocationType = Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeOptions.Secure;
                        break;
                    case BeldeTia.Contract.CCWLocationType.General:
                        locationData.LocationType = Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeOptions.General;
                        break;
                    case BeldeTia.Contract.CCWLocationType.GenInternet:
                        locationData.LocationType = Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeOptions.GenInternet;
                        break;
                    case BeldeTia.Contract.CCWLocationType.ToBeDetermined:
                        locationData.LocationType = Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeOptions.ToBeDetermined;
                        break;
                    default:
                        locationData.LocationType = Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeOptions.General;
                        break;
                }
                // Only the codes are carried over. Both Country and State are built with null as
                // the second argument.
                locationData.Country = new Solbetia.WpfControls.Utils.Country(location.CountryCode, null);
                locationData.State = new Solbetia.WpfControls.Utils.State(location.StateOrProvince, null);
                locationData.City = location.City;
                locationData.StreetLine1 = location.Street1;
                locationData.StreetLine2 = location.Street2;
                locationData.ZipCode = location.ZipCode;
                locationData.Building = location.Building;
                locationData.Floor = location.Floor;
                // Room on the contract side becomes Closet on the model side, and ToLocationSet
                // maps it back.
                locationData.Closet = location.Room;
                locationData.AddressNotes = location.AddressNotes;
                locationData.Description = location.Description;
                list.Add(locationData);
            }
            return list;
        }
        return null;
    }

    internal static BeldeTia.Contract.CCWLocationSet ToLocationSet(List<Solbetia.WpfControls.Model.LocationsConfiguration.LocationData> pLocations)
    {
        // Null input gives null. An empty list gives a set whose Locations list is empty, not
        // null.
        if (pLocations == null)
        {
            return null;
        }
        BeldeTia.Contract.CCWLocationSet cCWLocationSet = new BeldeTia.Contract.CCWLocationSet();
        cCWLocationSet.Locations = new List<BeldeTia.Contract.CCWLocation>();
        foreach (Solbetia.WpfControls.Model.LocationsConfiguration.LocationData pLocation in pLocations)
        {
            BeldeTia.Contract.CCWLocation cCWLocation = new BeldeTia.Contract.CCWLocation();
            cCWLocation.Name = pLocation.Name;
            Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeOptions? locationType = pLocation.LocationType;
            Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeOptions? locationTypeOptions = locationType;
            // A null LocationType leaves cCWLocation.LocationType at the value a new CCWLocation
            // holds. So does a value outside the four cases.
            if (locationTypeOptions.HasValue)
            {
                switch (locationTypeOptions.GetValueOrDefault())
                {
                    case Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeOptions.General:
                        cCWLocation.LocationType = BeldeTia.Contract.CCWLocationType.General;
                        break;
                    case Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeOptions.Secure:
                        cCWLocation.LocationType = BeldeTia.Contract.CCWLocationType.Secure;
                        break;
                    case Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeOptions.ToBeDetermined:
                        cCWLocation.LocationType = BeldeTia.Contract.CCWLocationType.ToBeDetermined;
                        break;
                    case Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeOptions.GenInternet:
                        cCWLocation.LocationType = BeldeTia.Contract.CCWLocationType.GenInternet;
                        break;
                }
            }
            // A missing Country or State leaves CountryCode or StateOrProvince unset. Otherwise
            // only the codes are taken, mirroring how ToLocationDataList builds them.
            if (pLocation.Country != null)
            {
                cCWLocation.CountryCode = pLocation.Country.CountryCode;
            }
            if (pLocation.State != null)
            {
                cCWLocation.StateOrProvince = pLocation.State.StateCode;
            }
            cCWLocation.City = pLocation.City;
            cCWLocation.Street1 = pLocation.StreetLine1;
            cCWLocation.Street2 = pLocation.StreetLine2;
            cCWLocation.ZipCode = pLocation.ZipCode;
            cCWLocation.Building = pLocation.Building;
            cCWLocation.Floor = pLocation.Floor;
            cCWLocation.Room = pLocation.Closet;
            cCWLocation.AddressNotes = pLocation.AddressNotes;
            cCWLocation.Description = pLocation.Description;
            cCWLocationSet.Locations.Add(cCWLocation);
        }
        return cCWLocationSet;
    }

    internal static string FormatDate(string date)
    {
        // Null or empty input comes back unchanged. Text that DateTime.TryParse cannot read gives
        // an empty string. Anything else is rewritten as two-digit month, two-digit day and
        // four-digit year.
        if (string.IsNullOrEmpty(date))
        {
            return date;
        }
        DateTime result;
        // TryParse uses the current culture, so the same text can parse differently, or fail,
        // under different regional settings.
        if (DateTime.TryParse(date, out result))
        {
            // In a .NET custom format string, '/' stands for the culture's date separator, so the
            // output separator follows the current culture as well.
            return result.ToString("MM/dd/yyyy");
        }
        return string.Empty;
    }



    /// <summary>
    /// Maps each native mode to the filter of the same name. Any unlisted value falls back to All,
    /// the same result as LOCATION_FILTER_ALL.
    /// </summary>
    internal static Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeFilter ToLocationTypeFilter(NreDXClrHelper.LOCATION_FILTER_MODE locationFilter)
    {
        if (locationFilter == NreDXClrHelper.LOCATION_FILTER_MODE.LOCATION_FILTER_NONE_TBD)
        {
            return Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeFilter.NoneTBD;
        }
        if (locationFilter == NreDXClrHelper.LOCATION_FILTER_MODE.LOCATION_FILTER_SECURE)
        {
            return Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeFilter.Secure;
        }
        if (locationFilter == NreDXClrHelper.LOCATION_FILTER_MODE.LOCATION_FILTER_GEN_INET)
        {
            return Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeFilter.GenInternet;
        }
        if (locationFilter == NreDXClrHelper.LOCATION_FILTER_MODE.LOCATION_FILTER_GENERAL)
        {
            return Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeFilter.General;
        }
        if (locationFilter == NreDXClrHelper.LOCATION_FILTER_MODE.LOCATION_FILTER_ALL)
        {
            return Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeFilter.All;
        }
        return Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeFilter.All;
    }

    /// <summary>
    /// Inverse of ToLocationTypeFilter. Unmatched values also map to LOCATION_FILTER_ALL, so each
    /// of the five named values survives a round trip.
    /// </summary>
    internal static NreDXClrHelper.LOCATION_FILTER_MODE ToLocationFilterMode(Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeFilter locationFilter)
    {
        if (locationFilter == Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeFilter.NoneTBD)
        {
            return NreDXClrHelper.LOCATION_FILTER_MODE.LOCATION_FILTER_NONE_TBD;
        }
        if (locationFilter == Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeFilter.Secure)
        {
            return NreDXClrHelper.LOCATION_FILTER_MODE.LOCATION_FILTER_SECURE;
        }
        if (locationFilter == Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeFilter.GenInternet)
        {
            return NreDXClrHelper.LOCATION_FILTER_MODE.LOCATION_FILTER_GEN_INET;
        }
        if (locationFilter == Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeFilter.General)
        {
            return NreDXClrHelper.LOCATION_FILTER_MODE.LOCATION_FILTER_GENERAL;
        }
        if (locationFilter == Solbetia.WpfControls.Model.LocationsConfiguration.LocationTypeFilter.All)
        {
            return NreDXClrHelper.LOCATION_FILTER_MODE.LOCATION_FILTER_ALL;
        }
        return NreDXClrHelper.LOCATION_FILTER_MODE.LOCATION_FILTER_ALL;
    }

    /// <summary>
    /// Uses the same count-at-+12 test as the other IsEmpty overloads.
    /// </summary>
    internal static int IsEmpty(hd* e)
    {
        return *(int*)((nint)e + 12) == 0 ? 1 : 0;
    }

    /// <summary>
    /// Returns null for an empty map, when the count at +12 is zero. Otherwise it returns ~0, a
    /// pointer with every bit set rather than the address of any entry.
    /// </summary>
    internal static __POSITION* GetStartPosition(hd* e)
    {
        int result = 0;
        if (*(int*)((nint)e + 12) != 0)
        {
            result = (int)(~result);
        }
        return (__POSITION*)result;
    }

    internal static int IsEmpty(ha* e)
    {
        return *(int*)((nint)e + 12) == 0 ? 1 : 0;
    }

    /// <summary>
    /// Returns the head node pointer stored at +4, which is null when the list is empty.
    /// </summary>
    internal static __POSITION* GetHeadPosition(ha* e)
    {
        return (__POSITION*)*(int*)((nint)e + 4);
    }

    /// <summary>
    /// Reads the node at *rPosition and moves *rPosition to that node's next link at +0. It then
    /// returns the address of the value at +8, so the caller can also write through it. Iteration
    /// stops once *rPosition becomes null.
    /// </summary>
    internal static NreDevice** GetNext(ha* e, __POSITION** rPosition)
    {
        ha.CNode* ptr = (ha.CNode*)*(int*)rPosition;
        *(int*)rPosition = *(int*)ptr;
        return (NreDevice**)((nint)ptr + 8);
    }

    internal static __POSITION* GetHeadPosition(dj* e)
    {
        return (__POSITION*)*(int*)((nint)e + 4);
    }

    /// <summary>
    /// Walks the list the same way as the ha overload, with NXIBaseObject pointers as the node
    /// values.
    /// </summary>
    internal static NXIBaseObject** GetNext(dj* e, __POSITION** rPosition)
    {
        dj.CNode* ptr = (dj.CNode*)*(int*)rPosition;
        *(int*)rPosition = *(int*)ptr;
        return (NXIBaseObject**)((nint)ptr + 8);
    }

    /// <summary>
    /// Writes newValue, as a 32-bit value, into the slot that op_Subscript returns for key.
    /// </summary>
    internal static void SetAt(gz* e, char* key, CMapStringToString* newValue)
    {
        *(int*)op_Subscript(e, key) = (int)newValue;
    }

    /// <summary>
    /// Uses the same start rule as the hd overload: null when the count at +12 is zero, otherwise
    /// ~0.
    /// </summary>
    internal static __POSITION* GetStartPosition(gz* e)
    {
        int result = 0;
        if (*(int*)((nint)e + 12) != 0)
        {
            result = (int)(~result);
        }
        return (__POSITION*)result;
    }

    internal static int IsEmpty(hb* e)
    {
        return *(int*)((nint)e + 12) == 0 ? 1 : 0;
    }

    internal static __POSITION* GetStartPosition(hb* e)
    {
        int result = 0;
        if (*(int*)((nint)e + 12) != 0)
        {
            result = (int)(~result);
        }
        return (__POSITION*)result;
    }

    /// <summary>
    /// Like the gz overload, stores the EoxData pointer as a 32-bit value in the slot returned for
    /// key.
    /// </summary>
    internal static void SetAt(hc* e, char* key, EoxData* newValue)
    {
        *(int*)op_Subscript(e, key) = (int)newValue;
    }

    /// <summary>
    /// Appends every value of pNewList, each taken from a node's +8, in order through AddTail. The next
    /// link is read before AddTail runs. A null list raises an invalid-argument exception.
    /// </summary>
    internal static void AddTail(iv* e, iv* pNewList)
    {
        if (pNewList == null)
        {
            AfxThrowInvalidArgException();
        }
        // The walk starts at the head at +4 of pNewList, so an empty source list adds nothing.
        __POSITION* ptr = (__POSITION*)*(int*)((nint)pNewList + 4);
        if (ptr != null)
        {
            do
            {
                iv.CNode* ptr2 = (iv.CNode*)ptr;
                ptr = (__POSITION*)*(int*)ptr;
                AddTail(e, (uint*)((nint)ptr2 + 8));
            }
            while (ptr != null);
        }
    }

    /// <summary>
    /// Walks the chain of links, then zeroes the count (+12), the field at +16, and the head and
    /// tail fields (+4, +8). Finally the block at +20 is handed to FreeDataChain and cleared.
    /// </summary>
    internal static void RemoveAll(iv* e)
    {
        iv.CNode* ptr = (iv.CNode*)*(int*)((nint)e + 4);
        if (ptr != null)
        {
            do
            {
                ptr = (iv.CNode*)*(int*)ptr;
            }
            while (ptr != null);
        }
        *(int*)((nint)e + 12) = 0;
        *(int*)((nint)e + 16) = 0;
        *(int*)((nint)e + 8) = 0;
        *(int*)((nint)e + 4) = 0;
        FreeDataChain(*(int*)((nint)e + 20));
        *(int*)((nint)e + 20) = 0;
    }

    /// <summary>
    /// The element count is handled first and the elements second, and the two passes must stay in
    /// this order. When the flag bit is clear, the count at +8 goes out through emm. When it is
    /// set, the count comes from emn and SetSize resizes the array before SerializeElements fills the
    /// buffer at +4.
    /// </summary>
    internal static void Serialize(gx* e, CArchive* ar)
    {
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            emm(ar, *(uint*)((nint)e + 8));
        }
        else
        {
            uint count = emn(ar);
            SetSize(e, (int)count, -1);
        }
        // The buffer at +4 and the count at +8 are read after SetSize. On load they therefore
        // reflect the size just set from the archive.
        SerializeElements(ar, (CBCGPChartValue*)*(int*)((nint)e + 4), *(int*)((nint)e + 8));
    }

    /// <summary>
    /// This follows the same count-then-elements order as the other Serialize, with SetSize doing the
    /// resize.
    /// </summary>
    internal static void Serialize(oc* e, CArchive* ar)
    {
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            emm(ar, *(uint*)((nint)e + 8));
        }
        else
        {
            uint count = emn(ar);
            SetSize(e, (int)count, -1);
        }
        // As in the gx overload, the buffer and count are read after SetSize so that a load sees
        // the new size.
        SerializeElements(ar, (CBCGPRect*)*(int*)((nint)e + 4), *(int*)((nint)e + 8));
    }

    internal static void Copy(oo* e, oo* src)
    {
        // Copying an array onto itself does nothing. SetSize runs before the destination buffer at
        // +4 is read, so that buffer is already sized to src's count at +8.
        if (e != src)
        {
            SetSize(e, *(int*)((nint)src + 8), -1);
            CopyElements((CBCGPDigit.XSegment*)*(int*)((nint)e + 4), (CBCGPDigit.XSegment*)*(int*)((nint)src + 4), *(int*)((nint)src + 8));
        }
    }

    /// <summary>
    /// This follows the same count-then-elements order, with SetSize doing the resize.
    /// </summary>
    internal static void Serialize(oo* e, CArchive* ar)
    {
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            emm(ar, *(uint*)((nint)e + 8));
        }
        else
        {
            uint count = emn(ar);
            SetSize(e, (int)count, -1);
        }
        // The buffer and count are read only after SetSize has applied a loaded count.
        SerializeElements(ar, (CBCGPDigit.XSegment*)*(int*)((nint)e + 4), *(int*)((nint)e + 8));
    }

    /// <summary>
    /// Each DestructElement overload hands the element's own address, viewed as ATL.eh*, to
    /// Destruct.
    /// </summary>
    internal static void DestructElement(gz.CAssoc* e)
    {
        Destruct((ATL.eh*)e);
    }

    internal static void DestructElement(CBCGPRestoredTabInfo* e)
    {
        Destruct((ATL.eh*)e);
    }

    internal static void DestructElement(gz.CPair* e)
    {
        Destruct((ATL.eh*)e);
    }

    /// <summary>
    /// Uses the same field layout and reset order as the iv list. Afterwards the count and head are
    /// zero, so GetHeadPosition returns null.
    /// </summary>
    internal static void RemoveAll(dj* e)
    {
        dj.CNode* ptr = (dj.CNode*)*(int*)((nint)e + 4);
        if (ptr != null)
        {
            do
            {
                ptr = (dj.CNode*)*(int*)ptr;
            }
            while (ptr != null);
        }
        *(int*)((nint)e + 12) = 0;
        *(int*)((nint)e + 16) = 0;
        *(int*)((nint)e + 8) = 0;
        *(int*)((nint)e + 4) = 0;
        // The block chain at +20 is handed over in one call, and the field is then cleared.
        FreeDataChain(*(int*)((nint)e + 20));
        *(int*)((nint)e + 20) = 0;
    }

    internal static __POSITION* GetHeadPosition(iv* e)
    {
        return (__POSITION*)*(int*)((nint)e + 4);
    }

    /// <summary>
    /// Uses the same node layout as the other GetNext overloads. The returned uint* points at the
    /// value stored inside the node.
    /// </summary>
    internal static uint* GetNext(iv* e, __POSITION** rPosition)
    {
        iv.CNode* ptr = (iv.CNode*)*(int*)rPosition;
        *(int*)rPosition = *(int*)ptr;
        return (uint*)((nint)ptr + 8);
    }

    /// <summary>
    /// Resets the same fields, in the same order, as the iv and dj overloads.
    /// </summary>
    internal static void RemoveAll(nr* e)
    {
        nr.CNode* ptr = (nr.CNode*)*(int*)((nint)e + 4);
        if (ptr != null)
        {
            do
            {
                ptr = (nr.CNode*)*(int*)ptr;
            }
            while (ptr != null);
        }
        *(int*)((nint)e + 12) = 0;
        *(int*)((nint)e + 16) = 0;
        *(int*)((nint)e + 8) = 0;
        *(int*)((nint)e + 4) = 0;
        FreeDataChain(*(int*)((nint)e + 20));
        *(int*)((nint)e + 20) = 0;
    }

    /// <summary>
    /// The elements are 4-byte pointer values copied as raw bytes, so only the pointer values reach
    /// the archive, not the objects behind them.
    /// </summary>
    internal static void SerializeElements(CArchive* ar, NXIBaseObject** pElements, int nCount)
    {
        // A zero count with a null buffer is allowed and moves nothing.
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        // When bit 1 of the archive flags at +24 is clear, the elements are sent out with Write.
        // When it is set, they are filled in with Read.
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint toWrite = (uint)nCount;
            NXIBaseObject** ptr = pElements;
            while (toWrite > 0)
            {
                // Each chunk is capped at MaxArchiveChunk elements. For example, nCount 10 with a
                // larger cap gives a single Write of 40 bytes, after which toWrite is 0 and the
                // loop ends.
                uint writeChunk = toWrite >= MaxArchiveChunk ? MaxArchiveChunk : toWrite;
                uint byteCount = writeChunk * 4;
                Write(ar, ptr, byteCount);
                toWrite -= writeChunk;
                // The pointer advances by exactly the bytes just written, so the next chunk starts
                // at the first unsent element.
                ptr = (NXIBaseObject**)((nint)ptr + (int)byteCount);
            }
            return;
        }
        uint remaining = (uint)nCount;
        NXIBaseObject** ptr2 = pElements;
        // As an unsigned value this is true only for zero, so a zero count returns before any
        // Read.
        if ((uint)nCount <= 0)
        {
            return;
        }
        uint chunk;
        while (true)
        {
            if (remaining >= MaxArchiveChunk)
            {
                chunk = MaxArchiveChunk;
            }
            else
            {
                chunk = remaining;
            }
            uint byteCount = chunk * 4;
            // Read must return exactly the requested byte count. A short transfer leaves the loop
            // and throws an archive exception, so the buffer may be only partly filled.
            if (Read(ar, ptr2, byteCount) != byteCount)
            {
                break;
            }
            remaining -= chunk;
            ptr2 = (NXIBaseObject**)((nint)ptr2 + (int)(chunk * 4));
            if (remaining <= 0)
            {
                return;
            }
        }
        // Reached only after a Read that returned fewer bytes than requested. The arguments are
        // passed through as they stand.
        AfxThrowArchiveException(3, 0);
    }

    /// <summary>
    /// Uses the same write and read loops as the pointer overload, for 32-byte rectangles.
    /// </summary>
    internal static void SerializeElements(CArchive* ar, CBCGPRect* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint toWrite = (uint)nCount;
            CBCGPRect* ptr = pElements;
            while (toWrite > 0)
            {
                // The cap of 67108863 elements keeps a chunk at 67108863 × 32 = 2,147,483,616
                // bytes. That is below int.MaxValue, so the (int) cast used to advance the pointer
                // stays positive.
                uint writeChunk = toWrite >= 67108863u ? 67108863u : toWrite;
                uint byteCount = writeChunk * 32;
                Write(ar, ptr, byteCount);
                toWrite -= writeChunk;
                ptr = (CBCGPRect*)((nint)ptr + (int)byteCount);
            }
            return;
        }
        uint remaining = (uint)nCount;
        CBCGPRect* ptr2 = pElements;
        if ((uint)nCount <= 0)
        {
            return;
        }
        uint chunk;
        while (true)
        {
            if (remaining >= 67108863)
            {
                chunk = 67108863u;
            }
            else
            {
                chunk = remaining;
            }
            uint byteCount = chunk * 32;
            if (Read(ar, ptr2, byteCount) != byteCount)
            {
                break;
            }
            remaining -= chunk;
            ptr2 = (CBCGPRect*)((nint)ptr2 + (int)(chunk * 32));
            if (remaining <= 0)
            {
                return;
            }
        }
        AfxThrowArchiveException(3, 0);
    }

    /// <summary>
    /// Same layout as the NXIBaseObject overload: 4-byte pointer values, chunked by
    /// MaxArchiveChunk.
    /// </summary>
    internal static void SerializeElements(CArchive* ar, CBCGPChartSide3D** pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint toWrite = (uint)nCount;
            CBCGPChartSide3D** ptr = pElements;
            while (toWrite > 0)
            {
                uint writeChunk = toWrite >= MaxArchiveChunk ? MaxArchiveChunk : toWrite;
                uint byteCount = writeChunk * 4;
                Write(ar, ptr, byteCount);
                toWrite -= writeChunk;
                ptr = (CBCGPChartSide3D**)((nint)ptr + (int)byteCount);
            }
            return;
        }
        uint remaining = (uint)nCount;
        CBCGPChartSide3D** ptr2 = pElements;
        if ((uint)nCount <= 0)
        {
            return;
        }
        uint chunk;
        while (true)
        {
            if (remaining >= MaxArchiveChunk)
            {
                chunk = MaxArchiveChunk;
            }
            else
            {
                chunk = remaining;
            }
            uint byteCount = chunk * 4;
            if (Read(ar, ptr2, byteCount) != byteCount)
            {
                break;
            }
            remaining -= chunk;
            ptr2 = (CBCGPChartSide3D**)((nint)ptr2 + (int)(chunk * 4));
            if (remaining <= 0)
            {
                return;
            }
        }
        AfxThrowArchiveException(3, 0);
    }

    /// <summary>
    /// Same loops again, for 16-byte chart values.
    /// </summary>
    internal static void SerializeElements(CArchive* ar, CBCGPChartValue* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint toWrite = (uint)nCount;
            CBCGPChartValue* ptr = pElements;
            while (toWrite > 0)
            {
                // 134217727 × 16 = 2,147,483,632 bytes, which stays below int.MaxValue for the
                // (int) advance.
                uint writeChunk = toWrite >= 134217727u ? 134217727u : toWrite;
                uint byteCount = writeChunk * 16;
                Write(ar, ptr, byteCount);
                toWrite -= writeChunk;
                ptr = (CBCGPChartValue*)((nint)ptr + (int)byteCount);
            }
            return;
        }
        uint remaining = (uint)nCount;
        CBCGPChartValue* ptr2 = pElements;
        if ((uint)nCount <= 0)
        {
            return;
        }
        uint chunk;
        while (true)
        {
            if (remaining >= 134217727)
            {
                chunk = 134217727u;
            }
            else
            {
                chunk = remaining;
            }
            uint byteCount = chunk * 16;
            if (Read(ar, ptr2, byteCount) != byteCount)
            {
                break;
            }
            remaining -= chunk;
            ptr2 = (CBCGPChartValue*)((nint)ptr2 + (int)(chunk * 16));
            if (remaining <= 0)
            {
                return;
            }
        }
        AfxThrowArchiveException(3, 0);
    }

    /// <summary>
    /// Copies nCount 112-byte segments. toWrite holds the fixed distance from source to destination, so
    /// one moving pointer addresses both. For example, with dest at 0x2000 and src at 0x1000,
    /// element k is read from 0x1000 + 112k and written to 0x2000 + 112k.
    /// </summary>
    internal static void CopyElements(CBCGPDigit.XSegment* pDest, CBCGPDigit.XSegment* pSrc, int nCount)
    {
        if (nCount != 0)
        {
            // A zero count returns before this check, so null pointers are accepted when there is
            // nothing to copy.
            if (pDest == null || pSrc == null)
            {
                AfxThrowInvalidArgException();
            }
            // The distance is taken once as a 32-bit int. Only pSrc is advanced, and the
            // destination is always pSrc plus this distance.
            int offset = (int)((nint)pDest - (nint)pSrc);
            do
            {
                // The count is decremented at the top and the loop tests for zero, so it runs
                // exactly nCount times for a positive count.
                nCount--;
                // Each segment is two 56-byte halves, at +0 and +56, and each half is assigned
                // through op_Assign.
                op_Assign((qx*)((nint)pSrc + offset), (qx*)pSrc);
                op_Assign((qx*)((nint)pSrc + offset + 56), (qx*)((nint)pSrc + 56));
                pSrc = (CBCGPDigit.XSegment*)((nint)pSrc + 112);
            }
            while (nCount != 0);
        }
    }

    /// <summary>
    /// Writes and reads 112-byte segments as raw bytes, unlike CopyElements, which assigns each
    /// half through op_Assign.
    /// </summary>
    internal static void SerializeElements(CArchive* ar, CBCGPDigit.XSegment* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
        {
            AfxThrowInvalidArgException();
        }
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            uint toWrite = (uint)nCount;
            CBCGPDigit.XSegment* ptr = pElements;
            while (toWrite > 0)
            {
                // 19173961 × 112 = 2,147,483,632 bytes, which stays below int.MaxValue for the
                // (int) advance.
                uint writeChunk = toWrite >= 19173961u ? 19173961u : toWrite;
                uint byteCount = writeChunk * 112;
                Write(ar, ptr, byteCount);
                toWrite -= writeChunk;
                ptr = (CBCGPDigit.XSegment*)((nint)ptr + (int)byteCount);
            }
            return;
        }
        uint remaining = (uint)nCount;
        CBCGPDigit.XSegment* ptr2 = pElements;
        if ((uint)nCount <= 0)
        {
            return;
        }
        uint chunk;
        while (true)
        {
            if (remaining >= 19173961)
            {
                chunk = 19173961u;
            }
            else
            {
                chunk = remaining;
            }
            uint byteCount = chunk * 112;
            if (Read(ar, ptr2, byteCount) != byteCount)
            {
                break;
            }
            remaining -= chunk;
            ptr2 = (CBCGPDigit.XSegment*)((nint)ptr2 + (int)(chunk * 112));
            if (remaining <= 0)
            {
                return;
            }
        }
        AfxThrowArchiveException(3, 0);
    }

    /// <summary>
    /// Like the other DestructElement overloads, passes the pair's address as ATL.eh* to Destruct.
    /// </summary>
    internal static void DestructElement(hc.CPair* e)
    {
        Destruct((ATL.eh*)e);
    }


}
