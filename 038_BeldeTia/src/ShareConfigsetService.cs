/*
 * Shares a configuration through the OAGI share service and turns the acknowledge into a
 * ShareConfigSetObjectResponse. ShareConfiguration takes a token, builds the share client with it,
 * and sends the request built by OAGIRequestHelper through ProgressInvokerEx. It then hands the
 * acknowledge and any communication error to Parse, which sets ErrorMsg by status. Exceptions
 * thrown along the way become ErrorMsg as well.
 */
using BeldeTia.OAGI1;
using Elterix.Communication.Helpers;
using System.Collections.Generic;

namespace BeldeTia
{
    public class ShareConfigsetService
    {
        public ShareConfigSetObjectResponse ShareConfiguration(ConfigSetRequestParam param, ShareConfigSetObjectRequest shareConfigSetObjectRequest)
        {
            // The response is created before the call, so it carries the CCO_ID even if the call
            // throws and its message is recorded in ErrorMsg.
            var ret = new ShareConfigSetObjectResponse(shareConfigSetObjectRequest.CCO_ID);
            try
            {
                // The token is taken before the client is built because it is one of the client's
                // inputs.
                string clientToken = CCWEngineOAGI.TakeToken(param, param.CallbackMethod, param.UserName, param.Password);
                using (var client = CCWEngineOAGI.GenerateShareConfigClient(param, param.Logger, clientToken, param.UserName, param.Password, param.ApplicationWebProxy))
                {
                    CommunicationError error = null;
                    Messaging dataAreaMsg = OAGIRequestHelper.CreateMessaging("NGCshareConfigsetService.cisco.com");
                    // error is passed by ref and is set when communication fails; Parse then
                    // records it and skips reading the acknowledge.
                    var response = ProgressInvokerEx<B2BNGCService_b2b_config_shareConfigsetPortType, Messaging, ProcessConfigurationType, AcknowledgeConfigurationType>.Invoke(
                        param.Logger,
                        param.CallbackMethod,
                        client, 
                        ref dataAreaMsg,
                        OAGIRequestHelper.GenerateShareRequest(shareConfigSetObjectRequest), 
                        client.b2bngcShareConfigset,
                        ref error);
                    ret.Parse(response, error);
                }
            }
            catch (System.Exception ex)
            {
                ret.ErrorMsg = ex.Message;
            }

            return ret;
        }
    }

    /// <summary>
    /// Input object
    /// </summary>
    public class ShareConfigSetObjectRequest
    {
        public string CCO_ID { get; set; }

        public List<string> MailAddress { get; set; }   // It's can be multiple
        public List<string> CiscoId { get; set; }   // It's can be multiple

        /// <summary>
        /// Null lists count as zero, so two mail addresses and one Cisco ID give 3.
        /// </summary>
        public int SharedCount { get { return  (MailAddress != null? MailAddress.Count : 0) + (CiscoId != null ? CiscoId.Count : 0); } }
    }
    /// <summary>
    /// return object
    /// </summary>
    public class ShareConfigSetObjectResponse
    {
        public string CCO_ID { get; set; }
        public string ErrorMsg { get; set; }
        public CommunicationError CommunicationError { get; set; }  // Web Communication Error 
        public ShareConfigSetObjectResponse(string CCO_ID)
        {
            this.CCO_ID = CCO_ID;
        }
        public void Parse(AcknowledgeConfigurationType acknowledgeConfigurationType, CommunicationError communicationError = null)
        {
            // A communication error takes precedence over whatever the acknowledge contains.
            if (communicationError != null)
            {
                this.CommunicationError = communicationError;
                this.ErrorMsg = communicationError.ErrMsg;
                return;
            }
            try
            {
                // An "Error" status takes the description of the first header message.
                if (acknowledgeConfigurationType.DataArea.Acknowledge.ResponseCriteria[0].ChangeStatus.Reason[0].Value == "Error")
                {
                    this.ErrorMsg = acknowledgeConfigurationType.DataArea.Configuration[0].ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader.ConfigurationMessages[0].Description.Value;
                }
                else if ((acknowledgeConfigurationType.DataArea.Configuration != null) && (acknowledgeConfigurationType.DataArea.Configuration[0].ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader.ConfigurationReference[0].Status[0].Reason[0].Value == "Warning"))
                {
                    // A "Warning" status fills ErrorMsg from the same header message as an error
                    // does, so a non-empty ErrorMsg alone does not tell the two apart.
                    this.ErrorMsg = acknowledgeConfigurationType.DataArea.Configuration[0].ConfigurationHeader.UserArea.CiscoExtensions.CiscoHeader.ConfigurationMessages[0].Description.Value;
                }
                else if (acknowledgeConfigurationType.DataArea.Acknowledge.ResponseCriteria[0].ChangeStatus.Reason[0].Value == "Success")
                {
                    // success
                    return;
                }
            }
            catch
            {
                // A null or empty part of the status path throws before "Success" is checked, so
                // any such gap yields this text.
                this.ErrorMsg = "Unknown Error";
            }
        }
    }
}
