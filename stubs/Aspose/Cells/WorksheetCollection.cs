// Stand-in for Aspose.Cells.WorksheetCollection.
using System.Collections;
using System.Collections.Generic;

namespace Aspose.Cells
{
    public class WorksheetCollection : IEnumerable
    {
        internal readonly List<Worksheet> Sheets = new List<Worksheet>();

        public Worksheet this[int index] => Sheets[index];

        public int Count => Sheets.Count;

        public IEnumerator GetEnumerator() => Sheets.GetEnumerator();
    }
}
