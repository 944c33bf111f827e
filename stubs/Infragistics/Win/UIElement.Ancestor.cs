// Stand-in for Infragistics.Win.UIElement (Infragistics Windows Forms): the nearest element of a type that an
// element lies in.
using System;

namespace Infragistics.Win
{
    public partial class UIElement
    {
        /// <summary>This element or the nearest one it lies in that is of the type; null when none is.</summary>
        public UIElement GetAncestor(Type type)
        {
            for (UIElement e = this; e != null; e = e.Parent)
                if (type.IsInstanceOfType(e)) return e;
            return null;
        }
    }
}
