/*
 * Event data pairing a list of layout constraint wrappers with a layout style number; only the
 * class or subclasses can change the style.
 */
using System;
using System.Collections.Generic;

namespace SynoFen
{
    public class LayoutConstraintsEventArgs : EventArgs
    {
        public LayoutConstraintsEventArgs(List<LayoutConstraint> list, int style)
        {
            constraints = list;
            layoutStyle = style;
        }

        public int layoutStyle { get; protected set; }

        public List<LayoutConstraint> constraints { get; set; }
    }
}
