// Stands in for DevExpress.Xpf.Docking's floating groups and dock events: a manager keeps its float
// groups and raises DockItemClosed when a panel is closed and ShowingDockHints before dock guides are
// shown; a float group keeps its location and size, a panel whether it is closed. Floating only draws.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using DevExpress.Xpf.Docking.Base;

namespace DevExpress.Xpf.Docking
{
    public enum DockGuide
    {
        Left,
        Right,
        Top,
        Bottom,
        Center
    }

    public class FloatGroup : LayoutGroup
    {
        public Point FloatLocation { get; set; }
        public Size FloatSize { get; set; }
    }

    public partial class LayoutPanel
    {
        public bool Closed { get; set; }
    }

    public partial class DockLayoutManager
    {
        private readonly ObservableCollection<FloatGroup> _floatGroups = new ObservableCollection<FloatGroup>();

        public ObservableCollection<FloatGroup> FloatGroups { get { return _floatGroups; } }

        public event DockItemClosedEventHandler DockItemClosed;

        public event ShowingDockHintsEventHandler ShowingDockHints;

        /// <summary>Closes the panel and tells the DockItemClosed handlers.</summary>
        public void ClosePanel(LayoutPanel panel)
        {
            panel.Closed = true;
            if (DockItemClosed != null) DockItemClosed(this, new DockItemClosedEventArgs(panel));
        }

        /// <summary>The dock guides left to show for the item after the ShowingDockHints handlers ran.</summary>
        public IEnumerable<DockGuide> GetDockHints(BaseLayoutItem item)
        {
            var e = new ShowingDockHintsEventArgs(item);
            if (ShowingDockHints != null) ShowingDockHints(this, e);
            return e.Visible;
        }
    }
}

namespace DevExpress.Xpf.Docking.Base
{
    public delegate void DockItemClosedEventHandler(object sender, DockItemClosedEventArgs e);

    public delegate void ShowingDockHintsEventHandler(object sender, ShowingDockHintsEventArgs e);

    public class DockItemClosedEventArgs : EventArgs
    {
        public DockItemClosedEventArgs(BaseLayoutItem item) { Item = item; }
        public BaseLayoutItem Item { get; private set; }
    }

    public class ShowingDockHintsEventArgs : EventArgs
    {
        private readonly List<DockGuide> _visible = new List<DockGuide>((DockGuide[])Enum.GetValues(typeof(DockGuide)));

        public ShowingDockHintsEventArgs(BaseLayoutItem item) { DraggingSource = item; }
        public BaseLayoutItem DraggingSource { get; private set; }
        public IEnumerable<DockGuide> Visible { get { return _visible; } }

        public void Hide(DockGuide guide) { _visible.Remove(guide); }
    }
}
