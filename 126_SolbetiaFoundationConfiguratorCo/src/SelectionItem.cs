/*
 * An abstract tree node carrying a name, a parent link, a configuration path and child nodes, with
 * each subclass reporting its node kind through GetNodeType. Every new instance gets a fresh
 * InstanceID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.Contract
{
    [DataContract]
    public abstract class SelectionItem
    {
        public SelectionItem()
        {
            InstanceID = Guid.NewGuid();
        }

        [DataMember]
        public string Name{ get; set; }

        /// <summary>
        /// It has no DataMember, so the data contract serializer leaves it out.
        /// </summary>
        public string Description{ get; set; }

        [DataMember]
        public Guid InstanceID{ get; set; }

        [DataMember]
        public IEnumerable<SelectionItem> Children{ get; set; }

        [DataMember]
        public SelectionItem Parent{ get; set; }

        [DataMember]
        public ConfigurationPath Path{ get; set; }

        public abstract SelectionNodeType GetNodeType();

        public void AddChild(SelectionItem child)
        {
            if (child == null)
                throw new System.ArgumentNullException("child");
            // The list is created on the first add; a Children value set from outside must be an
            // IList that accepts Add, or the add below fails.
            if (Children == null)
                Children = new List<SelectionItem>();
            (Children as IList<SelectionItem>).Add(child);
        }
    }
}
