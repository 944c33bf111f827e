/*
 * Provides a row type that can reach its containing table. Table wraps the row device's Parent as
 * a StaticTable, and both extension overloads wrap the device without checking its type.
 */
using NreAPI;

namespace ELTERIX.GARNOVEX.Foundation.ExtensionMethods
{
    public static class StaticRowsExtensions
    {
        public static StaticRow AsStaticRow(this Device row)
        {
            return new StaticRow(row);
        }

        public static StaticRow AsStaticRow(this DeviceDecorator row)
        {
            return new StaticRow(row);
        }
    }

    public class StaticRow : Row
    {
        public StaticRow(Device staticRow) : base(staticRow)
        {
        }

        internal StaticRow(DeviceDecorator staticRow) : this(staticRow.TheDevice)
        {
        }

        public StaticTable Table => TheDevice.Parent.AsStaticTable();
    }
}
