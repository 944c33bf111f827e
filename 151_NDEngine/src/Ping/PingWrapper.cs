/*
 * Sends an ICMP echo to one address without blocking, retries until a successful reply or until
 * retries run out, then reports a single AsyncResult to the callback. SendPingAsync creates the
 * Ping on first use, hooks PingCompletedCallback and decrements _retries on each send. The
 * completion callback either sends again or builds the result, unhooks and disposes the Ping, and
 * invokes the callback. Abort cancels a send that is still outstanding.
 */
using System;
using System.Text;
using System.Net.NetworkInformation;
using System.Reflection;
using log4net;

namespace NDEngine.Ping
{
    public class PingWrapper
    {
        protected static readonly ILog _log = LogManager.GetLogger(
            MethodBase.GetCurrentMethod().DeclaringType);

        public delegate void PingAsyncResponse(AsyncResult asyncResult, PingRequest request, bool dummyResponse = false);
        
        private PingAsyncResponse _callback;
        private System.Net.NetworkInformation.Ping _ping;
        private PingRequest _request;
        private int _timeout;
        private int _retries;
        private string _ip;

        /// <summary>
        /// A fixed ASCII payload, shared by every instance and sent with each echo.
        /// </summary>
        private static readonly byte[] PING_REQUEST_BUFFER =
            Encoding.ASCII.GetBytes("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");

        public PingWrapper(string ipAddr, int retries, int timeout, PingAsyncResponse callback, PingRequest request)
        {
            _callback = callback;
            _request = request;
            _retries = retries;
            _timeout = timeout;
            _ip = ipAddr;
        }

        public void SendPingAsync()
        {
            // The handler is attached only when a Ping is created, so retries reuse it without
            // subscribing twice.
            if (_ping == null)
            {
                _ping = new System.Net.NetworkInformation.Ping();
                _ping.PingCompleted += new PingCompletedEventHandler(PingCompletedCallback);
            }
            // The count drops before every send, including the first. With retries 2, the sends
            // leave 1, 0 and then -1, so at most three echoes go out before a failure is reported.
            _retries--;
            _ping.SendAsync(_ip, _timeout, PING_REQUEST_BUFFER);
        }

        public void Abort()
        {
            try
            {
                // Cancelling makes the Ping raise PingCompleted with Cancelled set, so the
                // callback reports Canceled instead of retrying. Exceptions from the cancel are
                // logged and not rethrown.
                _ping?.SendAsyncCancel();
            }
            catch (Exception ex)
            {
                _log?.Error(ex.ToString());
            }
        }

        void PingCompletedCallback(object sender, PingCompletedEventArgs e)
        {
            // Retries only when e is null or a reply came back with a non-success status. Errors,
            // cancellation and a null reply go straight to building the result.
            if(_retries >= 0 &&
               (e == null || (e.Cancelled == false && e.Reply != null && e.Reply.Status != IPStatus.Success)))
            {
                SendPingAsync();
                return;
            }

            AsyncResult asyncResult = null;
            // A null e reaches this point only after the retries are used up.
            if(e == null)
            {
                asyncResult = new AsyncResult(AsyncResult.ResultValue.Fail, "SendAsync Failed.");
            }
            else if(e.Error != null)
            {
                asyncResult = new AsyncResult(AsyncResult.ResultValue.Fail, "Error: " + e.Error.ToString());
            }
            else if(e.Cancelled != false)
            {
                asyncResult = new AsyncResult(AsyncResult.ResultValue.Canceled, "Ping canceled.");
            }
            else if(e.Reply.Status == IPStatus.Success)
            {
                asyncResult = new AsyncResult(AsyncResult.ResultValue.Success, $"RoundtripTime: [{ e.Reply.RoundtripTime } ms]");
            }
            else
            {
                // Statuses not listed in GetStatusString are reported as "Ping failed.".
                asyncResult = new AsyncResult(AsyncResult.ResultValue.Fail, GetStatusString(e.Reply.Status) ?? "");
            }

            // The Ping is unhooked and disposed before the callback runs, so a later SendPingAsync
            // on this instance creates a fresh Ping.
            if(_ping != null)
            {
                _ping.PingCompleted -= new PingCompletedEventHandler(PingCompletedCallback);
                _ping.Dispose();
                _ping = null;
            }

            // dummyResponse is not passed, so the delegate's default of false applies.
            _callback.Invoke(asyncResult, _request);
        }

        /// <summary>
        /// Maps the listed IPStatus values to short messages. Every other status, including
        /// unlisted failure codes, returns "Ping failed.".
        /// </summary>
        string GetStatusString(IPStatus status)
        {
            switch (status)
            {
                case IPStatus.Success:
                    return "Success.";
                case IPStatus.DestinationHostUnreachable:
                    return "Destination host unreachable.";
                case IPStatus.DestinationNetworkUnreachable:
                    return "Destination network unreachable.";
                case IPStatus.DestinationPortUnreachable:
                    return "Destination port unreachable.";
                case IPStatus.DestinationProtocolUnreachable:
                    return "Destination protocol unreachable.";
                case IPStatus.PacketTooBig:
                    return "Packet too big.";
                case IPStatus.TtlExpired:
                    return "TTL expired.";
                case IPStatus.ParameterProblem:
                    return "Parameter problem.";
                case IPStatus.SourceQuench:
                    return "Source quench.";
                case IPStatus.TimedOut:
                    return "Timed out.";
                default:
                    // This error code is not very helpful on it's own.
                    // Return a more generic failed message.
                    return "Ping failed.";
            }
        }
    }
}
