/*
 * Base for tree-shaped model objects, each with a name, a quantity that starts at 1 and its own
 * Components list.
 */
namespace ELTERIX.Advisors.Foundation.Model
{
    public abstract class HierarchicalBaseObject : BaseObject
    {
        public BaseObjectCollection<BaseObject> Components { get; set; }
        public HierarchicalBaseObject Parent { get; set; }
        public string Name { get; set; }
        public uint Quantity { get; set; }

        public HierarchicalBaseObject() : base()
        {
            this.Quantity = 1;
            this.Components = new BaseObjectCollection<BaseObject>();
        }

        public override string ToString()
        {
            // A null Name yields "(1)", because Format prints null as empty.
            return string.Format("{0}({1})", this.Name, this.Quantity);
        }
    }
}
