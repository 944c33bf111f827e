/*
 * Drives the submit step of a support form built from a CustomerVm and a ProductVm. On submit it
 * checks the email, serialises customer and product data into two UTF-8 XML blobs, and has the log
 * helper pack them with the optional attachment into a compressed file. It then opens a mail popup
 * with that file attached. If preparation fails, the user gets an error box and no mail is opened.
 * If only the mail step fails, the user is told where the prepared file is and where to send it.
 * Failures are written to a shared logger when one is available.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Input;
using System.Windows.Forms;
using System.Xml.Linq;
using DxAPI;
using Solbetia.WpfControls;
using Solbetia.WpfControls.Base.Commands;

namespace MireVo.ViewModel
{
    public class MainWindowVm : ViewModelBase
    {
        private ProductVm _productVm;
        private CustomerVm _custVm;
        private RelayCommand _submitCommand;
        private bool _isWorking;

        /// <summary>
        /// Both child view models are supplied by the caller and stored as given; this class only
        /// reads them.
        /// </summary>
        public MainWindowVm(CustomerVm custVm, ProductVm productVm)
        {
            _custVm = custVm;
            _productVm = productVm;
        }

        public ProductVm ProductVm
        {
            get
            {
                return _productVm;
            }
        }

        public CustomerVm CustVm
        {
            get
            {
                return _custVm;
            }
        }

        /// <summary>
        /// Created lazily on first access and reused afterwards; the command parameter is ignored.
        /// </summary>
        public ICommand SubmitCommand
        {
            get
            {
                if (_submitCommand == null)
                {
                    _submitCommand = new RelayCommand(param => SubmitButtonCommand());
                }

                return _submitCommand;
            }
        }

        public bool IsWorking
        {
            get
            {
                return _isWorking;
            }
            set
            {
                _isWorking = value;
                RaisePropertyChanged(() => IsWorking);
            }
        }

        private void SubmitButtonCommand()
        {
            
            // Only the email format is checked here; the IsValid flags of the two child view
            // models are not read.
            if(!(_custVm.IsEmailValid()))
            {
                MessageBox.Show("Enter a valid email.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // IsWorking covers only the preparation of the compressed file and is cleared in
            // finally before the mail step starts.
            IsWorking = true;
            string zippedFile;
            try
            {
                DXLogHelper helper = new DXLogHelper();
                byte[] custInfo = GetCustInfo();
                byte[] productInfo = GetProductInfo();
                // The collect flag and attachment path come straight from the product form, along
                // with the two XML blobs built above.
                zippedFile = helper.CreateZipWithLogData(_productVm.IsCollectFile, custInfo, productInfo, _productVm.FileAttach);
            }
            catch (Exception ex)
            {
                if (_log != null)
                {
                    _log.WriteError("Submit failed", ex);
                }
                MessageBox.Show("The submission could not be prepared.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                IsWorking = false;
            }
            // Placed outside the try block so that mail failures are handled by OpenMail's own
            // fallback rather than the preparation error box.
            OpenMail(zippedFile);
        }


        /// <summary>
        /// Builds a popup mail to the fixed support address, using the product subject and
        /// description as the mail subject and body.
        /// </summary>
        private void OpenMail(string fileName)
        {
            try
            {
                MailSender mSender = new MailSender();
                mSender.AddAttachment(fileName);
                mSender.AddRecipientTo("support@vendor.example");
                mSender.SendMailPopup(_productVm.Subject, _productVm.Description);
            }
            catch(Exception ex)
            {
                if (_log != null)
                {
                    _log.WriteError("Open Mail failed", ex);
                }
                // Fallback shown when the popup cannot be opened; only the file name of the
                // archive is shown, via Path.GetFileName.
                MessageBox.Show(string.Format("A compressed file containing all relevant files was prepared by DesignXpert and is located at:{0}" + "." +
                   "Please send the compressed file to:support@vendor.example", Path.GetFileName(fileName)));
            }
           
        }
        /// <summary>
        /// Name, SurName and MailAddress are used as they are, so a null value makes XAttribute
        /// throw and the submit ends in the preparation error box. The three optional fields fall
        /// back to empty strings.
        /// </summary>
        private byte[]GetCustInfo()
        {
            XDocument xDoc = new XDocument(
                  new XElement("CustomerInfo",
                      new XAttribute("Name",_custVm.Name),
                      new XAttribute("SurName",_custVm.SurName),
                      new XAttribute("EMailAddress",_custVm.MailAddress),
                      new XAttribute("Phone",_custVm.CallBackPhone == null? "" : _custVm.CallBackPhone),
                      new XAttribute("Company",_custVm.Company == null? "" : _custVm.Company),
                      new XAttribute("ReferenceNumber",_custVm.CustReferenceNum == null? "" : _custVm.CustReferenceNum))
                      );

            // XDocument.ToString writes indented XML without an XML declaration; the text is then
            // encoded as UTF-8.
            return System.Text.Encoding.UTF8.GetBytes(xDoc.ToString());

        }

        /// <summary>
        /// Combines the form's product fields with machine data read from the active application
        /// and the log helper. These are the same values ProductVm shows in its info list, and they
        /// are grouped into General, Environment, OperationSystem and MachineInfo elements.
        /// </summary>
        private byte[] GetProductInfo()
        {
            
            try
            {
                DXLogHelper helper = new DXLogHelper();
                // Members of the active application are read without a null check.
                DxAPI.Application app = DxAPI.Application.ActiveApplication;
                string oSVersion = System.Environment.OSVersion.VersionString;
                string updaterVersion = helper.GetUpdaterVersion();
                string productVersion = app.ProductVersion;
                string serialNum = app.SerialNumber;
                string libVersion = app.LibVersion;
                string fileVersion = helper.GetDxFileVersion(app.AppPath);
                // In General, and in Manufacturer, the form values have no null fallback, so an
                // unset required field throws here. Environment, OS and machine values default to
                // empty strings.
                XDocument xDoc = new XDocument(


                           new XElement("Prod",
                            new XElement("General",
                              new XAttribute("Subject", _productVm.Subject),
                              new XAttribute("Product", _productVm.Product),
                              new XAttribute("ModuleArea",  _productVm.ModuleArea),
                              new XAttribute("Severity", _productVm.Severity),
                              new XAttribute("Description", _productVm.Description)),

                          new XElement("Environment",
                            new XAttribute("Workstation", (_productVm.Workstation == null? "": _productVm.Workstation)),
                            new XAttribute("Manufacturer", _productVm.ManuFacturer)),

                          new XElement("OperationSystem",
                            new XAttribute("OperationSys", (_productVm.OperationSys == null? "":_productVm.OperationSys)),
                            new XAttribute("AppSys", (_productVm.AppSys == null? "" : _productVm.AppSys))),

                          new XElement("MachineInfo", 
                            new XAttribute("FileVersion", (fileVersion == null? "" : fileVersion)),
                            new XAttribute("LibVersion", (libVersion == null? "": libVersion)),
                            new XAttribute("OS", (oSVersion == null? "" : oSVersion)),
                            new XAttribute("SerialNumber",(serialNum ==  null? "" : serialNum)),
                            new XAttribute("SoftwareVersions", (productVersion == null? "" : productVersion)),
                            new XAttribute("UpdaterVersion", (updaterVersion == null? "" : updaterVersion)))));
                return System.Text.Encoding.UTF8.GetBytes(xDoc.ToString());
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown with its original stack trace, so the
                // caller's catch still shows the error box.
                if (_log != null)
                {
                    _log.WriteError("Open Mail failed", ex);
                }
                throw;

            }
        }

        /// <summary>
        /// Taken from the logger singleton when the object is created; every use is guarded by a
        /// null check.
        /// </summary>
        private JalreTix.interfaces.ILogger _log = JalreTix.ElterixLogger.Instance.DefaultLogger;
    }
}
