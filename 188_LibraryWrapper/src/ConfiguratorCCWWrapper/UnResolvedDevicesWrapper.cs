/*
 * Lists the devices of an intermediate upload state with their conversion status in a dialog, and
 * lets the user reconfigure a device by double-clicking its row. Assigning IntemidiateState clears
 * the view model and refills it from the state's input device list, while Init appends an
 * already-built entity list. PreShowDialog must run before the dialog appears, because it wires
 * the OK command and binds the view model. A double-click opens the device's configuration dialog,
 * re-runs validation with param and the previous validResults, and assigns the resulting state,
 * which rebuilds the list.
 */
using BeldeTia;
using BeldeTia.Contract;
using CCWMediator;
using Forms.Common;
using Forms.ConfiguratorCCWManager.UnResolvedDevices;
using Forms.ConfiguratorCCWManager.UnResolvedDevices.Model;
using Forms.ConfiguratorCCWManager.UnResolvedDevices.ViewModel;
using LibraryWrapper.Common;
using ElterixAPI;
using NreAPI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LibraryWrapper.ConfiguratorCCWWrapper
{
    public class UnResolvedDevicesWrapper : BaseWrapper
    {
        private IntemidiateState intemidiateState;
        private ViewModel viewModel = new ViewModel();
        /// <summary>
        /// Validation parameters passed to ValidateWrapper.Refresh on every double-click.
        /// </summary>
        public ValidateGlobalParams param;
        /// <summary>
        /// Results of the latest validation; each double-click passes them to Refresh and replaces
        /// them with its return value.
        /// </summary>
        public IEnumerable<ValidateResult> validResults;
        public UnResolvedDevicesWrapper() : base()
        {
            MainControl = new UnResolvedDeviceControl();
        }

        public IntemidiateState IntemidiateState
        {
            get => intemidiateState;
            set
            {
                intemidiateState = value;
                // The list is rebuilt on every assignment, including the one made after a
                // double-click.
                UpdateViewModelEntitiesCollection();
            }
        }

        /// <summary>
        /// A null InputParam or DeviceList yields an empty list, but intemidiateState itself must
        /// be non-null or this throws.
        /// </summary>
        void UpdateViewModelEntitiesCollection()
        {
            viewModel.Clear();
            if (intemidiateState.InputParam != null)
            {
                if (intemidiateState.InputParam.DeviceList != null)
                {
                    foreach (var dvc in intemidiateState.InputParam.DeviceList)
                    {
                        AddDevice(dvc);
                    }
                }
            }
                // Raised even when no device was added, so the bound control refreshes after the
                // Clear above.
                viewModel.NotifyPropertyChanged("entities");
        }
        /// <summary>
        /// Adds one row for this device only, not its children; devices with a null or empty
        /// catalog number get no row.
        /// </summary>
        void AddDevice(Device dvc)
        {
            if (string.IsNullOrEmpty(dvc.CatalogNum))
            {
                return;
            }
            // Chassis is true only for a device with no parent, and the status comes from the
            // state entry at the device's Index.
            this.viewModel.AddEntity(new UnResolvedDeviceEntity()
            {
                CustomGroup = dvc.GetAttribute("Custom Group").SafeValue.ToString(),
                Chassis = (dvc.Parent == null),
                CatalogNumber = dvc.CatalogNum,
                DrawingName = dvc.GetAttribute(".DrawingFullPath").SafeValue.ToString(),
                Quantity = dvc.Quantity.ToString(),
                UploadStatus = UploadEntityStateToUploadStatus(intemidiateState[dvc.Index]),
                DxDeviceIndex = dvc.Index
            }); ;
        }

        /// <summary>
        /// Maps PARTIAL to the partially-converted text and CCO to the not-converted text; CCW and
        /// any other value fall through to the converted text.
        /// </summary>
        private string UploadEntityStateToUploadStatus(UploadEntityState uploadEntityState)
        {
            string uploadStatus;
            switch (uploadEntityState)
            {
                case UploadEntityState.PARTIAL:
                    uploadStatus = Forms.Properties.Settings.Default.CCW_PartiallyConverted;
                    break;
                case UploadEntityState.CCO:
                    uploadStatus = Forms.Properties.Settings.Default.CCW_NotConverted;
                    break;
                case UploadEntityState.CCW:
                default:
                    uploadStatus = Forms.Properties.Settings.Default.CCW_Converted;
                    break;
            }
            return uploadStatus;
        }    
        /// <summary>
        /// Appends to whatever the view model already holds and raises one change notification.
        /// </summary>
        public void Init(List<UnResolvedDeviceEntity> EntityStatusCollection)
        {
            viewModel.AddEntityCollection(EntityStatusCollection);
            viewModel.NotifyPropertyChanged("entities");
        }
        protected override void PreShowDialog()
        {
            // The result is set to OK first, so it stays OK whether or not the notes dialog is
            // shown.
            viewModel.OKButtonCommand += (o, xe) =>
            {
                this.dialogResult = DialogResult.OK;
                var app = DxAPI.Application.ActiveApplication;
                if (app != null)
                {
                    var infologPath = app.InfologPath;
                    var apppath = app.AppPath;
                    if (!string.IsNullOrEmpty(infologPath) && !string.IsNullOrEmpty(apppath))
                    {
                        // The notes dialog opens only when both paths are non-empty and a file
                        // path is resolved; it is modal, so the main control closes only after it
                        // is dismissed.
                        var filepath = Forms.Common.Utils.GetFilePathFromInfolog(infologPath, apppath);
                        if (filepath != null)
                        {
                            CCWConversionNotesControl f = new CCWConversionNotesControl(filepath);
                            f.ShowDialog();
                        }
                    }
                }
                MainControl.Close();
            };
            // Binding happens after the handler is attached, so the view sees a fully wired view
            // model.
            MainControl.DataContext = viewModel;
        }

        protected override void PostShowDialogOnOk()
        {           
        }
        protected override void PostShowDialogOnCancel()
        {            
        }
        protected override void MouseDoubleClick()
        {
            var selectedEntity = viewModel.SelectedEntity;
            if (selectedEntity != null)
            {
                var dvc = NreAPI.Device.GetDevice(selectedEntity.DxDeviceIndex);
                if (dvc != null)
                {
                   
                    DxAPI.Application.InvokeConfigurationDlg(dvc, true);
                    validResults = ValidateWrapper.Refresh(this.param, validResults, dvc);
                    // When Refresh returns null the shown list is left as it was, but validResults
                    // is now null for the next double-click.
                    if (validResults != null)
                    {
                        IntemidiateState = ValidateWrapper.ValidateCollectionToIntemidiateState(validResults);
                    }

                }
            }
        }
    }
}
