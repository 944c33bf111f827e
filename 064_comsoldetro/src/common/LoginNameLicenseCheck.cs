/*
 * Decides whether a license is valid for the current user. It passes when the license server is
 * central, or when the licensed user is one of two fixed service-user names, or when the JVM's
 * user.name property equals the licensed user name exactly. When the check fails, the result
 * carries a localized message with the licensed user name inserted.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using ikvm.lang;

namespace com.soldetro.common
{
    public sealed class LoginNameLicenseCheck : java.lang.Object, com.soldetro.common.ILicenseChecker
    {
        public const string BadUserNameMessageKey = "TSUserNameIsLoginNameRestriction_BAD_USER_NAME_ERROR";

        public LoginNameLicenseCheck()
        {
        }

        public global::com.soldetro.licensing.TSLicenseCheckResult CheckLicense(global::com.soldetro.licensing.TSLicenseCheckData tslcd, global::com.soldetro.licensing.TSLicenseServer tsls, bool flag)
        {
            string userName = global::java.lang.System.getProperty("user.name");
            // Every '%' in the login name becomes '0' before the comparison, so a login name "a%b"
            // is compared as "a0b".
            if (userName.Contains("%"))
            {
                userName = userName.Replace('%', '0');
            }
            // The comparison uses Java string equality, so it is exact and case-sensitive.
            int matches = global::java.lang.String.instancehelper_equals(userName, tslcd.getUser().getValue()) ? 1 : 0;
            global::com.soldetro.licensing.TSLicenseCheckResult result = new global::com.soldetro.licensing.TSLicenseCheckResult();
            // The order of checks matters: the central-server and service-user cases pass before
            // the login name is looked at.
            if (tsls.isCentralServer())
            {
                result.setValid(true);
            }
            else if (global::java.lang.String.instancehelper_equals(tslcd.getUser().getValue(), "layout service user") || global::java.lang.String.instancehelper_equals(tslcd.getUser().getValue(), "analysis service user"))
            {
                result.setValid(true);
            }
            else
            {
                result.setValid(matches != 0);
                if (matches == 0)
                {
                    // The message placeholder is filled with the licensed user name, not the login
                    // name, and the message is set only on failure.
                    string message = global::com.soldetro.licensing.util.TSLicensingResourceBundleWrapper.getSystemLicensingStringSafely("TSUserNameIsLoginNameRestriction_BAD_USER_NAME_ERROR");
                    message = global::com.soldetro.licensing.util.TSLicensingUtils.replace(message, "%UserNamePlaceHolder%", tslcd.getUser().getValue());
                    result.setMessage(message);
                }
            }
            return result;
        }

        public long GetLicenseTime()
        {
            return long.MaxValue;
        }

        public override string toString()
        {
            return "Is Login Name";
        }

        public string GetLicenseName()
        {
            return "userNameIsLoginName";
        }
    }
}
