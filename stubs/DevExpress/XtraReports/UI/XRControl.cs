// Stands in for DevExpress.XtraReports.UI.XRControl (the report object model's control): its name and text, its
// parent and child controls, its styles, formatting rules, expression bindings and legacy data bindings, as 063
// (DevExpress.Xpf.Reports.UserDesigner) reads and writes them.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.XtraReports.UI
{
    public class XRControl
    {
        public XRControl()
        {
            Controls = new XRControlCollection<XRControl>(this);
            Styles = new XRControlStyles();
            FormattingRules = new Collection<FormattingRule>();
            ExpressionBindings = new ExpressionBindingCollection();
            DataBindings = new XRBindingCollection();
        }

        public string Name { get; set; }

        public virtual string Text { get; set; }

        [Browsable(false)]
        public XRControl Parent { get; internal set; }

        [Browsable(false)]
        public XRControlCollection<XRControl> Controls { get; private set; }

        /// <summary>The nearest report (the report itself or a detail report band) that holds this control.</summary>
        [Browsable(false)]
        public XtraReportBase Report
        {
            get
            {
                for (XRControl c = this; c != null; c = c.Parent)
                {
                    if (c is XtraReportBase) return (XtraReportBase)c;
                }
                return null;
            }
        }

        public XRControlStyles Styles { get; private set; }

        public Collection<FormattingRule> FormattingRules { get; private set; }

        [Browsable(false)]
        public ExpressionBindingCollection ExpressionBindings { get; private set; }

        [Browsable(false)]
        public XRBindingCollection DataBindings { get; private set; }

        /// <summary>Child controls of the collection this control keeps them in (a table its rows, a row its cells).</summary>
        protected internal virtual IEnumerable<XRControl> ChildControls
        {
            get { return Controls; }
        }

        /// <summary>Every control below this one, depth first, that is a T.</summary>
        public IEnumerable<T> AllControls<T>() where T : XRControl
        {
            foreach (XRControl child in ChildControls.ToArray())
            {
                if (child is T) yield return (T)child;
                foreach (T nested in child.AllControls<T>())
                    yield return nested;
            }
        }

        public class XRControlStyles
        {
            public XRControlStyle Style { get; set; }
        }
    }

    public class XRControlStyle
    {
        public string Name { get; set; }
    }

    public class FormattingRule
    {
        public string Name { get; set; }

        public string Condition { get; set; }
    }

    /// <summary>Child controls of one owner: adding a control makes the owner its parent, removing it clears that.</summary>
    public class XRControlCollection<T> : Collection<T> where T : XRControl
    {
        private readonly XRControl owner;

        public XRControlCollection(XRControl owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            if (item.Parent != null && item.Parent != owner)
                item.Parent.RemoveChild(item);
            item.Parent = owner;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            this[index].Parent = null;
            item.Parent = owner;
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (T item in this) item.Parent = null;
            base.ClearItems();
        }
    }

    internal static class XRControlTree
    {
        internal static void RemoveChild(this XRControl parent, XRControl child)
        {
            parent.Controls.Remove(child);
            var row = child as XRTableRow;
            if (row != null && parent is XRTable) ((XRTable)parent).Rows.Remove(row);
            var cell = child as XRTableCell;
            if (cell != null && parent is XRTableRow) ((XRTableRow)parent).Cells.Remove(cell);
        }
    }
}
