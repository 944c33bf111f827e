// Stand-in for Infragistics.Win.AutoCompleteMode (Infragistics Windows Forms): how an editor completes typed text.
namespace Infragistics.Win
{
    public enum AutoCompleteMode
    {
        Default,
        None,
        Append,
        Suggest,
        SuggestAppend
    }
}
