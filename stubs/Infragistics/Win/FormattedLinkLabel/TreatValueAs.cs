// Stand-in for Infragistics.Win.FormattedLinkLabel.TreatValueAs (Infragistics Windows Forms): how a link editor reads the value.
namespace Infragistics.Win.FormattedLinkLabel
{
    public enum TreatValueAs
    {
        Auto,
        FormattedText,
        URL
    }
}
