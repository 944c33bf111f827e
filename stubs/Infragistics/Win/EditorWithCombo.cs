// Stand-in for Infragistics.Win.EditorWithCombo (Infragistics Windows Forms): the editor of a cell edited through
// a drop-down list.
using System;

namespace Infragistics.Win
{
    public class EditorWithCombo : EmbeddableEditorBase
    {
        public EditorWithCombo(Func<string> editText) : base(editText)
        {
        }
    }
}
