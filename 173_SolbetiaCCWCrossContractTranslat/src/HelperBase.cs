/*
 * Builds the ConfigSetRequestParam values used for service calls by merging per-user credentials,
 * taken from several request shapes, with the endpoint address and system credentials read from a
 * base param. Each method returns a new object and only reads from the base param. Every variant
 * sets IsServiceDurationFlexable to true. Only the CCWRequest and CCWParameters variants also fill
 * in the price list ID and the country code.
 */
using BeldeTia;
using BeldeTia.Services;
using Solbetia.Foundation.CommunicationServiceContract;

namespace Solbetia.CCWCrossContractTranslatorBase
{
    public class HelperBase
    {      
    
        /// <summary>
        /// The null-conditional on Cridentials means a request with no credentials leaves UserName
        /// and Password null instead of throwing. Both request and param must themselves be
        /// non-null.
        /// </summary>
        public static ConfigSetRequestParam GenerateConfigSetParam(CCWRequest request, ConfigSetRequestParam param)
        {
            return new ConfigSetRequestParam()
            {
                ccw_ws_endpointAddress = param.ccw_ws_endpointAddress,
                PriceListInfo = new PriceListInfo() { PLID = request.VendorPriceListID },
                UserName = request.Cridentials?.UserName,
                Password = request.Cridentials?.Password,
                SystemUserName = param.SystemUserName,
                SystemPassword = param.SystemPassword,
                CountryCode = request.InstallCountryCode,
                IsServiceDurationFlexable = true
            };
        }
        /// <summary>
        /// Unlike the CCWRequest variant, this one sets neither PriceListInfo nor CountryCode, so
        /// both stay at their defaults.
        /// </summary>
        public static ConfigSetRequestParam GenerateConfigSetParam(RepositoryRequest request, ConfigSetRequestParam param)
        {
            return new ConfigSetRequestParam()
            {
                ccw_ws_endpointAddress = param.ccw_ws_endpointAddress,
                UserName = request.Cridentials?.UserName,
                Password = request.Cridentials?.Password,
                SystemUserName = param.SystemUserName,
                SystemPassword = param.SystemPassword,
                IsServiceDurationFlexable = true
            };
        }

        /// <summary>
        /// Accepts an untyped request and returns null when no credentials can be found, so callers
        /// must check the result before using it.
        /// </summary>
        public static ConfigSetRequestParam GenerateConfigSetParamFromObject(object request, ConfigSetRequestParam param)
        {
            // The types are tried in a fixed order and the first non-null credentials win. For
            // example, an UploadBufferRequest yields null from the first two casts and supplies
            // credentials on the third; any other type, or null, ends in a null return.
            var cridentials = (request as RepositoryRequest)?.Cridentials;
            if(cridentials == null)
                cridentials = (request as OptimizeRepositoryRequest)?.Credentials;
            if(cridentials == null)
                cridentials = (request as UploadBufferRequest)?.Credentials;
            if (cridentials == null)
                return null;
            return new ConfigSetRequestParam()
            {
                ccw_ws_endpointAddress = param.ccw_ws_endpointAddress,
                UserName = cridentials.UserName,
                Password = cridentials.Password,
                SystemUserName = param.SystemUserName,
                SystemPassword = param.SystemPassword,
                IsServiceDurationFlexable = true
            };
        }


        
        /// <summary>
        /// Use this variant when the caller already has the user name and password as plain strings
        /// rather than inside a request object.
        /// </summary>
        public static ConfigSetRequestParam GenerateConfigSetParam(string userName, string password, ConfigSetRequestParam param)
        {
            return new ConfigSetRequestParam()
            {
                ccw_ws_endpointAddress = param.ccw_ws_endpointAddress,
                UserName = userName,
                Password = password,
                SystemUserName = param.SystemUserName,
                SystemPassword = param.SystemPassword,
                IsServiceDurationFlexable = true
            };
        }
        /// <summary>
        /// Cridentials is read without a null check here, so a CCWParameters with null Cridentials
        /// throws NullReferenceException rather than producing empty credentials.
        /// </summary>
        public static ConfigSetRequestParam GenerateConfigSetParamFromCCWParams(CCWParameters ccwUserParams, ConfigSetRequestParam param)
        {
            return new ConfigSetRequestParam()
            {
                ccw_ws_endpointAddress = param.ccw_ws_endpointAddress,
                PriceListInfo = new PriceListInfo() { PLID = ccwUserParams.VendorPriceListID},
                UserName = ccwUserParams.Cridentials.UserName,
                Password = ccwUserParams.Cridentials.Password,
                SystemUserName = param.SystemUserName,
                SystemPassword = param.SystemPassword,
                CountryCode = ccwUserParams.InstallCountryCode,
                IsServiceDurationFlexable = true
            };
        }
        /// <summary>
        /// As in the CCWParameters variant, a null Cridentials on the request throws here instead
        /// of leaving the fields null.
        /// </summary>
        public static ConfigSetRequestParam GenerateConfigSetParam(CCWUserProfileRequest request, ConfigSetRequestParam param)
        {
            return new ConfigSetRequestParam()
            {
                ccw_ws_endpointAddress = param.ccw_ws_endpointAddress,
                UserName = request.Cridentials.UserName,
                Password = request.Cridentials.Password,
                SystemUserName = param.SystemUserName,
                SystemPassword = param.SystemPassword,
                IsServiceDurationFlexable = true
            };
        }
        



    }
}
