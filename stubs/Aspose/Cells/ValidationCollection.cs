// Stand-in for Aspose.Cells.ValidationCollection: the validations added to a sheet; they reach the ClosedXML
// sheet when the workbook is saved.
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Cells
{
    public class ValidationCollection
    {
        private readonly Worksheet sheet;
        private readonly List<Validation> items = new List<Validation>();
        private int applied;

        internal ValidationCollection(Worksheet sheet) { this.sheet = sheet; }

        public Validation this[int index] => items[index];

        public int Count => items.Count;

        public int Add()
        {
            items.Add(new Validation());
            return items.Count - 1;
        }

        /// <summary>Takes one cell out of every validation's areas (an area of that cell alone goes).</summary>
        public void RemoveACell(int row, int column)
        {
            foreach (Validation v in items)
                foreach (CellArea a in v.AreaList.Cast<CellArea>().ToList())
                    if (a.StartRow == row && a.EndRow == row && a.StartColumn == column && a.EndColumn == column)
                        v.AreaList.Remove(a);
        }

        internal void CopyFrom(ValidationCollection source)
        {
            items.Clear();
            items.AddRange(source.items.Select(v => v.Clone()));
            applied = source.applied;
        }

        // Writes the validations added since the last save.
        internal void Apply()
        {
            for (; applied < items.Count; applied++) items[applied].Apply(sheet.Sheet);
        }
    }
}
