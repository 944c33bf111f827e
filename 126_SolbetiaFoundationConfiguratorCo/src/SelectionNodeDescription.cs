/*
 * A serializable description of one node in a selection path: its name, node type, instance ID and
 * catalog content ID. The three-argument constructor generates a new ID, and the four-argument one
 * keeps the given ID.
 */
using System;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    [DataContract]
    public class SelectionNodeDescription
    {
        public SelectionNodeDescription(string name, SelectionNodeType nodeType, Guid id, ContentItemID contentID)
        {
            Name = name;
            NodeType = nodeType;
            ID = id;
            CatalogID = contentID;
        }

        public SelectionNodeDescription(string name, SelectionNodeType nodeType, ContentItemID contentID)
        {
            Name = name;
            NodeType = nodeType;
            ID = Guid.NewGuid();
            CatalogID = contentID;
        }

        [DataMember]
        public string Name{ get; set; }

        [DataMember]
        public Guid ID{ get; set; }

        [DataMember]
        public SelectionNodeType NodeType{ get; set; }

        [DataMember]
        public ContentItemID CatalogID { get; set; }

        public override string ToString()
        {
            return Name;
        }

        public bool IsEqual(SelectionNodeDescription selectionNodeDescription)
        {
            // Only the node type and a case-sensitive name comparison decide equality, so
            // descriptions with different IDs or catalog IDs still match; a null argument throws
            // NullReferenceException.
            if (selectionNodeDescription.NodeType != NodeType || string.Compare(selectionNodeDescription.Name, Name) != 0)
                return false;
            return true;
        }
    }
}
