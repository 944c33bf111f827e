// Stands in for DevExpress.Xpf.Diagram (the WPF diagram control): items nested in items under one root, their
// positions and sizes, finding the items and the drop target under a point, placing an item, selecting items (the
// selection model shows what they share), and running changes as transactions that can be undone and redone.
// The control draws nothing of its own.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Diagram
{
    public class DiagramItem : Control, IDiagramItem
    {
        public DiagramItem()
        {
            Items = new DiagramItemCollection(this);
        }

        public DiagramItem Owner { get; internal set; }

        public DiagramItemCollection Items { get; private set; }

        public Point Position { get; set; }

        public virtual bool CanContainItems
        {
            get { return false; }
        }

        IDiagramItem IDiagramItem.Owner
        {
            get { return Owner; }
        }

        IEnumerable<IDiagramItem> IDiagramItem.NestedItems
        {
            get { return Items; }
        }

        double IDiagramItem.Width
        {
            get { return Width; }
        }

        double IDiagramItem.Height
        {
            get { return Height; }
        }
    }

    /// <summary>The item that holds a diagram's top-level items.</summary>
    public class DiagramRoot : DiagramItem
    {
        public override bool CanContainItems
        {
            get { return true; }
        }
    }

    /// <summary>The items of one owner: an item added here leaves its former owner.</summary>
    public class DiagramItemCollection : ObservableCollection<DiagramItem>
    {
        private readonly DiagramItem owner;

        public DiagramItemCollection(DiagramItem owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, DiagramItem item)
        {
            if (item.Owner != null && item.Owner != owner) item.Owner.Items.Remove(item);
            item.Owner = owner;
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, DiagramItem item)
        {
            this[index].Owner = null;
            item.Owner = owner;
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (DiagramItem item in this) item.Owner = null;
            base.ClearItems();
        }
    }

    public class DiagramControl : Control
    {
        private readonly DiagramItem root;
        private readonly List<IDiagramItem> selectedItems = new List<IDiagramItem>();
        private readonly SelectionModel selectionModel = new SelectionModel();
        private readonly Stack<Transaction> undoStack = new Stack<Transaction>();
        private readonly Stack<Transaction> redoStack = new Stack<Transaction>();

        public DiagramControl()
        {
            ZoomFactor = 1;
            GridSize = 10;
            root = CreateRootItem();
        }

        protected virtual DiagramItem CreateRootItem()
        {
            return new DiagramRoot();
        }

        public DiagramItemCollection Items
        {
            get { return root.Items; }
        }

        public IEnumerable<IDiagramItem> SelectedItems
        {
            get { return selectedItems; }
        }

        public IMultiModel SelectionModel
        {
            get { return selectionModel; }
        }

        public double ZoomFactor { get; set; }

        /// <summary>How far left of the page's edge items may be placed.</summary>
        public double LeftPadding { get; set; }

        public double GridSize { get; set; }

        public IDiagramItem RootItem()
        {
            return root;
        }

        /// <summary>A point of the control in page coordinates.</summary>
        public Point PointToDocument(Point point)
        {
            return new Point(point.X / ZoomFactor, point.Y / ZoomFactor);
        }

        /// <summary>The items under the point (page coordinates), the innermost and topmost first; not the root.</summary>
        public IEnumerable<IDiagramItem> FindItemsAtPoint(Point point)
        {
            return FindItemsAtPoint(root, new Point(), point);
        }

        private static IEnumerable<IDiagramItem> FindItemsAtPoint(IDiagramItem parent, Point origin, Point point)
        {
            foreach (IDiagramItem child in parent.NestedItems.Reverse())
            {
                var position = new Point(origin.X + child.Position.X, origin.Y + child.Position.Y);
                if (!new Rect(position, child.Bounds().Size).Contains(point)) continue;
                foreach (IDiagramItem nested in FindItemsAtPoint(child, position, point))
                    yield return nested;
                yield return child;
            }
        }

        /// <summary>The item's position in page coordinates.</summary>
        public static Point GetAbsolutePosition(IDiagramItem item)
        {
            double x = 0, y = 0;
            for (IDiagramItem i = item; i != null; i = i.Owner)
            {
                x += i.Position.X;
                y += i.Position.Y;
            }
            return new Point(x, y);
        }

        public void SelectItem(IDiagramItem item, ModifySelectionMode modifySelectionMode = ModifySelectionMode.ReplaceSelection)
        {
            if (modifySelectionMode == ModifySelectionMode.ReplaceSelection) selectedItems.Clear();
            if (item != null && !selectedItems.Contains(item)) selectedItems.Add(item);
            selectionModel.SetModels(selectedItems.Select(GetEditObject));
        }

        /// <summary>The object whose properties the selection model shows for a selected item.</summary>
        protected virtual object GetEditObject(IDiagramItem item)
        {
            return item;
        }

        /// <summary>The innermost item under the drop point that takes items, leaving out the items being dropped
        /// (and what they hold) and the ignored ones; the root when nothing else does and it takes items; else null.</summary>
        public IDiagramItem FindInsertTargetAtPoint(OffSetData offsetData, IEnumerable<IDiagramItem> items, IEnumerable<IDiagramItem> ignoredItems)
        {
            var point = new Point(offsetData.Position.X - offsetData.Offset.X, offsetData.Position.Y - offsetData.Offset.Y);
            var excluded = new HashSet<IDiagramItem>(items.Concat(ignoredItems));
            return FindItemsAtPoint(point).Concat(root.Yield<IDiagramItem>())
                .FirstOrDefault(x => x.CanContainItems && !IsWithin(x, excluded));
        }

        private static bool IsWithin(IDiagramItem item, HashSet<IDiagramItem> items)
        {
            for (IDiagramItem i = item; i != null; i = i.Owner)
            {
                if (items.Contains(i)) return true;
            }
            return false;
        }

        public SnapInfo GetSnapInfo(IEnumerable<IDiagramItem> items, Point position, bool snapEnabled, bool snapToGrid)
        {
            return new SnapInfo(snapEnabled && snapToGrid ? GridSize : 0);
        }

        /// <summary>Puts the item into the drop target under the point, at the given page rectangle, and selects it.</summary>
        public void DrawItemAtPoint(IDiagramItem item, Point point, Rect bounds)
        {
            var target = FindInsertTargetAtPoint(new OffSetData(new Point(), point), item.Yield(), item.Yield()) as DiagramItem;
            var diagramItem = item as DiagramItem;
            if (target == null || diagramItem == null) return;
            Point origin = GetAbsolutePosition(target);
            diagramItem.Position = new Point(bounds.X - origin.X, bounds.Y - origin.Y);
            if (!bounds.IsEmpty && bounds.Width > 0)
            {
                diagramItem.Width = bounds.Width;
                diagramItem.Height = bounds.Height;
            }
            target.Items.Add(diagramItem);
            SelectItem(diagramItem);
        }

        /// <summary>Runs the change as one transaction; a transaction that changed something can be undone.</summary>
        public void Execute(Action<Transaction> action, TransactionContext context)
        {
            var transaction = new Transaction(context);
            action(transaction);
            if (transaction.IsEmpty) return;
            undoStack.Push(transaction);
            redoStack.Clear();
        }

        public bool CanUndo
        {
            get { return undoStack.Count > 0; }
        }

        public bool CanRedo
        {
            get { return redoStack.Count > 0; }
        }

        public void Undo()
        {
            if (!CanUndo) return;
            Transaction transaction = undoStack.Pop();
            transaction.Undo();
            redoStack.Push(transaction);
        }

        public void Redo()
        {
            if (!CanRedo) return;
            Transaction transaction = redoStack.Pop();
            transaction.Redo();
            undoStack.Push(transaction);
        }
    }
}
