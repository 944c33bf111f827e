// Stand-in for Infragistics.Win.UIElementButtonState (Infragistics Windows Forms): the state a button-like element is drawn in.
namespace Infragistics.Win
{
    public enum UIElementButtonState
    {
        Normal,
        NormalEnabled,
        MouseOver,
        StateButtonDown,
        Disabled
    }
}
