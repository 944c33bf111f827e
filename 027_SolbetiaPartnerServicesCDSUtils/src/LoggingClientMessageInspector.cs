/*
 * Client message inspector that passes each outgoing request and incoming reply, as text, to a
 * caller-supplied LogHandler; with no handler it only passes the action along.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;

namespace Solbetia.PartnerServices.CDS.Utils
{
    public delegate void LogHandler(string requestTitle, string requestMessage);

    public class LoggingClientMessageInspector : IClientMessageInspector
    {
        LogHandler _logHandler = null;
        public LoggingClientMessageInspector(LogHandler logHandler = null)
        {
            _logHandler = logHandler;
        }

        #region IClientMessageInspector Members
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            //trace the request and response
            if (_logHandler != null)
            {
                _logHandler("ServerResponse_" + correlationState, reply.ToString());
            }
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            System.String action = (request.Headers != null) ? request.Headers.Action : null;

            //trace the request and response
            if (_logHandler != null)
            {
                _logHandler("ClientRequest_" + action, request.ToString());
            }

            // WCF hands this return value back as correlationState in AfterReceiveReply, so a
            // request logged as "ClientRequest_X" has its reply logged as "ServerResponse_X".
            // Missing Headers give a null action and a bare "ClientRequest_" title.
            return action;
        }
        #endregion
    }
}
