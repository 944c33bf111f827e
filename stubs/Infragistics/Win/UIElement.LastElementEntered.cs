// Stand-in for Infragistics.Win.UIElement (Infragistics Windows Forms): on a control's main element, the element the
// mouse last entered.
namespace Infragistics.Win
{
    public partial class UIElement
    {
        /// <summary>The element the mouse last entered over the control; null when none.</summary>
        public UIElement LastElementEntered { get; internal set; }

        /// <summary>Whether two elements (made anew at each hit test) are of one kind and show the same thing.</summary>
        internal static bool SameElement(UIElement a, UIElement b)
        {
            if (a == null || b == null) return a == b;
            return a.GetType() == b.GetType() && Equals(a.context, b.context);
        }
    }
}
