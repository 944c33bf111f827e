/*
 * Supplies the user profile and technical service details for a request. It tries the result of
 * the background invokers first, and otherwise makes a synchronous call whose successful result is
 * cached. The cache is one ProfileServiceInfo held in the engine variable ".ProfileServiceInfo".
 * It is tied to the user name and password it was created for and is replaced when either changes.
 * StartAsync begins both background fetches, while Cleanup and GetPriceListXML clear the cache,
 * and GetPriceListXML also stops invokers.
 */
namespace CCWMediator
{
    using System.Linq;

    using BeldeTia;
    using BeldeTia.Contract;
    using BeldeTia.Services;
    using NreAPI;

    /// <summary>
    /// Records whether a value was ever set, so a stored null still counts as set, which a plain
    /// null check on the reference cannot tell apart.
    /// </summary>
    class ClassNullable<T> where T : class
    {
        private T val;

        private bool bHasValue = false;

        public bool HasValue
        {
            get
            {
                return this.bHasValue;
            }
        }

        public T Value
        {
            get
            {
                return this.val;
            }
        }

        public void SetValue(T val)
        {
            this.val = val;
            this.bHasValue = true;
        }
    }

    class ProfileServiceInfo
    {
        internal string UserName;
        internal string Password;

        /// <summary>
        /// Each slot stays unset until a successful result is stored. A failed call is never cached
        /// and is made again on the next lookup.
        /// </summary>
        internal ClassNullable<UserProfileResponse> userProfile = new ClassNullable<UserProfileResponse>();

        internal ClassNullable<GetServiceDetailsResult> serviceResult = new ClassNullable<GetServiceDetailsResult>();
    }

    public class ProfileService
    {
        public static void Cleanup()
        {
            Device.EngineVariable[@".ProfileServiceInfo"] = null;
        }

        public static void StartAsync(ConfigSetRequestParam param)
        {
            TechnicalServiceDetailsServiceOAGI.StartAsyncInvoker(param);
            UserProfileOAGI.StartAsyncInvoker(param);
        }

        private static ProfileServiceInfo GetProfileServiceInfo(ConfigSetRequestParam param)
        {
            ProfileServiceInfo retVal = Device.EngineVariable[@".ProfileServiceInfo"] as ProfileServiceInfo;
            // Uses ordinal string comparison, so a change to either credential discards both
            // cached results at once.
            if (retVal == null || retVal.UserName != param.UserName || retVal.Password != param.Password)
            {
                retVal = new ProfileServiceInfo();
                retVal.UserName = param.UserName;
                retVal.Password = param.Password;

                Device.EngineVariable[@".ProfileServiceInfo"] = retVal;
            }

            return retVal;
        }

        public static UserProfileResponse GetUserProfile(ConfigSetRequestParam param)
        {
            // 1. First try to go async method
            UserProfileResponse retVal = UserProfileOAGI.GetUserProfileAsync(param);
            if (retVal != null)
            {
                return retVal;
            }

            // 2. sync required
            ProfileServiceInfo currentProfile = GetProfileServiceInfo(param);
            if (currentProfile == null)
            {
                return UserProfileOAGI.GetUserProfile(param);
            }

            // Only a non-null response with no Error is cached. Otherwise the response, which may
            // be null, is returned uncached and the next call asks again.
            if (!currentProfile.userProfile.HasValue)
            {
                retVal = UserProfileOAGI.GetUserProfile(param);
                if (retVal != null && retVal.Error == null)
                {
                    currentProfile.userProfile.SetValue(retVal);
                }
            }
            else
            {
                retVal = currentProfile.userProfile.Value;
            }

            return retVal;
        }

        /// <summary>
        /// Never makes a call. It returns the background result, or else the cached profile only
        /// when it belongs to the same user name and password, and otherwise null.
        /// </summary>
        public static UserProfileResponse GetUserProfileAsyncOrCached(ConfigSetRequestParam param)
        {
            UserProfileResponse retVal = UserProfileOAGI.GetUserProfileAsync(param);
            if (retVal != null)
            {
                return retVal;
            }

            ProfileServiceInfo currentProfile = Device.EngineVariable[@".ProfileServiceInfo"] as ProfileServiceInfo;
            if (currentProfile != null && currentProfile.userProfile.HasValue && currentProfile.UserName == param.UserName
                && currentProfile.Password == param.Password)
            {
                return currentProfile.userProfile.Value;
            }

            return null;
        }

        public static void FixPriceList(ConfigSetRequestParam csp)
        {
            if (csp == null)
            {
                return;
            }

            UserProfileResponse profile = GetUserProfile(csp);
            if (profile != null && profile.PriceLists != null && csp.PriceListInfo != null)
            {
                // Replaces the request's price list with the first profile entry that has the same
                // PLID, so the request carries the profile's version of it. With no match the
                // request is left unchanged.
                var rst =
                    profile.PriceLists.Where(
                        cur =>
                        cur.PLID == csp.PriceListInfo.PLID).FirstOrDefault();
                if (rst != null)
                {
                    csp.PriceListInfo = rst;
                }
            }
        }

        public static GetServiceDetailsResult ProvideGetServiceDetailsResult(ConfigSetRequestParam param)
        {
            return ProvideGetServiceDetailsResult(param, true);
        }

        public static GetServiceDetailsResult ProvideGetServiceDetailsResult(ConfigSetRequestParam param, bool bCallAPIIfNotExists)
        {
            // 1. First try to go async method
            GetServiceDetailsResult retVal = TechnicalServiceDetailsServiceOAGI.GetObjectAssync(param);
            if (retVal != null)
            {
                return retVal;
            }

            // 2. sync required
            ProfileServiceInfo currentProfile = GetProfileServiceInfo(param);
            if (currentProfile == null)
            {
                return bCallAPIIfNotExists ? TechnicalServiceDetailsServiceOAGI.GetDetails(param) : TechnicalServiceDetailsServiceOAGI.GetObjectFromFile(param);
            }

            if (!currentProfile.serviceResult.HasValue)
            {
                // When bCallAPIIfNotExists is false and nothing is cached, the result comes from
                // GetObjectFromFile and is not stored in the cache.
                if (!bCallAPIIfNotExists)
                {
                    return TechnicalServiceDetailsServiceOAGI.GetObjectFromFile(param);
                }

                retVal = TechnicalServiceDetailsServiceOAGI.GetDetails(param);
                if (retVal != null && retVal.Error == null)
                {
                    currentProfile.serviceResult.SetValue(retVal);
                }
            }
            else
            {
                retVal = currentProfile.serviceResult.Value;
            }

            return retVal;
        }

        public static bool GetPriceListXML(
            ConfigSetRequestParam configSetRequestParam,
            string filePath,
            bool invaldateCache)
        {
            // With invaldateCache set, the whole cache is dropped and both invokers are stopped.
            // Otherwise only the cached profile is reset and its invoker stopped, and cached
            // service details are kept. Either way the previously cached profile is not reused by
            // the GetUserProfile call below.
            if (invaldateCache)
            {
                Device.EngineVariable[@".ProfileServiceInfo"] = null;

                TechnicalServiceDetailsServiceOAGI.StopAsyncInvoker();
                UserProfileOAGI.StopAsyncInvoker();
            }
            else
            {
                var profileServiceInfo = Device.EngineVariable[@".ProfileServiceInfo"] as ProfileServiceInfo;
                if (profileServiceInfo != null)
                {
                    profileServiceInfo.userProfile = new ClassNullable<UserProfileResponse>();
                }

                UserProfileOAGI.StopAsyncInvoker();
            }

            UserProfileResponse profile = GetUserProfile(configSetRequestParam);
            if (profile == null || profile.Error != null || profile.PriceLists == null)
            {
                return false;
            }

            // The service details invoker is restarted only after a usable profile was obtained.
            // On failure it stays stopped.
            if (invaldateCache)
            {
                TechnicalServiceDetailsServiceOAGI.StartAsyncInvoker(configSetRequestParam);
            }

            return profile.PriceLists.StorePriceListInXMLFile(filePath);
        }

        public static bool Is2Tier(ConfigSetRequestParam configSetRequestParam)
        {
            var profile = GetUserProfile(configSetRequestParam);
            if (profile == null)
            {
                return false;
            }

            // An access level of "1" is the only value treated as two tier, and a missing profile
            // counts as not two tier.
            return profile.AccessLevel == @"1";
        }
    }
}
