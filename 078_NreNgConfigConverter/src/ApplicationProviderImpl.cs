/*
 * Exposes application settings, user profile data, service details and database parameters through
 * the IApplicationProvider interface by forwarding each member to the static helpers
 * ApplicationUtils, ProfileService or Device. Values are fetched each time a member is read, since
 * this class stores nothing.
 */
namespace NreNgConfigConverter
{
    using BeldeTia.Contract;
    using CCWMediator;
    using BribeTia;
    using NreAPI;
    using Solbetia.Foundation.Configurator.EnvelopProviders;

    internal class ApplicationProviderImpl : IApplicationProvider
    {
        public bool IsAutoApplyServiceForValidationChecked => ApplicationUtils.GetIsCCWAutoAttachServicesChecked();

        public int ValidationErrorLevels => ApplicationUtils.GetCCWErrorLevel();

        /// <summary>
        /// ProfileService is called again on every read, using the default config set request
        /// parameter.
        /// </summary>
        public UserProfileResponse Response => ProfileService.GetUserProfile(ParamsExplorer.GetDefaultConfigSetRequestParam());

        public bool IsMTMode => ApplicationUtils.IsMT();

        public GetServiceDetailsResult ServiceDetailsIfLoaded
        {
            get
            {
                // In MT mode no service details are fetched and callers get null.
                if (this.IsMTMode)
                {
                    return null;
                }
                else
                {
                    return ProfileService.ProvideGetServiceDetailsResult(ParamsExplorer.GetDefaultConfigSetRequestParam(), false);
                }
            }
        }

        public bool ServiceFilesSupported => ApplicationUtils.GetServiceFilesSupported();

        /// <summary>
        /// Both ref arguments go straight through so the helper can fill them, and its bool result
        /// is returned unchanged.
        /// </summary>
        public bool GetServicesDBParams(ref string dbFactory, ref string dbConnetionString)
        {
            return ApplicationUtils.GetServicesDBParams(ref dbFactory, ref dbConnetionString);
        }

        public void LogSQLs(string module, string sql, int time)
        {
            ApplicationUtils.LogSQLs(module, sql, time);
        }

        public bool AvoidEOL()
        {
            return ApplicationUtils.AvoidEOL();
        }

        /// <summary>
        /// Yields null when EngineVariable is null or when the value stored under this key is not
        /// an IExternalServiceDataProvider.
        /// </summary>
        public IExternalServiceDataProvider ExternalServiceDataProvider => Device.EngineVariable?[".CiscoExternalServiceDataProvider"] as IExternalServiceDataProvider;

        public bool DisableSpares => ApplicationUtils.DisableSparesInCCWConfigWindow();
    }
}
