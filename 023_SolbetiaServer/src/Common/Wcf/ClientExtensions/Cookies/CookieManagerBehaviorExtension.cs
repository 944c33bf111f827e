/*
 * Makes the cookie endpoint behavior available to WCF configuration: the config system reads
 * BehaviorType and calls CreateBehavior, which returns a new CookieManagerEndpointBehavior each
 * time.
 */
using System;
using System.ServiceModel.Configuration;

namespace Solbetia.Server.Common.Wcf.ClientExtensions.Cookies
{
    public class CookieManagerBehaviorExtension : BehaviorExtensionElement
    {
        public override Type BehaviorType
        {
            get { return typeof(CookieManagerEndpointBehavior); }
        }

        protected override object CreateBehavior()
        {
            return new CookieManagerEndpointBehavior();
        }
    }
}
