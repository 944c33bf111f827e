/*
 * Holds DSA key values and generation seed and counter as public fields; ManagedDsa reads P, Q, G
 * and Y.
 */
namespace nsoftware.core {

using System.Security.Cryptography;
using System.Security;

	internal class DsaKeyParameters {
		public byte[] P = null;
		public byte[] Q = null;
		public byte[] G = null;
		public byte[] Y = null;
		public byte[] J = null;
		public byte[] X = null;
		public byte[] Seed = null;
		public int Counter = 0;

		public DsaKeyParameters() {
		}
    }
}
