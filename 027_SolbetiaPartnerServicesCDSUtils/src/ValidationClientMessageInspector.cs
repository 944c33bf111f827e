/*
 * Client message inspector that hands the text of each outgoing request to a
 * RequestValidationHandler and aborts the call before sending when the handler returns false;
 * replies are not inspected.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace Solbetia.PartnerServices.CDS.Utils
{
    public delegate bool RequestValidationHandler(string request);

    public class ValidationClientMessageInspector : IClientMessageInspector
    {
        RequestValidationHandler _validationHandler = null;

        public ValidationClientMessageInspector(RequestValidationHandler validationHandler = null)
        {
            _validationHandler = validationHandler;
        }

        #region IClientMessageInspector Members

        public void AfterReceiveReply(ref Message reply, object correlationState){}

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            if (_validationHandler != null)
            {
                // The fault is thrown from BeforeSendRequest, so the proxy call fails with
                // FaultException<InvalidDataException> and no message goes out.
                if(!_validationHandler(request.ToString()))
                    throw new System.ServiceModel.FaultException<System.IO.InvalidDataException>(new InvalidDataException("ValidationClientMessageInspector.BeforeSendRequest()"), "The operation as been cancelled by the customer");
            }

            // No correlation state is needed because AfterReceiveReply does nothing.
            return null;
        }

        #endregion
    }
}
