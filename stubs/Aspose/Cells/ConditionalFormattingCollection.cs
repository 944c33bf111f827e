// Stand-in for Aspose.Cells.ConditionalFormattingCollection: the conditional formats of a sheet. They only
// decorate: the stand-in keeps them for its callers and neither reads them from files nor writes them.
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Cells
{
    public class ConditionalFormattingCollection
    {
        internal readonly List<FormatConditionCollection> Items = new List<FormatConditionCollection>();

        public FormatConditionCollection this[int index] => Items[index];

        public int Count => Items.Count;

        public int Add()
        {
            Items.Add(new FormatConditionCollection());
            return Items.Count - 1;
        }

        internal ConditionalFormattingCollection CopyFor()
        {
            var copy = new ConditionalFormattingCollection();
            copy.Items.AddRange(Items.Select(f => f.Clone()));
            return copy;
        }
    }
}
