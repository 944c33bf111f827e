/*
 * Wraps a requirement device whose sons are rows, exposing them as a lazy sequence and through a
 * name indexer.
 */
using System.Collections.Generic;
using System.Linq;
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public static class StaticTableExtensions
    {
        public static StaticTable AsStaticTable(this DeviceDecorator staticTable)
        {
            return AsStaticTable(staticTable.TheDevice);
        }

        public static StaticTable AsStaticTable(this Device staticTable)
        {
            return new StaticTable(staticTable);
        }
    }

    public class StaticTable : Requirement
    {
        public StaticTable(Device staticTable) : base(staticTable)
        {
        }

        /// <summary>
        /// Used only by the indexer; Rows always rebuilds its wrappers from the current sons.
        /// </summary>
        private Dictionary<string, Row> _rows;

        public IEnumerable<Row> Rows =>
            TheDevice.GetSons(false).Cast<Device>().Select(child => child.AsRow());

        public Row this[string rowName]
        {
            get
            {
                if (_rows == null)
                {
                    _rows = new Dictionary<string, Row>();
                }

                if (!_rows.ContainsKey(rowName))
                {
                    var device = TheDevice.OneLevelFind(rowName);
                    // A missing row is returned as null without being cached, so a row added later
                    // is found on the next lookup.
                    if (device == null)
                    {
                        return null;
                    }

                    _rows[rowName] = device.AsRow();
                }

                return _rows[rowName];
            }
        }
    }
}
