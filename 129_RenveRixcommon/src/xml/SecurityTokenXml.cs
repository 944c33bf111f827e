/*
 * Reads a federation proxy address and a relying party identifier from the attributes of a
 * security token element.
 */
using System.Xml;

namespace RenveRix.common.xml
{
    public class SecurityTokenXml
    {
        public string FederationServiceProxyAddress, RelyingPartyIdentifier;

        /// <summary>
        /// A null element leaves both fields null. A non-null element must carry both attributes,
        /// because each Value is read without a check.
        /// </summary>
        public SecurityTokenXml(XmlElement xSecurityToken)
        {
            if (xSecurityToken != null)
            {
                FederationServiceProxyAddress = xSecurityToken.Attributes["federationServiceProxyAddress"].Value;
                RelyingPartyIdentifier = xSecurityToken.Attributes["relyingPartyIdentifier"].Value;
            }

        }
    }
}
