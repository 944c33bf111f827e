/*
 * Logs the text of each outgoing request and its reply through an optional IOperationLogger,
 * tagged with a short operation name and the async flag. BeforeSendRequest stores that name in
 * m_Action so AfterReceiveReply logs the reply under the same name.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using BeldeTia.Helpers;

namespace Elterix.Communication.Helpers
{
    public class LogMessageInspector : IClientMessageInspector
    {
        string m_Action;
        IOperationLogger m_OperationLogger;
        bool m_OperationWasCanceled;
        bool bForAsync;

        public LogMessageInspector(IOperationLogger operationLogger, bool bForAsync)
        {
            m_OperationLogger = operationLogger;
            this.bForAsync = bForAsync;
        }
        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            m_Action = request.Headers.Action;
            // Keeps only the part after the last slash or backslash, e.g. "Service/GetItem" gives
            // "GetItem"; a separator only at index 0 leaves the Action whole.
            var ix = request.Headers.Action.LastIndexOfAny(new char[] { '/', '\\' });
            if (ix > 0)
            {
                m_Action = m_Action.Substring(ix + 1);
            }

            // Finds the VsDebuggerCausalityData header so it can be removed from the request
            // before it is logged and sent.
            int i = -1;
            for (int j = 0; j < request.Headers.Count; ++j)
            {
                if (request.Headers[j].Name.Equals("VsDebuggerCausalityData"))
                {
                    i = j;
                    break;
                }
            }
            if (i > 0)
            {
                request.Headers.RemoveAt(i);
            }
            // A null logger turns logging off without stopping the request.
            if (m_OperationLogger != null)
                m_OperationLogger.WriteOperationMessage(new LogInfo()
                {
                    Direction = "Request",
                    Operation = m_Action,
                    Text = request.ToString(),
                    ForAync = this.bForAsync
                }, EventLogEntryType.Information);
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // The reply is not logged when m_OperationWasCanceled is set.
            if (m_OperationLogger != null && !m_OperationWasCanceled)
                m_OperationLogger.WriteOperationMessage(new LogInfo()
                {
                    Direction = "Response",
                    Operation = m_Action,
                    Text = reply.ToString(),
                    ForAync = this.bForAsync
                }, EventLogEntryType.Information);
        }
    }
}
