/*
 * Defines a serializable data contract that bundles two status flags, a redirect URI string for
 * BOM uploads and a user token.
 */
using System.Runtime.Serialization;

using NF = Solbetia.Online.Foundation.Contracts.Data;

namespace Solbetia.Online.Services.DXQX.Contracts.Data
{
    [DataContract]
    public class LoginInfo
    {
        [DataMember]
        public bool IsUserActivated { get; set; }

        [DataMember]
        public bool IsClientObsolete { get; set; }

        [DataMember]
        public string BomUploadRedirectUri { get; set; }

        /// <summary>
        /// NF is the alias for the foundation data contracts namespace, which declares UserToken.
        /// </summary>
        [DataMember]
        public NF.UserToken User { get; set; }
    }
}
