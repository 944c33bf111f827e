// Stand-in for Infragistics.Win.UIElementBorderStyle (Infragistics Windows Forms): the border drawn around an element.
namespace Infragistics.Win
{
    public enum UIElementBorderStyle
    {
        Default,
        None,
        Solid,
        Dotted,
        Dashed,
        Inset,
        Raised,
        InsetSoft,
        RaisedSoft,
        Etched,
        Rounded1,
        Rounded1Etched,
        Rounded2,
        Rounded3,
        Rounded4,
        TwoColor,
        WindowsVista
    }
}
