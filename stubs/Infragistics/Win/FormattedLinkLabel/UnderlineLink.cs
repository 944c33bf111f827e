// Stand-in for Infragistics.Win.FormattedLinkLabel.UnderlineLink (Infragistics Windows Forms): when links are underlined.
namespace Infragistics.Win.FormattedLinkLabel
{
    public enum UnderlineLink
    {
        Default,
        Always,
        WhenHovered,
        Never
    }
}
