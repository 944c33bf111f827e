// Stand-in for Aspose.Cells.FormatConditionCollection: conditions and the areas they cover.
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Cells
{
    public class FormatConditionCollection
    {
        private readonly List<FormatCondition> conditions = new List<FormatCondition>();
        private readonly List<CellArea> areas = new List<CellArea>();

        public int Count => conditions.Count;

        public FormatCondition this[int index] => conditions[index];

        public int RangeCount => areas.Count;

        public CellArea GetCellArea(int index) => areas[index];

        public int AddArea(CellArea area)
        {
            areas.Add(area);
            return areas.Count - 1;
        }

        public int AddCondition(FormatConditionType type, OperatorType operatorType, string formula1, string formula2)
        {
            conditions.Add(new FormatCondition { Type = type, Operator = operatorType, Formula1 = formula1, Formula2 = formula2 });
            return conditions.Count - 1;
        }

        public void RemoveCondition(int index) => conditions.RemoveAt(index);

        internal bool Covers(int row, int column) => areas.Any(a => a.Contains(row, column));

        /// <summary>
        /// The copy gets its own lists but shares the FormatCondition objects, so changing a
        /// condition's style or formulas on the copy changes it in the original too.
        /// </summary>
        internal FormatConditionCollection Clone()
        {
            var copy = new FormatConditionCollection();
            copy.conditions.AddRange(conditions);
            copy.areas.AddRange(areas);
            return copy;
        }
    }
}
