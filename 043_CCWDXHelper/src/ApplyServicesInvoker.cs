/*
 * Wraps a service-application component so it can work on the devices of the current design, as
 * exposed by an NreDXLogicContext. Devices are collected per drawing or from the whole design and
 * filtered down to the ones that qualify, then handed to the component to build ApplyServicesItem
 * lists. Service preferences live in two places: project attributes, loaded lazily and cached in a
 * field, and an XML file in the user's application-data folder. When a window handle has been set,
 * every component call is bracketed by GUIAdapter Init/Destroy and exceptions are swallowed;
 * otherwise calls go straight through.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BribeTia;
using BeldeTia;
using NreAPI;
using CCWMediator;
using BeldeTia.Contract;
using DxAPI;
using System.Xml.Linq;

namespace CCWDXHelper
{
    public class ApplyServicesInvoker
    {
        #region Private Instances
        /// <summary>
        /// Project attribute group name; every preference attribute below is written under this
        /// group by the ProjectPreference setter.
        /// </summary>
        private static readonly string CCW_PREF_GROPUP = ".CCW_PREF_GROPUP";
        private static readonly string CCW_PREF_AdvHardwareReplacement = ".CCW_PREF_AdvHardwareReplacement";
        private static readonly string CCW_PREF_DurationInMonth = ".CCW_PREF_DurationInMonth";
        private static readonly string CCW_PREF_OnsiteFieldEngineer = ".CCW_PREF_OnsiteFieldEngineer";
        private static readonly string CCW_PREF_ServiceProgramDescription = ".CCW_PREF_ServiceProgramDescription";
        private static readonly string CCW_PREF_ServiceProgramName = ".CCW_PREF_ServiceProgramName";
        private static readonly string CCW_PREF_SoftwareUpdate = ".CCW_PREF_SoftwareUpdate";

      

        /// <summary>
        /// Source of the project, drawings and devices; set once in the constructor and never
        /// replaced.
        /// </summary>
        private DxAPI.NreDXLogicContext dxlogicContext;
        private CCWApplyServices ccwApplyServices = new CCWApplyServices();
        /// <summary>
        /// Zero means component calls are made directly; any other value makes the Invoke helpers
        /// open the GUI adapter on this window around each call.
        /// </summary>
        private IntPtr windowHandle = IntPtr.Zero;
        /// <summary>
        /// Cache for ProjectPreference; null means the next read reloads the values from project
        /// attributes.
        /// </summary>
        private ServicePreferences servicePreferences;
        /// <summary>
        /// Null until HasSelection is first read, then holds the computed answer for the rest of
        /// this instance's life.
        /// </summary>
        private bool? bHasSelection;
        #endregion
        public ApplyServicesInvoker(DxAPI.NreDXLogicContext dxlogicContext)
        {
            this.dxlogicContext = dxlogicContext;
        }
        /// <summary>
        /// Returns null when the context has no project, so callers must check before iterating.
        /// </summary>
        public ElterixAPI.Collection GetRootDrawings()
        {
            var project = dxlogicContext.GetProject();
            if (project == null)
                return null;
            return project.GetSubDrawings(false);
        }
        public ServicePreferences DefaultPreferences
        {
            get { return ccwApplyServices.DefaultPreferences; }
        }
        public GetServiceDetailsResult ServiceDetailsResult
        {
            get { return ccwApplyServices.ServiceDetailsResult; }
        }

        /// <summary>
        /// The ref overload writes the component's error text back through err; the Invoke helper
        /// keeps that ref path even when the GUI adapter wraps the call.
        /// </summary>
        public IEnumerable<ApplyServicesItem> ApplyServices(ref string err, IEnumerable<ApplyServicesItem> list, ServicePreferences preference = null)
        {
            return Invoke(ccwApplyServices.ApplyServices, ref err, list, preference);
        }
        public IEnumerable<ApplyServicesItem> ApplyServices(IEnumerable<ApplyServicesItem> list, ServicePreferences preference = null)
        {
            return Invoke(ccwApplyServices.ApplyServices, list, preference);
        }

        public IEnumerable<ApplyServicesItem> ClearServices(IEnumerable<ApplyServicesItem> list)
        {
            return Invoke(ccwApplyServices.ClearServices, list);
        }
        public IEnumerable<ApplyServicesItem> ClearSubscription(IEnumerable<ApplyServicesItem> list)
        {
            return Invoke(ccwApplyServices.ClearSubscription, list);
        }
        public IEnumerable<string> GetAdHardwareReplacement(string programName)
        {
            return ccwApplyServices.GetAdHardwareReplacement(programName);
        }
        public IEnumerable<string> GetOnsiteFieldEngineer(string programName, string AdvHardwareReplacement)
        {
            return ccwApplyServices.GetOnsiteFieldEngineer(programName, AdvHardwareReplacement);
        }
        public IEnumerable<string> GetPrograms()
        {
            return ccwApplyServices.GetPrograms();
        }
        /// <summary>
        /// Convenience form that discards the error text and returns only the success flag.
        /// </summary>
        public bool Init()
        {
            string err = null;
            return Init(ref err);
        }
        /// <summary>
        /// The GUI adapter is opened without a window handle just for the component's Init and
        /// destroyed right after, whatever Init returns.
        /// </summary>
        public bool Init(ref string err)
        {
            GUIAdapter.Adapter.Init("Apply Services", "");
            bool bRes = ccwApplyServices.Init(ParamsExplorer.GetDefaultConfigSetRequestParam(), ref err);
            GUIAdapter.Adapter.Destroy();
            
            return bRes;
        }
        public bool Init(ref string err, ref BeldeTia.CommunicationError comm_err)
        {
            GUIAdapter.Adapter.Init("Apply Services", "");
            bool bRes = ccwApplyServices.Init(ParamsExplorer.GetDefaultConfigSetRequestParam(), ref err, ref comm_err);
            GUIAdapter.Adapter.Destroy();
            return bRes;
        }
        /// <summary>
        /// A device qualifies only if its VendorID equals 88, its .AVOID_INSPECTOR attribute is
        /// empty, and either it has no advisor-applied services or it is UCS external. For example,
        /// a vendor-88 device with an empty attribute, advisor services and not external is
        /// rejected.
        /// </summary>
        private bool Filter(NreAPI.Device dev)
        {
            if (dev == null)
                return false;
            // Filter Generic as they messup indexing due to making of replace for virtual
            if (dev.VendorID != 88)
                return false;

            if (!string.IsNullOrEmpty(dev.GetAttribute(".AVOID_INSPECTOR").SafeValue.ToString()))
                return false;

            bool bIsAdvisorVirtual = dev.HasServicesAppliedByAdvisor();
            bool bOutsideDevice = dev.IsUCSExternal();

            if (!bIsAdvisorVirtual || bOutsideDevice)
                return true;
            return false;
        }
        /// <summary>
        /// Keeps each qualifying device; for a device that fails, each of its physical sons is
        /// tested instead and the passing ones are added. Sons of a device that passes are not
        /// examined, so a qualifying parent hides its children.
        /// </summary>
        private IEnumerable<NreAPI.Device> FilterList(IEnumerable<NreAPI.Device> inList)
        {
            IEnumerable<NreAPI.Device> outList = new List<NreAPI.Device>();
            foreach (var dev in inList)
            {
                if (Filter(dev))
                    (outList as List<NreAPI.Device>).Add(dev);
                else
                {
                    var array = dev.GetPhysicalSons(true);
                    if (array != null)
                    {
                        foreach(NreAPI.Device item in array)
                        {
                            if (Filter(item))
                                (outList as List<NreAPI.Device>).Add(item);
                        }
                    }
                }
            }
            return outList;
        }
        public IEnumerable<ApplyServicesItem> LoadApplyServicesItems(string drawingID)
        {
            // An empty or null drawingID passes a null drawing to GetDevices, the same call
            // HasSelection uses.
            var list = dxlogicContext.GetDevices(string.IsNullOrEmpty(drawingID) ? null : DxAPI.Drawing.GetDrawing(drawingID));
            return Invoke(ccwApplyServices.LoadApplyServicesItems, FilterList(list));
        }
        /// <summary>
        /// Loads items for several drawings with a single component call, then splits the result
        /// back per drawing by device Index. Null and repeated drawing IDs are skipped, as are
        /// drawings whose device list is null, so those IDs are absent from the returned
        /// dictionary.
        /// </summary>
        public Dictionary<string, IEnumerable<ApplyServicesItem>> LoadApplyServicesItemsFromList(IEnumerable<string> list)
        {
            List<NreAPI.Device> newList = new List<NreAPI.Device>();
            Dictionary<string, IEnumerable<NreAPI.Device>> dic = new Dictionary<string, IEnumerable<NreAPI.Device>>();
            foreach (string drawingID in list)
            {
                if ((drawingID == null) || dic.ContainsKey(drawingID))
                    continue;
                var drawing = DxAPI.Drawing.GetDrawing(drawingID);
                var list_inner = dxlogicContext.GetDevices(drawing);
                if (list_inner == null)
                    continue;
                // The filtered list is kept per drawing for the split step, while the unfiltered
                // devices go into newList and are filtered again below before the single load.
                dic[drawingID] = FilterList(list_inner);
                newList.AddRange(list_inner);
            }
            var _list = this.Invoke(ccwApplyServices.LoadApplyServicesItems, FilterList(newList));
            if (_list == null)
                return null;
            // Expects each returned item's device Index to be unique, because ToDictionary throws
            // on a repeated key.
            var fullDic = _list.ToDictionary(cur => cur.GetNreDevice().Index, cur => cur);
            var retDic = new Dictionary<string, IEnumerable<ApplyServicesItem>>();
            // A drawing whose devices produced no items still gets an entry, holding an empty
            // list.
            foreach (KeyValuePair<string, IEnumerable<NreAPI.Device>> kvp in dic)
            {
                List<ApplyServicesItem> logList = new List<ApplyServicesItem>();
                if (kvp.Value != null)
                {
                    foreach (var dev in kvp.Value)
                    {
                        ApplyServicesItem outVal = null;
                        if (fullDic.TryGetValue(dev.Index, out outVal))
                        {
                            if (outVal != null)
                                logList.Add(outVal);
                        }
                    }
                }
                retDic[kvp.Key] = logList;
            }
            return retDic;
        }

        public void SetWindowHandle(IntPtr windowHandle)
        {
            this.windowHandle = windowHandle;
        }
        public bool HasSelection
        {
            // Answers whether any qualifying device is found when GetDevices is called with a null
            // drawing; the result is cached, so later changes in the design are not seen by this
            // instance.
            get 
            {
                if(!bHasSelection.HasValue)
                {
                    var list = dxlogicContext.GetDevices((DxAPI.Drawing)null);
                    bHasSelection = list != null && FilterList(list).Count() > 0;
                }
                return bHasSelection.Value;
            }
        }

        public ServicePreferences ProjectPreference
        {
            get 
            {
                // Built once from the project attributes; with no project the result is an empty
                // ServicePreferences that is still cached.
                if(servicePreferences == null)
                    {
                    servicePreferences = new ServicePreferences();
                    var project = dxlogicContext.GetProject();
                    if(project!=null)
                    {
                        servicePreferences.AdvHardwareReplacement = project.GetAttributeValue(CCW_PREF_AdvHardwareReplacement);
                        servicePreferences.OnsiteFieldEngineer = project.GetAttributeValue(CCW_PREF_OnsiteFieldEngineer);
                        string durationInMonth = project.GetAttributeValue(CCW_PREF_DurationInMonth);
                        // A missing or non-numeric duration leaves DurationInMonth unchanged
                        // instead of failing the whole read.
                        if (!string.IsNullOrEmpty(durationInMonth))
                        {
                            try
                            {
                                servicePreferences.DurationInMonth = Convert.ToInt32(durationInMonth);
                            }
                            catch { }
                        }
                        servicePreferences.ServiceProgramDescription = project.GetAttributeValue(CCW_PREF_ServiceProgramDescription);
                        servicePreferences.ServiceProgramName = project.GetAttributeValue(CCW_PREF_ServiceProgramName);
                        servicePreferences.SoftwareUpdate = project.GetAttributeValue(CCW_PREF_SoftwareUpdate);
                    }
                    }
                return servicePreferences;
            }
            set 
            {
                // Assigning null only clears the cache so the next read reloads from the project;
                // nothing is written.
                servicePreferences = value;
                if(servicePreferences!=null)
                    {
                    // The program name is adjusted by the component first, so the attribute stored
                    // below and the cached object both carry the adjusted value.
                    ccwApplyServices.FixProgramNameIfRequired(servicePreferences);
                    dxlogicContext.SetProjAttribute(CCW_PREF_GROPUP, CCW_PREF_AdvHardwareReplacement, servicePreferences.AdvHardwareReplacement);
                    dxlogicContext.SetProjAttribute(CCW_PREF_GROPUP, CCW_PREF_DurationInMonth, servicePreferences.DurationInMonth.ToString());
                    dxlogicContext.SetProjAttribute(CCW_PREF_GROPUP, CCW_PREF_OnsiteFieldEngineer, servicePreferences.OnsiteFieldEngineer);
                    dxlogicContext.SetProjAttribute(CCW_PREF_GROPUP, CCW_PREF_ServiceProgramDescription, servicePreferences.ServiceProgramDescription);
                    dxlogicContext.SetProjAttribute(CCW_PREF_GROPUP, CCW_PREF_ServiceProgramName, servicePreferences.ServiceProgramName);
                    dxlogicContext.SetProjAttribute(CCW_PREF_GROPUP, CCW_PREF_SoftwareUpdate, servicePreferences.SoftwareUpdate);
                }
            }
        }

        /// <summary>
        /// Opens the configuration dialog for the device behind the item's root and reloads the
        /// root's item. The item passed in is returned unchanged when it has no root, the root has
        /// no device, or the dialog call returns false. After a reload the first item for the root
        /// device is returned, or null if the load gave nothing.
        /// </summary>
        public ApplyServicesItem Configure(ApplyServicesItem item)
        {
            var rootItem = item.RootItem;
            if (rootItem == null)
                return item;
            var dev = rootItem.GetNreDevice();
            if (dev == null)
                return item;
            if (!DxAPI.Application.InvokeConfigurationDlgWithStatus(dev, true))
                return item;
            var reloaded = Invoke(ccwApplyServices.LoadApplyServicesItems, new NreAPI.Device[] { dev });
            return reloaded == null ? null : reloaded.FirstOrDefault();
        }
        /// <summary>
        /// Reads the text of the first element with this name anywhere in the document, or null
        /// when there is none.
        /// </summary>
        private static string GetStrVal(XDocument doc, string key)
        {
            var val = doc.Descendants(key).FirstOrDefault();
            if (val == null)
                return null;
            return val.Value;
        }
        /// <summary>
        /// Returns 0 when the element is missing or its text does not convert, so "12" gives 12 and
        /// "abc" gives 0.
        /// </summary>
        private static int GetIntVal(XDocument doc, string key)
        {
            var val = doc.Descendants(key).FirstOrDefault();
            if (val == null)
                return 0;
            try
            {
                return Convert.ToInt32(val.Value);
            }
            catch { }
            return 0;
        }
        /// <summary>
        /// Preferences kept per user in ServicePreferences.xml under the application-data folder.
        /// The getter returns null when the file is missing or cannot be parsed and does not read
        /// ServiceProgramName; the setter writes null strings as empty elements, so they read back
        /// as empty strings rather than null.
        /// </summary>
        public static ServicePreferences ApplicationPrefernces
        {
            get 
            {
                var fileName = AppXMLPath();
                if (!System.IO.File.Exists(fileName))
                    return null;
                try
                {
                    XDocument doc = XDocument.Load(fileName);
                    if (doc == null)
                        return null;
                    return new ServicePreferences()
                    {
                        AdvHardwareReplacement = GetStrVal(doc, "AdvHardwareReplacement"),
                        DurationInMonth = GetIntVal(doc, "DurationInMonth"),
                        OnsiteFieldEngineer = GetStrVal(doc, "OnsiteFieldEngineer"),
                        ServiceProgramDescription = GetStrVal(doc, "ServiceProgramDescription"),
                        SoftwareUpdate = GetStrVal(doc, "SoftwareUpdate")
                    };
                }
                catch { }
                return null;
            }
            set
            {
                // Assigning null deletes the stored file; a failed delete is ignored.
                if (value == null)
                {
                    try
                    {
                        var fileName = AppXMLPath();
                        if (System.IO.File.Exists(fileName))
                            System.IO.File.Delete(fileName);
                    }
                    catch { }
                }
                else
                {
                    try
                    {
                        string folder = ApplicatinDefFolder();
                        // The folder is created first because Save does not create missing
                        // directories.
                        if (!System.IO.Directory.Exists(folder))
                            System.IO.Directory.CreateDirectory(folder);
                        XDocument doc = new XDocument(new XElement("ServicePreferences",
                               new XElement("AdvHardwareReplacement") { Value = value.AdvHardwareReplacement ?? string.Empty },
                               new XElement("DurationInMonth") { Value = value.DurationInMonth.ToString() },
                               new XElement("OnsiteFieldEngineer") { Value = value.OnsiteFieldEngineer ?? string.Empty },
                               new XElement("ServiceProgramDescription") { Value = value.ServiceProgramDescription ?? string.Empty },
                               new XElement("SoftwareUpdate") { Value = value.SoftwareUpdate ?? string.Empty }
                                ));
                        doc.Save(AppXMLPath());
                    }
                    catch { }
                }

            }
        }
        /// <summary>
        /// Per-user folder under the roaming application-data path, shared by every instance.
        /// </summary>
        private static string ApplicatinDefFolder()
        {
           return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solbetia\\DesignXpert\\CCWServices");
        }
        private static string AppXMLPath()
        {
            return ApplicatinDefFolder() + "\\ServicePreferences.xml";
        }
        /// <summary>
        /// Three call shapes for the component methods passed to Invoke; the class constraints let
        /// Invoke fall back to default(T), which is null.
        /// </summary>
        private delegate T method<T, Arg1>(Arg1 arg) where T : class where Arg1 : class;
        private delegate T method<T, Arg1, Arg2>(Arg1 arg1, Arg2 arg2)where T : class where Arg1 : class where Arg2 : class;
        private delegate T method<T, Arg1, Arg2, Arg3>(ref Arg1 arg1, Arg2 arg2, Arg3 arg3)where T : class where Arg1 : class where Arg2 : class where Arg3 : class;
        /// <summary>
        /// Each Invoke overload has the same two paths. Without a window handle, the method's
        /// exceptions reach the caller. With one, the GUI adapter is opened on that window, any
        /// exception is caught and null returned, and the adapter is destroyed before returning.
        /// </summary>
        private T Invoke<T, Arg1>(method<T, Arg1> m, Arg1 arg1) where T : class where Arg1 : class
        {
            if (windowHandle == IntPtr.Zero)
                return m(arg1);
            T ret = default(T);
            GUIAdapter.Adapter.Init("Apply Services", "", windowHandle);
            try
            {
                ret = m(arg1);
            }
            catch { }
            GUIAdapter.Adapter.Destroy();
            return ret;
        }
        private T Invoke<T, Arg1, Arg2>(method<T, Arg1, Arg2> m, Arg1 arg1, Arg2 arg2) where T : class where Arg1 : class where Arg2 : class
        {
            if (windowHandle == IntPtr.Zero)
                return m(arg1, arg2);
            T ret = default(T);
            GUIAdapter.Adapter.Init("Apply Services", "", windowHandle);
            try
            {
                ret = m(arg1, arg2);
            }
            catch { }
            GUIAdapter.Adapter.Destroy();
            return ret;
        }
        /// <summary>
        /// arg1 is passed by ref through to the component method, so a value it assigns, such as an
        /// error string, reaches the original caller.
        /// </summary>
        private T Invoke<T, Arg1, Arg2, Arg3>(method<T, Arg1, Arg2, Arg3> m, ref Arg1 arg1, Arg2 arg2, Arg3 arg3) where T : class where Arg1 : class where Arg2: class where Arg3: class
        {
            if (windowHandle == IntPtr.Zero)
                return m(ref arg1, arg2, arg3);
           T ret = default(T);
           GUIAdapter.Adapter.Init("Apply Services", "", windowHandle);
            try
            {
                ret = m(ref arg1, arg2, arg3);
            }
            catch { }
            GUIAdapter.Adapter.Destroy();
            return ret;
        }
    }
}
