/*
 * Looks up the default subscription terms and billing model for one SKU from the offer-details
 * JSON API. A token is taken with either system or user credentials, then a JSON request naming
 * the SKU and a price list is posted through HttpRequestHelper.InvokeHttpRequest. The reply is
 * deserialized and searched for an item whose productID matches the SKU. An empty token gives
 * null, and an empty reply or a missing item gives an InitXAASResponse carrying only Error. A
 * match yields the parsed terms.
 */
using BeldeTia.Contract;
using BeldeTia.OfferDetails;
using System;
using System.Linq;
using System.Net;

namespace BeldeTia.Services
{
    public class OfferDetailsService
    {
        public static InitXAASResponse GetInitXAASParams(ConfigSetRequestParam param, bool bUseSystemCridentals, string skuName, int priceListID)
        {
            var request = (HttpWebRequest)WebRequest.Create(param.ccw_ws_endpointAddress.OfferDetailsAPI);
            bool bUseCompression = false;
            bool bTakeJson = true;
            CommunicationError error = null;
            // bUseSystemCridentals picks the SystemUserName and SystemPassword pair instead of the
            // caller's; bUseCompression and error are overwritten here through out before the
            // request uses them.
            var token = CCWEngineOAGI.TakeTokenEx(param, param.CallbackMethod, bUseSystemCridentals ? param.SystemUserName : param.UserName, bUseSystemCridentals ? param.SystemPassword : param.Password,
                 false, true, null, null, out bUseCompression, out error);
            if (string.IsNullOrEmpty(token))
            {
                return null;
            }
            request.Method = "POST";

            request.ContentType = bTakeJson ? "application/json" : "application/xml";
            request.Accept = bTakeJson ? "application/json" : "application/xml";
            request.Headers["Authorization"] = "Bearer " + token;
            if (param != null && param.ApplicationWebProxy != null)
            {
                request.Proxy = param.ApplicationWebProxy;
            }

            error = null;
            request.Headers["Accept-Encoding"] = "gzip,deflate";
            var req = new OfferDetailsRequest()
            {
                createdBy = "Solbetia",
                createdDateTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                uuid = Guid.NewGuid().ToString(),
                priceList = new[]
                {
                    new Pricelist()
                    {
                        itemList = new string[] { skuName },
                        priceListId = param.PriceListInfo != null ? param.PriceListInfo.PLID.ToString() : priceListID.ToString(),
                        codeType = "PriceListIdentifier"
                    }
                }
            };
            var requestStr = req.ToJson();
            var responseContent = HttpRequestHelper.InvokeHttpRequest(param, requestStr, request, "OfferDetailsAPI", bTakeJson ? ".json" : null, false, ref error, ref bUseCompression);
            if (string.IsNullOrEmpty(responseContent))
            {
                return new InitXAASResponse() { Error = error };
            }
            var response = responseContent.Deserialise<OfferDetailsResponse>();

            var initialTermValue = response?.itemDetails?.FirstOrDefault(cur => cur.productID == skuName);
            if (initialTermValue == null)
            {
                // response.error.messageText may be absent, in which case the error carries a null
                // message.
                return new InitXAASResponse() { Error = new CommunicationError { ErrMsg = response?.error?.messageText } };
            }
            return new InitXAASResponse()
            {
                InitialTerm = ParseInt(response.itemDetails?.FirstOrDefault(cur => cur.productID == skuName)?.defaultStandardTerm),
                AutoRenewalTerm = ParseInt(response.itemDetails?.FirstOrDefault(cur => cur.productID == skuName)?.defaultRenewalTerm),
                BillingModel = response != null && response.itemDetails != null && response.itemDetails.FirstOrDefault() != null && response.itemDetails.FirstOrDefault().billingModel != null && response.itemDetails.FirstOrDefault().billingModel.LastOrDefault() != null ?
                response.itemDetails.FirstOrDefault().billingModel.LastOrDefault().Trim() : null,

                PrePay = 1
            };
        }

        /// <summary>
        /// Returns 0 for null, empty or unparsable text. For example, "12" gives 12, "abc" raises
        /// FormatException and gives 0, and a value beyond Int32 range raises OverflowException and
        /// gives 0.
        /// </summary>
        private static int ParseInt(string val)
        {
            if (string.IsNullOrEmpty(val))
            {
                return 0;
            }

            try
            {
                return Convert.ToInt32(val);
            }
            catch
            {
                return 0;
            }
        }
    }
}
