/*
 * Builds the rows for a confirmation view of configuration sets sent to an ordering system,
 * reading them from a project database. The constructor stores the share and URL callbacks, loads
 * estimate rows and config-set rows through GetConfigsetData, joins them, and optionally narrows
 * them by upload ID. It also derives the cancel, full-failure and partial-failure flags that drive
 * the error area. GetConfigsetData groups device rows by upload ID, drops devices whose root is
 * also in the group, and summarises each group into one ConfigSetData, using "Multiple" where
 * devices differ and choosing a verification icon from the status dictionary. Commands open the
 * selected set's URL or share it through the callbacks, or show the log folder in Explorer.
 * Dispose removes the callbacks.
 */
using Solbetia.WpfControls.Base.Commands;
using Solbetia.WpfControls.Model.CCWOrderingSystem;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows;
using System.Diagnostics;
using Solbetia.DX.DAL.Utils;
using Solbetia.WpfControls.Base.MVVM;
using Solbetia.WpfControls.Base.Utils;

namespace Solbetia.WpfControls.ViewModels.CCWOrderingSystem
{
    public class OrderingSystemVm : ViewModelBase, IDisposable
    {
        #region declarations
       
        private IEnumerable<ConfigSetData> _uploadList;
        private ContextMenu _contextMenuCopy;
        private ConfigSetData _uploadSelected;
        private string _header;
        private string _projectName;
        private string _priceList;
        private ICommand _openSelectedCommand;
        private ICommand _exportCommand;
        private ICommand _openOrderToolCommand;
        private ICommand _shareCommand;
        private ICommand _openLogCommand;
        private bool _shareConfigurationEnable;
        private Visibility _openSelectedVisible;
        private string _logFolderPath;
        private bool _hasBeenCanceled;
        private bool _enableStatusInfo = false;
        private bool _entierUploadFailed = false;
        private bool _uploadPartialyFailed = false;
        private bool _showRFWBanner = false;

        #endregion
        public event ShareConfigSetEvent EventShareConfigSet;
        public event GetConfiSetUrlEvent EventGetConfiSetUrl;

        #region Initialize

        public OrderingSystemVm(string projConnectionStr, string pProjectName, string ccwBuildPriceIdAttrName,
                                     string ccwBuildPriceAccessKeyAttrName, 
                                     string configSetIdAttrName,
                                     string configSetAccessKeyAttrName,
                                     Dictionary<string, string> configIdToName,
                                     Dictionary<string, string> configIdToAccessKey,
                                     List<string> configSetFilterList,
                                     string pPriceList,
                                     bool is2Tier,
                                     ShareConfigSetEvent configSetShareFunc,
                                     GetConfiSetUrlEvent configSetUrlFunc,
                                     Dictionary<string, Tuple<VerifyStatusType,string>> dict,
                                     string logFolderPath,
                                     bool hasUploadFails,
                                     bool hasBeenCanceled,
                                     bool showRFWBanner)
        {
            // On a new instance both events are null, so each callback is added once. It is also
            // kept in a private property that Dispose uses to remove it.
            if(EventShareConfigSet == null)
                EventShareConfigSet += DelegateConfigSetShare = configSetShareFunc;

            if (EventGetConfiSetUrl == null)
                EventGetConfiSetUrl += DelegateConfigSetUrl = configSetUrlFunc;

            ProjectName = pProjectName;
            PriceList = pPriceList;

            // Both maps must be assigned before GetConfigsetData runs, because it reads
            // ConfigIdToAccessKey and ConfigIdToName while building rows.
            ConfigIdToName      = configIdToName;
            ConfigIdToAccessKey = configIdToAccessKey;

            // Data is loaded when there is no filter list or a non-empty one, and only if the
            // upload was not cancelled. An empty, non-null filter list or a cancel leaves
            // UploadList null. In that case the upload counts as an entire failure unless it was
            // cancelled; for example, an empty list with hasBeenCanceled false sets
            // _entierUploadFailed to true.
            if ((configSetFilterList == null || configSetFilterList.Any()) && !hasBeenCanceled)
            {
                UploadList = GetConfigsetData(projConnectionStr, ccwBuildPriceIdAttrName, ccwBuildPriceAccessKeyAttrName, OrderType.ORDER_INFO_TYPE_CCW_BUILDPRICE, dict);
                var configList = GetConfigsetData(projConnectionStr, configSetIdAttrName, configSetAccessKeyAttrName, OrderType.ORDER_INFO_TYPE_CCW, dict);
                
                // Both calls return null only for an empty connection string, so in practice they
                // are null together. Otherwise the estimate rows come first and the config-set
                // rows follow.
                if (UploadList != null && configList != null)
                    UploadList = UploadList.Concat(configList);
            }
            else
            {
                _hasBeenCanceled = hasBeenCanceled;
                _entierUploadFailed = !_hasBeenCanceled;
            }

            // A partial failure is reported only when the whole upload neither failed nor was
            // cancelled; for example, a normal load with hasUploadFails true sets this flag.
            _uploadPartialyFailed = !_entierUploadFailed && !_hasBeenCanceled && hasUploadFails;
          
            // Status details are enabled only when at least one entry has a non-null status tuple.
            _enableStatusInfo = dict != null && dict.Any(cur => cur.Value != null);

            _logFolderPath = logFolderPath;

            if (_logFolderPath != null && _logFolderPath.Length > 0)
            {
                // manage the case of I type of directory => remove last '\'
                if (_logFolderPath[_logFolderPath.Length - 1] == '\\')
                {
                    // For example, "Logs\" becomes "Logs". This lets Explorer's select option and
                    // the Uri conversion point at the folder itself.
                    _logFolderPath = _logFolderPath.Substring(0, _logFolderPath.Length - 1);
                }
            }

            if (configSetFilterList != null && configSetFilterList.Count > 0)
            {
                if (UploadList != null)
                {
                    // Where is deferred, so the filter runs against configSetFilterList each time
                    // UploadList is enumerated. An upload ID not in the list drops that row.
                    UploadList = UploadList.Where(item => configSetFilterList.Contains(item.UploadID));
                }
            }

            Header = "Cisco.com Estimate configuration confirmation";
            Is2Tier = is2Tier;
            ShareConfigurationEnable = false;
            // The open-selected button is hidden while DXUtils reports service mode.
            OpenSelectedVisible = ZenraFen.DXUtils.IsDxServiceMode ? Visibility.Hidden : Visibility.Visible;

            _showRFWBanner = showRFWBanner;
        }

        private ShareConfigSetEvent DelegateConfigSetShare  { get; }
        private GetConfiSetUrlEvent DelegateConfigSetUrl  { get; }
        private bool Is2Tier { get;}

        #endregion

        #region Public Properties

        public IEnumerable<ConfigSetData> UploadList
        {
            get { return _uploadList; }
            set
            {
                _uploadList = value;
                RaisePropertyChanged(() => UploadList);
            }
        }

        public bool EnableStatusInfo
        {
            get { return _enableStatusInfo; }
        }

        public string LogFolderPathURI
        {
            // A null path passes through as null; any other path is returned in absolute URI form.
            get { return _logFolderPath == null ? _logFolderPath : (new Uri(_logFolderPath).AbsoluteUri); }
        }

        public bool LogFolderVisible
        {
            get { return !String.IsNullOrEmpty(_logFolderPath); }
        }

        public bool EntierUploadFailed
        {
            get { return _entierUploadFailed; }
        }

        public bool UploadPartialyFailed
        {
            get { return _uploadPartialyFailed; }
        }

        public bool HasBeenCanceled
        {
            get { return _hasBeenCanceled; }
        }

        public bool ErrorVisible
        {
            // Any one of these shows the error area; a log folder path on its own is enough.
            get { return LogFolderVisible || EntierUploadFailed || UploadPartialyFailed || HasBeenCanceled; }
        }

        public ContextMenu ContextMenuCopy
        {
            get { return _contextMenuCopy; }
            set
            {
                _contextMenuCopy = value;
                RaisePropertyChanged(() => ContextMenuCopy);
            }
        }

        public ConfigSetData SelectConfigSet
        {
            get { return _uploadSelected; }
            set
            {
                _uploadSelected = value;
                // Sharing is enabled only when a set is selected and the view is not in two-tier
                // mode.
                ShareConfigurationEnable = value != null  && !Is2Tier;
                RaisePropertyChanged(()=>SelectConfigSet);
            }
        }

        public Visibility OpenSelectedVisible
        {
            get => _openSelectedVisible;
            set
            {
                _openSelectedVisible = value;
                RaisePropertyChanged(() => OpenSelectedVisible);
            }
        }

        public bool ShareConfigurationEnable
        {
            get { return _shareConfigurationEnable; }
            set
            {
                _shareConfigurationEnable = value;
                RaisePropertyChanged(() => ShareConfigurationEnable);
            }
        }

        public string Header
        {
            get { return _header; }
            set
            {
                _header = value;
                RaisePropertyChanged(() => Header);
            }
        }

        public string ProjectName
        {
            get { return _projectName; }
            set
            {
                _projectName = value;
                RaisePropertyChanged(()=> ProjectName);
            }
        }

        public string PriceList
        {
            get { return _priceList; }
            set
            {
                _priceList = value;
                RaisePropertyChanged(() => PriceList);
            }
        }

        public Dictionary<string, string> ConfigIdToName { get; set; }

        public Dictionary<string, string> ConfigIdToAccessKey { get; set; }

        public bool ShowRFWBanner
        {
            get { return _showRFWBanner; }
        }

        #endregion

        #region Commands

        public ICommand OpenSelectedCommand
        {
            // The command is created on first access and then reused. It can execute only while a
            // configuration set is selected.
            get { return _openSelectedCommand ?? (_openSelectedCommand = new RelayCommand(param => OpenSelectedCommandExecute(), param => SelectConfigSet != null)); }
        }

        public ICommand ExportCommand
        {
            get { return _exportCommand ?? (_exportCommand = new RelayCommand(param => ExportCommandExecute())); }
        }

        public ICommand OpenOrderToolCommand
        {
            get { return _openOrderToolCommand ?? (_openOrderToolCommand = new RelayCommand(param => OpenCcwBuildPriceOrderToolUrl())); }
        }

        public ICommand ShareCommand
        {
            get { return _shareCommand ?? (_shareCommand = new RelayCommand(param => ShowCcwBuildPriceShareDialog())); }
        }

        public ICommand OpenLogFolder
        {
            get
            {
                // Like the other commands, it is created lazily and has no execute condition.
                return _openLogCommand ?? (_openLogCommand = new RelayCommand((param) =>
                {
                    OpenLogFolderLogic();
                }));
            }
        }

        #endregion

        #region Commands Logic

        public void OpenLogFolderLogic()
        {
            if (!String.IsNullOrEmpty(_logFolderPath))
            {
                // The /select option opens the parent folder with the log folder highlighted; the
                // constructor strips a trailing backslash for this reason.
                Process.Start("explorer.exe", "/select, " + _logFolderPath);
            }
        }

        public void OpenSelectedCommandExecute()
        {
            string url = string.Empty;

            // SelectConfigSet is set here: the command is offered only with a selection. The delegate
            // fills url and returns whether it may be opened. A failed launch is ignored.
            if (DelegateConfigSetUrl(SelectConfigSet.UploadID, (int)SelectConfigSet.UploadType, ref url))
                try { Process.Start(url); } catch {}
        }

        public void ExportCommandExecute()
        {

        }

        public void OpenCcwBuildPriceOrderToolUrl()
        {

        }

        public void ShowCcwBuildPriceShareDialog()
        {
            string url = string.Empty;

            // This uses the selected set, so SelectConfigSet must be set; the view can track that
            // through ShareConfigurationEnable. The callback gets the upload ID and the order type
            // as an int.
            if (DelegateConfigSetShare(SelectConfigSet.UploadID, (int)SelectConfigSet.UploadType))
                try { Process.Start(url); } catch { }
        }

        public void CloseCcwBuildPriceDialog()
        {
            // Closing the dialog disposes the view model, which removes the share and URL
            // callbacks.
            Dispose(true);
        }

        #endregion

        #region Private

        /// <summary>
        /// Returns null for an empty connection string. Otherwise it returns one ConfigSetData per
        /// upload ID found among the attribute rows, with devices grouped under it.
        /// </summary>
        private IEnumerable<ConfigSetData> GetConfigsetData(string projectConnectionString, string attrFilterName, string pAccessKeyAttrName, OrderType orderType,
                                                            Dictionary<string, Tuple<VerifyStatusType, string>> dict)
        {
            if (string.IsNullOrEmpty(projectConnectionString))
                return null;
            // The upload-ID attribute is always queried. The access-key attribute is added only
            // for config sets, because estimate access keys come from ConfigIdToAccessKey instead.
            List<string> filterList = new List<string>() { attrFilterName };
            if (!orderType.Equals(OrderType.ORDER_INFO_TYPE_CCW_BUILDPRICE))
                filterList.Add(pAccessKeyAttrName);
            using (var projDb = new ProjectDbAccess(projectConnectionString))
            {
                Dictionary<long, string> drawingIdToDrawingName = new Dictionary<long, string>();
                DataTable tbl = projDb.GetDrawingNames();
                if (tbl != null)
                {
                    foreach (DataRow row in tbl.Rows)
                    {
                        long drawingId = row.Field<int>("DRAWING_ID");
                        string drawingName = row.Field<string>("NAME");
                        // When a drawing ID repeats, the first name read for it is kept.
                        if (!drawingIdToDrawingName.ContainsKey(drawingId)) drawingIdToDrawingName[drawingId] = drawingName;
                    }
                }

                // This carries the most recent upload ID across rows, so a following access-key
                // row can be attached to that upload. It relies on each ID row arriving before its
                // access-key row.
                string tmpUploadID = string.Empty;
                var uploadIdToUploadData = new Dictionary<string, ConfigSetData>();
                DataTable dt = projDb.GetConfigsetDevicesEx(filterList);
                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        var configSetDevice = new ConfigSetDevice()
                        {
                            CatalogNum = dr.Field<string>("CATALOG_NUM"),
                            Description = dr.Field<string>("DESCRIPTION"),
                        };

                        // Rows without a drawing or graphics ID keep those device fields unset.
                        if (!dr.IsNull("DRAWING_ID"))
                        {
                            long drawingId = dr.Field<int>("DRAWING_ID");
                            if (drawingIdToDrawingName.ContainsKey(drawingId)) configSetDevice.DrawingName = drawingIdToDrawingName[drawingId];
                        }

                        if (!dr.IsNull("GOBJ_ID"))
                        {
                            configSetDevice.GraphicsID = dr.Field<int>("GOBJ_ID");
                        }


                        configSetDevice.Name = dr.Field<string>("PRODUCT_NAME");

                        configSetDevice.ProductID = dr.Field<int>("PRODUCT_ID");
                        configSetDevice.ProductInstanceID = dr.Field<int>("DEVICE_INSTANCE_ID");

                         configSetDevice.RootInstanceID = dr.Field<int>("ROOT");

                        // Rows that are neither the ID attribute nor an attachable access key keep
                        // an empty value and are grouped under the empty upload ID.
                        string value = String.Empty;
                        string key = dr.Field<string>("STRING_VALUE");
                        if (key.Equals(attrFilterName))
                        {
                            value = dr.Field<string>("DATA");
                            tmpUploadID = value;
                        }
                        else if (key.Equals(pAccessKeyAttrName))
                        {
                            string v = dr.Field<string>("DATA");
                            if (orderType.Equals(OrderType.ORDER_INFO_TYPE_CCW) && uploadIdToUploadData.ContainsKey(tmpUploadID) &&
                                uploadIdToUploadData[tmpUploadID].DeviceList != null)
                            {
                                // The key goes to the first device of the last seen upload. The
                                // continue stops the access-key row from being added as a device
                                // of its own.
                                uploadIdToUploadData[tmpUploadID].DeviceList[0].AccessKey = v;
                                continue;
                            }
                        }

                        configSetDevice.UploadID = value;

                        // For estimates, the access key is looked up by upload ID; an ID missing
                        // from the map leaves it unset.
                        if (orderType.Equals(OrderType.ORDER_INFO_TYPE_CCW_BUILDPRICE))
                            if(ConfigIdToAccessKey.ContainsKey(value))
                                configSetDevice.AccessKey = ConfigIdToAccessKey[value];

                        // The first row for an upload ID creates its group, and later rows add
                        // devices to it.
                        if (!uploadIdToUploadData.ContainsKey(value))
                        {
                            var ccwBuildPrice = new ConfigSetData();
                            uploadIdToUploadData.Add(value, ccwBuildPrice);
                        }
                        uploadIdToUploadData[value].AddDevice(configSetDevice);

                    }
                }

                

                foreach (var uploadId in uploadIdToUploadData)
                {
                    // Roots are devices that are their own root instance.
                    var roots = new HashSet<int>(uploadId.Value.DeviceList.Where(cur => cur.ProductInstanceID == cur.RootInstanceID).Select(cur => cur.RootInstanceID).Distinct());
                    // The predicate keeps roots and any device whose root is not in this group.
                    // For example, root 10 with two children under root 10 leaves one device,
                    // while a device under root 20 with no device 20 present stays.
                    uploadId.Value.Keep(cur => cur.ProductInstanceID == cur.RootInstanceID || roots.Contains(cur.RootInstanceID) == false);

                    // An empty group asserts in debug builds and is skipped, but it stays in the
                    // dictionary and is returned with its summary fields unset.
                    if (uploadId.Value.DeviceList.Any() == false)
                    {
                        Debug.Assert(false);
                        continue;
                    }

                    // One device gives its own catalog number, description and name; two or more
                    // give "Multiple" for each.
                    bool foundMultiple = uploadId.Value.DeviceList.Count > 1;
                    
                    var device = uploadId.Value.DeviceList[0];
                    uploadId.Value.CatalogNum   = foundMultiple ? "Multiple" : device.CatalogNum;
                    uploadId.Value.Description  = foundMultiple ? "Multiple" : device.Description;
                    uploadId.Value.DeviceName   = foundMultiple ? "Multiple" : device.Name;

                    var drawingMap = new Dictionary<string, string>();
                    uploadId.Value.DeviceList.Where(cur => !String.IsNullOrEmpty(cur.DrawingName)).ToList().ForEach(dev =>
                    {
                        if (!drawingMap.ContainsKey(dev.DrawingName)) drawingMap.Add(dev.DrawingName, dev.DrawingName);
                    });
                    uploadId.Value.drawingNameList = string.Join(Environment.NewLine, drawingMap.Keys.ToList());
                    // DrawingName is "Multiple" only for more than one distinct non-empty drawing
                    // name; otherwise it is the first device's drawing name. For example, two
                    // devices both on drawing A give "A", and drawingNameList is also just "A".
                    uploadId.Value.DrawingName     = drawingMap.Count() > 1 ? "Multiple" : device.DrawingName;

                    var namesMap = new Dictionary<string, string>();
                    uploadId.Value.DeviceList.ForEach(dev =>
                    {
                        // Each dictionary works as a set, so a name listed by several devices
                        // appears once in the newline-joined list.
                        if (!namesMap.ContainsKey(dev.Name)) namesMap.Add(dev.Name, dev.Name);
                    });
                    uploadId.Value.devicesNameList = string.Join(Environment.NewLine, namesMap.Keys.ToList());

                    var catalogMap = new Dictionary<string, string>();
                    uploadId.Value.DeviceList.ForEach(dev =>
                    {
                        if (!catalogMap.ContainsKey(dev.CatalogNum)) catalogMap.Add(dev.CatalogNum, dev.CatalogNum);
                    });
                    uploadId.Value.catalogNumList = string.Join(Environment.NewLine, catalogMap.Keys.ToList());

                    var descriptionMap = new Dictionary<string, string>();
                    uploadId.Value.DeviceList.ForEach(dev =>
                    {
                        if (!descriptionMap.ContainsKey(dev.Description)) descriptionMap.Add(dev.Description, dev.Description);
                    });
                    uploadId.Value.descriptionList = string.Join(Environment.NewLine, descriptionMap.Keys.ToList());

                    // The display name comes from ConfigIdToName. If the ID is not there, it falls
                    // back to the project name, or to an empty string when that is empty.
                    uploadId.Value.UploadName = ConfigIdToName.ContainsKey(uploadId.Key) ? ConfigIdToName[uploadId.Key] : ( !string.IsNullOrEmpty(ProjectName) ? ProjectName : string.Empty) ; 
                    uploadId.Value.UploadID = uploadId.Key;

                    // The group's access key is its first device's key, the same device that an
                    // access-key row writes to.
                    uploadId.Value.AccessKey = device.AccessKey;

                    uploadId.Value.OrderingSystem = orderType.Equals(OrderType.ORDER_INFO_TYPE_CCW_BUILDPRICE) ?
                                                    "CCW Estimate" : "CCW ConfigSet";

                    // The type follows the order type requested, so each call produces rows of one
                    // type only.
                    uploadId.Value.UploadType     = orderType.Equals(OrderType.ORDER_INFO_TYPE_CCW_BUILDPRICE) ?
                                                    OrderType.ORDER_INFO_TYPE_CCW_BUILDPRICE : OrderType.ORDER_INFO_TYPE_CCW;
                
                    Tuple<VerifyStatusType, string> tooltip = null;
                    // A status of HasNonMatched gets the error icon and ErrorInGetEstimate gets
                    // the notification icon; both keep their tooltip. Any other status, or an
                    // upload with no entry, gets the check icon and an empty tooltip.
                    if (dict != null && dict.TryGetValue(uploadId.Key, out tooltip))
                    {
                        uploadId.Value.VerifyStatus = tooltip.Item1;
                        uploadId.Value.VerifyToolTip = tooltip.Item2;

                        if (uploadId.Value.VerifyStatus == VerifyStatusType.HasNonMatched)
                        {
                            uploadId.Value.VerifyImageSource = ResourceUtils.IconError;
                        }
                        else if (uploadId.Value.VerifyStatus == VerifyStatusType.ErrorInGetEstimate)
                        {
                            uploadId.Value.VerifyImageSource = ResourceUtils.IconNotfication;
                        }
                        else
                        {
                            uploadId.Value.VerifyImageSource = ResourceUtils.IconCheck;
                            uploadId.Value.VerifyToolTip = String.Empty;
                        }
                    }
                    else
                    {
                        uploadId.Value.VerifyImageSource = ResourceUtils.IconCheck;
                        uploadId.Value.VerifyToolTip = String.Empty;
                    }
                }
                // The dictionary's value collection is returned directly, in the order the
                // dictionary enumerates.
                return uploadIdToUploadData.Values;
            }
        }
        #endregion

        #region IDisposable Support
        public bool Disposed { get; set; }

        protected virtual void Dispose(bool disposing)
        {
            if (Disposed)
                return;

            // Disposed is set before the disposing check, so repeated calls do nothing.
            Disposed = true;
            //false => do not handle managed resources. The framework does it  
            if (!disposing)
                return;

            //unregistration
            if (EventShareConfigSet != null)
                EventShareConfigSet -= DelegateConfigSetShare;

            // Each event has its stored callback removed; an event that is already empty is left
            // alone.
            if (EventGetConfiSetUrl != null)
                EventGetConfiSetUrl -= DelegateConfigSetUrl;

            // Finalization is suppressed only on the disposing path.
            GC.SuppressFinalize(this);
        }

        public void Dispose() => Dispose(true);

        #endregion
    }
}
