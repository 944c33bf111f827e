// Stands in for DevExpress.Diagram.Core.Native: the selection model (the properties the selected items share, read and
// written on all of them at once), transactions that record how to undo and redo each change, snapping to the grid,
// the drag offset, and small helpers on items, rectangles, sequences and possibly-null objects.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace DevExpress.Diagram.Core.Native
{
    /// <summary>A model standing for several objects at once.</summary>
    public interface IMultiModel : INotifyPropertyChanged
    {
        IEnumerable<object> Models { get; }
    }

    /// <summary>The selected items' objects seen as one: a property is there when every object has it; it reads as the
    /// shared value (null where the objects differ) and writes to every object.</summary>
    public sealed class SelectionModel : CustomTypeDescriptor, IMultiModel
    {
        private List<object> models = new List<object>();

        public event PropertyChangedEventHandler PropertyChanged;

        public IEnumerable<object> Models
        {
            get { return models; }
        }

        public void SetModels(IEnumerable<object> newModels)
        {
            models = newModels.Where(x => x != null).ToList();
            RaisePropertyChanged(string.Empty);
        }

        internal void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            if (models.Count == 0) return PropertyDescriptorCollection.Empty;
            var perModel = models.Select(m => TypeDescriptor.GetProperties(m, attributes)).ToList();
            var shared = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor first in perModel[0])
            {
                var all = perModel.Select(c => c.Find(first.Name, false)).ToList();
                if (all.All(p => p != null && p.PropertyType == first.PropertyType))
                    shared.Add(new SharedPropertyDescriptor(this, first, all));
            }
            return new PropertyDescriptorCollection(shared.ToArray());
        }

        public override object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        private sealed class SharedPropertyDescriptor : PropertyDescriptor
        {
            private readonly SelectionModel owner;
            private readonly List<PropertyDescriptor> descriptors;

            public SharedPropertyDescriptor(SelectionModel owner, PropertyDescriptor first, List<PropertyDescriptor> descriptors) : base(first)
            {
                this.owner = owner;
                this.descriptors = descriptors;
            }

            public override Type ComponentType
            {
                get { return typeof(SelectionModel); }
            }

            public override Type PropertyType
            {
                get { return descriptors[0].PropertyType; }
            }

            public override bool IsReadOnly
            {
                get { return descriptors.Any(d => d.IsReadOnly); }
            }

            public override object GetValue(object component)
            {
                var values = owner.models.Select((m, i) => descriptors[i].GetValue(m)).ToList();
                return values.All(v => Equals(v, values[0])) ? values[0] : null;
            }

            public override void SetValue(object component, object value)
            {
                for (int i = 0; i < owner.models.Count; i++)
                    descriptors[i].SetValue(owner.models[i], value);
                owner.RaisePropertyChanged(Name);
            }

            public override bool CanResetValue(object component)
            {
                return false;
            }

            public override void ResetValue(object component)
            {
            }

            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }
        }
    }

    /// <summary>One undoable change of the diagram, made of steps that each know how to undo and redo themselves.</summary>
    public class Transaction
    {
        private readonly List<Action> undoSteps = new List<Action>();
        private readonly List<Action> redoSteps = new List<Action>();

        public Transaction(TransactionContext context)
        {
            Context = context;
        }

        public TransactionContext Context { get; private set; }

        public bool IsEmpty
        {
            get { return undoSteps.Count == 0; }
        }

        /// <summary>Applies the value; apply returns the value it replaced, which revert puts back (returning the
        /// value it replaced in turn, for redo).</summary>
        public void Execute<T>(T value, Func<T, T> apply, Func<T, T> revert)
        {
            T newValue = value;
            T oldValue = apply(newValue);
            undoSteps.Add(() => newValue = revert(oldValue));
            redoSteps.Add(() => oldValue = apply(newValue));
        }

        public void Undo()
        {
            for (int i = undoSteps.Count - 1; i >= 0; i--) undoSteps[i]();
        }

        public void Redo()
        {
            foreach (Action step in redoSteps) step();
        }
    }

    /// <summary>Where a dragged item was grabbed (Offset, from its top left) and where the pointer is (Position).</summary>
    public class OffSetData
    {
        public OffSetData(Point offset, Point position)
        {
            Offset = offset;
            Position = position;
        }

        public Point Offset { get; private set; }

        public Point Position { get; private set; }
    }

    public struct SnapResult<T>
    {
        public SnapResult(T result, bool isSnapped) : this()
        {
            Result = result;
            IsSnapped = isSnapped;
        }

        public T Result { get; private set; }

        public bool IsSnapped { get; private set; }
    }

    /// <summary>Snaps locations to a grid of the given step (no snapping when the step is 0).</summary>
    public class SnapInfo
    {
        private readonly double gridStep;

        public SnapInfo(double gridStep)
        {
            this.gridStep = gridStep;
        }

        public SnapResult<Rect> SnapRectLocation(Rect rect)
        {
            if (gridStep <= 0 || rect.IsEmpty) return new SnapResult<Rect>(rect, false);
            var snapped = new Rect(Math.Round(rect.X / gridStep) * gridStep, Math.Round(rect.Y / gridStep) * gridStep, rect.Width, rect.Height);
            return new SnapResult<Rect>(snapped, true);
        }
    }

    public static class MathHelper
    {
        /// <summary>A rectangle of the size centred on the point.</summary>
        public static Rect GetCenteredRect(Point center, Size size)
        {
            return new Rect(center.X - size.Width / 2, center.Y - size.Height / 2, size.Width, size.Height);
        }
    }

    public static class DiagramExtensions
    {
        /// <summary>The item's rectangle within its owner (an unset size counts as 0).</summary>
        public static Rect Bounds(this IDiagramItem item)
        {
            return new Rect(item.Position, new Size(OrZero(item.Width), OrZero(item.Height)));
        }

        public static bool IsInDiagram(this IDiagramItem item)
        {
            return item.Owner != null;
        }

        public static Rect SetLeft(this Rect rect, double left)
        {
            return new Rect(left, rect.Top, rect.Width, rect.Height);
        }

        /// <summary>The evaluator's result for the input, or null where the input is null.</summary>
        public static TR With<TI, TR>(this TI input, Func<TI, TR> evaluator) where TI : class where TR : class
        {
            return input == null ? null : evaluator(input);
        }

        public static IEnumerable<T> Yield<T>(this T item)
        {
            yield return item;
        }

        internal static double OrZero(double value)
        {
            return double.IsNaN(value) || double.IsInfinity(value) ? 0 : value;
        }
    }
}
