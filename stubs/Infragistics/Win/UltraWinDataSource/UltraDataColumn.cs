// Stand-in for Infragistics.Win.UltraWinDataSource.UltraDataColumn (Infragistics Windows Forms): a
// column of a data source band, with its key, data type and read-only setting.
using System;

namespace Infragistics.Win.UltraWinDataSource
{
    public class UltraDataColumn
    {
        private Type dataType = typeof(string);

        internal UltraDataColumn(UltraDataBand band, string key, Type dataType)
        {
            Band = band;
            Key = key;
            DataType = dataType;
        }

        public UltraDataBand Band { get; private set; }
        public string Key { get; private set; }
        public object Tag { get; set; }
        public DefaultableBoolean ReadOnly { get; set; }

        public Type DataType
        {
            get { return dataType; }
            set { dataType = value ?? typeof(string); }
        }

        /// <summary>The column's position in its band, or -1 once removed.</summary>
        public int Index
        {
            get { return Band.Columns.IndexOf(this); }
        }
    }
}
