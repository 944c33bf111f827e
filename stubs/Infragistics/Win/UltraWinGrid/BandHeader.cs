// Stand-in for Infragistics.Win.UltraWinGrid.BandHeader (Infragistics Windows Forms): the header of a band and its
// appearance (the stand-in grid shows no band headers, so it is kept and not acted on).
namespace Infragistics.Win.UltraWinGrid
{
    public class BandHeader
    {
        private Appearance appearance;

        public Appearance Appearance
        {
            get { return appearance ?? (appearance = new Appearance()); }
            set { appearance = value; }
        }
    }
}
