// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridCell (Infragistics Windows Forms): the editor set on the cell
// itself, whether it is hidden (by itself, its column or its row), and the selected text of its editor while it is
// in edit mode.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridCell
    {
        private bool hidden;

        /// <summary>The editor set for this cell alone; null when it takes its column's.</summary>
        public EmbeddableEditorBase Editor { get; set; }

        public bool Hidden
        {
            get { return hidden || Column.Hidden || Row.Hidden; }
            set { hidden = value; Refresh(); }
        }

        /// <summary>The selected text in the editor; setting it replaces the selection (in edit mode only).</summary>
        public string SelText
        {
            get { return EditorResolved.SelectedText; }
            set { EditorResolved.SelectedText = value; }
        }

        /// <summary>Selects all the text in the editor (in edit mode only).</summary>
        public void SelectAll()
        {
            EmbeddableEditorBase editor = EditorResolved;
            editor.SelectionStart = 0;
            editor.SelectionLength = editor.TextLength;
        }
    }
}
