/*
 * Holds RSA key parts as byte arrays; ManagedRsa reads Modulus and Exponent to verify and D to
 * sign.
 */
namespace nsoftware.core {
using System.Security.Cryptography;

	internal class RsaKeyParameters {
		public byte[] Exponent = null;
		public byte[] Modulus = null;
		public byte[] P = null;
		public byte[] Q = null;
		public byte[] DP = null;
		public byte[] DQ = null;
		public byte[] InverseQ = null;
		public byte[] D = null;

		public RsaKeyParameters() {
		}
	}
}
