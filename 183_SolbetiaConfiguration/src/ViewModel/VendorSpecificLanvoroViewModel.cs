/*
 * Forwards the login type flags and the password to a VendorSpecificLanvoroModel for binding.
 * LoadCore asks the model to set its login data and then refreshes every public property. Apply
 * runs the model's Apply and refreshes only the password, while approval returns the result of the
 * model's Save.
 */
using Solbetia.Configuration.Commands;
using Solbetia.Configuration.Models;
using JalreTix;
using System.Reflection;

namespace Solbetia.Configuration.ViewModel
{
    /// <summary>
    /// Lanvoro page: a login type and a password, with Apply and a save on approval.
    /// </summary>
    public class VendorSpecificLanvoroViewModel : OptionControlBaseViewModel
    {
        #region Properties Definition

        VendorSpecificLanvoroModel _model;
        private RelayCommand m_ApplyCommand;

        #endregion

        public override string MainTitleImagePath => System.IO.Path.Combine("db\\Icons\\Options Window Icons", IconsResource.LanvoroLogo);

        public override string TabDescription => string.Empty;

        public string CredentialsImagePath => System.IO.Path.Combine("db\\Icons\\Options Window Icons", IconsResource.User_login);

        /// <summary>
        /// The two user-type flags are written independently, and neither setter clears the other.
        /// </summary>
        public bool IsInternalUser
        {
            get => _model.IsInternalUser;
            set
            {
                _model.IsInternalUser = value;
                RaisePropertyChanged(() => IsInternalUser);
            }
        }

        public bool IsOEMUser
        {
            get => _model.IsOEMUser;
            set
            {
                _model.IsOEMUser = value;
                RaisePropertyChanged(() => IsOEMUser);
            }
        }

        public string Password
        {
            get => _model.Password;
            set
            {
                _model.Password = value;
                RaisePropertyChanged(() => Password);
            }
        }

        /// <summary>
        /// Exposed as RelayCommand rather than ICommand, unlike the Apply on the proxy page. It is
        /// created once on first read.
        /// </summary>
        public RelayCommand Apply
        {
            get
            {
                if (m_ApplyCommand == null)
                {
                    m_ApplyCommand = new RelayCommand(Param => ApplyLanvoroTechnology());
                }
                return m_ApplyCommand;
            }
        }

        #region Construction
        public VendorSpecificLanvoroViewModel()
        {
            _model = new VendorSpecificLanvoroModel();
        }
        #endregion

        #region Methods
        protected override void LoadCore()
        {
            // Login data must be in the model before the reflection loop below, or the refresh
            // would give the view the values from construction.
            _model.SetLoginData();

            foreach (PropertyInfo property in typeof(VendorSpecificLanvoroViewModel).GetProperties())
            {
                RaisePropertyChanged(property.Name);
            }
        }

        public override bool ApprovalExecute()
        {
            return _model.Save();
        }

        private void ApplyLanvoroTechnology()
        {
            // Only Password is raised afterwards, so after Apply the view rereads just that value
            // from the model.
            _model.Apply();
            RaisePropertyChanged(() => Password);
        }

        public override void HelpExecute()
        {
            DaldeTix.HelpManager.RunHelp("Vendor Specific");
        }
        #endregion
    }
}
