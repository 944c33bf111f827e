// Stand-in for Infragistics.Win.UIElement (Infragistics Windows Forms): a rectangle of a control that
// shows one thing (a cell, a header, a row), the object it shows (its context) and the element it
// lies in.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public partial class UIElement
    {
        private readonly object context;

        public UIElement(UIElement parent, Rectangle rect, object context)
        {
            Parent = parent;
            Rect = rect;
            this.context = context;
            ChildElements = new List<UIElement>();
            if (parent != null)
            {
                parent.ChildElements.Add(this);
                Control = parent.Control;
            }
        }

        public UIElement Parent { get; private set; }
        public Rectangle Rect { get; set; }
        public Control Control { get; set; }
        public List<UIElement> ChildElements { get; private set; }

        /// <summary>The part of the element not cut off by the elements it lies in.</summary>
        public Rectangle ClipRect
        {
            get { return Parent == null ? Rect : Rectangle.Intersect(Rect, Parent.ClipRect); }
        }

        /// <summary>The object of the given type this element, or one it lies in, shows; null when none.</summary>
        public virtual object GetContext(Type type)
        {
            for (UIElement e = this; e != null; e = e.Parent)
                if (e.context != null && type.IsInstanceOfType(e.context)) return e.context;
            return null;
        }

        /// <summary>The innermost element at a point of the control; null when the point is outside this one.</summary>
        public virtual UIElement ElementFromPoint(Point point)
        {
            if (!Rect.Contains(point)) return null;
            for (int i = ChildElements.Count - 1; i >= 0; i--)
            {
                UIElement found = ChildElements[i].ElementFromPoint(point);
                if (found != null) return found;
            }
            return this;
        }
    }
}
