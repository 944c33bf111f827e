/*
 * Shows a dialog in which each device of an intermediate upload state, together with all its
 * physical children, gets a row with its current upload state and a choice of upload action. On
 * OK, the chosen state of every row is written back into the intermediate state. Assigning
 * IntemidiateState fills the view model recursively, then has it format its summary and filter its
 * entities. PreShowDialog wires OK and Cancel to set the dialog result and close the control; the
 * base class then runs PostShowDialogOnOk or PostShowDialogOnCancel, and Cancel leaves the state
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using CCWMediator;
using Forms.Common.Model;
using Forms.UploadManager.ConflictResolution;
using Forms.UploadManager.ConflictResolution.Model;
using LibraryWrapper.Common;
using ElterixAPI;
using NreAPI;
using System.Windows.Forms;

namespace LibraryWrapper.UploadManager
{
    public class ConflictResolutionWrapper : BaseWrapper
    {
        private IntemidiateState intemidiateState;
        /// <summary>
        /// Choices offered for devices that are not CCO.
        /// </summary>
        readonly IList<string> actionsPossible1 = new List<string> { "Upload to CCW", "Upload to Legacy", "Skip" };
        /// <summary>
        /// Choices for CCO devices, which leave out "Upload to CCW".
        /// </summary>
        readonly IList<string> actionsPossible2 = new List<string> { "Upload to Legacy","Skip" };

        private Forms.UploadManager.ConflictResolution.ViewModelEntityStatus.ViewModel viewModel = new Forms.UploadManager.ConflictResolution.ViewModelEntityStatus.ViewModel();

        public ConflictResolutionWrapper() : base()
        {
            MainControl = new ConflictControl();
        }


        public IntemidiateState IntemidiateState { get => intemidiateState; 
            set
            {
                intemidiateState = value;
                UpdateViewModelEntitiesCollection();
            }
        }

        /// <summary>
        /// InputParam and DeviceList are used without null checks, so both must be set. The
        /// notification, summary and filter run once, after all rows have been added.
        /// </summary>
        void UpdateViewModelEntitiesCollection()
        {
          foreach (var dvc in intemidiateState.InputParam.DeviceList)
          {
             AddDevice(dvc);
          }
            viewModel.NotifyPropertyChanged("entities");
            viewModel.SummeryMessageFormat();
            viewModel.FilterEntitiesAction(); 
        }

        /// <summary>
        /// Adds a row for the device, then recurses depth-first through its physical sons, so
        /// children directly follow their parent: a chassis with modules A and B gives the rows
        /// chassis, A (with A's sons), then B. IsChangeUploadMethod is true only for top-level
        /// devices not marked AvoidUpload. The default Action is "Upload to Legacy" for CCO devices
        /// and "Upload to CCW" otherwise.
        /// </summary>
        void AddDevice(Device dvc)
        {
            this.viewModel.AddEntity(new EntityStatus()
            {    CustomGroup = dvc.GetAttribute("Custom Group").SafeValue.ToString(),
                ActionPossible =  ( intemidiateState.IsCCO(dvc.Index)==true? actionsPossible2:actionsPossible1),
                 Chassis = (dvc.Parent == null),
                 IsChangeUploadMethod = (dvc.Parent == null && !dvc.AvoidUpload),
                 Index = dvc.Index,
                 UploadEntity = intemidiateState[dvc.Index],
                CatalogNumber = dvc.CatalogNum,
                 Vendor = dvc.VendorName,
                 DrawingName = dvc.GetAttribute(".DrawingFullPath").SafeValue.ToString(),
                 Quantity = dvc.Quantity.ToString(),
                 UploadStatus = UploadEntityStateToUploadStatus(intemidiateState[dvc.Index]),
                Action = intemidiateState.IsCCO(dvc.Index)==true?"Upload to Legacy": "Upload to CCW"
            });

            ElterixAPI.Collection sons = dvc.GetPhysicalSons(true);
            
            // The son count is read once, before the loop starts.
            for (int i = 0, Count = sons.GetCount(); i < Count; i++)
            {
                this.AddDevice((NreAPI.Device)sons.GetItem(i));
            }
        }

        /// <summary>
        /// CCW, CCO and PARTIAL each map to their own settings text, and any other value is shown
        /// as CCW.
        /// </summary>
        private string UploadEntityStateToUploadStatus(UploadEntityState uploadEntityState)
        {
            string uploadStatus;
            switch (uploadEntityState)
            {
                case UploadEntityState.CCW:
                    uploadStatus = Forms.Properties.Settings.Default.UploadEntityState_CCW;
                    break;
                case UploadEntityState.CCO:
                    uploadStatus = Forms.Properties.Settings.Default.UploadEntityState_CCO;
                    break;
                case UploadEntityState.PARTIAL:
                    uploadStatus = Forms.Properties.Settings.Default.UploadEntityState_PARTIAL;
                    break;
                default:
                    uploadStatus = Forms.Properties.Settings.Default.UploadEntityState_CCW;
                    break;

            }
            return uploadStatus;
        }

        /// <summary>
        /// Appends the given entities and notifies once; no summary or filtering is run here.
        /// </summary>
        public void Init(List<EntityStatus> EntityStatusCollection)
        {
            this.viewModel.AddEntityCollection(EntityStatusCollection);
            viewModel.NotifyPropertyChanged("entities");
        }

        protected override void PreShowDialog()
        {
            viewModel.OKButtonCommand += (o, xe) =>
            {
                this.dialogResult = System.Windows.Forms.DialogResult.OK;
                MainControl.Close();
            };
            viewModel.CancelButtonCommand += (o, xe) =>
            {
                this.dialogResult = System.Windows.Forms.DialogResult.Cancel;
                MainControl.Close();
            };
            MainControl.DataContext = viewModel;
        }

        /// <summary>
        /// Copies each row's UploadEntity back to the state by device Index; a row the user did not
        /// change writes back the value read when it was added.
        /// </summary>
        protected override void PostShowDialogOnOk()
        {
            foreach (var ent in viewModel.EntitiesCollection)
            {
                intemidiateState[ent.Index] = ent.UploadEntity;
            }
        }

        protected override void PostShowDialogOnCancel()
        {
        }


    }
}
