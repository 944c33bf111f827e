/*
 * Defines what the translator returns. A CORETranslatorResponse holds the translated items,
 * service and subscription node lists, debug strings, an error and the source tree.
 * CORETranslatorResponseCompound groups such responses with a ResponseHeader carrying the overall
 * error and return code. It also holds unmatched locations and maps keyed by a path string, one to
 * a response and one to an attention message.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.CiscoCORE.Translator.Contracts
{
    [DataContract]
    public class CORETranslatorResponse
    {
        /// <summary>
        /// SyncKey is a public field rather than a property; DataContractSerializer handles both
        /// alike because of the DataMember attribute.
        /// </summary>
        [DataMember]
        public string SyncKey;

        [DataMember]
        public LinkedList<ConfigCoreItem> Items { get; set; }

        [DataMember]
        public string DebugSelections { get; set; }
        [DataMember]
        public string DebugOptionTree { get; set; }
        [DataMember]
        public TranslatorError Error { get; set; }
        [DataMember]
        public LinkedList<ServiceItemNode> ServiceNodesList { get; set; }
        [DataMember]
        public LinkedList<ServiceItemNode> DateAlignedSubscriptionNodesList { get; set; }
        [DataMember]
        public bool HasConfigErrors { get; set; }

        [DataMember]
        public bool HasConfigErrorsSpecified { get; set; }

        /// <summary>
        /// Source carries a ConfigTreeItem back to the caller, the same type the request uses for
        /// its Root.
        /// </summary>
        [DataMember]
        public ConfigTreeItem Source { 
            get; 
            set; 
        }

        /// <summary>
        /// StandAloneServiceItem derives from ServiceItem and adds a quantity.
        /// </summary>
        [DataMember]
        public StandAloneServiceItem Service { get; set; }

        [DataMember]
        public bool OverridedByAlterCommunicator { get; set; }
    }

    [DataContract]
    public class ResponseHeader
    {
        [DataMember]
        public TranslatorError Error { get; set; }

        [DataMember]
        public TranslatorServiceReturnCode ReturnCode { get; set; }

    }

    [DataContract]
    public class CORETranslatorResponseCompound
    {
        [DataMember]
        public LinkedList<CORETranslatorResponse> ContentList { get; set; }
  
        [DataMember]
        public ResponseHeader Header { get; set; }

        [DataMember]
        public LinkedList<CCWLocationKey> UnmatchedItems { get; set; }

        /// <summary>
        /// Dictionary keys are unique, so each path string maps to at most one response, and
        /// likewise to at most one attention message below.
        /// </summary>
        [DataMember]
        public Dictionary<string, CORETranslatorResponse> PathToResponseMap { get; set; }

        [DataMember]
        public Dictionary<string, string> PathToAttentionMsg { get; set; }

    }

}
