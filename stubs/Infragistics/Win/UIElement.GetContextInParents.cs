// Stand-in for Infragistics.Win.UIElement (Infragistics Windows Forms): GetContext with the flag that says whether
// the elements this one lies in are searched too (false: only what this element shows).
using System;

namespace Infragistics.Win
{
    public partial class UIElement
    {
        public object GetContext(Type type, bool checkParentElementContexts)
        {
            if (checkParentElementContexts) return GetContext(type);
            return context != null && type.IsInstanceOfType(context) ? context : null;
        }
    }
}
