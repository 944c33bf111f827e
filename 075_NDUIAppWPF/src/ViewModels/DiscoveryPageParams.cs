/*
 * Holds per-page settings for a discovery page. These are its title, which actions are allowed
 * (profile change, discovery panel, settings import/export, Excel, AX and zip export), and
 * back/next navigation with button captions.
 */
namespace NDUIApp.WPF.ViewModels
{
    public class DiscoveryPageParams
    {
        public string Title { get; set; }
        public bool CanChangeProfile { get; set; }
        public bool CanOpenDiscoveryPanel { get; set; }
        public bool CanImportExportSettings { get; set; }
        public bool CanExportToExcel { get; set; }
        public bool CanExportToAX { get; set; }
        public bool CanExportToZipFile { get; set; }
        public bool CanGoToNextPage { get; set; }
        public bool CanGoToPreviousPage { get; set; }
        public string NextButtonText { get; set; }
        public string BackButtonText { get; set; }
    }
}
