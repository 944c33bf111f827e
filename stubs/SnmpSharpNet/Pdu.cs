// Stands in for SnmpSharpNet's Vb, VbCollection, PduType and Pdu (the protocol data unit of every request and reply).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace SnmpSharpNet
{
    public enum PduType : byte
    {
        Get = 0xA0, GetNext = 0xA1, Response = 0xA2, Set = 0xA3, Trap = 0xA4,
        GetBulk = 0xA5, Inform = 0xA6, V2Trap = 0xA7, Report = 0xA8
    }

    public class Vb
    {
        public Vb(Oid oid) : this(oid, new Null()) { }
        public Vb(Oid oid, AsnType value) { Oid = oid; Value = value; }
        public Oid Oid { get; set; }
        public AsnType Value { get; set; }
        public override string ToString() => Oid + ": " + Value;
    }

    public class VbCollection : IEnumerable<Vb>
    {
        private readonly List<Vb> _list = new List<Vb>();
        public int Count => _list.Count;
        public Vb this[int index] => _list[index];
        public void Add(Vb vb) => _list.Add(vb);
        public void Add(Oid oid) => _list.Add(new Vb(oid));
        public void Add(string oid) => _list.Add(new Vb(new Oid(oid)));
        public void Clear() => _list.Clear();
        public IEnumerator<Vb> GetEnumerator() => _list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _list.GetEnumerator();
    }

    public class Pdu
    {
        private static int _nextRequestId = new System.Random().Next(1, 0x3FFFFFFF);

        public Pdu() : this(PduType.Get) { }
        public Pdu(PduType type) { Type = type; RequestId = Interlocked.Increment(ref _nextRequestId); }

        public PduType Type { get; set; }
        public int RequestId { get; set; }
        public VbCollection VbList { get; } = new VbCollection();
        public int VbCount => VbList.Count;
        public int ErrorStatus { get; set; }
        public int ErrorIndex { get; set; }

        /// <summary>GetBulk only: sent in the error-status field.</summary>
        public int NonRepeaters { get => ErrorStatus; set => ErrorStatus = value; }

        /// <summary>GetBulk only: sent in the error-index field.</summary>
        public int MaxRepetitions { get => ErrorIndex; set => ErrorIndex = value; }

        internal byte[] Encode()
        {
            var ms = new MemoryStream();
            foreach (var vb in VbList)
            {
                var b = Ber.Seq(Ber.Sequence, vb.Oid.Encode(), (vb.Value ?? new Null()).Encode());
                ms.Write(b, 0, b.Length);
            }
            return Ber.Seq((byte)Type, Ber.Int(RequestId), Ber.Int(ErrorStatus), Ber.Int(ErrorIndex), Ber.Tlv(Ber.Sequence, ms.ToArray()));
        }

        internal static Pdu Decode(byte[] buf, ref int pos)
        {
            int s, l;
            var pdu = new Pdu((PduType)Ber.Read(buf, ref pos, out s, out l));
            int p = s;
            pdu.RequestId = (int)Ber.ReadInt(buf, ref p);
            pdu.ErrorStatus = (int)Ber.ReadInt(buf, ref p);
            pdu.ErrorIndex = (int)Ber.ReadInt(buf, ref p);
            int vs, vl;
            Ber.Read(buf, ref p, out vs, out vl);
            int q = vs;
            while (q < vs + vl)
            {
                int es, el;
                Ber.Read(buf, ref q, out es, out el);
                int r = es;
                var oid = (Oid)AsnType.Decode(buf, ref r);
                pdu.VbList.Add(new Vb(oid, AsnType.Decode(buf, ref r)));
            }
            return pdu;
        }
    }
}
