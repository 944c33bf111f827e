// Stand-in for Infragistics.Win.DefaultableBoolean (Infragistics Windows Forms): a boolean
// setting that may also be left at its default.
namespace Infragistics.Win
{
    public enum DefaultableBoolean
    {
        Default = 0,
        True = 1,
        False = 2
    }
}
