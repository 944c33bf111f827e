/*
 * Backs a support request dialog, holding the form model, the chosen combo box values and the
 * machine details in DxInfo. Browse stores a chosen attachment path on the model. Submit clears
 * the support temp folder, turns customer, machine and product data into UTF-8 XML through
 * CreateCaseInfo, and packs it with the attachment and logging option into a zip, passing a
 * password. It then opens a mail popup with the zip attached. Submit does not call CheckDataValid,
 * so the email check must run first. The list properties read through InputSupport on each get,
 * but setting InputSupport raises a change notice only for itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml.Linq;
using Solbetia.WpfControls.Base.Commands;
using Solbetia.WpfControls.Model.SupportConfiguration;
using Solbetia.WpfControls.Resources;
using Solbetia.WpfControls.Utils;
using JalreTix;
using DXUtils = ZenraFen.DXUtils;

namespace Solbetia.WpfControls.ViewModels.SupportConfiguration
{
    /// <summary>
    /// ViewModel for Support.
    /// </summary>
    public class SupportVm : ViewModelBase, IDisposable
    {
        /// <summary>
        /// The constructor creates a fresh model. Browse and CreateCaseInfo check it for null
        /// before use.
        /// </summary>
        private SupportModel _inputSupport;
        /// <summary>
        /// Both commands are built on their first read and then cached, so bindings always get the
        /// same instance.
        /// </summary>
        private ICommand _browseCommand;
        private ICommand _submitCommand;

        //Support Product in ComboBox
        private string _selectedSupportProduct;
        /// <summary>
        /// Selections are kept on this view model rather than on the model; CreateCaseInfo reads
        /// them directly when building the Prod element.
        /// </summary>
        private string _selectedModuleConcern;
        private string _selectedSeverity;

        //Environment in ComboBox
        private string _selectedWorkstationType;
        /// <summary>
        /// Environment selections are written to the Environment and OperationSystem elements of
        /// the case XML.
        /// </summary>
        private string _selectedOsType;
        private string _selectedMsOfficeType;

        /// <summary>
        /// Password for generating ZIP for support case
        /// </summary>
        private static string ZipFilePassword { get; } = "<ZIP_PASSWORD>";

        /// <summary>
        /// Constructor SupportVm.
        /// </summary>
        public SupportVm(DxInfo dxInfo)
        {
            _inputSupport = new SupportModel();
            DxInfo = dxInfo;
            // Nothing in this class sets it to true.
            Cancelled = false;
        }

        /// <summary>
        /// If true the dialog was cancelled
        /// </summary>
        public bool Cancelled { get; set; }

        /// <summary>
        /// To display the Inforamtion in DxInfo within accordion
        /// </summary>
        public DxInfo DxInfo { get; set; }

        /// <summary>
        /// InputSupport instance
        /// </summary>
        public SupportModel InputSupport
        {
            // The setter raises a change notice on every assignment, even when the same model is
            // set again.
            get => _inputSupport;
            set
            {
                _inputSupport = value;
                RaisePropertyChanged(() => InputSupport);
            }
        }

        /// <summary>
        /// Is this not AppStream
        /// </summary>
        public bool IsNotAppstream => DxInfo != null && !DxInfo.IsAppstream;

        #region Support Product in ComboBox List

        /// <summary>
        /// List of SupportProducts in Support ComboBox
        /// </summary>
        public IEnumerable<string> SupportProductList => InputSupport.SupportProductList;

        /// <summary>
        /// List of Module/Concern in Support ComboBox
        /// </summary>
        public IEnumerable<object> ModuleConcernList => InputSupport.ModuleConcernList;

        /// <summary>
        /// List of Severity in Support ComboBox
        /// </summary>
        public IEnumerable<object> SeverityList => InputSupport.SeverityList;

        #endregion

        #region Environment in ComboBox List

        /// <summary>
        /// List of Workstation Type in Environment ComboBox
        /// </summary>
        public IEnumerable<object> WorkstationTypeList => InputSupport.WorkstationTypeList;

        /// <summary>
        /// List of OS Type in Environment ComboBox
        /// </summary>
        public IEnumerable<object> OsTypeList => InputSupport.OsTypeList;

        /// <summary>
        /// List of MS OFFICE Type in Environment ComboBox
        /// </summary>
        public IEnumerable<object> MsOfficeTypeList => InputSupport.MsOfficeTypeList;

        #endregion

        #region Selected number from ComboBox

        /// <summary>
        /// Selected Support Product from ComboBox
        /// </summary>
        public string SelectedSupportProduct
        {
            // Like the other selection setters, it raises a change notice on every assignment with
            // no equality check.
            get => _selectedSupportProduct;
            set
            {
                _selectedSupportProduct = value;
                RaisePropertyChanged(() => SelectedSupportProduct);
            }
        }

        /// <summary>
        /// Selected Module from ComboBox
        /// </summary>
        public string SelectedModuleConcern
        {
            get => _selectedModuleConcern;
            set
            {
                _selectedModuleConcern = value;
                RaisePropertyChanged(() => SelectedModuleConcern);
            }
        }

        /// <summary>
        /// Selected Severity from ComboBox
        /// </summary>
        public string SelectedSeverity
        {
            get => _selectedSeverity;
            set
            {
                _selectedSeverity = value;
                RaisePropertyChanged(() => SelectedSeverity);
            }
        }

        #endregion

        #region Selected Environment from ComboBox

        /// <summary>
        /// Selected Workstation Type from ComboBox
        /// </summary>
        public string SelectedWorkstationType
        {
            get => _selectedWorkstationType;
            set
            {
                _selectedWorkstationType = value;
                RaisePropertyChanged(() => SelectedWorkstationType);
            }
        }

        /// <summary>
        /// Selected OS Type from ComboBox
        /// </summary>
        public string SelectedOsType
        {
            get => _selectedOsType;
            set
            {
                _selectedOsType = value;
                RaisePropertyChanged(() => SelectedOsType);
            }
        }

        /// <summary>
        /// Selected MS OFFICE Type from ComboBox
        /// </summary>
        public string SelectedMsOfficeType
        {
            get => _selectedMsOfficeType;
            set
            {
                _selectedMsOfficeType = value;
                RaisePropertyChanged(() => SelectedMsOfficeType);
            }
        }

        #endregion

        public ICommand BrowseCommand
        {
            // The command ignores its parameter.
            get { return _browseCommand ?? (_browseCommand = new RelayCommand(param => BrowseCommandExecute())); }
        }

        /// <summary>
        /// Execute BrowseCommand
        /// </summary>
        protected virtual void BrowseCommandExecute()
        {
            string selectedAttachmentFile;
            // When OpenFileBrowser returns false, the model's attachment path stays as it was.
            if (!DXUtils.OpenFileBrowser(out selectedAttachmentFile)) return;

            // Replaces any earlier path, so only the most recently chosen file is attached.
            if(InputSupport != null) InputSupport.SupportFilePath = selectedAttachmentFile;
        }

        public ICommand SubmitCommand
        {
            get { return _submitCommand ?? (_submitCommand = new RelayCommand(param => SubmitCommandExecute())); }
        }

        /// <summary>
        /// Execute SubmitCommand
        /// </summary>
        protected virtual void SubmitCommandExecute()
        {
            // The temp folder is cleared before the case data is built, so each zip starts from an
            // empty folder.
            DXUtils.DeleteDirectory(DXUtils.GetSupportTempFolder);
            // Null when InputSupport is null or building the XML throws; the value is still passed
            // to the zip step.
            var databaseBytes = CreateCaseInfo();

            string zipFilePath = null;
            try
            {
                // The zip receives the case XML bytes, the password, the attachment path and the
                // logging flag from the model.
                zipFilePath = DXUtils.CreateZipForSupport(databaseBytes, ZipFilePassword,
                    InputSupport.SupportFilePath, InputSupport.SupportLogging);
            }
            catch (Exception)
            {
                // Only the resource message is logged, without the exception details, and the
                // method returns before any mail is opened.
                ElterixLogger.Instance.DefaultLogger.WriteError(Resource.IDS_SUPPORT_FAILED_CREATE_ZIP);
                return;
            }

            try
            {
                var mail = new ZenraFen.MailUtils();

                // A null path means the mail is opened without an attachment.
                if (zipFilePath != null)
                    mail.AddAttachment(zipFilePath);

                // The recipient is fixed in code; subject and body come from the model.
                mail.AddRecipientTo("tech@vendor.example");
                mail.SendMailPopup(InputSupport.SupportSubject, InputSupport.Description);
            }
            catch (Exception exception)
            {
                // Logs the full exception text. The message box shows only the zip's file name,
                // and Path.GetFileName returns null for a null path.
                ElterixLogger.Instance.DefaultLogger.WriteError("Solbetia.WpfControls.SupportVm.SubmitCommandExecute - Error" + exception);
                System.Windows.Forms.MessageBox.Show(String.Format(Resource.IDS_SUPPOR_FAILED_OPEN_MAIL, Path.GetFileName(zipFilePath)));
            }
        }

        /// <summary>
        /// Checks if data input is valid
        /// </summary>
        /// <returns></returns>
        public bool CheckDataValid()
        {
            // Returns true only when the model's email passes the check; otherwise it shows an
            // error box and returns false.
            if (DXUtils.IsEmailValid(InputSupport.SupportMail))
                return true;

            System.Windows.Forms.MessageBox.Show(Resource.IDS_EMAIL_ADDRESS_NOT_VALID_MSG, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

            return false;
        }

        private byte[] CreateCaseInfo()
        {
            // With no model there is nothing to serialize, so the caller gets null.
            if (InputSupport == null)
                return null;

            try
            {
                // The result is a Support root with CustomerInfo, MachineInfo and Prod children.
                // The null-to-empty fallbacks are needed because XAttribute throws on a null
                // value, and they keep every attribute present.
                var xDoc = new XDocument();

                // Name, SurName and EMailAddress fall back to an empty string when unset.
                var supportChildClientElement = new XElement("CustomerInfo", new XAttribute("Name", InputSupport.Name ?? String.Empty),
                        new XAttribute("SurName", InputSupport.SupportSurName ?? String.Empty),
                        new XAttribute("EMailAddress", InputSupport.SupportMail ?? String.Empty),
                        new XAttribute("Phone", String.IsNullOrEmpty(InputSupport.SupportPhone) ? String.Empty : InputSupport.SupportPhone),
                        new XAttribute("Company", String.IsNullOrEmpty(InputSupport.SupportCompany) ? String.Empty : InputSupport.SupportCompany)
                );

                // A null DxInfo yields an empty MachineInfo element.
                var supportMachineInfoElement = DxInfo == null ? new XElement("MachineInfo") : new XElement("MachineInfo", new XAttribute("ProdutVersion", String.IsNullOrEmpty(DxInfo.ProductVersion) ? String.Empty : DxInfo.ProductVersion),
                    new XAttribute("DataBase", String.IsNullOrEmpty(DxInfo.DbType) ? String.Empty : DxInfo.DbType),
                    new XAttribute("Is64BitOS", DxInfo.Is64BitOperatingSystem),
                    new XAttribute("dotNetVersion", String.IsNullOrEmpty(DxInfo.DotNetVersion) ? String.Empty : DxInfo.DotNetVersion),
                    new XAttribute("FreeSpace", String.IsNullOrEmpty(DxInfo.FreeSpace) ? String.Empty : DxInfo.FreeSpace),
                    new XAttribute("LastRun", String.IsNullOrEmpty(DxInfo.TimeLastBoot) ? String.Empty : DxInfo.TimeLastBoot),
                    new XAttribute("FileVersion", String.IsNullOrEmpty(DxInfo.DxFileVersion) ? String.Empty : DxInfo.DxFileVersion),
                    new XAttribute("DX_License", String.IsNullOrEmpty(DxInfo.DxLicense) ? String.Empty : DxInfo.DxLicense),
                    new XAttribute("SerialNumber", String.IsNullOrEmpty(DxInfo.SerialNumber) ? String.Empty : DxInfo.SerialNumber),
                    new XAttribute("OS", String.IsNullOrEmpty(DxInfo.Os) ? String.Empty : DxInfo.Os),
                    new XAttribute("UpdaterVersion", String.IsNullOrEmpty(DxInfo.UpdaterVersion) ? String.Empty : DxInfo.UpdaterVersion)
                );

                // Prod groups the General, Environment and OperationSystem elements; each
                // attribute is an empty string when its selection or field is unset.
                var supportProdElement = new XElement("Prod",
                    new XElement("General",
                        new XAttribute("Subject", String.IsNullOrEmpty(InputSupport.SupportSubject) ? String.Empty : InputSupport.SupportSubject),
                        new XAttribute("Product", String.IsNullOrEmpty(SelectedSupportProduct) ? String.Empty : SelectedSupportProduct),
                        new XAttribute("ModuleArea", String.IsNullOrEmpty(SelectedModuleConcern) ? String.Empty : SelectedModuleConcern),
                        new XAttribute("Severity", String.IsNullOrEmpty(SelectedSeverity) ? String.Empty : SelectedSeverity),
                        new XAttribute("Description", String.IsNullOrEmpty(InputSupport.Description) ? String.Empty : InputSupport.Description)),
                    new XElement("Environment", new XAttribute("Workstation", String.IsNullOrEmpty(SelectedWorkstationType) ? String.Empty : SelectedWorkstationType)),
                    new XElement("OperationSystem", new XAttribute("OperationSys", String.IsNullOrEmpty(SelectedOsType) ? String.Empty : SelectedOsType),
                        new XAttribute("AppSys", String.IsNullOrEmpty(SelectedMsOfficeType) ? String.Empty : SelectedMsOfficeType))
                );

                // The order of these Add calls fixes the child element order in the output.
                var supportElement = new XElement("Support");
                supportElement.Add(supportChildClientElement);
                supportElement.Add(supportMachineInfoElement);
                supportElement.Add(supportProdElement);
                xDoc.Add(supportElement);
                // XDocument.ToString gives indented XML without a declaration;
                // Encoding.UTF8.GetBytes adds no byte-order mark.
                return System.Text.Encoding.UTF8.GetBytes(xDoc.ToString());
            }
            catch (Exception e)
            {
                // Only the exception message is logged, and control falls through to return null.
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteWarning(e.Message);
            }

            return null;
        }

        #region Dispose Pattern

        /// <summary>
        /// Public and settable, so the guard in Dispose(bool) can be reset from outside.
        /// </summary>
        public bool Disposed { get; set; }

        /// <summary>
        ///     Dispose object.
        /// </summary>
        /// <param name="disposing">State.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Check if disposing has already been done.
            if (Disposed)
                return;

            // Set state & free resources.
            Disposed = true;

            // The finalizer path stops here; only an explicit Dispose reaches SuppressFinalize.
            if (!disposing)
                return;

            // Finalize dispose process.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        ///     IDisposable method.
        /// </summary>
        public void Dispose()
        {
            // No resources are held, so this call only sets Disposed and suppresses finalization.
            Dispose(true);
        }

        #endregion

    }
}
