/*
 * Calls the remote service over WCF. Each call reads the service address from the system XML and
 * gets a security token from the shared token holder. It then builds a federated channel factory
 * and channel with that token, makes one request and disposes the factory. One lazily created
 * instance is shared by the whole process, and it caches the username and password of the most
 * recent Login. Every later token request uses that cached pair, so Login must come before bucket
 * or upload calls. Failures are caught, logged and returned as false or as a logged-out result,
 * with the message and return code set through QuoteXpertCRMImpl.HandleQuoteXpertError.
 */
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens;
using System.Linq;
using System.ServiceModel;
using Microsoft.IdentityModel.Protocols.WSTrust;
using Solbetia.Online.Foundation.ClientExtensions.Security;
using Solbetia.Online.Services.DXQX.Contracts.Data;
using Solbetia.Online.Services.DXQX.Contracts.Services;
using JalreTix;

namespace QuoteXpertConnector
{
    public class QuoteXpertInfra
    {
        #region VARIABLES
        /// <summary>
        /// Source of the tokens for every request; the cached credentials below are passed to it on
        /// each call.
        /// </summary>
        private QuoteXpertSecurityToken _qxSecurityToken;
        private static object _lock = new object();
        private static QuoteXpertInfra _me;
        /// <summary>
        /// Credentials of the most recent Login call. They are stored even when that login then
        /// fails.
        /// </summary>
        private string _username = "";
        private string _password = "";
        #endregion
         
        #region SINGLETON
        private QuoteXpertInfra()
        {
            _qxSecurityToken = new QuoteXpertSecurityToken();
        }

        /// <summary>
        /// The check and creation both happen under _lock, so concurrent first calls get the same
        /// instance. The lock is taken on every access, not only the first.
        /// </summary>
        public static QuoteXpertInfra Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_me != null)
                        return _me;
                    _me = new QuoteXpertInfra();
                    return _me;
                }
            }
        }
        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// GetServiceUri
        /// </summary>
        /// <param name="systemXmlPath"></param>
        /// <param name="serviceName"></param>
        /// <returns></returns>
        private string GetServiceUri( string systemXmlPath , string serviceName )
        {
            // A new XML reader is built on each call, so the file is read again for every request.
            // serviceName is a QuoteXpertServices member name.
            QuoteXpertXml qxXml = new QuoteXpertXml( systemXmlPath );

            return qxXml.GetService(serviceName).Uri;
        }

        /// <summary>
        /// GetSecurityToken
        /// </summary>
        /// <param name="sysXmlPath"></param>
        /// <param name="newTokenRequired"></param>
        /// <returns></returns>
        private SecurityToken GetSecurityToken( string sysXmlPath, bool newTokenRequired = false )
        {
            // Tokens are always requested for the cached _username and _password; no per-call
            // credentials are passed.
            return _qxSecurityToken.GetSecurityToken( _username, _password , sysXmlPath, newTokenRequired);
        }

        /// <summary>
        /// GetSecurityToken with overload
        /// </summary>
        /// <param name="sysXmlPath"></param>
        /// <returns></returns>
        private SecurityToken GetSecurityToken( string sysXmlPath)
        {
            return _qxSecurityToken.GetSecurityToken(_username, _password, sysXmlPath, false);
        }
        #endregion

        /// <summary>
        /// Login
        /// </summary>
        /// <param name="systemXmlPath"></param>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="dxVersion"></param>
        /// <returns></returns>
        public QuoteXpertCRMImpl.QuoteXpertLoginInfo Login( RenveRix.common.Context ctx , string systemXmlPath , string username , string password , string dxVersion , ref string errMsg , ref RenveRix.common.Consts.ReturnCode rc )
        {
            bool isUserConnected = false;
            // True when the username differs ignoring case, or the password differs with case; for
            // example cached "Ann" followed by "ann" with the same password gives false. It is
            // passed as newTokenRequired, so changed credentials get a new token.
            if (username.ToLower() != _username.ToLower() || password != _password) {
              isUserConnected = true;
            }
            // The cache is updated before the service call, so a failed attempt still leaves these
            // credentials in use for later tokens.
            _username = username;
            _password = password;
            
            try
            {
                LoginInfo loginInfo;
                EndpointAddress endPointAddress = new EndpointAddress(GetServiceUri(systemXmlPath, QuoteXpertCRMImpl.QuoteXpertServices.Login.ToString()));
                SecurityToken token = GetSecurityToken(systemXmlPath , isUserConnected);
                using (ChannelFactory<ILoginService> channelFactory = FederatedWCFClient<ILoginService>.CreateFactory(token, endPointAddress))
                {
                    ILoginService channel = ChannelFactoryOperations.CreateChannelWithIssuedToken(channelFactory, token);
                    // Sends the application version; the reply carries the obsolescence,
                    // activation and redirect-address values read below.
                    loginInfo = channel.Login(ctx.Application.Version);
                }

                // An obsolete client takes precedence over an inactive user. Either way the login
                // still counts as successful and only rc carries the warning. rc keeps its
                // incoming value when neither applies.
                if (loginInfo.IsClientObsolete)
                    rc = RenveRix.common.Consts.ReturnCode.WarningForceClientUpgrade;
                else if (!loginInfo.IsUserActivated)
                    rc = RenveRix.common.Consts.ReturnCode.WarningUserIsNotActive;

                ElterixLogger.Instance.DefaultLogger.WriteInfo("[QuoteXpert Adapter] - Login to QuoteXpert (username " + username + ") completed successfully. ReturnCode: " + rc.ToString());
                return new QuoteXpertCRMImpl.QuoteXpertLoginInfo(username, password, true, loginInfo.BomUploadRedirectUri);
            }
            catch(Exception ex) 
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("[QuoteXpert Adapter] - Login to QuoteXpert (username " + username + ") failed");
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);

                QuoteXpertCRMImpl.HandleQuoteXpertError(ex, ref errMsg, ref rc);
                // Failure result with empty credentials, so a later LoginSilent cannot retry with
                // them.
                return new QuoteXpertCRMImpl.QuoteXpertLoginInfo("" , "" , false , "");
            }
        }

        /// <summary>
        /// Query the current Design Bucket Id.
        /// </summary>
        /// <param name="systemXmlPath">The connector system.xml path.</param>
        /// <param name="bucketId">The requested bucket id.</param>
        /// <param name="listBuckets">The requested design buckets ids.</param>
        /// <param name="errMsg">New Erro Message.</param>
        /// <param name="rc">New RC.</param>
        /// <returns></returns>
        public bool GetDesignBuckets( string systemXmlPath , string bucketId , ref List<DesignBucket> listBuckets , ref string errMsg , ref RenveRix.common.Consts.ReturnCode rc )
        {
            // Reset first so that callers see null whenever the query fails.
            listBuckets = null;

            try 
            {
                SecurityToken token = GetSecurityToken( systemXmlPath );
                EndpointAddress endPointAddress = new EndpointAddress(GetServiceUri( systemXmlPath , QuoteXpertCRMImpl.QuoteXpertServices.DesignBuckets.ToString()));

                using (ChannelFactory<IDataService> channelFactory = FederatedWCFClient<IDataService>.CreateFactory(token, endPointAddress))
                {
                    IDataService channel = ChannelFactoryOperations.CreateChannelWithIssuedToken(channelFactory, token);
                    // An empty bucketId returns every bucket. Otherwise the full list is fetched
                    // and filtered locally by Guid. With no buckets the filter never runs and the
                    // result is an empty list, and a non-Guid id throws inside the filter and is
                    // caught below.
                    if (string.IsNullOrEmpty( bucketId ))
                        listBuckets = channel.GetDesignBuckets().ToList();
                    else
                        listBuckets = channel.GetDesignBuckets().Where( b => b.Id == System.Guid.Parse( bucketId ) ).ToList();
                }

                ElterixLogger.Instance.DefaultLogger.WriteInfo("[QuoteXpert Adapter] - Get design buckets with bucket id " + bucketId + " completed successfully");
                return true;
            }
            catch (Exception e)
            {
                // These two failures are only logged: errMsg and rc keep their incoming values and
                // false is returned. All other failures go through the shared error mapping.
                if ((e.Message == "An error occurred while processing this request.") || (e.InnerException != null && e.InnerException.Message == "Input string was not in a correct format."))
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(e);
                    return false;
                }

                QuoteXpertCRMImpl.HandleQuoteXpertError(e, ref errMsg, ref rc);
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return false;
            }
        }

        /// <summary>
        /// Add new bucket based on the given name.
        /// </summary>
        /// <param name="systemXmlPath">The connector system.xml path.</param>
        /// <param name="bucketName">The new design bucket name.</param>
        /// <param name="errMsg">New Erro Message.</param>
        /// <param name="rc">New RC.</param>
        /// <returns></returns>
        public bool AddNewDesignBucket( string systemXmlPath , string bucketName , ref string errMsg , ref RenveRix.common.Consts.ReturnCode rc )
        {
            try 
            {
                SecurityToken token = GetSecurityToken(systemXmlPath);
                EndpointAddress endPointAddress = new EndpointAddress(GetServiceUri( systemXmlPath , QuoteXpertCRMImpl.QuoteXpertServices.DesignBuckets.ToString()));

                using (ChannelFactory<IDataService> channelFactory = FederatedWCFClient<IDataService>.CreateFactory(token, endPointAddress))
                {
                    IDataService channel = ChannelFactoryOperations.CreateChannelWithIssuedToken(channelFactory, token);
                    // Only the name is set on the new bucket. An inner error message containing
                    // "Design" and "already exists" is mapped to the duplicate-name return code.
                    channel.AddDesignBucket( new Solbetia.Online.Services.DXQX.Contracts.Data.DesignBucket(){ Name = bucketName } );
                }

                ElterixLogger.Instance.DefaultLogger.WriteInfo("[QuoteXpert Adapter] - Bucket '" + bucketName + "' was added successfully.");
                return true;
            }
            catch(Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("[QuoteXpert Adapter] - Failed to add bucket " + bucketName);
                QuoteXpertCRMImpl.HandleQuoteXpertError(ex, ref errMsg, ref rc);
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Upload the generated BOM file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="baseObjectName">The file CRM object.</param>
        /// <param name="ctx">The context.</param>
        /// <param name="errMsg">New Erro Message.</param>
        /// <param name="rc">New RC.</param>
        /// <returns>If file uploaded.</returns>
        public bool UploadBOM( string filePath , string baseObjectName , RenveRix.common.Context ctx , ref string errMsg , ref RenveRix.common.Consts.ReturnCode rc )
        {
            QuoteXpertBomUploadService.BomUploadServiceClient client = null;

            try
            {
                // A missing file sets ErrorFileNotFound without writing anything to errMsg.
                if (!System.IO.File.Exists( filePath ))
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError("[QuoteXpert Adapter] - Fail to upload file " + filePath + " which not exist");
                    rc = RenveRix.common.Consts.ReturnCode.ErrorFileNotFound;
                    return false;
                }
                else
                    ElterixLogger.Instance.DefaultLogger.WriteInfo("[QuoteXpert Adapter] - Going to upload BOM filepath: " + filePath + " file size " + (new System.IO.FileInfo(filePath)).Length.ToString());

                // Get upload stream
                RenveRix.common.xml.CRMXml.BaseObject baseObject = (new RenveRix.common.xml.CRMXml(ctx.SystemXmlPath)).GetBaseObject( baseObjectName );
                // The target bucket id is read from the project attribute named by the base
                // object's object-id mapping. It must parse as a Guid when the upload is built,
                // otherwise the catch below handles the error.
                string bomUploadId = ctx.Project.GetAttributeValue(baseObject.RepositoryToDX.ObjectId.TargetAttrGroup, baseObject.RepositoryToDX.ObjectId.TargetAttributeName);

                SecurityToken token = GetSecurityToken(ctx.SystemXmlPath);
                EndpointAddress endPointAddress = new EndpointAddress(GetServiceUri(ctx.SystemXmlPath, QuoteXpertCRMImpl.QuoteXpertServices.BomUploadService.ToString()));
                using (ChannelFactory<IBomUploadService> channelFactory = FederatedWCFClient<IBomUploadService>.CreateFactory(token, endPointAddress))
                {
                    IBomUploadService channel = ChannelFactoryOperations.CreateChannelWithIssuedToken(channelFactory, token);

                    DesignProperty[] properties = null;
                    // Project attributes are gathered once the channel exists but before the file
                    // is read. If that step fails, the upload is abandoned and its errMsg and rc
                    // are returned.
                    if (!GetAllProjectAttributes(ctx, ref properties, ref errMsg, ref rc))
                        return false;

                    // The whole file is read into memory as text, then sent together with the
                    // bucket id and the project properties.
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(filePath))
                    {
                        // The file is re-encoded as UTF-8 before upload.
                        channel.UploadBom(new BomUpload() { BomXml = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(reader.ReadToEnd())), DesignBucketID = new Guid(bomUploadId), Properties = properties });
                    }
                }

                return true;
            }
            catch(Exception ex)
            {
                QuoteXpertCRMImpl.HandleQuoteXpertError(ex, ref errMsg, ref rc);
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
            finally
            {
                if ((client != null) && (client != null) && (client.State != System.ServiceModel.CommunicationState.Closed) && (client.State != System.ServiceModel.CommunicationState.Closing) && (client.State != System.ServiceModel.CommunicationState.Faulted))
                    client.Close();
            }
        }

        /// <summary>
        /// Get all project attributes with values
        /// </summary>
        /// <param name="ctx">The context.</param>
        /// <param name="properties">The desined project attributes.</param>
        /// <param name="errMsg">New Erro Message.</param>
        /// <param name="rc">New RC.</param>
        /// <returns></returns>
        private bool GetAllProjectAttributes( RenveRix.common.Context ctx , ref DesignProperty[] properties , ref string errMsg , ref RenveRix.common.Consts.ReturnCode rc )
        {
            try
            {
                // Builds one DesignProperty per project attribute, in the order
                // GetProjectAttributes returns them, with each value read using an empty group
                // name. Zero attributes gives an empty array, not null.
                List<string> attributes = ctx.Project.GetProjectAttributes();
                properties = new DesignProperty[attributes.Count];

                for (int i = 0; i < attributes.Count; i++)
                {
                    string attributeName = attributes[i];
                    DesignProperty property = new DesignProperty();
                    property.Name = attributeName;
                    property.Value = ctx.Project.GetAttributeValue("", attributeName);
                    properties[i] = property;
                }

                return true;
            }
            catch(Exception ex)
            {
                QuoteXpertCRMImpl.HandleQuoteXpertError(ex, ref errMsg, ref rc);
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                return false;
            }
        }
    }
}
