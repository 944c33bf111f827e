using System.Collections.Generic;
using Solbetia.Foundation.Configurator.Contract;

namespace Solbetia.Foundation.Configurator.Engine
{
    /// <summary>
    /// One user operation as the undo and redo stacks keep it: the tree changes it made, in order,
    /// and the atomic actions reported for it.
    /// </summary>
    internal class HistoryEntry
    {
        public HistoryEntry(int stateID)
        {
            StateID = stateID;
        }

        public int StateID { get; private set; }

        public List<TreeStep> Steps = new List<TreeStep>();

        public List<AtomicAction> Actions = new List<AtomicAction>();

        public void Undo()
        {
            for (int i = Steps.Count - 1; i >= 0; i--)
                Steps[i].Undo();
        }

        public void Redo()
        {
            foreach (var step in Steps)
                step.Do();
        }
    }

    /// <summary>
    /// A change of the tree that can be made and taken back.
    /// </summary>
    internal abstract class TreeStep
    {
        public abstract void Do();
        public abstract void Undo();

        protected static void Insert(ConfigurationComponent parent, ConfigurationComponent child, int index)
        {
            parent.AddChildComponent(child);
            var children = (List<ConfigurationComponent>)parent.Children;
            children.Remove(child);
            children.Insert(index < 0 || index > children.Count ? children.Count : index, child);
        }
    }

    internal class AddStep : TreeStep
    {
        readonly ConfigurationComponent parent, child;
        readonly int index;

        public AddStep(ConfigurationComponent parent, ConfigurationComponent child, int index)
        {
            this.parent = parent;
            this.child = child;
            this.index = index;
        }

        public override void Do() { Insert(parent, child, index); }
        public override void Undo() { parent.RemoveChild(child); }
    }

    internal class RemoveStep : TreeStep
    {
        readonly ConfigurationComponent parent, child;
        readonly int index;

        public RemoveStep(ConfigurationComponent parent, ConfigurationComponent child)
        {
            this.parent = parent;
            this.child = child;
            index = ((List<ConfigurationComponent>)parent.Children).IndexOf(child);
        }

        public override void Do() { parent.RemoveChild(child); }
        public override void Undo() { Insert(parent, child, index); }
    }

    internal class QuantityStep : TreeStep
    {
        readonly ConfigurationComponent component;
        readonly int oldQuantity, newQuantity;

        public QuantityStep(ConfigurationComponent component, int newQuantity)
        {
            this.component = component;
            oldQuantity = component.Quantity;
            this.newQuantity = newQuantity;
        }

        public override void Do() { component.SetComponentQuantity(newQuantity); }
        public override void Undo() { component.SetComponentQuantity(oldQuantity); }
    }

    /// <summary>
    /// An option the session knows under a component, with the category path it is listed in
    /// (the category names between the component and the option, joined by " > ").
    /// </summary>
    internal class KnownOption
    {
        public KnownOption(ConfigurationComponent parent, string categoryPath, SelectionOption option)
        {
            Parent = parent;
            CategoryPath = categoryPath;
            Option = option;
        }

        public ConfigurationComponent Parent { get; private set; }
        public string CategoryPath { get; private set; }
        public SelectionOption Option { get; private set; }
    }
}
