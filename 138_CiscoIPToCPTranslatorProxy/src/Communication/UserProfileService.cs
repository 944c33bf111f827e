using BeldeTia;
using BeldeTia.Services;
using CiscoIPToCPTranslatorProxy.ConfigService;

namespace CiscoIPToCPTranslatorProxy.Communication
{
    /// <summary>
    /// The user's CCW profile (price lists, bill-to sites, channel, access level) in the
    /// configuration service's terms, read through the CCW user-profile service.
    /// </summary>
    public class UserProfileService
    {
        /// <summary>The last call found no valid token for the user.</summary>
        public bool TokenViolation { get; private set; }

        public UserProfileHandlerResponse GetService(ConfigSetRequestParam param)
        {
            var profile = UserProfileOAGI.GetUserProfile(param);
            TokenViolation = profile?.Error != null && profile.Error.TokenViolated;
            UserProfileType userProfile = OAGIParser.ParseObject(profile?.ResponseObject);
            if (userProfile != null)
            {
                userProfile.ccoId = profile.CCOID;
            }
            return new UserProfileHandlerResponse(userProfile);
        }

        /// <summary>A two-tier (access level "1") user.</summary>
        public bool Is2Tier(ConfigSetRequestParam param)
        {
            return GetService(param).IsChannelType2T();
        }
    }
}
