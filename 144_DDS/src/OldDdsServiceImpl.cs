/*
 * Talks to the DDS web service through the generated DDSClient for update checks and tracking,
 * converting between the updater's DdsRequest/DdsResponse types and the service's contract types.
 * Both service calls first build a UserInfo from the request in CreateUserInfo, which fills
 * versions, enum values and machine details through small helpers that log and fall back instead
 * of throwing. Update answers pass through ConvertToDdsResponse, which turns each UpdateData array
 * into an UpdatePackage list and classifies each package as delta or full by its URL. Each service
 * call first assigns the proxy given to the constructor to the process-wide
 * WebRequest.DefaultWebProxy. Registration validation is handed to DdsServiceImpl, and CR lookup
 * returns an empty response.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;

using DDS;
using DDS.DdsService;
using log4net;

using Contract;

using DdsResponse = UpdaterServiceSetting.DdsResponse;
using UpdatePackage = UpdaterServiceSetting.UpdatePackage;
using DdsRequest = UpdaterServiceSetting.DdsRequest;
using ClientParams = UpdaterServiceSetting.ClientParams;
using UrlData = UpdaterServiceSetting.UrlData;
using ApplicationType = UpdaterServiceSetting.ApplicationType;
using UpdateType = UpdaterServiceSetting.UpdateType;

#endregion

// ReSharper disable once CheckNamespace
namespace DDS
{
    /// <summary>
    /// Provides implementation of the old method of communicating 
    /// with the DDS server.
    /// </summary>
    public class OldDdsServiceImpl : IDds
    {
        #region Ctor

        public OldDdsServiceImpl(IWebProxy proxy)
        {
            // The proxy is kept here and written to the static WebRequest.DefaultWebProxy on every
            // service call, so after a call it applies to every WebRequest in the process, not
            // only to this instance's.
            _proxy = proxy;
        }

        #endregion

        #region Public Methods

        [SuppressMessage("Microsoft.Exceptions", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public DdsResponse GetUpdateResponse(DdsRequest ddsRequest)
        {
            // Stays null unless conversion succeeds or the 407 branch fills in a message, so
            // callers get null both for a null service answer and for any other failure.
            DdsResponse result = null;
            try
            {
                var webScvClient = new DDSClient();
                WebRequest.DefaultWebProxy = _proxy;

                // send request to the service
                var userInfo = CreateUserInfo(ddsRequest);
                // The log text comes from UserInfo.ToString, which lists each public property by
                // reflection, prints Password as "******" and skips ExtensionData; a null userInfo
                // from a failed CreateUserInfo formats as an empty string.
                _log.InfoFormat("Sent user info: {0}", userInfo);

                DDSUpdatesInfo updates;
                webScvClient.GetUpdatesInfo(out updates, userInfo);

                // A null answer is treated like a failure and yields null, which differs from a
                // response that carries a ServerErrorCode.
                if (updates == null)
                {
                    _log.ErrorFormat("Got null update object from DDS.");
                    return null;
                }

                // build response object
                result = ConvertToDdsResponse(updates);
            }
            catch (Exception ex)
            {
                // A proxy authentication failure is recognized only by the status text inside the
                // exception message, matched without regard to case; a message worded differently
                // falls to the generic branch and the method returns null.
                if (ex.Message.IndexOf("(407) Proxy Authentication Required", StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    _log.ErrorFormat("Proxy authentication problem. <Message = {0}>", ex.Message);
                    // This is the only failure that yields a non-null response, with just
                    // ServerMessage set so the caller has text to show the user.
                    result = new DdsResponse { ServerMessage = "Proxy authentication error - please check you have entered a valid user name and password." };
                }
                else
                {
                    _log.ErrorFormat("Failed to get DDS response. <Reason = {0}>", DdsServiceImpl.GetaAllExceptionMessages(ex));
                }
            }

            return result;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the argument for the service call.
        /// </summary>
        [SuppressMessage("Microsoft.Exceptions", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private UserInfo CreateUserInfo(DdsRequest ddsRequest)
        {
            try
            {
                DbType dbType;

                // On a failed parse TryParse leaves dbType at the enum's zero value, and that
                // value is still sent; the method only logs and carries on.
                if (!Enum.TryParse(ddsRequest.ClientParameters.DatabaseType, true, out dbType))
                {
                    _log.ErrorFormat("Failed to parse DB type. <DbTypeStr = {0}>", ddsRequest.ClientParameters.DatabaseType);
                }

                // A null anywhere along the chains read here, such as ClientParameters, RegInfo,
                // Versions or InstalledVersions, throws inside this initializer and is caught
                // below, so the method returns null rather than a partly filled object.
                var userInfo = new UserInfo
                {
                    Username = ddsRequest.ClientParameters.RegInfo.UserName,
                    Password = ddsRequest.ClientParameters.RegInfo.Password,
                    SerialNumber = ddsRequest.ClientParameters.RegInfo.SerialNumber,

                    UpdaterVersion = ParseVersion(ddsRequest.UpdaterVersion),
                    DesignXpertVersion = ParseVersion(ddsRequest.ClientParameters.Versions.SoftwareVersion),
                    ContentDbVersion = ParseVersion(ddsRequest.ClientParameters.Versions.DBVersion),
                    ContentFilesVersion = ParseVersion(ddsRequest.ClientParameters.Versions.FileVersion),

                    Runtime = ddsRequest.ClientParameters.RuntimeId,
                    DatabaseType = dbType,
                    UserMode = ParseUserMode(ddsRequest.UserMode),
                    MachineInformation = GetMachineInformation(ddsRequest.ClientParameters),
                    DesignXpertLastLaunch = ddsRequest.ClientParameters.ClientLastLaunchTime,
                    ApplicationType = TranslateAppType(ddsRequest.ClientParameters.AppType),

                    InstalledDesignXpertVersion = ParseVersion(ddsRequest.InstalledVersions.SoftwareVersion),
                    InstalledContentDbVersion = ParseVersion(ddsRequest.InstalledVersions.DBVersion),
                    InstalledContentFilesVersion = ParseVersion(ddsRequest.InstalledVersions.FileVersion)
                };

                return userInfo;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Failed to build UserInfo object. <DdsRequest = {0}> <Exception = {1}>", ddsRequest, ex);
            }

            return null;
        }

        /// <summary>
        /// Translate application type between the representation in the DDS setting to the one in DDS service.
        /// </summary>
        private AppType TranslateAppType(UpdaterServiceSetting.ApplicationType clientAppType)
        {
            // Only DesignXpert and SalesXpertPlus have a counterpart; any other client value is
            // logged and sent as AppType.None.
            AppType result = AppType.None;
            switch (clientAppType)
            {
                case UpdaterServiceSetting.ApplicationType.DesignXpert:
                    result = AppType.DesignXpert;
                    break;
                case UpdaterServiceSetting.ApplicationType.SalesXpertPlus:
                    result = AppType.SalesXpertPlus;
                    break;
                default:
                    _log.ErrorFormat("client ApplicationType is not defined. <ClientApplicationType = {0}>", clientAppType);
                    break;
            }

            return result;
        }

        [SuppressMessage("Microsoft.Exceptions", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private static DdsService.MachineInfo GetMachineInformation(ClientParams request)
        {
            try
            {
                _log.DebugFormat("MachineInfo: <MachineId = {0}> <OSVersion = {1}> <OSIs64Bit = {2}> <OSName = {3}>",
                                 request.ComputerId, Environment.OSVersion.Version,
                                 Environment.Is64BitOperatingSystem, Environment.OSVersion.VersionString);
                // The OS details come from the environment of the running process, not from the
                // request; only the machine id is taken from ClientParams.
                var machineInfo = new DdsService.MachineInfo
                {
                    MachineId = request.ComputerId,
                    OSVersion = Environment.OSVersion.Version,
                    OSIs64Bit = Environment.Is64BitOperatingSystem,
                    OSName = Environment.OSVersion.VersionString
                };

                return machineInfo;
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Failed to get MachineInfo. <Exception = {0}>", ex);
            }

            // Reached when building fails, for example when request is null and ComputerId cannot
            // be read, so the UserInfo is then sent without MachineInformation.
            return null;
        }

        /// <summary>
        /// Parse <see cref="UserMode"/> from string and also add <see cref="UserMode.Beta"/> flag 
        /// if the BetaMode.txt file exist.
        /// </summary>
        private static UserMode ParseUserMode(string userModeStr)
        {
            UserMode result;

            // Parsing ignores case, so "production" and "Production" give the same value; an
            // unknown string such as "test" is logged and replaced by Production.
            if (!Enum.TryParse(userModeStr, true, out result))
            {
                _log.ErrorFormat("Failed to parse user mode. Assuming production. <userModeStr = {0}>", userModeStr);
                result = UserMode.Production;
            }

            // validate if this user is a beta user from the BetaMode.txt file
            string betaFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BetaMode.txt");
            // Only the presence of the file in the application base directory matters; its content
            // is not read. Beta is added on top of the parsed mode, so "Production" with the file
            // present gives Production | Beta.
            if (File.Exists(betaFilePath))
            {
                result |= UserMode.Beta;
            }

            return result;
        }

        /// <summary>
        /// Parse Version type from string.
        /// </summary>
        private static Version ParseVersion(string versionStr)
        {
            Version result;
            if (!Version.TryParse(versionStr, out result))
            {
                _log.WarnFormat("Failed to parse version from string. Returning null. <StrVer = {0}>", versionStr);
            }

            return result;
        }

        public bool SendTrackingInformation(DdsRequest ddsRequest,
                                            string name,
                                            string data,
                                            int version)
        {
            // Stays false when any step throws; otherwise it holds whatever the service returns.
            bool result = false; 

            try
            {
                var webScvClient = new DDSClient();
                WebRequest.DefaultWebProxy = _proxy;

                // send request to the service
                var userInfo = CreateUserInfo(ddsRequest);
                _log.DebugFormat("Sent statistics data: <Version = {0}> <Name = {1}> <Data = {2}>", version, name, data);

                // userInfo is passed on as returned by CreateUserInfo, which may be null if
                // building it failed.
                result = webScvClient.SetTrackingInformation(userInfo, name, data, version);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Failed to send tracking info. <Reason = {0}>", DdsServiceImpl.GetaAllExceptionMessages(ex));
            }

            return result;
        }

        /// <summary>
        /// The registration check is a plain HTTP request in both APIs, so it is the new one's.
        /// </summary>
        public RegistrationStatus ValidateUserRegistrationData(RegistrationInfo regInfo, string validateServerUrl, ref string errorMessage)
        {
            // A new DdsServiceImpl is created for each call, sharing this instance's proxy.
            return new DdsServiceImpl(_proxy).ValidateUserRegistrationData(regInfo, validateServerUrl, ref errorMessage);
        }

        /// <summary>
        /// The old service has no plugin CR packages, so the answer holds none.
        /// </summary>
        public DdsResponse GetAvailableCrsForPlugin(RegistrationInfo registrationInfo, string pluginName, string designXpertVersion)
        {
            _log.InfoFormat("The old DDS API has no CR packages. <PluginName = {0}>", pluginName);
            return new DdsResponse();
        }

        /// <summary>
        /// Checks only that the string names a UserMode, ignoring case; unlike ParseUserMode it
        /// neither logs nor looks for BetaMode.txt.
        /// </summary>
        public static bool ValidateUserMode(string userModeStr)
        {
            UserMode result;
            return Enum.TryParse(userModeStr, true, out result);
        }

        /// <summary>
        /// Converts the update response from DDS to updater format.
        /// </summary>
        private DdsResponse ConvertToDdsResponse(DDSUpdatesInfo updates)
        {
            var ddsResponse = new DdsResponse();

            // Each of the four arrays is converted on its own and a null array adds nothing, so a
            // response can carry packages of some kinds only.
            ddsResponse.UpdaterPackages.AddRange(ConvertToUpdatePackgesList(updates.UpdaterSoftware));
            ddsResponse.SoftwarePackages.AddRange(ConvertToUpdatePackgesList(updates.DesignXpertSoftware));
            ddsResponse.FilesPackages.AddRange(ConvertToUpdatePackgesList(updates.ContentFiles));
            ddsResponse.DbPackages.AddRange(ConvertToUpdatePackgesList(updates.ContentDatabase));
            ddsResponse.RuntimeId = updates.RunTimeId;
            ddsResponse.LicenseRemainingDays = updates.LicenseExpirationRemainingDays;

            // DatabaseType is only logged; it is not copied into the response.
            _log.DebugFormat("DDS Returned DatabaseType: {0}", updates.DatabaseType);

            // A validation error does not clear the package lists, so the response then carries
            // both the packages and the error code and message.
            if (updates.ValidationError != null)
            {
                _log.ErrorFormat("DDS validation error. <Code = {0}> <Message = {1}>", updates.ValidationError.Code, updates.ValidationError.Message);

                ddsResponse.ServerErrorCode = ConvertErroCode(updates);
                ddsResponse.ServerMessage = updates.ValidationError.Message;
            }

            return ddsResponse;
        }

        /// <summary>
        /// Convert the error code from the request object to the one in the UpdaterServiceSetting library.
        /// Since they are the same now, we don't do any conversion.
        /// </summary>
        private static DdsResponse.ErrorCode ConvertErroCode(DDSUpdatesInfo updates)
        {
            // Requires a non-null ValidationError, which the caller checks first. The cast carries
            // the numeric value over, so both enums must keep matching numbers: a service code of
            // 3 becomes whichever DdsResponse.ErrorCode has value 3, or an unnamed 3 if none does.
            return (DdsResponse.ErrorCode)updates.ValidationError.Code;
        }

        private List<UpdatePackage> ConvertToUpdatePackgesList(UpdateData[] updateDataArr)
        {
            var result = new List<UpdatePackage>();

            // Null and empty input both return an empty list, never null, so the AddRange calls
            // need no check.
            if (updateDataArr == null || !updateDataArr.Any())
            {
                // nothing to do
                return result;
            }

            foreach (var updateData in updateDataArr)
            {
                // Each UpdateData becomes one package, in input order, with a single download
                // location built from its Url and Hash; the version text is ToVersion.ToString(),
                // e.g. "3.2.1".
                var updatePackage = new UpdatePackage(ExtractUpdateType(updateData), updateData.ToVersion.ToString(),
                                                      new List<UrlData> { new UrlData(updateData.Url, updateData.Hash) });
                
                result.Add(updatePackage);
            }

            return result;
        }

        private static UpdateType ExtractUpdateType(UpdateData updateData)
        {
            // A URL ending in "-P1-<word>.Zip" or "-Updater.Zip", in any case, is a patch (delta);
            // anything else is treated as a full package. The unescaped dot matches any character,
            // so "-UpdaterXZip" also counts as a patch.
            const string pattern = @"(-P1-\w+.Zip)|(-Updater.Zip)";
            // For example ".../Content-P1-Files.zip" matches (\w+ takes "Files") and gives Delta,
            // while ".../Content.zip" matches neither part and gives Full.
            if (Regex.Match(updateData.Url, pattern, RegexOptions.IgnoreCase).Success)
            {
                return UpdateType.Delta;
            }
            else
            {
                return UpdateType.Full;
            }
        }

        #endregion

        #region Data Members

        /// <summary>
        /// One logger shared by all instances, named after this class.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set once in the constructor and reused for every call, including the DdsServiceImpl used
        /// for registration checks.
        /// </summary>
        private readonly IWebProxy _proxy;

        #endregion
    }
}
