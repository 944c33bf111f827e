/*
 * Extends the base product tree list response with error entries, each an update node carrying the
 * message for its failure.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Solbetia.Foundation.CommunicationServiceContract
{
    [DataContract]
    public class UpdatePropertyNodeResponseType : UpdatePropertyNode
    {
        [DataMember]
        public string ErrorMessage { get; set; }
    }

    [DataContract]
    public class UpdatePropertyProductTreeListResponse : BaseProductTreeListResponse
    {
        [DataMember]
        public List<UpdatePropertyNodeResponseType> ErrorList { get; set; }
    }
}
