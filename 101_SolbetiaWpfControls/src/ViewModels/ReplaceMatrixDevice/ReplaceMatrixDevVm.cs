/*
 * For one device, identified by its catalog number, loads its VIP promotion data and a list of
 * alternate devices with their icons, so the user can pick a replacement. Refresh must run before
 * the replace command, because it records the catalog number and graphics id that the command
 * uses. The replacement itself is done through the static EventReplaceDevice, which only the first
 * constructor that supplies a delegate subscribes to, and Dispose removes that delegate again.
 * Alternates and product details come from PromotionXpert, and icon file names come from the
 * library database.
 */
using Solbetia.DX.DAL.Utils;
using Solbetia.WpfControls.Base.Commands;
using Solbetia.WpfControls.Model;
using Solbetia.WpfControls.Resources;
using Solbetia.WpfControls.ViewModels.ReplaceMatrixDevice;
using Solbetia.WpfControls.Utils;
using JalreTix;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Imaging;
using System.Windows.Input;

namespace Solbetia.WpfControls.ViewModels.ReplaceMatrixDevice
{
    public class ReplaceMatrixDevVm : ViewModelBase, IDisposable
    {
        /// <summary>
        /// This event is static, so it is shared by all instances, and the constructor adds a
        /// handler only while it is empty.
        /// </summary>
        public static event DelegateReplaceDevice EventReplaceDevice;

        /// <summary>
        /// The icon folder path is cached statically, so the first instance to compute it sets it
        /// for every instance.
        /// </summary>
        private static string _appStartPath = "";

        private string _programData;
        private string _programDuration;
        private string _lastUpdate;
        private ObservableCollection<RelativeDevice> _relativeDevices;
        private bool _enableReplaceButton;

        private readonly PromotionXpert _promotionXpert;
        private RelativeDevice _selectedDevice;

        private ICommand _replaceDeviceCommand;

        /// <summary>
        ///  Constructor for the replace device method 
        /// </summary>
        /// <param name="connString"></param>
        /// <param name="replaceDeviceFunc"></param>
        public ReplaceMatrixDevVm(string connString, DelegateReplaceDevice replaceDeviceFunc)
        {
            LibConnectString = connString;
            _promotionXpert = new PromotionXpert(LibConnectString, null);
            _relativeDevices = new ObservableCollection<RelativeDevice>();
           
            // When a handler is already attached, the new delegate is ignored and
            // DelegateReplaceDevice stays null, so this instance's Dispose later removes nothing.
            if (replaceDeviceFunc != null && EventReplaceDevice == null)
                EventReplaceDevice += DelegateReplaceDevice = replaceDeviceFunc;
        }

        /// <summary>
        /// SetStatus with an empty string returns at once, so Clear leaves EnableReplaceButton
        /// unchanged.
        /// </summary>
        public void Clear()
        {
            ProgramData = string.Empty;
            ProgramDuration = string.Empty;
            LastUpdate = string.Empty;
            RelativeDevices.Clear();
            SetStatus(false, "");
        }
        /// <summary>
        /// Until Refresh runs, DeviceCatalogNum is null and DeviceGraphicsId is 0.
        /// </summary>
        public void Refresh(string catalogNum, string vendor, long productId, long graphicsId)
        {
            UpdateVip(catalogNum);
            UpdateDevicesList(catalogNum, vendor);
            OriginalDeviceGraphicsId = graphicsId;
            SetStatus(false, "");

            DeviceCatalogNum = catalogNum;
            DeviceProductId = productId;
            DeviceGraphicsId = graphicsId;
        }

        private void SetStatus(bool bEnable, string info = "")
        {
            // Only a non-empty message shows the message box and updates the button state. An
            // empty one changes nothing.
            if (string.IsNullOrEmpty(info))
                return;

            MessageBox.Show(info, Resource.IDS_REPLACE_MATRIX_CAPTION, MessageBoxButtons.OK);
            EnableReplaceButton = bEnable;
        }
        private void UpdateVip(string catalogNum)
        {
            // This is a static call on PromotionXpert, not a call on the _promotionXpert instance.
            var vipData = PromotionXpert.GetVIPInfoIdBySku(catalogNum);
            
            if (vipData != null)
            {
                var programDuration = string.Empty;
                // A duration is shown only when both dates exist, for example two dates in the
                // current culture's short date pattern joined by " - ".
                if (vipData.StartDate.HasValue && vipData.EndDate.HasValue)
                {
                    var dateFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
                    programDuration = $"{vipData.StartDate.Value.ToString(dateFormat)} - {vipData.EndDate.Value.ToString(dateFormat)}";
                }
                ProgramData = vipData.Name;
                ProgramDuration = string.IsNullOrEmpty(programDuration) ? string.Empty : programDuration;
                var lastModifiedTime = string.Empty;
                DateTime timeValue;
                // The last update time is shown only when the lookup succeeds, using the default
                // DateTime text for the current culture.
                if (PromotionXpert.GetLastUpdateTime(out timeValue))
                {
                    lastModifiedTime = $"{timeValue}";
                }
                LastUpdate = lastModifiedTime;
            }
            else
            {
                ProgramData = string.Empty;
                ProgramDuration = string.Empty;
                LastUpdate = string.Empty;
            }
        }
        private void UpdateDevicesList(string catalogNum, string vendor)
        {
            // The list is cleared first, so a failed lookup leaves an empty list.
            RelativeDevices.Clear();
            var relativeDevices = CreateRelativeDevices(catalogNum, vendor);
            if (relativeDevices == null || relativeDevices.Count == 0)
                return;
            relativeDevices.Values.AsEnumerable().ToList().ForEach(item => RelativeDevices.Add(item));
        }
        /// <summary>
        /// Returns a map from catalog number to device, or null when there are no alternates, no
        /// product rows or no resulting entries.
        /// </summary>
        private Dictionary<string, RelativeDevice> CreateRelativeDevices(string pCatalogNum, string vendor)
        {
            Dictionary<string, RelativeDevice> catalogToIconMap = null;
            var alternates = _promotionXpert.GetAlternateSku(pCatalogNum, vendor);
            if (alternates != null)
            {
                var alternateSkus = alternates.Keys;
                var productsTable = _promotionXpert.GetProductsDetailsByProductName(alternateSkus);
                if (productsTable != null)
                {
                    catalogToIconMap = new Dictionary<string, RelativeDevice>();
                    productsTable.AsEnumerable().ToList().ForEach(row =>
                    {
                        var catalogNum = row.Field<string>("CATALOG_NUM");
                        // Field<int> needs a non-null PRODUCT_ID, because DBNull cannot be cast to
                        // int.
                        var productId = row.Field<int>("PRODUCT_ID");
                        // When a catalog number is duplicated, only its first row is kept.
                        if (catalogToIconMap.ContainsKey(catalogNum))
                            return;

                        var device = new RelativeDevice
                        {
                            CatalogNum = catalogNum,
                            ProductID = productId
                        };

                        catalogToIconMap.Add(catalogNum, device);

                    });
                    var library = LibraryDbAccess.GetLibrary(LibConnectString);
                    // The icons for all collected catalog numbers are fetched in one call.
                    var iconFileData = library.GetProductsIcons(catalogToIconMap.Keys);
                    if (iconFileData != null)
                    {
                        // Create a local variable to keep our startup path calculated by calling 'AppStartPath' property.
                        var startApplicationPath = AppStartPath;
                        // now create a full path of each icon having startup path as its parent folder.
                        iconFileData.AsEnumerable().ToList().ForEach(row =>
                        {
                            var catalogNum = row.Field<string>("CATALOG_NUM");
                            var relativiconfilepath = row.Field<string>("ICON_FILE");
                            // Icon rows whose catalog number is not in the map are skipped.
                            if (!catalogToIconMap.ContainsKey(catalogNum))
                                return;

                            // ICON_FILE is appended to the Db\Icons startup folder. IconPath is
                            // set even when the file is missing, while Image and Icon are loaded
                            // only when it exists.
                            var iconfilepath = startApplicationPath + relativiconfilepath;
                            catalogToIconMap[catalogNum].IconPath = iconfilepath;
                            if (File.Exists(iconfilepath))
                            {
                                catalogToIconMap[catalogNum].Image = new BitmapImage(new Uri(iconfilepath));
                                catalogToIconMap[catalogNum].Icon = Image.FromFile(iconfilepath);
                            }

                        });
                    }
                }
            }

            return (catalogToIconMap != null && catalogToIconMap.Count > 0) ? catalogToIconMap : null;
        }

        private void ReplaceDeviceCommandExecute()
        {
            // The checks run in this order: a selection must exist, demo users only get a dialog,
            // and an out-of-date VIP prompts the user, where No aborts.
            if (SelectedDevice == null)
                return;

            if (VxPUtils.IsDemoUser())
            {
                VxPUtils.showDemoUserDialog();
                return;
            }

            if (!VxPUtils.IsVIPUpToDate())
            {
                var result = VxPUtils.ShowUpToDateDialog();
                if (result.Equals(DialogResult.No))
                    return;
            }

            // The {0} placeholder is left in the text passed to the delegate and is filled in
            // afterwards. "Device A {0} B." becomes "Device A  replaced with  B." on success.
            var message = "Device " + DeviceCatalogNum + " {0} " + SelectedDevice.CatalogNum + ".";
            var replaceResult = false;

            if (EventReplaceDevice != null)
                replaceResult = EventReplaceDevice((int)DeviceGraphicsId, (int)SelectedDevice.ProductID, true, message);

            var resultMessage = replaceResult ? string.Format(message, " replaced with ") : string.Format(message, " failed Replacement with Device ");
            ElterixLogger.Instance.DefaultLogger.WriteInfo(resultMessage);

            // Only a successful replacement shows a message and disables the button. A failure is
            // only logged.
            if (replaceResult)
                SetStatus(false, resultMessage);
        }
        public string ProgramData
        {
            get { return _programData; }
            private set { _programData = value; RaisePropertyChanged(() => ProgramData); }
        }
        public string ProgramDuration
        {
            get { return _programDuration; }
            private set { _programDuration = value; RaisePropertyChanged(() => ProgramDuration); }
        }
        public string LastUpdate
        {
            get { return _lastUpdate; }
            private set { _lastUpdate = value; RaisePropertyChanged(() => LastUpdate); }
        }
        public ObservableCollection<RelativeDevice> RelativeDevices
        {
            get { return _relativeDevices; }
            private set { _relativeDevices = value; RaisePropertyChanged(() => RelativeDevices); }
        }
        private bool EnableReplaceButton
        {
            get { return _enableReplaceButton; }
            set { _enableReplaceButton = value; RaisePropertyChanged(() => EnableReplaceButton); }
        }
        public RelativeDevice SelectedDevice
        {
            get { return _selectedDevice; }
            // Any assignment, including null, enables the replace button.
            set { _selectedDevice = value; EnableReplaceButton = true; RaisePropertyChanged(() => SelectedDevice); }
        }
        private string DeviceCatalogNum { get; set; }
        private long DeviceProductId { get; set; }
        private long DeviceGraphicsId { get; set; }
        private long OriginalDeviceGraphicsId { get; set; }
        private string LibConnectString { get; }

        public string AppStartPath
        {
            get
            {
                // The initial "" forces the first read to compute the path, and after that every
                // instance reuses it.
                if (_appStartPath != string.Empty)
                    return _appStartPath;
                _appStartPath = Application.StartupPath + "\\Db\\Icons\\";
                return _appStartPath;
            }
        }
        private DelegateReplaceDevice DelegateReplaceDevice { get; }
        public ICommand ReplaceDeviceCommand
        {
            get
            {
                return _replaceDeviceCommand ??
                       (_replaceDeviceCommand = new RelayCommand(param => ReplaceDeviceCommandExecute()));
            }
        }
        protected virtual void Dispose(bool disposing)
        {
            // The body runs only once. Unsubscribing from the static event and suppressing
            // finalization happen only when called with disposing set to true.
            if (Disposed) return;
            Disposed = true;
            if (!disposing) return;
            if(EventReplaceDevice!=null)
                EventReplaceDevice -= DelegateReplaceDevice;
            GC.SuppressFinalize(this);
        }

        public bool Disposed { get; set; }

        public void Dispose()
        {
            // Runs the shared dispose path with disposing set to true.
            Dispose(true);
        }
    }
}
