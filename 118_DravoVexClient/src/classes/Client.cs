/*
 * Obtains a SAML identity token over WS-Trust and uploads a zipped folder, together with an asset
 * manifest, to a configured storage endpoint. A caller first calls GetIdentityToken with a
 * username and password. It then passes the returned token XML to UploadData, which zips the
 * folder, builds one manifest entry per selected file of a known type, and posts the package with
 * the token in the Authorization header. Endpoint URLs and the timeout come from DravoVexHelper,
 * which reads them from an XML file named in the app config. Failures come back through the ref
 * ReturnCode and message pair, mostly filled in by DravoVexErrorHandler.
 */
using DravoVex.Public.Tokens;
using Solbetia.Common.Utils;
using Solbetia.Common.Utils.Interfaces;
using DravoVex.Client.interfaces;
using RenveRix.common;
using static RenveRix.common.Consts;
using JalreTix;
using JalreTix.interfaces;
using ProxySettingHelper;
using ProxySettingHelper.Utils;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Handlers;
using System.Net.Http.Headers;
using System.ServiceModel;
using System.Text;
using Thinktecture.IdentityModel.WSTrust;


namespace DravoVex.Client.classes
{
    /// <summary>
    /// Process-wide singleton reached through Instance; the private constructor keeps callers from
    /// creating others. Its helpers are created lazily on first use, and Logger and DravoVexHelper
    /// can be replaced through their setters.
    /// </summary>
    public class Client : IClient
    {
        private Client()
        { }

        private static Client Me = null;
        private static object Lock = new object();
        public static IClient Instance
        {
            get
            {
                // The lock is taken on every read, so concurrent first callers still create a
                // single instance and every later caller gets that same object.
                lock (Lock)
                {
                    if (Me == null)
                        Me = new Client();
                    return Me;
                }
            }
        }

        /// <summary>
        /// Chooses the upload path in UploadData: true streams the zip file from disk as a
        /// multipart part next to a JSON manifest, while false reads the whole file into memory and
        /// sends it base64-encoded inside the JSON package.
        /// </summary>
        private bool SEND_DATA_STREAMING = true;

        private ILogger _logger;
        /// <summary>
        /// Falls back to the shared default logger on first read when none was assigned.
        /// </summary>
        internal ILogger Logger
        {
            get
            {
                if (_logger == null)
                    _logger = ElterixLogger.Instance.DefaultLogger;
                return _logger;
            }
            set
            {
                _logger = value;
            }
        }

        private IDravoVexHelper _dravoVexHelper;
        /// <summary>
        /// Supplies endpoint URLs and the timeout; a new DravoVexHelper is created on first read
        /// unless one was assigned before.
        /// </summary>
        internal IDravoVexHelper DravoVexHelper
        {
            get
            {
                if (_dravoVexHelper == null)
                    _dravoVexHelper = new DravoVexHelper();
                return _dravoVexHelper;
            }
            set
            {
                _dravoVexHelper = value;
            }
        }

        private IZipHelper _zipHelper;
        /// <summary>
        /// Read-only, and bound lazily to the shared zip helper instance.
        /// </summary>
        internal IZipHelper ZipHelper
        {
            get
            {
                if (_zipHelper == null)
                    _zipHelper = Solbetia.Common.Utils.ZipHelper.Instance;
                return _zipHelper;
            }
        }

        /// <summary>
        /// Returns true with xmlToken holding the issued token's XML, or false with rc and errMsg
        /// set. Only the username is logged here, never the password.
        /// </summary>
        public bool GetIdentityToken(string username, string password, ref string xmlToken, ref ReturnCode rc, ref string errMsg)
        {
            Logger.WriteInfo("Username: " + username);

            try
            {
                string identitiyEndPointUrl = "";
                // Looks up the identity service URL in the endpoint XML file; the Uri built from
                // it is the WS-Trust address the channel talks to.
                DravoVexHelper.GetEndPointUrl(DravoVexConsts.EndPointItem.Identity, ref identitiyEndPointUrl, ref errMsg, ref rc);

                var endpoint = new EndpointAddress(new Uri(identitiyEndPointUrl));

                // Empty credentials stop here before any network call, and the handler fills
                // errMsg with the localized incorrect-credentials text.
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
                {
                    rc = ReturnCode.ErrorIncorrectUsernameOrPassword;
                    DravoVexErrorHandler.Instance.ProcessError(rc, ref errMsg);
                    return false;
                }

                Thinktecture.IdentityModel.Extensions.ConsoleExtensions.ConsoleYellow(DravoVexConsts.TOKEN_IDENTITY);

                // DefaultWebProxy is static, so the proxy set here applies process-wide to
                // requests that use the default proxy, not only to this call.
                WebRequest.DefaultWebProxy = ProxySettingHelper.ProxySetting.Instance.GetProxy(ProxyType.Http);

                // Username and password travel as message credentials over a TLS transport, and
                // the exchange follows WS-Trust 1.3.
                var factory = new Microsoft.IdentityModel.Protocols.WSTrust.WSTrustChannelFactory(new UserNameWSTrustBinding(SecurityMode.TransportWithMessageCredential), endpoint);
                factory.TrustVersion = System.ServiceModel.Security.TrustVersion.WSTrust13;

                factory.Credentials.UserName.UserName = username;
                factory.Credentials.UserName.Password = password;

                string endPointRealm = string.Empty;
                // The realm becomes AppliesTo in the request below, naming the relying party the
                // token is issued for.
                DravoVexHelper.GetEndPointUrl(DravoVexConsts.EndPointItem.Realm, ref endPointRealm, ref errMsg, ref rc);

                // Asks the service to issue a bearer token, so no proof key is bound to it.
                var rst = new Microsoft.IdentityModel.Protocols.WSTrust.RequestSecurityToken()
                {
                    RequestType = "http://schemas.microsoft.com/idfx/requesttype/issue",
                    KeyType = "http://schemas.microsoft.com/idfx/keytype/bearer",
                    AppliesTo = new EndpointAddress(endPointRealm)
                };

                // The result is a generic XML token; its raw XML, not a parsed object, is what the
                // upload later sends in the Authorization header.
                var securityToken = factory.CreateChannel().Issue(rst) as GenericXmlSecurityToken;

                xmlToken = securityToken.TokenXml.OuterXml;

                ElterixLogger.Instance.DefaultLogger.WriteInfo("Identity token received");

                return true;
            }
            catch (Exception ex)
            {
                // Exception text decides the code: the handler maps rejected logins, an
                // unreachable server and proxy authentication each to its own ReturnCode.
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                DravoVexErrorHandler.Instance.ProcessError(ex, ref rc, ref errMsg);
                return false;
            }
        }

        /// <summary>
        /// Zips first, then builds the manifests and sends, and returns false as soon as a step
        /// fails. Example: a ZipFileName of C:\out\job42.zip gives the package the MetaKey job42.
        /// </summary>
        public bool UploadData(string xmlToken, UploadData data, ref ReturnCode rc, ref string errMsg)
        {
            // Times the compression step only; the duration goes to the debug log.
            DateTime start1 = DateTime.Now;
            // Zip sets rc and errMsg itself, so on failure they are passed back as it left them.
            if (!Zip(data, ref rc, ref errMsg))
                return false;

            DateTime end1 = DateTime.Now;
            TimeSpan t1 = end1 - start1;
            Logger.WriteDebug("#########  Time Processing of zip is " + t1.TotalSeconds.ToString() + " seconds");

            try
            {
                if (SEND_DATA_STREAMING == false)
                {
                    FileInfo file = new FileInfo(data.ZipFileName);
                    // Reading runs before the Exists check, so a missing file throws here and ends
                    // in the catch as ErrorUnknown.
                    byte[] fileBytes = System.IO.File.ReadAllBytes(file.FullName);
                    if (!file.Exists)
                    {
                        rc = ReturnCode.ErrorUnknown;
                        return false;
                    }

                    // A null list means manifest building threw; it logged the error but left rc
                    // and errMsg untouched, so the caller gets false with whatever values they
                    // held.
                    List<AssetManifestToken> manifests = CreateAssetManifests(data, ref rc, ref errMsg);
                    if (manifests == null)
                        return false;
                    PackageToken package = new PackageToken
                    {
                        Assets = manifests.ToArray(),
                        IsCompressed = true,
                        MetaKey = Path.GetFileNameWithoutExtension(file.Name),
                        EncodedContent = Convert.ToBase64String(fileBytes)
                    };

                    return SendData(package, xmlToken, ref rc, ref errMsg);
                }
                else
                {
                    List<AssetManifestToken> manifests = CreateAssetManifests(data, ref rc, ref errMsg);
                    if (manifests == null)
                        return false;

                    FileInfo file = new FileInfo(data.ZipFileName);
                    // EncodedContent is not set here; the bytes go as a separate multipart part,
                    // and EncodingName records the web name of the system default text encoding.
                    PackageToken package = new PackageToken
                    {
                        Assets = manifests.ToArray(),
                        IsCompressed = true,
                        MetaKey = Path.GetFileNameWithoutExtension(file.Name),
                        EncodingName = System.Text.Encoding.Default.WebName,
                    };

                    return SendDataStreaming(package, data.ZipFileName, xmlToken, ref rc, ref errMsg);
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged and errMsg is not set, so callers see ErrorUnknown with
                // no text.
                ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message);
                rc = ReturnCode.ErrorUnknown;
                return false;
            }
            finally
            {}
        }

        /// <summary>
        /// Posts a two-part multipart body, the JSON manifest named PackageManifest followed by the
        /// zip file, and blocks until the response arrives. Any 2xx status counts as success.
        /// </summary>
        private bool SendDataStreaming(PackageToken package, string zipFilePath, string xmlToken, ref ReturnCode rc, ref string errMsg)
        {
            try
            {
                // This will create read buffers of 1 kb in * size*   
                int bufferZipSize = 1024;

                var downloadChunkCompleted = new ProgressMessageHandler();

                var client = new HttpClient();
                // The token XML is sent verbatim as the credential of the IdSrvSaml authorization
                // scheme.
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("IdSrvSaml", xmlToken);

                string uploadEndPointUrl = "";
                // Here the lookup result is checked; on failure rc and errMsg are the values the
                // XML helper set.
                if (!DravoVexHelper.GetEndPointUrl(DravoVexConsts.EndPointItem.Upload, ref uploadEndPointUrl, ref errMsg, ref rc))
                    return false;

                WebRequest.DefaultWebProxy = ProxySettingHelper.ProxySetting.Instance.GetProxy(ProxyType.Http);

                // The value is read in milliseconds from the endpoint file. Its default of -1
                // becomes an infinite timeout, while any other zero or negative value makes this
                // setter throw, which the catch reports.
                client.Timeout = TimeSpan.FromMilliseconds(DravoVexHelper.GetTimeOut());

                // The stream is disposed only after the response has arrived, because the stream
                // content reads from it while the post is running.
                using (FileStream fileStream = new FileStream(zipFilePath, FileMode.Open, FileAccess.Read, FileShare.Read, bufferZipSize, true))
                {
                    //// 1. ADD  media 

                    MultipartFormDataContent multipartContent = new MultipartFormDataContent();

                    ObjectContent<PackageToken> objectContent = new ObjectContent<PackageToken>(package, new System.Net.Http.Formatting.JsonMediaTypeFormatter());
                    multipartContent.Add(objectContent, "PackageManifest");

                    StreamContent streamContent = new StreamContent(fileStream, bufferZipSize);
                    // The file part's form name is filename, and its file name is the full local
                    // path passed in.
                    multipartContent.Add(streamContent, "filename", zipFilePath); //// after PackageToken

                    // Result blocks this thread through the whole upload. A failure is wrapped in
                    // an AggregateException, so the handler sees the underlying error one level
                    // deeper.
                    HttpResponseMessage response = client.PostAsync(uploadEndPointUrl, multipartContent).Result;
                    if (response.IsSuccessStatusCode)
                    {
                        var content = response.Content.ReadAsStringAsync().Result;
                        Uri pastebinUrl = response.Headers.Location;

                        return true;
                    }
                    else
                    {
                        // The status code is logged with its reason phrase and then mapped: 401
                        // and 404 get their own codes, and anything else becomes ErrorUnknown.
                        ElterixLogger.Instance.DefaultLogger.WriteInfo(response.StatusCode.ToString() + "(" + response.ReasonPhrase.ToString() + ")");
                        DravoVexErrorHandler.Instance.ProcessError(response.StatusCode, ref rc, ref errMsg);
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                DravoVexErrorHandler.Instance.ProcessError(ex, ref rc, ref errMsg);
                return false;
            }
        }

        /// <summary>
        /// Posts the whole package as one JSON body, with the file bytes inside EncodedContent. The
        /// header, endpoint, proxy and timeout setup match the streaming path.
        /// </summary>
        private bool SendData(PackageToken package, string xmlToken, ref ReturnCode rc, ref string errMsg)
        {
            try
            {
                var client = new HttpClient();
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("IdSrvSaml", xmlToken);

                string uploadEndPointUrl = "";
                if (!DravoVexHelper.GetEndPointUrl(DravoVexConsts.EndPointItem.Upload, ref uploadEndPointUrl, ref errMsg, ref rc))
                    return false;

                WebRequest.DefaultWebProxy = ProxySettingHelper.ProxySetting.Instance.GetProxy(ProxyType.Http);

                client.Timeout = TimeSpan.FromMilliseconds(DravoVexHelper.GetTimeOut());

                // Times only the post; the duration goes to the debug log.
                DateTime start1 = DateTime.Now;
                var response = client.PostAsJsonAsync(uploadEndPointUrl, package).Result;
                DateTime end1 = DateTime.Now;
                TimeSpan t1 = end1 - start1;
                Logger.WriteDebug("#########  Time Processing of upload is " + t1.TotalSeconds.ToString() + " seconds");

                ElterixLogger.Instance.DefaultLogger.WriteInfo("SendTokenData response:" + response.ToString());

                if (response.IsSuccessStatusCode)
                {
                    Uri pastebinUrl = response.Headers.Location;
                }
                else
                {
                    ElterixLogger.Instance.DefaultLogger.WriteInfo(response.StatusCode.ToString() + "(" + response.ReasonPhrase.ToString() + ")");
                    DravoVexErrorHandler.Instance.ProcessError(response.StatusCode, ref rc, ref errMsg);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                DravoVexErrorHandler.Instance.ProcessError(ex, ref rc, ref errMsg);
                return false;
            }
        }

        /// <summary>
        /// Returns one manifest per selected file whose type maps to a known asset kind, in list
        /// order, and skips unselected and unmapped files. Any exception, including one from a null
        /// FilesToUpload, is logged and turned into null.
        /// </summary>
        private List<AssetManifestToken> CreateAssetManifests(UploadData data, ref ReturnCode rc, ref string errMsg)
        {
            try
            {
                List<AssetManifestToken> manifests = new List<AssetManifestToken>();
                foreach (var file in data.FilesToUpload)
                {
                    if (!file.IsSelected)
                        continue;

                    string tempAssetName = "";
                    AssetType assetType = GetAssetType(file.TypeFile);
                    if (assetType == AssetType.Unknown)
                        continue;

                    // MetaKey is the bare file name, so same-named files from different folders
                    // share a key.
                    tempAssetName = Path.GetFileName(file.FullPath);
                    manifests.Add(new AssetManifestToken
                    {
                        IsCompressed = tempAssetName?.ToLower().EndsWith(".npz") == true,
                        Kind = assetType,
                        MetaKey = tempAssetName,
                        Comments = file.Comment,
                    });
                }
                return manifests;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);

                return null;
            }
        }

        /// <summary>
        /// Maps the four file types one to one; any other value gives Unknown, which manifest
        /// building skips. Equals and == compare these enum values the same way.
        /// </summary>
        internal AssetType GetAssetType(UploadData.UploadFileItem.FileType type)
        {
            if (type.Equals(DravoVex.Client.classes.UploadData.UploadFileItem.FileType.Project))
                return AssetType.ProjectFile;
            else if (type.Equals(DravoVex.Client.classes.UploadData.UploadFileItem.FileType.BOM))
                return AssetType.BillOfMaterialFile;
            else if (type.Equals(DravoVex.Client.classes.UploadData.UploadFileItem.FileType.DrawingImage))
                return AssetType.DrawingImage;
            else if (type == DravoVex.Client.classes.UploadData.UploadFileItem.FileType.ReportXML)
                return AssetType.CustomerData;
            else
                return AssetType.Unknown;
        }

        /// <summary>
        /// Zips data.FolderName into data.ZipFileName, capped at data.MaxFileSize, and turns the
        /// helper's error code into rc and errMsg. On success it returns true without touching
        /// either.
        /// </summary>
        private bool Zip(UploadData data, ref ReturnCode rc, ref string errMsg)
        {
            try
            {
                // Preset so that the helper's ref argument starts from a defined value.
                Solbetia.Common.Utils.ZipHelper.ZipErrorCode errcode = Solbetia.Common.Utils.ZipHelper.ZipErrorCode.Success;
                bool result = ZipHelper.ZipFolder(data.ZipFileName, data.FolderName, data.MaxFileSize, ref errcode);
                if (!result)
                {
                    // Only the size-limit error gets its own code and a localized message. Every
                    // other zip failure, and any exception, becomes ErrorZip with a fixed text.
                    if (errcode == Solbetia.Common.Utils.ZipHelper.ZipErrorCode.ZipFileTotalSizeExceedConfigMaxFileSize)
                    {                        
                        rc = ReturnCode.ErrorZipCapacity;
                        errMsg = Helper.Instance.GetResourceKey("DRAVOVEX_FILE_SIZE_EXCEEDED_MESSAGE");
                    }
                    else
                    {
                        rc = ReturnCode.ErrorZip;
                        errMsg = "Files failed to compress.";
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                rc = ReturnCode.ErrorZip;
                errMsg = "Files failed to compress.";
                return false;
            }
        }
    }
}
