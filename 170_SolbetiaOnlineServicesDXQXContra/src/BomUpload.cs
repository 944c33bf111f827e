/*
 * Defines a WCF message contract: the design bucket ID and an array of name/value properties
 * travel as SOAP headers, and the XML travels as a streamed body.
 */
using System;
using System.ServiceModel;
using System.IO;

namespace Solbetia.Online.Services.DXQX.Contracts.Data
{
    [MessageContract]
    public class BomUpload
    {
        [MessageHeader]
        public Guid DesignBucketID;

        [MessageHeader]
        public DesignProperty[] Properties;

        /// <summary>
        /// WCF streaming requires the Stream to be the only body member, so any extra data has to
        /// go in headers.
        /// </summary>
        [MessageBodyMember(Order = 1)]
        public Stream BomXml;
    }
}
