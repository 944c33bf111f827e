// Stand-in for Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor (Infragistics Windows Forms): the editor
// that shows a cell's value as a link. How the link is drawn is kept and not acted on (the stand-in grid draws
// plain text).
namespace Infragistics.Win.FormattedLinkLabel
{
    public class FormattedLinkEditor : EmbeddableEditorBase
    {
        public FormattedLinkEditor(bool enableEditing) : base(() => null)
        {
        }

        public UnderlineLink UnderlineLinks { get; set; }
        public TreatValueAs TreatValueAs { get; set; }
    }
}
