/*
 * Two WCF client message inspectors: one copies the text of each outgoing request and incoming
 * reply onto a BufferEndopintBehavior, the other makes sure each request carries a bearer
 * Authorization header built from AccessToken.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Elterix.Communication.Helpers
{
    internal class BufferEndopintInspector : IClientMessageInspector
    {
        BufferEndopintBehavior behavior;
        public BufferEndopintInspector(BufferEndopintBehavior behavior)
        {
            this.behavior = behavior;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // Overwritten on every reply, so it holds only the latest one; a null reply stores
            // null.
            behavior.ResponseBuffer = reply == null?null:reply.ToString();
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            behavior.RequestBuffer = request == null?null:request.ToString();
            // Null means no correlation state reaches AfterReceiveReply.
            return null;
        }
    }
    internal class HeaderFixerInspector : IClientMessageInspector
    {
        public string AccessToken { get; set; }
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            object httpRequestMessageObject;
            if (request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out httpRequestMessageObject))
            {
                var httpRequestMessage = httpRequestMessageObject as HttpRequestMessageProperty;
                // A non-empty header already on the request is kept, not replaced.
                if (string.IsNullOrEmpty(httpRequestMessage.Headers["Authorization"]))
                {
                    httpRequestMessage.Headers["Authorization"] = "Bearer " + AccessToken;
                }
            }
            else
            {
                // Without an HTTP request property there are no headers to edit, so one is created
                // holding only the Authorization header.
                var httpRequestMessage = new HttpRequestMessageProperty();
                httpRequestMessage.Headers.Add("Authorization", "Bearer " + AccessToken);
                request.Properties.Add(HttpRequestMessageProperty.Name, httpRequestMessage);
            }
            
            return null;
        }
    }
}
