/*
 * Request for listing configuration sets: it copies the connection, credential and configuration
 * fields of an existing ConfigSetRequestParam and adds a date range and paging values. Base
 * members not assigned in the constructor keep their defaults.
 */
using System;

namespace BeldeTia.Services
{
    public sealed class GetConfigsetListRequest : ConfigSetRequestParam
    {
        public GetConfigsetListRequest(ConfigSetRequestParam configSetRequestParam)
        {
            SW_ServiceLevel = configSetRequestParam.SW_ServiceLevel;
            HW_ServiceLevel = configSetRequestParam.HW_ServiceLevel;
            UserName = configSetRequestParam.UserName;
            Password = configSetRequestParam.Password;
            SystemUserName = configSetRequestParam.SystemUserName;
            SystemPassword = configSetRequestParam.SystemPassword;
            Timeout = configSetRequestParam.Timeout;
            PriceListInfo = configSetRequestParam.PriceListInfo;
            ConfigSetID = configSetRequestParam.ConfigSetID;
            ConnfigSetName = configSetRequestParam.ConnfigSetName;
            DealID = configSetRequestParam.DealID;
            ReferralReason = configSetRequestParam.ReferralReason;
            PurchaseOrderType = configSetRequestParam.PurchaseOrderType;
            CountryCode = configSetRequestParam.CountryCode;
            Logger = configSetRequestParam.Logger;
            CallbackMethod = configSetRequestParam.CallbackMethod;
            ccw_ws_endpointAddress = configSetRequestParam.ccw_ws_endpointAddress;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }

        /// <summary>
        /// 'T' and 'Z' are literal characters in this custom format, so From is written without any
        /// time-zone conversion. Callers must pass UTC times for the Z suffix to be accurate.
        /// </summary>
        public string FromToString => From.ToString("yyyy-MM-ddTHH:mm:ssZ");
        public string ToToString => To.ToString("yyyy-MM-ddTHH:mm:ssZ");
        /// <summary>
        /// Both stay null unless set.
        /// </summary>
        public int? MaxNumberOfItems { get; set; }
        public int? StartIndex { get; set; }
    }

}
