// Stands in for SnmpSharpNet's value types (AsnType and its SMI types: OctetString, Oid, Integer32, Counter32,
// Gauge32, TimeTicks, Counter64, IpAddress, Null, Opaque and the v2 exceptions), with their BER encoding.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace SnmpSharpNet
{
    public abstract class AsnType
    {
        public byte Type { get; protected internal set; }
        internal abstract byte[] Encode();

        internal static AsnType Decode(byte[] buf, ref int pos)
        {
            int s, l;
            byte tag = Ber.Read(buf, ref pos, out s, out l);
            switch (tag)
            {
                case Ber.Integer: return new Integer32((int)Ber.ToSigned(buf, s, l));
                case Ber.OctetStr: return new OctetString(Ber.Slice(buf, s, l));
                case Ber.NullTag: return new Null();
                case Ber.ObjectId: return Oid.FromBer(buf, s, l);
                case 0x40: return new IpAddress(Ber.Slice(buf, s, l));
                case 0x41: return new Counter32((uint)Ber.ToUnsigned(buf, s, l));
                case 0x42: return new Gauge32((uint)Ber.ToUnsigned(buf, s, l));
                case 0x43: return new TimeTicks((uint)Ber.ToUnsigned(buf, s, l));
                case 0x44: return new Opaque(Ber.Slice(buf, s, l));
                case 0x46: return new Counter64(Ber.ToUnsigned(buf, s, l));
                case 0x80: return new NoSuchObject();
                case 0x81: return new NoSuchInstance();
                case 0x82: return new EndOfMibView();
                default: return new Opaque(Ber.Slice(buf, s, l)) { Type = tag };
            }
        }
    }

    public class OctetString : AsnType
    {
        private readonly byte[] _data;
        public OctetString(string value) : this(Encoding.UTF8.GetBytes(value ?? "")) { }
        public OctetString(byte[] data) { Type = Ber.OctetStr; _data = data ?? new byte[0]; }
        public int Length => _data.Length;
        public byte[] ToArray() => (byte[])_data.Clone();
        internal override byte[] Encode() => Ber.Tlv(Type, _data);

        /// <summary>Text when every byte is printable (a trailing NUL allowed), otherwise the hex form.</summary>
        public bool IsPrintable
        {
            get
            {
                for (int i = 0; i < _data.Length; i++)
                {
                    byte b = _data[i];
                    bool ok = (b >= 0x20 && b < 0x7F) || b == '\r' || b == '\n' || b == '\t' || (b == 0 && i == _data.Length - 1);
                    if (!ok) return false;
                }
                return true;
            }
        }

        /// <summary>Bytes as lower-case hex pairs separated by spaces, e.g. "00 1a 2b".</summary>
        public string ToHexString() => string.Join(" ", _data.Select(b => b.ToString("x2")));

        public override string ToString() => IsPrintable ? Encoding.UTF8.GetString(_data).TrimEnd('\0') : ToHexString();
    }

    public class Oid : AsnType, IComparable<Oid>
    {
        private readonly List<uint> _ids = new List<uint>();
        public Oid() { Type = Ber.ObjectId; }
        public Oid(string oid) : this()
        {
            foreach (var part in (oid ?? "").Trim().Trim('.').Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
                _ids.Add(uint.Parse(part));
        }
        public Oid(IEnumerable<uint> ids) : this() { _ids.AddRange(ids); }

        public int Length => _ids.Count;
        public uint this[int index] => _ids[index];
        public void Add(int id) => _ids.Add((uint)id);
        public void Add(string oid) => _ids.AddRange(new Oid(oid)._ids);

        /// <summary>True when this OID is a strict prefix of leaf (1.3.6 is root of 1.3.6.1, not of 1.3.6).</summary>
        public bool IsRootOf(Oid leaf)
        {
            if (leaf == null || leaf._ids.Count <= _ids.Count) return false;
            for (int i = 0; i < _ids.Count; i++) if (_ids[i] != leaf._ids[i]) return false;
            return true;
        }

        public int CompareTo(Oid other)
        {
            for (int i = 0; i < Math.Min(_ids.Count, other._ids.Count); i++)
                if (_ids[i] != other._ids[i]) return _ids[i].CompareTo(other._ids[i]);
            return _ids.Count.CompareTo(other._ids.Count);
        }

        public override bool Equals(object obj) => obj is Oid o && CompareTo(o) == 0;
        public override int GetHashCode() => ToString().GetHashCode();
        public override string ToString() => string.Join(".", _ids);

        internal override byte[] Encode()
        {
            var bytes = new List<byte>();
            if (_ids.Count >= 2) bytes.AddRange(SubId(_ids[0] * 40 + _ids[1]));
            else if (_ids.Count == 1) bytes.AddRange(SubId(_ids[0] * 40));
            for (int i = 2; i < _ids.Count; i++) bytes.AddRange(SubId(_ids[i]));
            return Ber.Tlv(Type, bytes.ToArray());
        }

        private static IEnumerable<byte> SubId(uint v)
        {
            var r = new List<byte> { (byte)(v & 0x7F) };
            v >>= 7;
            while (v > 0) { r.Insert(0, (byte)(0x80 | (v & 0x7F))); v >>= 7; }
            return r;
        }

        internal static Oid FromBer(byte[] buf, int s, int l)
        {
            var oid = new Oid();
            uint cur = 0;
            bool first = true;
            for (int i = s; i < s + l; i++)
            {
                cur = (cur << 7) | (uint)(buf[i] & 0x7F);
                if ((buf[i] & 0x80) != 0) continue;
                if (first)
                {
                    uint a = Math.Min(cur / 40, 2);
                    oid._ids.Add(a); oid._ids.Add(cur - a * 40); first = false;
                }
                else oid._ids.Add(cur);
                cur = 0;
            }
            return oid;
        }
    }

    public class Integer32 : AsnType
    {
        public Integer32(int value) { Type = Ber.Integer; Value = value; }
        public int Value { get; }
        internal override byte[] Encode() => Ber.Int(Value);
        public override string ToString() => Value.ToString();
    }

    public class UInteger32 : AsnType
    {
        public UInteger32(uint value) { Type = 0x42; Value = value; }
        public uint Value { get; }
        internal override byte[] Encode() => Ber.UInt(Type, Value);
        public override string ToString() => Value.ToString();
    }

    public class Counter32 : UInteger32 { public Counter32(uint value) : base(value) { Type = 0x41; } }

    public class Gauge32 : UInteger32 { public Gauge32(uint value) : base(value) { Type = 0x42; } }

    public class TimeTicks : UInteger32
    {
        public TimeTicks(uint value) : base(value) { Type = 0x43; }

        /// <summary>Hundredths of a second shown as "1d 2h 3m 4s 50ms".</summary>
        public override string ToString()
        {
            var t = TimeSpan.FromMilliseconds(Value * 10.0);
            return $"{t.Days}d {t.Hours}h {t.Minutes}m {t.Seconds}s {t.Milliseconds}ms";
        }
    }

    public class Counter64 : AsnType
    {
        public Counter64(ulong value) { Type = 0x46; Value = value; }
        public ulong Value { get; }
        internal override byte[] Encode() => Ber.UInt(Type, Value);
        public override string ToString() => Value.ToString();
    }

    public class IpAddress : OctetString
    {
        public IpAddress(string address) : base(IPAddress.Parse(address).GetAddressBytes()) { Type = 0x40; }
        public IpAddress(byte[] data) : base(data) { Type = 0x40; }
        public static explicit operator IPAddress(IpAddress ip) => new IPAddress(ip.ToArray());
        public override string ToString() => ((IPAddress)this).ToString();
    }

    public class Opaque : OctetString
    {
        public Opaque(byte[] data) : base(data) { Type = 0x44; }
    }

    public class Null : AsnType
    {
        public Null() { Type = Ber.NullTag; }
        internal override byte[] Encode() => Ber.Tlv(Type, new byte[0]);
        public override string ToString() => "Null";
    }

    public class V2Error : Null
    {
        protected V2Error(byte type) { Type = type; }
    }

    public class NoSuchObject : V2Error
    {
        public NoSuchObject() : base(0x80) { }
        public override string ToString() => "noSuchObject";
    }

    public class NoSuchInstance : V2Error
    {
        public NoSuchInstance() : base(0x81) { }
        public override string ToString() => "noSuchInstance";
    }

    public class EndOfMibView : V2Error
    {
        public EndOfMibView() : base(0x82) { }
        public override string ToString() => "endOfMibView";
    }
}
