// Stand-in for Aspose.Cells.StyleCollection: the workbook's named styles, added empty and found by index.
using System.Collections.Generic;

namespace Aspose.Cells
{
    public class StyleCollection
    {
        private readonly List<Style> styles = new List<Style>();

        public Style this[int index] => styles[index];

        public int Count => styles.Count;

        public int Add()
        {
            styles.Add(new Style(null));
            return styles.Count - 1;
        }
    }
}
