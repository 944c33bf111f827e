// Stands in for DevExpress.Xpf.Docking's floating groups and dock events: a manager keeps its float
// groups and offers the DockItemClosed and ShowingDockHints events; a float group keeps its location
// and size, a panel whether it is closed, the hint arguments the guides a handler hid. Floating,
// docking and the guides only draw, so nothing here raises the events.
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
    }
}

namespace DevExpress.Xpf.Docking.Base
{
    public delegate void DockItemClosedEventHandler(object sender, DockItemClosedEventArgs e);

    public delegate void ShowingDockHintsEventHandler(object sender, ShowingDockHintsEventArgs e);

    public class DockItemClosedEventArgs : EventArgs
    {
    }

    public class ShowingDockHintsEventArgs : EventArgs
    {
        private readonly List<DockGuide> _hidden = new List<DockGuide>();

        public void Hide(DockGuide guide) { if (!_hidden.Contains(guide)) _hidden.Add(guide); }
    }
}
