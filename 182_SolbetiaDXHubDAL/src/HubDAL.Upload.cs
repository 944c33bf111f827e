using System;
using System.Net;
using System.Text;
using Solbetia.DXHubDAL.Model;

namespace Solbetia.DXHubDAL
{
    /// <summary>
    /// The members the upload queue (Solbetia.UploadManager) calls: each request signs in with the
    /// user it carries, checks the project's pre-upload status and uploads the project file.
    /// </summary>
    public partial class HubDAL
    {
        internal static IWebProxy ClientProxy { get; private set; }
        internal static Boolean HasClientProxy { get; private set; }
        private static readonly object _signInLock = new object();

        /// <summary>
        /// The proxy every later hub request of this process uses (null: no proxy), instead of the
        /// ProxySettingHelper settings.
        /// </summary>
        public void SetClientProxy(IWebProxy proxy)
        {
            ClientProxy = proxy;
            HasClientProxy = true;
        }

        /// <summary>
        /// Reads the keys of another HubDAL.config (null: the default file only) and rebuilds the
        /// server address from them.
        /// </summary>
        public void SetConfigFilePath(String configFilePath)
        {
            _favoritesPath = configFilePath;
            String favorites;
            GetHubDalConfigurationFilePath(out favorites);
            _hubDALFavoritesConfig = String.IsNullOrEmpty(favorites) ? null : System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(new System.Configuration.ExeConfigurationFileMap { ExeConfigFilename = favorites }, System.Configuration.ConfigurationUserLevel.None);
            if (_tenant != null)
            {
                _serverName = String.Format(GetHubDalConfigValue(HubConfigurationValue.HubServerName).FirstOrDefault("https://{0}.solbetia.com"), _tenant);
            }
        }

        public String GetPreUploadProjectData(string projectId, UserInfoType userInfoType)
        {
            SignIn(userInfoType);
            return GetPreUploadProjectData(projectId);
        }

        /// <summary>
        /// Uploads the request's file; the callback gets the request's ReturnData, the error if the
        /// upload failed, else the hub's answer (the upload status as JSON).
        /// </summary>
        public void UploadProjectAsync(UploadProjectRequest request, CustomUploadFileCompletedEventHandler callback)
        {
            SignIn(request.UserInfoTypeData);
            var wc = new ExtendedWebClient(_auth0, _webClientTimeout);
            wc.AddQueryString("projectId", request.ProjectId);
            wc.AddQueryString("projectName", request.ProjectName);
            wc.UploadFileCompleted += (sender, e) =>
            {
                wc.Dispose();
                callback(request.ReturnData, e.Error, e.Error == null ? Encoding.UTF8.GetString(e.Result) : null);
            };
            wc.UploadFileAsync(new Uri(GetHubUri(GetHubDalConfigValue(HubConfigurationValue.HubUploadProject).FirstOrDefault("/hub/api/projects/uploadproject"))), "POST", request.FilePath);
        }

        /// <summary>
        /// Signs in as the given user (the session's user when none is given); a refused sign-in
        /// throws UnauthorizedAccessException. One at a time, so that a second upload does not use
        /// the shared session before its server address is set.
        /// </summary>
        private void SignIn(UserInfoType userInfoType)
        {
            lock (_signInLock)
            {
                SignInUnlocked(userInfoType);
            }
        }

        private void SignInUnlocked(UserInfoType userInfoType)
        {
            if (!String.IsNullOrEmpty(userInfoType?.UserName))
            {
                if (!SetAuth0HubCredentials(userInfoType.UserName, userInfoType.Password ?? String.Empty, String.IsNullOrEmpty(userInfoType.Tenant) ? null : userInfoType.Tenant))
                {
                    throw new UnauthorizedAccessException("Hub sign-in refused for " + userInfoType.UserName);
                }
            }
            else if (!HasCredentials())
            {
                throw new UnauthorizedAccessException("No Hub user to sign in with");
            }
        }
    }
}
