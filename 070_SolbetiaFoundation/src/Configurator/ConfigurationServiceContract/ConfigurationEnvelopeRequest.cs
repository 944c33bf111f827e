/*
 * Defines the request contracts for envelope operations. ConfigurationEnvelopeRequest adds an
 * envelope state, a target item, a quantity, a redundancy flag and a date range to BasicRequest.
 * Each subclass adds one or two members for a single operation, such as replacing, reading or
 * writing attributes, giving a context node, setting a boolean, updating several nodes or
 * overriding a price. Inherited DataMember properties are serialized along with the ones each
 * subclass declares. The two finalize requests derive from BasicRequest directly and carry only a
 * state and an initial tree.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using Solbetia.Foundation.Advisor.Infra.Contracts;

    [DataContract]
    public class ConfigurationEnvelopeRequest : BasicRequest
    {       
        [DataMember]
        public ConfigurationEnvelopState State { get; set; }

        [DataMember]
        public ItemIdentifier TargetItemID { get; set; }

        [DataMember]
        public int Quantity { get; set; }

        [DataMember]
        public bool Redundancy { get; set; }

        [DataMember]
        public DateRangeInfo DateRange { get; set; }
    }

    [DataContract]
    public class ReplaceConfigurationEnvelopeRequest : ConfigurationEnvelopeRequest
    {
        [DataMember]
        public ItemIdentifier ItemToAdd { get; set; }
    }

    [DataContract]
    public class GetAttributesConfigurationEnvelopeRequest : ConfigurationEnvelopeRequest
    {
        [DataMember]
        public List<string> AttributeNames { get; set; }
    }

    [DataContract]
    public class SetAttributesConfigurationEnvelopeRequest : ConfigurationEnvelopeRequest
    {
        [DataMember]
        public List<StringKeyValuePair> Attributes { get; set; }
    }

    /// <summary>
    /// ContextNodeID travels alongside the inherited TargetItemID, so a request names both the
    /// target and the node that gives its context.
    /// </summary>
    [DataContract]
    public class ContextBasedConfigurationEnvelopeRequest : ConfigurationEnvelopeRequest
    {
        [DataMember]
        public ItemIdentifier ContextNodeID { get; set; }
    }

    [DataContract]
    public class SetBooleanConfigPropertyValueConfigurationEnvelopeRequest : ConfigurationEnvelopeRequest
    {
        [DataMember]
        public bool Value { get; set; }
    }
    
    /// <summary>
    /// Pairs with FinalizeEnvelopeTreeItemRequest below; the two differ only in the type of
    /// InitialTree, here a ConsolidatedTreeItem.
    /// </summary>
    [DataContract]
    public class FinalizeEnvelopeRequest : BasicRequest
    {
        [DataMember]
        public ConfigurationEnvelopState State { get; set; }

        [DataMember]
        public ConsolidatedTreeItem InitialTree { get; set; }
    }

    /// <summary>
    /// This is used as request for finalize envelop service.
    /// The Envelop service itself is used with request and response of different types.
    /// </summary>
    [DataContract]
    public class FinalizeEnvelopeTreeItemRequest : BasicRequest
    {
        [DataMember]
        public ConfigurationEnvelopState State { get; set; }

        [DataMember]
        public ProductTreeItem InitialTree { get; set; }
    }

    /// <summary>
    /// One entry of a batch update, giving a target item and a quantity for that item.
    /// </summary>
    [DataContract]
    public class UpdateNode
    {
        [DataMember]
        public ItemIdentifier TargetItemID { get; set; }

        [DataMember]
        public int Quantity { get; set; }
    }

    /// <summary>
    /// Each UpdateNode carries its own target and quantity, in addition to the single TargetItemID
    /// and Quantity inherited from ConfigurationEnvelopeRequest.
    /// </summary>
    [DataContract]
    public class MultipleConfigurationRequest : ConfigurationEnvelopeRequest
    {        
        [DataMember]
        public List<UpdateNode> Nodes { get; set; }
    }

    /// <summary>
    /// Price and the ToOverride flag are sent as two independent members.
    /// </summary>
    [DataContract]
    public class OverridePriceConfigurationRequest : ConfigurationEnvelopeRequest
    {
        [DataMember]
        public decimal Price { get; set; }

        [DataMember]
        public bool ToOverride { get; set; }
    }

}
