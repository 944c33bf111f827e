// Stand-in for Aspose.Cells.NameCollection: the workbook's defined names, those of the workbook first, then each
// sheet's, read from the ClosedXML workbook when asked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class NameCollection : IEnumerable
    {
        private readonly List<Name> names = new List<Name>();

        internal NameCollection(Workbook workbook)
        {
            foreach (IXLDefinedName n in workbook.Book.DefinedNames)
                names.Add(new Name(workbook, n, workbook.Book.DefinedNames, 0));
            foreach (Worksheet sheet in workbook.Worksheets.Sheets)
                foreach (IXLDefinedName n in sheet.Sheet.DefinedNames)
                    names.Add(new Name(workbook, n, sheet.Sheet.DefinedNames, sheet.Index + 1));
        }

        public int Count => names.Count;

        public Name this[int index] => names[index];

        /// <summary>The name of that text (without case), or null.</summary>
        public Name this[string text] => names.FirstOrDefault(n => string.Equals(n.Text, text, StringComparison.OrdinalIgnoreCase));

        public void RemoveAt(int index)
        {
            names[index].Delete();
            names.RemoveAt(index);
        }

        public IEnumerator GetEnumerator() => names.ToList().GetEnumerator();
    }
}
