// Stand-in for Infragistics.Win.UltraWinGrid.GroupByBox (Infragistics Windows Forms): the area above
// the rows where columns are dropped to group by them. It only keeps its settings here.
namespace Infragistics.Win.UltraWinGrid
{
    public class GroupByBox
    {
        public GroupByBox()
        {
            Hidden = true;
        }

        public bool Hidden { get; set; }
        public Appearance Appearance { get; set; }
        public Appearance BandLabelAppearance { get; set; }
        public Appearance PromptAppearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
    }
}
