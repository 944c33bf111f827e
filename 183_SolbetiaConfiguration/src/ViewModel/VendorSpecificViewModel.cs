/*
 * Acts as a container tab for vendor pages. Its visibility flags check whether a vendor name
 * appears in ChildrenNames, and its ApplyVendor command publishes the chosen name as a
 * VendorSelectedEvent on OptionsEventAggregator. It loads and saves nothing of its own.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Solbetia.Configuration.Properties;
using Solbetia.Configuration.Commands;
using static Solbetia.Configuration.Core.consts;
using DaldeTix;

namespace Solbetia.Configuration.ViewModel
{
    public class VendorSpecificViewModel : OptionControlBaseViewModel
    {
        #region Fields
        private RelayCommand _applyVendorCommand;

        public override string MainTitleImagePath
        {
            get { return System.IO.Path.Combine(IMAGES_IN_CUR_FOLDER, IconsResource.Target); }
        }

        public override string TabDescription
        {
            get { return "Change content and service settings for specific vendor"; }
        }

        /// <summary>
        /// Each flag rereads ChildrenNames on every access and raises no change notification.
        /// </summary>
        public bool IsCiscoVisble
        {
            get { return this.ChildrenNames.Contains("Cisco"); }
        }

        public bool IsLanvoroVisble
        {
            get { return this.ChildrenNames.Contains("Lanvoro"); }
        }

        public bool IsAvayaVisble
        {
            get { return this.ChildrenNames.Contains("Avaya"); }
        }

        public bool IsRiverbedVisble
        {
            get { return this.ChildrenNames.Contains("Riverbed"); }
        }

        public ICommand ApplyVendor
        {
            get
            {
                if (_applyVendorCommand == null)
                {
                    _applyVendorCommand = new RelayCommand(param => this.ApplyVendorSpecific(param));
                }
                return _applyVendorCommand;
            }
        }
        #endregion
        public VendorSpecificViewModel()
        {
        }

        /// <summary>
        /// Left empty because this tab has no model to load.
        /// </summary>
        protected override void LoadCore()
        {
        }

        /// <summary>
        /// There is nothing to save, so approval always succeeds.
        /// </summary>
        public override bool ApprovalExecute()
        {
            return true;
        }

        public override void HelpExecute()
        {
            HelpManager.RunHelp("Vendor Specific");
        }

        private void ApplyVendorSpecific(object vendor)
        {
            // The command parameter must not be null, since ToString is called on it.
            // OptionsEventAggregator must be assigned before the command runs.
            string vendorName = vendor.ToString();
            OptionsEventAggregator.GetEvent<VendorSelectedEvent>().Publish(vendorName);
        }
    }
}
