namespace UpdaterClientUI.ViewModels
{
    /// <summary>
    /// The Configuration tab: the schedule, proxy and advanced settings, each with its own view
    /// model (and its own HasChanged).
    /// </summary>
    public class ConfigurationVm : ViewModelBase
    {
        private SchedulerVm _schedulerVm;
        private ProxyVm _proxyVm;
        private AdvancedVm _advancedSettingsVm;

        public SchedulerVm SchedulerVm
        {
            get { return _schedulerVm; }
            set
            {
                _schedulerVm = value;
                RaisePropertyChanged("SchedulerVm");
            }
        }

        public ProxyVm ProxyVm
        {
            get { return _proxyVm; }
            set
            {
                _proxyVm = value;
                RaisePropertyChanged("ProxyVm");
            }
        }

        public AdvancedVm AdvancedSettingsVm
        {
            get { return _advancedSettingsVm; }
            set
            {
                _advancedSettingsVm = value;
                RaisePropertyChanged("AdvancedSettingsVm");
            }
        }
    }
}
