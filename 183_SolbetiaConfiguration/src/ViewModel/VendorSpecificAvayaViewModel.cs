/*
 * Backs a vendor page that holds no settings. LoadCore loads nothing, and approval always
 * succeeds, so this page never stops the main approval walk. Its single command runs the model's
 * pricing action. The model is created with the page and is used only by that command.
 */
using Solbetia.Configuration.Models;
using JalreTix;
using ProxySettingHelper;
using System.Windows;
using System.Windows.Input;
using Solbetia.Configuration.Commands;

namespace Solbetia.Configuration.ViewModel
{
    public class VendorSpecificAvayaViewModel : OptionControlBaseViewModel
    {
        #region Properties Definition

        VendorSpecificAvayaModel _model;
        private RelayCommand _avayaPricingCommand;

        #endregion

        public override string MainTitleImagePath => System.IO.Path.Combine("db\\Icons\\Options Window Icons", IconsResource.AvayaLogo);

        public override string TabDescription => string.Empty;

        public string AvayaPricingImagePath => System.IO.Path.Combine("db\\Icons\\Options Window Icons", IconsResource.AvayaLogo);

        public ICommand AvayaPricing
        {
            get
            {
                // Built once on first read, and the command parameter is ignored.
                if(_avayaPricingCommand == null)
                {
                    _avayaPricingCommand = new RelayCommand(p => AvayaPricingClick());
                }
                return _avayaPricingCommand;
            }
        }

        #region C'tor
        public VendorSpecificAvayaViewModel()
        {
            _model = new VendorSpecificAvayaModel();
        }
        #endregion

        #region Methods
        protected override void LoadCore()
        {
            // Not Loading anything
        }
        public override bool ApprovalExecute()
        {
            return true;
        }

        /// <summary>
        /// Runs the model's pricing action, and no properties are refreshed afterwards.
        /// </summary>
        private void AvayaPricingClick()
        {
            _model.RunAvayaPricing();
        }
        public override void HelpExecute()
        {
            DaldeTix.HelpManager.RunHelp("Vendor Specific");
        }
        #endregion
    }
}
