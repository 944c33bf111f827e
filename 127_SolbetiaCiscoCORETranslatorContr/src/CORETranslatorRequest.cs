/*
 * Defines the request side of the translator service. A single CORETranslatorRequest carries a
 * configuration tree root, a price list id, a token, an error-check switch, an optional service
 * and a DX switch. CORETranslatorRequestCompound pairs a RequestHeader with an ordered list of
 * such requests for the compound operation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Solbetia.CiscoCORE.Translator.Contracts
{
    [DataContract]
    public class RequestHeader
    {
        /// <summary>
        /// Header members are public fields, not properties; DataMember serializes them the same
        /// way.
        /// </summary>
        [DataMember]
        public int AppID;

        [DataMember]
        public string Serial;

        [DataMember]
        public Guid SessionID;
    }

    [DataContract]
    public class CORETranslatorRequest
    {
        [DataMember]
        public ConfigTreeItem Root { get; set; }
        [DataMember]
        public int PriceListId { get; set; }
        [DataMember]
        public string Token { get; set; }
        [DataMember]
        public bool CheckConfigErrors { get; set; }
        [DataMember]
        public ServiceItem Service { get; set; }
        [DataMember]
        public bool IsDX { get; set; }
    }

    [DataContract]
    public class CORETranslatorRequestCompound
    {
        [DataMember]
        public RequestHeader Header;

        [DataMember]
        public LinkedList<CORETranslatorRequest> ContentList { get; set; }
    }
}
