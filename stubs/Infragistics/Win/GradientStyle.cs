// Stand-in for Infragistics.Win.GradientStyle (Infragistics Windows Forms): how a back colour fades into its second colour.
namespace Infragistics.Win
{
    public enum GradientStyle
    {
        Default,
        None,
        Vertical,
        Horizontal,
        BackwardDiagonal,
        ForwardDiagonal,
        Elliptical,
        Rectangular,
        Circular
    }
}
