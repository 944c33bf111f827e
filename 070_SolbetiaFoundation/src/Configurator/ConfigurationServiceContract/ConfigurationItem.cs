/*
 * Defines the message item types. ConfigurationItem supplies an Id, a reference to the original
 * item and metadata. MetaInfo holds a single root Attribute, and each Attribute can hold child
 * Attributes, so metadata forms a tree of any depth. ConfigurationMessage adds text, source items,
 * hyperlinks, a message type and error-correction data.
 */
using System;
using System.Runtime.Serialization;

namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    /// <summary>
    /// Base class of message.
    /// </summary>
    [DataContract]
    public class ConfigurationItem
    {
        /// <summary>
        /// A public field rather than a property; DataMember serializes fields too, so it is still
        /// sent.
        /// </summary>
        [DataMember]
        public string Id;

        [DataMember]
        public ItemIdentifier OriginalItem { get; set; }

        [DataMember]
        public MetaInfo Metadata { get; set; }
    }

    [DataContract]
    public class Attribute : BaseToken
    {
        /// <summary>
        /// Self-referencing list, so an Attribute is the root of a subtree; a null list and an
        /// empty list both mean no children.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<Attribute> Children;
    }

    [DataContract]
    public class MetaInfo : BaseToken
    {
        [DataMember] public Attribute Attributes { get; set; }
    }

    [DataContract]
    public class ConfigurationMessage : ConfigurationItem
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public System.Collections.Generic.List<ItemIdentifier> MessageSources { get; set; }

        [DataMember]
        public System.Collections.Generic.List<string> Hyperlinks { get; set; }

        [DataMember]
        public MessageType MessageType { get; set; }
        
        [DataMember]
        public ErrorCorrectionData ErrorCorectionInfo { get; set; }
    }
}
