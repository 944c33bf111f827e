// Stand-in for Infragistics.Win.EmbeddableEditorBase (Infragistics Windows Forms): the editor a cell
// is edited with, and the text being typed into it.
using System;

namespace Infragistics.Win
{
    public partial class EmbeddableEditorBase
    {
        private readonly Func<string> editText;

        public EmbeddableEditorBase(Func<string> editText)
        {
            this.editText = editText;
        }

        /// <summary>The text in the editor while it edits a cell; null when it edits none.</summary>
        public string CurrentEditText
        {
            get { return editText(); }
        }
    }
}
