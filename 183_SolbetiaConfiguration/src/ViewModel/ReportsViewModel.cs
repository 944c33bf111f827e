/*
 * Exposes the report options held in a ReportsModel as bindable properties. Each setter writes
 * straight to the model and then raises a change notification for its own name, so the model is
 * the only store and this class keeps no copies. LoadCore fills the model and then notifies every
 * public property so that all bindings reread. ApprovalExecute hands saving to the model and
 * returns its result. Turning protection off clears both password fields, and a browse command
 * lets the user pick a template file into CiscoQuoteTemplateField.
 */
using DaldeTix;
using System.IO;
using System.Windows.Forms;
using System.Windows.Input;
using Solbetia.Configuration.Commands;
using Solbetia.Configuration.Models;
using Solbetia.Configuration.Properties;
using static Solbetia.Configuration.Core.consts;

namespace Solbetia.Configuration.ViewModel
{
    public class ReportsViewModel : OptionControlBaseViewModel
    {
        #region Fields
        /// <summary>
        /// Created once in the constructor and never replaced, so every property reads and writes
        /// this same instance.
        /// </summary>
        private ReportsModel _model;
        /// <summary>
        /// Built on the first read of BrowseQuoteTemplateCommand and reused after that.
        /// </summary>
        private ICommand _browseQuoteTemplateCommand;

        /// <summary>
        /// Image paths join the IMAGES_IN_CUR_FOLDER constant with a file name from IconsResource.
        /// They have no setters, so the view is only told about them through the notification sweep
        /// in LoadCore.
        /// </summary>
        public override string MainTitleImagePath
        {
            get { return System.IO.Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.Reports); }
        }

        public override string TabDescription
        {
            get { return "Control report generation and format options"; }
        }

        public string GeneralPreferencesImagePath
        {
            get
            {
                return System.IO.Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.Structure);
            }
        }

        public bool CustomOrderChecked
        {
            get
            {
                return _model.CustomOrder;
            }
            set
            {
                _model.CustomOrder = value;
                // The lambda must be a plain property access, because ViewModelBase casts its body
                // to MemberExpression to get the name.
                this.RaisePropertyChanged(() => CustomOrderChecked);
            }
        }

        public string ProtectionImagePath
        {
            get
            {
                return System.IO.Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.protect_document);
            }
        }

        public bool DisableProtectionRadio
        {
            get
            {
                return _model.DisableProtection;
            }
            set
            {
                _model.DisableProtection = value;

                // Turning protection off empties both password fields through their own setters,
                // so the model is cleared and both fields raise their notifications before this
                // one does. Turning it on keeps whatever was typed. The EnableProtectionRadio
                // setter writes only EnableProtection, so the model holds two separate flags that
                // this class does not keep opposite.
                if (value)
                {
                    PasswordField = string.Empty;
                    PasswordConfirmField = string.Empty;
                }

                this.RaisePropertyChanged(() => DisableProtectionRadio);
            }
        }

        public bool EnableProtectionRadio
        {
            get
            {
                return _model.EnableProtection;
            }
            set
            {
                _model.EnableProtection = value;
                this.RaisePropertyChanged(() => EnableProtectionRadio);
            }
        }

        public string PasswordField
        {
            get
            {
                return _model.Password;
            }
            set
            {
                _model.Password = value;
                this.RaisePropertyChanged(() => PasswordField);
            }
        }

        public string PasswordConfirmField
        {
            get
            {
                return _model.PasswordConfirm;
            }
            set
            {
                _model.PasswordConfirm = value;
                this.RaisePropertyChanged(() => PasswordConfirmField);
            }
        }

        public string CiscoQuoteTemplateField
        {
            get
            {
                return _model.CiscoQuoteTemplate;
            }
            set
            {
                _model.CiscoQuoteTemplate = value;
                this.RaisePropertyChanged(() => CiscoQuoteTemplateField);
            }
        }

        public string IncludedItemsImagePath
        {
            get
            {
                return Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.Filter);
            }
        }

        public bool ZeroItemsChecked
        {
            get
            {
                return _model.ZeroItems;
            }
            set
            {
                _model.ZeroItems = value;
                this.RaisePropertyChanged(() => ZeroItemsChecked);
            }
        }

        public bool EOLItemsChecked
        {
            get
            {
                return _model.EOLItems;
            }
            set
            {
                _model.EOLItems = value;
                this.RaisePropertyChanged(() => EOLItemsChecked);
            }
        }

        public bool NAItemsChecked
        {
            get
            {
                return _model.NAItemsChecked;
            }
            set
            {
                _model.NAItemsChecked = value;
                this.RaisePropertyChanged(() => NAItemsChecked);
            }
        }

        public bool BundledItemsChecked
        {
            get
            {
                return _model.BundledItems;
            }
            set
            {
                _model.BundledItems = value;
                this.RaisePropertyChanged(() => BundledItemsChecked);
            }
        }

        public bool SummaryDefault
        {
            get
            {
                return _model.SummaryDefault;
            }
            set
            {
                _model.SummaryDefault = value;
                this.RaisePropertyChanged(() => SummaryDefault);
            }
        }

        public string ExpirationDateImagePath
        {
            get
            {
                return System.IO.Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.calander);
            }
        }


        /// <summary>
        /// Nullable, so the model can hold no day count at all as well as a number.
        /// </summary>
        public int? ExperationDaysField
        {
            get
            {
                return _model.ExperationDays;
            }
            set
            {
                _model.ExperationDays = value;
                this.RaisePropertyChanged(() => ExperationDaysField);
            }
        }

        public ICommand BrowseQuoteTemplateCommand
        {
            get
            {
                // Lazily creates the command on first access, then returns the same instance on
                // every later read.
                if (_browseQuoteTemplateCommand == null)
                {
                    _browseQuoteTemplateCommand = new RelayCommand(param => this.BrowseQuoteTemplateClick());
                }
                return _browseQuoteTemplateCommand;
            }
        }

        #endregion


        private void BrowseQuoteTemplateClick()
        {
            // The using block disposes the dialog once it closes, whether or not a file was
            // chosen.
            using (var openDialog = new OpenFileDialog())
            {
                openDialog.Filter = "Excel template files (*.xltx)|*.xltx";
                // Opens in a template folder below the executable's startup folder.
                // Application.StartupPath carries no trailing separator, hence the leading
                // backslash in the appended part.
                openDialog.InitialDirectory = Application.StartupPath + "\\Db\\Files\\SYSTEM\\BOMTemplates";
                // With CheckFileExists set, the dialog will not accept a name typed for a file
                // that does not exist, so a returned name pointed at an existing file when it was
                // picked.
                openDialog.CheckFileExists = true;
                openDialog.Multiselect = false;
                openDialog.Title = "Cisco Quote Template";

                // Only OK updates the field; Cancel or closing the dialog leaves the previous
                // template path in place.
                if (openDialog.ShowDialog() == DialogResult.OK)
                    CiscoQuoteTemplateField = openDialog.FileName;
            }
        }

        public ReportsViewModel()
        {
            _model = new ReportsModel();
        }

        public override bool ApprovalExecute()
        {
            // Passes the model's Save result through unchanged, so the caller can tell whether
            // saving worked.
            return _model.Save();
        }

        protected override void LoadCore()
        {
            _model.Load();

            // GetProperties returns every public property, inherited ones included. After Load,
            // each binding therefore rereads its value, including the read-only image paths that
            // raise no notification anywhere else.
            foreach (var p in typeof(ReportsViewModel).GetProperties())
            {
                this.RaisePropertyChanged(p.Name);
            }
        }

        public override void HelpExecute()
        {
            HelpManager.RunHelp("Reports");
        }
    }
}
