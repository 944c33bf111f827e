/*
 * Pairs a name with a byte array. Clone is shallow: the copy shares the same array, so changes to
 * its bytes show in both.
 */
namespace nsoftware.core {
    using System;
    internal class NamedBytes : ICloneable {
        private String name = "";
        private byte[] value = new byte[0];
        public NamedBytes(String n, byte[] v) {
            name = n;
            value = v;
        }
        public String GetName() {
            return name;
        }
        public byte[] GetValue() {
            return value;
        }
        public Object Clone() {
            return MemberwiseClone();
        }
    }
}
