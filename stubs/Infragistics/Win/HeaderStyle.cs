// Stand-in for Infragistics.Win.HeaderStyle (Infragistics Windows Forms): the look of column headers.
namespace Infragistics.Win
{
    public enum HeaderStyle
    {
        Default,
        Standard,
        WindowsXPCommand,
        XPThemed,
        WindowsVista
    }
}
