// Stand-in for Infragistics.Win.UltraWinDataSource.UltraDataBand (Infragistics Windows Forms): the
// band of an UltraDataSource, holding its columns.
namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataBand
    {
        internal UltraDataBand(UltraDataSource source)
        {
            DataSource = source;
            Columns = new UltraDataColumnsCollection(this);
        }

        public UltraDataSource DataSource { get; private set; }
        public UltraDataColumnsCollection Columns { get; private set; }
    }
}
