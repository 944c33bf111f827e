// Stand-in for Aspose.Cells.RowCollection: enumerates the rows of a sheet that hold data, in order.
using System.Collections;
using System.Linq;

namespace Aspose.Cells
{
    public class RowCollection : IEnumerable
    {
        private readonly Cells cells;

        internal RowCollection(Cells cells) { this.cells = cells; }

        public IEnumerator GetEnumerator() =>
            cells.Values.Keys.Select(k => k.Row).Distinct().Select(r => new Row(r)).ToList().GetEnumerator();
    }
}
