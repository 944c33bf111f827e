// Stand-in for Infragistics.Win.IUIElementDrawFilter (Infragistics Windows Forms): a filter a control
// asks, element by element, whether it draws the element itself.
namespace Infragistics.Win
{
    public interface IUIElementDrawFilter
    {
        /// <summary>The phases of the element the filter wants to see.</summary>
        DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams);

        /// <summary>True when the filter drew the phase itself and the control must not.</summary>
        bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams);
    }
}
