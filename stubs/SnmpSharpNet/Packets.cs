// Stands in for SnmpSharpNet's SnmpVersion, SnmpPacket, SnmpV1Packet, SnmpV2Packet, SnmpV3Packet, AgentParameters,
// SecureAgentParameters, AuthenticationDigests, PrivacyProtocols, SnmpException and SNMPV3ReportError:
// community messages (RFC 1157/3416) and USM messages (RFC 3414: HMAC-MD5-96/HMAC-SHA-96, CBC-DES, CFB-AES).
using System;
using System.Linq;

namespace SnmpSharpNet
{
    public enum SnmpVersion { Ver1 = 0, Ver2 = 1, Ver3 = 3 }

    public enum AuthenticationDigests { None, MD5, SHA1 }

    public enum PrivacyProtocols { None, DES, TripleDES, AES128, AES192, AES256 }

    public class SnmpException : Exception
    {
        public SnmpException(string message) : base(message) { }
        public SnmpException(string message, Exception inner) : base(message, inner) { }
    }

    public abstract class SnmpPacket
    {
        public SnmpVersion Version { get; protected set; }
        public Pdu Pdu { get; internal set; }
    }

    public class SnmpV1Packet : SnmpPacket
    {
        public SnmpV1Packet() { Version = SnmpVersion.Ver1; }
        public OctetString Community { get; internal set; }
    }

    public class SnmpV2Packet : SnmpV1Packet
    {
        public SnmpV2Packet() { Version = SnmpVersion.Ver2; }
    }

    public class SnmpV3Packet : SnmpPacket
    {
        public SnmpV3Packet() { Version = SnmpVersion.Ver3; }
        public int MessageId { get; internal set; }
        public byte[] EngineId { get; internal set; }
        public int EngineBoots { get; internal set; }
        public int EngineTime { get; internal set; }
        public string UserName { get; internal set; }
    }

    public interface IAgentParameters
    {
        SnmpVersion Version { get; set; }
        bool Valid();
    }

    /// <summary>Community parameters of v1 and v2c requests.</summary>
    public class AgentParameters : IAgentParameters
    {
        public AgentParameters(OctetString community) { Community = community; Version = SnmpVersion.Ver1; }
        public OctetString Community { get; set; }
        public SnmpVersion Version { get; set; }
        public bool Valid() => Community != null && Version != SnmpVersion.Ver3;

        internal byte[] Encode(Pdu pdu) =>
            Ber.Seq(Ber.Sequence, Ber.Int((int)Version), Community.Encode(), pdu.Encode());
    }

    /// <summary>USM parameters of v3 requests; the engine values come from UdpTarget.Discovery.</summary>
    public class SecureAgentParameters : IAgentParameters
    {
        private DateTime _timeStamp = DateTime.UtcNow;
        private byte[] _authKey, _privKey;
        private int _saltCounter = new Random().Next();

        public SnmpVersion Version { get => SnmpVersion.Ver3; set { } }
        public byte[] EngineId { get; private set; } = new byte[0];
        public int EngineBoots { get; private set; }
        public int EngineTime => EngineId.Length == 0 ? 0 : _engineTime + (int)(DateTime.UtcNow - _timeStamp).TotalSeconds;
        private int _engineTime;
        public string SecurityName { get; private set; } = "";
        public AuthenticationDigests Authentication { get; private set; }
        public PrivacyProtocols Privacy { get; private set; }
        public OctetString ContextName { get; set; } = new OctetString("");

        /// <summary>
        /// Valid returns true whatever is configured in this stub, unlike SnmpSharpNet, whose Valid
        /// checks the security settings.
        /// </summary>
        public bool Valid() => true;

        public void noAuthNoPriv(string securityName) => authPriv(securityName, AuthenticationDigests.None, null, PrivacyProtocols.None, null);

        public void authPriv(string securityName, AuthenticationDigests authDigest, string authSecret, PrivacyProtocols privProtocol, string privSecret)
        {
            SecurityName = securityName ?? "";
            Authentication = authDigest;
            Privacy = authDigest == AuthenticationDigests.None ? PrivacyProtocols.None : privProtocol;
            // TripleDES privacy throws here, unlike SnmpSharpNet, which provides a TripleDES
            // privacy protocol.
            if (Privacy == PrivacyProtocols.TripleDES)
                throw new SnmpException("TripleDES privacy is not supported by this SnmpSharpNet stand-in.");
            if (Authentication != AuthenticationDigests.None && EngineId.Length == 0)
                throw new SnmpException("Engine discovery must precede authentication.");
            _authKey = Authentication == AuthenticationDigests.None ? null : Usm.LocalizedKey(Authentication, authSecret, EngineId);
            _privKey = Privacy == PrivacyProtocols.None ? null : Usm.PrivKey(Authentication, Privacy, privSecret, EngineId);
        }

        internal void UpdateEngine(SnmpV3Packet reply)
        {
            if (reply.EngineId != null && reply.EngineId.Length > 0) EngineId = reply.EngineId;
            EngineBoots = reply.EngineBoots;
            _engineTime = reply.EngineTime;
            _timeStamp = DateTime.UtcNow;
        }

        internal byte[] Encode(Pdu pdu, int msgId, bool discovery)
        {
            bool auth = !discovery && Authentication != AuthenticationDigests.None;
            bool priv = auth && Privacy != PrivacyProtocols.None;
            byte flags = (byte)(0x04 | (auth ? 1 : 0) | (priv ? 2 : 0));
            var user = discovery ? "" : SecurityName;
            int boots = discovery ? 0 : EngineBoots, time = discovery ? 0 : EngineTime;
            byte[] engineId = discovery ? new byte[0] : EngineId;

            byte[] scoped = Ber.Seq(Ber.Sequence, new OctetString(engineId).Encode(), ContextName.Encode(), pdu.Encode());
            byte[] privParams = new byte[0];
            byte[] msgData = scoped;
            if (priv)
            {
                privParams = Usm.Salt(Privacy, EngineBoots, ref _saltCounter);
                msgData = new OctetString(Usm.Encrypt(Privacy, _privKey, privParams, boots, time, scoped)).Encode();
            }

            Func<byte[], byte[]> build = authParams => Ber.Seq(Ber.Sequence,
                Ber.Int(3),
                Ber.Seq(Ber.Sequence, Ber.Int(msgId), Ber.Int(65507), new OctetString(new[] { flags }).Encode(), Ber.Int(3)),
                new OctetString(Ber.Seq(Ber.Sequence, new OctetString(engineId).Encode(), Ber.Int(boots), Ber.Int(time),
                    new OctetString(user).Encode(), new OctetString(authParams).Encode(), new OctetString(privParams).Encode())).Encode(),
                msgData);

            if (!auth) return build(new byte[0]);
            byte[] whole = build(new byte[12]);
            return build(Usm.Hmac96(Authentication, _authKey, whole));
        }

        internal SnmpV3Packet Decode(byte[] buf)
        {
            int pos = 0, s, l;
            Ber.Read(buf, ref pos, out s, out l);
            int p = s;
            if (Ber.ReadInt(buf, ref p) != 3) throw new SnmpException("Not an SNMPv3 message.");
            int gs, gl;
            Ber.Read(buf, ref p, out gs, out gl);
            int g = gs;
            var packet = new SnmpV3Packet { MessageId = (int)Ber.ReadInt(buf, ref g) };
            Ber.ReadInt(buf, ref g);
            byte flags = Ber.ReadOctets(buf, ref g)[0];
            int ss, sl;
            Ber.Read(buf, ref p, out ss, out sl);
            int q = ss, qs, ql;
            Ber.Read(buf, ref q, out qs, out ql);
            q = qs;
            packet.EngineId = Ber.ReadOctets(buf, ref q);
            packet.EngineBoots = (int)Ber.ReadInt(buf, ref q);
            packet.EngineTime = (int)Ber.ReadInt(buf, ref q);
            packet.UserName = System.Text.Encoding.UTF8.GetString(Ber.ReadOctets(buf, ref q));
            int authStart, authLen;
            Ber.Read(buf, ref q, out authStart, out authLen);
            byte[] privParams = Ber.ReadOctets(buf, ref q);

            if ((flags & 1) != 0 && _authKey != null)
            {
                byte[] received = Ber.Slice(buf, authStart, authLen);
                byte[] copy = (byte[])buf.Clone();
                for (int i = 0; i < authLen; i++) copy[authStart + i] = 0;
                if (!Usm.Hmac96(Authentication, _authKey, copy).SequenceEqual(received))
                    throw new SnmpException("Authentication of the received packet failed.");
            }

            byte[] scoped;
            int sp;
            if ((flags & 2) != 0)
            {
                if (_privKey == null) throw new SnmpException("Encrypted reply but no privacy key is set.");
                byte[] cipher = Ber.ReadOctets(buf, ref p);
                scoped = Usm.Decrypt(Privacy, _privKey, privParams, packet.EngineBoots, packet.EngineTime, cipher);
                sp = 0;
            }
            else
            {
                scoped = buf;
                sp = p;
            }
            int ds, dl;
            Ber.Read(scoped, ref sp, out ds, out dl);
            int d = ds;
            Ber.ReadOctets(scoped, ref d);
            Ber.ReadOctets(scoped, ref d);
            packet.Pdu = Pdu.Decode(scoped, ref d);
            return packet;
        }
    }

    /// <summary>Text for the usmStats / snmp counters an agent reports instead of an answer.</summary>
    public static class SNMPV3ReportError
    {
        public static string TranslateError(SnmpV3Packet packet)
        {
            var oid = packet?.Pdu?.VbList.FirstOrDefault()?.Oid?.ToString();
            switch (oid)
            {
                case "1.3.6.1.6.3.15.1.1.1.0": return "usmStatsUnsupportedSecLevels: the security level is not supported by the agent";
                case "1.3.6.1.6.3.15.1.1.2.0": return "usmStatsNotInTimeWindows: message was outside the time window";
                case "1.3.6.1.6.3.15.1.1.3.0": return "usmStatsUnknownUserNames: unknown security name";
                case "1.3.6.1.6.3.15.1.1.4.0": return "usmStatsUnknownEngineIDs: unknown engine id";
                case "1.3.6.1.6.3.15.1.1.5.0": return "usmStatsWrongDigests: authentication failed";
                case "1.3.6.1.6.3.15.1.1.6.0": return "usmStatsDecryptionErrors: decryption failed";
                case "1.3.6.1.6.3.11.2.1.1.0": return "snmpUnknownSecurityModels";
                case "1.3.6.1.6.3.11.2.1.2.0": return "snmpInvalidMsgs";
                case "1.3.6.1.6.3.11.2.1.3.0": return "snmpUnknownPDUHandlers";
                default: return "Unknown report: " + oid;
            }
        }
    }
}
