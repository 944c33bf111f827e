using Solbetia.DXHubDAL.Model;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Web.Configuration;
using System.Web;

using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using Solbetia.Encryption;

using System.Xml.Serialization;
using ZenraFen;
using System.Xml.XPath;

namespace Solbetia.DXHubDAL {
    /// <summary>
    /// HubConfiguration
    /// </summary>
    internal enum HubConfigurationValue {
        /// <summary>
        /// Each member has an explicit number, so the values stay fixed when members are added or
        /// reordered; keep them unique.
        /// </summary>
        HubTakePriceInfo = 0,
        /// <summary>
        /// Values run from 0 to 59 without gaps; the next new member would take 60.
        /// </summary>
        MaxDevicesToUploadToHub = 1,
        /// <summary>
        /// The member name is spelled as it stands; renaming it changes its string form wherever
        /// the name is used as text.
        /// </summary>
        MaxHubDevicesMesage = 2,
        /// <summary>
        /// HubServerIdAttribute
        /// </summary>
        HubServerIdAttribute = 3,
        /// <summary>
        /// uploadhubserverid
        /// </summary>
        UploadHubServerId = 4,
        /// <summary>
        /// authorizationleasetime
        /// </summary>
        AuthorizationLeaseTime = 5,
        /// <summary>
        /// Nothing here states the unit of this value; check how it is read before changing its
        /// meaning.
        /// </summary>
        TimeOut = 6,
        HubServerName = 7,
        /// <summary>
        /// Members from here to HubCanOpenNdr sit between endpoint-style and permission-style
        /// entries; the numbers, not the grouping, identify them.
        /// </summary>
        HubCanShareProject = 8,
        /// <summary>
        /// hubCanModify
        /// </summary>
        HubCanModify = 9,
        /// <summary>
        /// hubProjectDownload
        /// </summary>
        HubProjectDownload = 10,
        /// <summary>
        /// Members are addressed by value as well as by name, so an existing number must never be
        /// reused for another setting.
        /// </summary>
        HubGetProject = 11,
        HubUploadProject = 12,
        HubGetVendorPriceLists = 13,
        HubProjectsStandAlone = 14,
        /// <summary>
        /// HubProjectPermissions (15) and HubGetprojectPermissions (25) are separate members with
        /// distinct values.
        /// </summary>
        HubProjectPermissions = 15,
        HubCanOpenNdr = 16,
        /// <summary>
        /// HubTenant is a configuration entry, separate from the Tenant field carried in
        /// UserInfoType.
        /// </summary>
        HubTenant = 17,
        /// <summary>
        /// AuthorizeURL
        /// </summary>
        AuthorizeURL = 18,
        /// <summary>
        /// HubIsUploadBeingProcessed
        /// </summary>
        HubIsUploadBeingProcessed = 19,
        /// <summary>
        /// HubGetProjectWithConfigurations
        /// </summary>
        HubGetProjectWithConfigurations = 20,
        /// <summary>
        /// HubGetProjects
        /// </summary>
        HubGetProjects = 21,
        /// <summary>
        /// HubSearch
        /// </summary>
        HubSearch = 22,
        /// <summary>
        /// HubDelete
        /// </summary>
        HubDelete = 23,
        /// <summary>
        /// HubGetPreUploadProjectData
        /// </summary>
        HubGetPreUploadProjectData = 24,
        /// <summary>
        /// HubGetProjectPermissions
        /// </summary>
        HubGetprojectPermissions = 25,
        /// <summary>
        /// HubSetProjectPermissions
        /// </summary>
        HubSetProjectPermissions = 26,
        /// <summary>
        /// HubGetAllUsers
        /// </summary>
        HubGetAllUsers = 27,
        /// <summary>
        /// HubAdvansedSearch
        /// </summary>
        HubAdvansedSearch = 28,
        /// <summary>
        /// HubGetProjectDownloadScope
        /// </summary>
        HubGetProjectDownloadScope = 29,
        /// <summary>
        /// HubFinalizeProposal
        /// </summary>
        HubFinalizeProposal = 30,
        /// <summary>
        /// HubClientId
        /// </summary>
        HubClientId = 31,
        /// <summary>
        /// HubGetOpportunityInfoByProjectId
        /// </summary>
        HubGetOpportunityInfoByProjectId = 32,
        /// <summary>
        /// HubGetUsersAndGroups
        /// </summary>
        HubGetUsersAndGroups = 33,
        /// <summary>
        /// HubSupportLinks
        /// </summary>
        HubSupportLinks = 34,
        /// <summary>
        /// HubGetProjectQuoteId
        /// </summary>
        HubGetProjectQuoteId = 35,
        /// <summary>
        /// GetSupportedAnalyzerModules
        /// </summary>
        GetSupportedAnalyzerModules = 36,
        /// <summary>
        /// ExecuteBOMAnalyzer
        /// </summary>
        ExecuteBOMAnalyzer = 37,
        /// <summary>
        /// SFDetails
        /// </summary>
        SFDetails = 38,
        /// <summary>
        /// BcxAdvisorUrl
        /// </summary>
        BcxAdvisorUrl = 39,
        /// <summary>
        /// BcxAdvisorControllerUrl
        /// </summary>
        BcxAdvisorControllerUrl = 40,
        /// <summary>
        /// IsProductionEnvironment
        /// </summary>
        IsProductionEnvironment = 41,
        /// <summary>
        /// HubUploadAttachment
        /// </summary>
        HubUploadAttachment = 42,
        /// <summary>
        /// HubDownloadAttachment
        /// </summary>
        HubDownloadAttachment = 43,
        /// <summary>
        /// HubGetAttachments
        /// </summary>
        HubGetAttachments = 44,
        /// <summary>
        /// HubGetAttachment
        /// </summary>
        HubGetAttachment = 45,
        /// <summary>
        /// AuthorizeTokenURL
        /// </summary>
        AuthorizeTokenURL = 46,
        /// <summary>
        /// AuthRealm and AuthGrantType keep their numbers between AuthorizeTokenURL (46) and
        /// AuthScope (49).
        /// </summary>
        AuthRealm = 47,
        /// <summary>
        /// The enum is internal, so only code in this assembly can refer to these members.
        /// </summary>
        AuthGrantType = 48,
        /// <summary>
        /// AuthScope
        /// </summary>
        AuthScope = 49,
        /// <summary>
        /// AuthAud
        /// </summary>
        AuthAud = 50,
        /// <summary>
        /// SupportAuthTokenForAll
        /// </summary>
        SupportAuthTokenForAll = 51,
        /// <summary>
        /// DefaultExchangeRateMode
        /// </summary>
        DefaultExchangeRateMode = 52,
        /// <summary>
        /// DefaultForwarType
        /// </summary>
        DefaultForwarType = 53,
        /// <summary>
        /// DefaultReportCurrencyId
        /// </summary>
        DefaultReportCurrencyId = 54,
        /// <summary>
        /// ExchangeRateServiceBaseUrl
        /// </summary>
        ExchangeRateServiceBaseUrl = 55,
        /// <summary>
        /// BcxAdvisorUrlPostfix
        /// </summary>
        BcxAdvisorUrlPostfix = 56,
        /// <summary>
        /// UseOriginalTokenForBOMAnalyzer
        /// </summary>
        UseOriginalTokenForBOMAnalyzer = 57,
        /// <summary>
        /// ExecuteBomAnalyzerFileResult
        /// </summary>
        ExecuteBomAnalyzerFileResult = 58,
        /// <summary>
        /// IgnoreBOMAnylyserFileProfiles
        /// </summary>
        IgnoreBOMAnylyserFileProfiles = 59
    }
}
