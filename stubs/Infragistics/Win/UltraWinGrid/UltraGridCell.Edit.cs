// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridCell (Infragistics Windows Forms): the value the cell had
// before it was edited. Under UpdateMode.OnUpdate that is the value held before the first edit since the grid's last
// UpdateData; under the other modes the edit counts as written when edit mode ends, so it is the cell's value.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridCell
    {
        /// <summary>Set by the grid while an edit waits for UpdateData (OnUpdate), with the value before it.</summary>
        internal bool Edited;
        internal object ValueBeforeEdit;

        public object OriginalValue
        {
            get { return Edited ? ValueBeforeEdit : Value; }
        }
    }
}
