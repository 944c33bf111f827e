// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridLayout (Infragistics Windows Forms): the bands the
// designer saved and the empty-row settings.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridLayout
    {
        private BandsSerializer bandsSerializer;
        private EmptyRowSettings emptyRowSettings;

        public BandsSerializer BandsSerializer
        {
            get { return bandsSerializer ?? (bandsSerializer = new BandsSerializer()); }
        }

        public EmptyRowSettings EmptyRowSettings
        {
            get { return emptyRowSettings ?? (emptyRowSettings = new EmptyRowSettings()); }
        }
    }
}
