// Stand-in for Infragistics.Win.EditorWithMask (Infragistics Windows Forms): the editor of masked input. The
// stand-in grid edits no cell through a mask, so none is made by it.
using System;

namespace Infragistics.Win
{
    public class EditorWithMask : EmbeddableEditorBase
    {
        public EditorWithMask(Func<string> editText) : base(editText)
        {
        }
    }
}
