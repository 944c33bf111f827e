/*
 * Extends ECMXml so the configured target and landing-page URLs come back with a My Site redirect
 * page replaced by the user's personal site path. TargetUrl delegates to
 * SharePointUrlHelper.FixTargetUrl. LandingPageUrl repeats the same rewrite inline and passes a
 * null value through unchanged.
 */
using System;

using RenveRix.common.xml;

namespace SharePointConnector
{
    public class SharePointXml:ECMXml
    {
        public SharePointXml(String xmlPath)
            : base(xmlPath)
        {
            


        }

        public override String TargetUrl
        {
            get
            {
                return SharePointUrlHelper.FixTargetUrl(base.TargetUrl);
            }
        }


        public override string LandingPageUrl
        {
            get
            {
                string landingPageUrl = base.LandingPageUrl;
                // A missing base value is returned as null without any rewriting.
                if (landingPageUrl == null) return null;
                //some urls will be different from what is actually testing ans checking, since mysite.aspx url it not valid for such , needs to replace it to the proper sitename
                if (landingPageUrl.ToLower().EndsWith("/my/_layouts/mysite.aspx"))
                {
                    landingPageUrl = System.Text.RegularExpressions.Regex.Replace(landingPageUrl, "/my/_layouts/mysite.aspx",
                                                         "/my/personal/" + SharePointECMImpl.GetSharePointLoginName(),
                                                         System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                }
                else if (landingPageUrl.ToLower().EndsWith("/_layouts/mysite.aspx"))
                {
                    landingPageUrl = System.Text.RegularExpressions.Regex.Replace(landingPageUrl, "/_layouts/mysite.aspx",
                                                        "/personal/" + SharePointECMImpl.GetSharePointLoginName(),
                                                        System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                }
                return landingPageUrl;
            }
        }
    }
}
