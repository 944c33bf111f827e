using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// A category node whose children are copied from the sequence the constructor receives.
    /// </summary>
    [DataContract]
    public class SelectionCategory : SelectionItem
    {
        public SelectionCategory(ContentCategoryID id, string name, IEnumerable<SelectionItem> children)
        {
            Name = name;
            ContentID = id;
            // The sequence is copied into a mutable list so that AddChild works for any source.
            Children = children != null ? new List<SelectionItem>(children) : null;
        }


        public SelectionCategory(ContentCategoryID id, string name)
        {
            Name = name;
            ContentID = id;
        }

        [DataMember]
        public ContentCategoryID ContentID{ get; set; }

        public override SelectionNodeType GetNodeType()
        {
            return SelectionNodeType.Category;
        }
    }
}
