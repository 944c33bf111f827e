// Stand-in for Infragistics.Win.GradientAlignment (Infragistics Windows Forms): what a gradient is measured against.
namespace Infragistics.Win
{
    public enum GradientAlignment
    {
        Default,
        Element,
        Form,
        Container,
        Client
    }
}
