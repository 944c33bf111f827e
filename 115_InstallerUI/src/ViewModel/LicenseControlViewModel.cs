namespace InstallerUI.ViewModel
{
    /// <summary>
    /// Licence agreement page. Next is enabled only while "I agree" is chosen (the page sets
    /// NextButtonEnabled from its radio buttons).
    /// </summary>
    public class LicenseControlViewModel : InnerViewModelBase
    {
        public LicenseControlViewModel()
        {
        }

        public LicenseControlViewModel(InnerControlViewModel innerViewModel) : base(innerViewModel)
        {
        }
    }
}
