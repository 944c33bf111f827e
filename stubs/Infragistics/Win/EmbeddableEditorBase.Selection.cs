// Stand-in for Infragistics.Win.EmbeddableEditorBase (Infragistics Windows Forms): the selection in the text box
// a cell is edited with (SupportsSelectableText is false while no text box edits the cell).
using System;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public partial class EmbeddableEditorBase
    {
        /// <summary>The control that holds the editor while the cell is in edit mode, else null.</summary>
        internal Func<Control> EditHost { get; set; }

        private TextBoxBase Box
        {
            get
            {
                Control host = EditHost == null ? null : EditHost();
                return host == null ? null : host.Controls.OfType<TextBoxBase>().FirstOrDefault();
            }
        }

        public bool SupportsSelectableText
        {
            get { return Box != null; }
        }

        public int SelectionStart
        {
            get { return Box == null ? 0 : Box.SelectionStart; }
            set { if (Box != null) Box.SelectionStart = value; }
        }

        public int SelectionLength
        {
            get { return Box == null ? 0 : Box.SelectionLength; }
            set { if (Box != null) Box.SelectionLength = value; }
        }

        public int TextLength
        {
            get { return Box == null ? 0 : Box.TextLength; }
        }

        public string SelectedText
        {
            get { return Box == null ? "" : Box.SelectedText; }
            set { if (Box != null) Box.SelectedText = value; }
        }
    }
}
