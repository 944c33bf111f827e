using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    /// <summary>
    /// A category node whose children are whatever sequence the constructor receives.
    /// </summary>
    [DataContract]
    public class SelectionCategory : SelectionItem
    {
        public SelectionCategory(ContentCategoryID id, string name, IEnumerable<SelectionItem> children)
        {
            Name = name;
            ContentID = id;
            // The sequence is stored as passed, so AddChild works only when it is a mutable list.
            Children = children;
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
