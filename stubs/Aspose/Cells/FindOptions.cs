// Stand-in for Aspose.Cells.FindOptions: what a search looks in and at, its order and its block of cells.
namespace Aspose.Cells
{
    public class FindOptions
    {
        private LookAtType lookAt = LookAtType.Contains;

        internal CellArea? Area;
        internal bool LookAtTypeSet;

        public LookInType LookInType { get; set; } = LookInType.Values;

        public LookAtType LookAtType
        {
            get { return lookAt; }
            set { lookAt = value; LookAtTypeSet = true; }
        }

        public bool CaseSensitive { get; set; }

        public bool SeachOrderByRows { get; set; } = true;

        public bool SearchNext { get; set; } = true;

        public void SetRange(CellArea area) => Area = area;
    }
}
