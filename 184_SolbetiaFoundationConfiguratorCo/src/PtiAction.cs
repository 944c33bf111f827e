/*
 * Records describing one change to a product tree item. The base class holds the ActionType, and
 * each subclass adds the ids or content that kind of change needs: a branch to add, an item to
 * delete, property changes, an attribute, or a location.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    public class PtiAction
    {
        public PtiActionType ActionType { get; set; }
    }

    /// <summary>
    /// Has no access modifier, so unlike the other action types it is internal to its assembly.
    /// </summary>
    class PtiActionAddBranch : PtiAction
    {
        public System.Guid? ParentPtiId { get; set; }
        public ProductTreeItem PtiToAdd { get; set; }
    }

    public class PtiActionDelete : PtiAction
    {
        public System.Guid ParentPtiId { get; set; }
        public System.Guid PtiToDelete { get; set; }
    }

    public class PtiActionUpdate : PtiAction
    {
        public System.Guid PtiId { get; set; }

        public System.Collections.Generic.Dictionary<string, object> Changes { get; set; }
    }

    public class PtiActionAttribute : PtiAction
    {
        public System.Guid PtiId { get; set; }
        public System.Guid AttributeId { get; set; }
    }

    public class PtiActionLocation : PtiAction
    {
        public System.Guid PtiId { get; set; }
    }
}
