/*
 * Retrieves a user's profile through a SOAP client and maps it into a UserProfileResponse, filling
 * in the description of the default service program from a shared mapping. GetUserProfile makes a
 * blocking call and reports failures through the response's Error, not by throwing.
 * GetPriceListXML and Is2Tier build on it, so each makes a fresh call. A static AsyncInvoker,
 * created by StartAsyncInvoker and dropped by StopAsyncInvoker, lets GetUserProfileAsync hand back
 * a held result by user name without building a client.
 */
using BeldeTia.Contract;
using BeldeTia.OAGI1;
using Elterix.Communication.Helpers;
using System;

namespace BeldeTia.Services
{
    public class UserProfileOAGI
    {
        #region Private Members

        /// <summary>
        /// The asynchronous invoker.
        /// </summary>
        private static AsyncInvoker<GetCustomerPartyMasterType, string, ShowCustomerPartyMasterType> asyncInvoker;

        #endregion

        /// <summary>
        /// Gets the user profile.
        /// </summary>
        public static Contract.UserProfileResponse GetUserProfile(ConfigSetRequestParam configSetRequestParam)
        {
            var ret = new Contract.UserProfileResponse();

            CommunicationError error = null;

            try
            {
                using (var client = CCWEngineOAGI.GenerateUserProfileClient(
                    configSetRequestParam,
                    configSetRequestParam.CallbackMethod,
                    configSetRequestParam.Logger,
                    false, configSetRequestParam.UserName, configSetRequestParam.Password, 
                    configSetRequestParam.ApplicationWebProxy))
                {
                    // Without a token no call is made; the response returns with only
                    // TokenViolated set, and because this return skips the final assignment that
                    // error is kept.
                    if (!HeaderFixerBehavior.HasToken(client))
                    {
                        // Request without Token is not valudated
                        ret.Error = new CommunicationError() { TokenViolated = true };
                        return ret;
                    }

                    var messaging = OAGIRequestHelper.CreateMessaging("NGCgetUserProfileService.cisco.com");

                    var result = ProgressInvokerEx<B2BNGCService_b2b_config_userProfilePortType, Messaging, GetCustomerPartyMasterType, ShowCustomerPartyMasterType>.Invoke(
                        configSetRequestParam.Logger,
                        configSetRequestParam.CallbackMethod,
                        client, ref messaging,
                        OAGIRequestHelper.ForUserProfile(configSetRequestParam),
                        client.b2bngcUserProfile, ref error);

                    // A null result leaves the profile fields unparsed, and Error then carries
                    // whatever the invoker put in error, which can still be null.
                    if (result != null)
                    {
                        ParseUserProfile(ret, result);
                    }
                }
            }
            catch (Exception Ex)
            {
                // An exception from client creation, the call or parsing replaces any earlier
                // error, so the caller still gets a response whose Error holds the full exception
                // text.
                error = new CommunicationError() { ErrMsg = Ex.ToString() };
            }

            ret.Error = error;
            return ret;
        }

        #region Response Processing & Parsing

        /// <summary>
        /// Parses the response.
        /// </summary>
        private static void ParseUserProfile(Contract.UserProfileResponse ret, ShowCustomerPartyMasterType ret1)
        {
            // Only the default service preferences get a description: when their
            // ServiceProgramName is a key in the mapping, the mapped text is copied in; with no
            // mapping, no name or no match the description stays as parsed.
            OAGIRequestHelper.ParseUserProfileResponse(ret1, ret);

            if (ret.DefaultServicePreferences != null)
            {
                // add programm description
                var d = ServiceProgramHelper.GetServiceMapping(null);
                if (d != null && ret.DefaultServicePreferences != null && ret.DefaultServicePreferences.ServiceProgramName != null)
                {
                    string v = null;
                    if (d.TryGetValue(ret.DefaultServicePreferences.ServiceProgramName, out v))
                    {
                        ret.DefaultServicePreferences.ServiceProgramDescription = v;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the user profile asynchronous.
        /// </summary>
        public static Contract.UserProfileResponse GetUserProfileAsync(ConfigSetRequestParam configSetRequestParam)
        {
            if (asyncInvoker == null)
                return null;

            var r = asyncInvoker.GetObject(configSetRequestParam.UserName);
            if (r == null)
                return null;

            var ret = new Contract.UserProfileResponse();
            ParseUserProfile(ret, r);
            return ret;
        }

        /// <summary>
        /// Starts the asynchronous invoker.
        /// </summary>
        public static void StartAsyncInvoker(ConfigSetRequestParam configSetRequestParam)
        {
            if (asyncInvoker == null)
            {
                // Built once and with no container argument, unlike the service details invoker;
                // later calls reuse it and only invalidate this user's entry.
                asyncInvoker = new AsyncInvoker<GetCustomerPartyMasterType, string, ShowCustomerPartyMasterType>();
            }

            var req = OAGIRequestHelper.ForUserProfile(configSetRequestParam);

            // The factory builds its own client with no callback and true as the fourth argument,
            // sends the request it receives, and disposes the client afterwards; its error stays
            // local.
            asyncInvoker.Invalidate(req, configSetRequestParam.UserName, (req1) =>
            {
                using (var client = CCWEngineOAGI.GenerateUserProfileClient(
                    configSetRequestParam,
                    null,
                    configSetRequestParam.Logger,
                    true, configSetRequestParam.UserName, configSetRequestParam.Password,
                    configSetRequestParam.ApplicationWebProxy))
                {
                    var messaging = OAGIRequestHelper.CreateMessaging("NGCgetUserProfileService.cisco.com");
                    CommunicationError tech_err = null;

                    return ProgressInvokerEx<B2BNGCService_b2b_config_userProfilePortType, Messaging, GetCustomerPartyMasterType, ShowCustomerPartyMasterType>.Invoke(
                        configSetRequestParam.Logger,
                        null,
                        client, ref messaging,
                        req1,
                        client.b2bngcUserProfile, ref tech_err);
                }

            });
        }

        /// <summary>
        /// Stops the asynchronous invoker.
        /// </summary>
        public static void StopAsyncInvoker()
        {
            if (asyncInvoker != null)
            {
                // Only drops the reference; GetUserProfileAsync returns null until
                // StartAsyncInvoker runs again.
                asyncInvoker = null;
            }
        }

        public static bool GetPriceListXML(ConfigSetRequestParam configSetRequestParam, string filePath)
        {
            // Each call makes a full profile request; false when no price lists were parsed,
            // otherwise whatever StorePriceListInXMLFile reports for filePath.
            var r = GetUserProfile(configSetRequestParam);

            if (r == null)
                return false;

            if (r.PriceLists == null)
                return false;

            return r.PriceLists.StorePriceListInXMLFile(filePath);
        }

        public static bool Is2Tier(ConfigSetRequestParam configSetRequestParam)
        {
            var r = GetUserProfile(configSetRequestParam);
            if (r == null)
            {
                return false;
            }

            // Exact string comparison, so only an AccessLevel of "1" gives true and any other
            // value, null included, gives false.
            return r.AccessLevel == "1";
        }

        #endregion
    }
}
