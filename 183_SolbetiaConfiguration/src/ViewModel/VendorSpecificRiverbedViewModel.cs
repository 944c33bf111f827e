/*
 * Binds the vendor credentials and login timeout held in a VendorSpecificRiverbedModel; each
 * setter writes to the model and notifies its own name. LoadCore fills the model and then notifies
 * every public property. The Apply command runs the model's Apply only while both user name and
 * password contain non-whitespace text. ApprovalExecute returns the model's Save result.
 */
using static Solbetia.Configuration.Core.consts;
using Solbetia.Configuration.Commands;
using Solbetia.Configuration.Models;
using Solbetia.Configuration.Properties;
using DaldeTix;
using System;
using System.IO;

namespace Solbetia.Configuration.ViewModel
{
    public class VendorSpecificRiverbedViewModel : OptionControlBaseViewModel
    {
        #region Fields
        private VendorSpecificRiverbedModel _model;
        /// <summary>
        /// Created on the first read of Apply and reused afterwards.
        /// </summary>
        private RelayCommand m_ApplyCommand;
        #endregion

        public override string MainTitleImagePath
        {
            get { return Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.RiverbedLogo); }
        }

        public override string TabDescription
        {
            get { return String.Empty; }
        }

        public string CredentialsImagePath
        {
            get { return System.IO.Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.User_login); }
        }

        public string UserName
        {
            get { return _model.UserName; }
            set
            {
                _model.UserName = value;
                RaisePropertyChanged(() => UserName);
            }
        }

        public string Password
        {
            get { return _model.Password; }
            set
            {
                _model.Password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        public int LoginTimeOut
        {
            get { return _model.LoginTimeOut; }
            set
            {
                _model.LoginTimeOut = value;
                RaisePropertyChanged(() => LoginTimeOut);
            }
        }
        public RelayCommand Apply
        {
            get
            {
                if (m_ApplyCommand == null)
                {
                    // The can-execute check reads the current UserName and Password each time it
                    // is evaluated.
                    m_ApplyCommand = new RelayCommand(param => this.ExecuteApplyRiverbedTechnology(), param => this.CanExecuteApplyRiverbedTechnology());
                }

                return m_ApplyCommand;
            }
        }
        public VendorSpecificRiverbedViewModel()
        {
            _model = new VendorSpecificRiverbedModel();
        }

        protected override void LoadCore()
        {
            _model.Load();

            // Covers inherited public properties as well, so every binding rereads after Load.
            foreach (var p in typeof(VendorSpecificRiverbedViewModel).GetProperties())
            {
                this.RaisePropertyChanged(p.Name);
            }
        }

        public void ExecuteApplyRiverbedTechnology()
        {
            // No notifications follow, so if the model changes values while applying, the view
            // does not reread them here.
            _model.Apply();
        }

        public bool CanExecuteApplyRiverbedTechnology()
        {
            return !string.IsNullOrWhiteSpace(UserName) && !string.IsNullOrWhiteSpace(Password);
        }

        public override bool ApprovalExecute()
        {
            return _model.Save();
        }

        public override void HelpExecute()
        {
            HelpManager.RunHelp("Vendor Specific");
        }
    }
}
