/*
 * Extends the base product tree list request with the list of property update nodes to apply.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Solbetia.Foundation.CommunicationServiceContract
{
    [DataContract]
    public class UpdatePropertyProductTreeListRequest :BaseProductTreeListRequest
    {
        [DataMember]
        public List<UpdatePropertyNode> UpdateList { get; set; }
    }
}
