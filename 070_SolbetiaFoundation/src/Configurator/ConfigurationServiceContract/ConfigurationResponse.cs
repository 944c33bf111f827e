/*
 * Defines the responses to configuration operations. ConfigurationResponse returns the updated
 * ConfigurationState and any messages. Its subclasses attach one other form of the result: a
 * unified tree, XML text, base64 XML text, a product tree, or a changed flag after error
 * correction. ErrorPreventionResponse, LayoutResponse and LibrarySyncResponse derive from
 * BasicResponse directly. Lists created in constructors exist only on the sending side, because
 * deserialization skips constructors.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract
{
    using System.Runtime.Serialization;
    using System.Collections.Generic;

    [DataContract]
    public class ConfigurationResponse : BasicResponse
    {        
        [DataMember]
        public ConfigurationState State { get; set; }

        [DataMember]
        public List<ConfigurationMessage> ConfigurationMessages { get; set; }
    }

    [DataContract]
    public class UnifiedConfigurationResponse : ConfigurationResponse
    {
        [DataMember]
        public UnifiedTreeItem UnifiedTree { get; set; }
    }

    [DataContract]
    public class XMLBasedConfigurationResponse : ConfigurationResponse
    {
        [DataMember]
        public string XMLData { get; set; }
    }

    /// <summary>
    /// Both XML subclasses carry their data as a plain string; this one names its payload as
    /// base64.
    /// </summary>
    [DataContract]
    public class XMLBased64ConfigurationResponse : ConfigurationResponse
    {
        [DataMember]
        public string XMLBased64Data { get; set; }
    }

    [DataContract]
    public class ProductTreeItemResponse : ConfigurationResponse
    {
        [DataMember]
        public ProductTreeItem ProductTree { get; set; }
    }

    [DataContract]
    public class ErrorPreventionResponse : BasicResponse
    {
        /// <summary>
        /// Gives a new response an empty Options list. A deserialized response gets its list only
        /// from the payload.
        /// </summary>
        public ErrorPreventionResponse()
        {
            this.Options = new List<Option>();
        }

        [DataMember]
        public List<Option> Options { get; set; }
    }
  
    [DataContract]
    public class LayoutResponse : BasicResponse
    {
        public LayoutResponse()
        {
            this.GraphicalSlots = new List<GraphicalSlotInfo>();
        }

        /// <summary>
        /// DataContractSerializer writes a byte array as base64 text in XML.
        /// </summary>
        [DataMember]
        public byte[] Image { get; set; }

        [DataMember]
        public double AspectRatio { get; set; }

        [DataMember]
        public List<GraphicalSlotInfo> GraphicalSlots { get; set; }

        /// <summary>
        /// Sent back with the image, so the caller can match the image to the view it asked for in
        /// its LayoutRequest.
        /// </summary>
        [DataMember]
        public DeviceViewID DeviceView { get; set; }
    }

    [DataContract]
    public class ErrorCorrectionResponse : ConfigurationResponse
    {
        [DataMember]
        public bool IsConfigurationChanged { get; set; }
    }

    /// <summary>
    /// Returns the sync actions as a separate list next to the updated state; ConfigurationEnvelop
    /// holds a list of the same type.
    /// </summary>
    [DataContract]
    public class LibrarySyncResponse : BasicResponse
    {
        [DataMember]
        public ConfigurationState State { get; set; }

        [DataMember]
        public List<LibrarySyncAction> LibrarySyncActions { get; set; }
    }
}
