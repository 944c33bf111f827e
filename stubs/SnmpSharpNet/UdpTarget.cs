// Stands in for SnmpSharpNet's UdpTarget: sends a request to an agent over UDP and waits for the matching reply,
// resending on timeout; v3 engine discovery; asynchronous requests on the thread pool.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace SnmpSharpNet
{
    public enum AsyncRequestResult { NoError, RequestInProgress, Timeout, SocketSendError, SocketReceiveError, AuthenticationError, NoDataReceived, DecodeError }

    public delegate void SnmpAsyncResponse(AsyncRequestResult result, SnmpPacket packet);

    public class UdpTarget : IDisposable
    {
        private static int _nextMsgId = new Random().Next(1, 0x3FFFFFFF);
        private readonly IPEndPoint _agent;
        private Socket _socket;

        /// <param name="timeout">milliseconds to wait for each reply</param>
        /// <param name="retry">resends after the first try</param>
        public UdpTarget(IPAddress peer, int port, int timeout, int retry)
        {
            _agent = new IPEndPoint(peer, port);
            Timeout = timeout > 0 ? timeout : 2000;
            Retry = Math.Max(0, retry);
            _socket = new Socket(peer.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            _socket.Bind(new IPEndPoint(peer.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0));
        }

        public UdpTarget(IPAddress peer) : this(peer, 161, 2000, 1) { }

        public int Timeout { get; set; }
        public int Retry { get; set; }

        public SnmpPacket Request(Pdu pdu, IAgentParameters agentParameters)
        {
            if (agentParameters is SecureAgentParameters secure)
            {
                var reply = RequestV3(pdu, secure, false);
                // An agent whose clock moved answers notInTimeWindow with its current time: take it and resend once.
                if (reply.Pdu.Type == PduType.Report && reply.Pdu.VbCount > 0 &&
                    reply.Pdu.VbList[0].Oid.ToString() == "1.3.6.1.6.3.15.1.1.2.0")
                {
                    secure.UpdateEngine(reply);
                    reply = RequestV3(pdu, secure, false);
                }
                return reply;
            }

            var community = agentParameters as AgentParameters;
            if (community == null || !community.Valid()) throw new SnmpException("Invalid agent parameters.");
            byte[] reqBytes = community.Encode(pdu);
            return Exchange(reqBytes, buf =>
            {
                int pos = 0, s, l;
                Ber.Read(buf, ref pos, out s, out l);
                int p = s;
                var version = (SnmpVersion)Ber.ReadInt(buf, ref p);
                var packet = version == SnmpVersion.Ver2 ? new SnmpV2Packet() : new SnmpV1Packet();
                packet.Community = new OctetString(Ber.ReadOctets(buf, ref p));
                packet.Pdu = Pdu.Decode(buf, ref p);
                return packet.Pdu.RequestId == pdu.RequestId ? packet : null;
            });
        }

        /// <summary>Asks the agent for its engine id, boots and time (an empty unauthenticated request, answered by a Report).</summary>
        public bool Discovery(SecureAgentParameters param)
        {
            try
            {
                var reply = RequestV3(new Pdu(PduType.Get), param, true);
                if (reply.EngineId == null || reply.EngineId.Length == 0) return false;
                param.UpdateEngine(reply);
                return true;
            }
            catch (SnmpException)
            {
                return false;
            }
        }

        public bool RequestAsync(Pdu pdu, IAgentParameters agentParameters, SnmpAsyncResponse callback)
        {
            // Only a closed target is refused here, so a second call made while one is still
            // running starts anyway; SnmpSharpNet's RequestAsync instead returns false while the
            // target is busy.
            if (_socket == null) return false;
            Task.Run(() =>
            {
                SnmpPacket reply = null;
                var result = AsyncRequestResult.NoError;
                try { reply = Request(pdu, agentParameters); }
                catch (SnmpException ex) { result = ex.Message.Contains("retries") ? AsyncRequestResult.Timeout : AsyncRequestResult.SocketReceiveError; }
                callback?.Invoke(result, reply);
            });
            return true;
        }

        private SnmpV3Packet RequestV3(Pdu pdu, SecureAgentParameters param, bool discovery)
        {
            int msgId = Interlocked.Increment(ref _nextMsgId);
            byte[] reqBytes = param.Encode(pdu, msgId, discovery);
            return (SnmpV3Packet)Exchange(reqBytes, buf =>
            {
                var packet = param.Decode(buf);
                return packet.MessageId == msgId ? packet : null;
            });
        }

        private SnmpPacket Exchange(byte[] request, Func<byte[], SnmpPacket> match)
        {
            var socket = _socket ?? throw new SnmpException("Target is closed.");
            var buffer = new byte[65535];
            for (int attempt = 0; attempt <= Retry; attempt++)
            {
                try
                {
                    socket.SendTo(request, _agent);
                    DateTime deadline = DateTime.UtcNow.AddMilliseconds(Timeout);
                    while (true)
                    {
                        int left = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                        if (left <= 0 || !socket.Poll(left * 1000, SelectMode.SelectRead)) break;
                        EndPoint from = new IPEndPoint(_agent.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0);
                        int n = socket.ReceiveFrom(buffer, ref from);
                        SnmpPacket packet;
                        try { packet = match(Ber.Slice(buffer, 0, n)); }
                        catch (SnmpException) { throw; }
                        catch (Exception ex) { throw new SnmpException("Invalid SNMP reply: " + ex.Message, ex); }
                        if (packet != null) return packet;
                    }
                }
                catch (SnmpException) { throw; }
                catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException)
                {
                    throw new SnmpException("Request failed: " + ex.Message, ex);
                }
            }
            throw new SnmpException("Request has reached maximum retries.");
        }

        public void Close() => Dispose();

        public void Dispose()
        {
            var s = Interlocked.Exchange(ref _socket, null);
            s?.Close();
        }
    }
}
