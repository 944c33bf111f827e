/*
 * Checks DSA signatures against key values handed in through n. n rejects a key missing P, Q, G or
 * Y, or whose P or Q gives 0 from e(), and then keeps the caller's object. o splits a signature
 * into two 20-byte halves and runs them, with the hash, through big-number arithmetic on the
 * stored key. VerifyData hashes the data with SHA-1 and calls o. n must run before o, because o
 * reads the stored key without checking that it is set.
 */
namespace nsoftware.core {
using System;
using System.Security.Cryptography;

	internal class ManagedDsa : iph80j {
		private HashAlgorithm sha1;
		private DsaKeyParameters cs;

		public ManagedDsa() {
			// Allowed key sizes run from 512 to 1024 bits in steps of 64, so 512, 576, and so on
			// up to 1024.
			LegalKeySizesValue = new KeySizes[] { new KeySizes(512, 1024, 64) };
			try {
				sha1 = HashAlgorithm.Create("SHA1");
			} catch (Exception) {
			}
		}

		public override void n(DsaKeyParameters parameters) {
			if (parameters.P == null || new iph80c8(1, parameters.P).e() == 0 || parameters.Q == null || new iph80c8(1, parameters.Q).e() == 0 || parameters.G == null || parameters.Y == null )
				throw new CryptographicException("Specified DSA parameters are invalid.");

			// The caller's object is kept by reference, so later changes to its arrays reach this
			// instance.
			cs = parameters;
		}

		public bool VerifyData(byte[] data, byte[] signature) {
			return o(sha1.ComputeHash(data), signature);
		}

		public override bool o(byte[] hash, byte[] signature) {
			if (hash == null) throw new ArgumentNullException("rgbHash");
			if (signature == null) throw new ArgumentNullException("rgbSignature");
			if (cs.G == null) throw new CryptographicException("DSA parameters not set.");

			byte[] aR = new byte[20];
			System.Array.Copy(signature, 0, aR, 0, 20);  // allow for oversized signature, use the first 160 bits
			byte[] aS = new byte[20];
			// The signature needs at least 40 bytes: the first half is bytes 0 to 19 and the
			// second is bytes 20 to 39. Shorter input makes Array.Copy throw.
			System.Array.Copy(signature, 20, aS, 0, 20);

			iph80c8 biR = new iph80c8(1, aR);
			iph80c8 biS = new iph80c8(1, aS);
			iph80c8 biH = new iph80c8(1, hash);

			iph80c8 WW = biS.d(new iph80c8(1, cs.Q));  //w
			iph80c8 biU1 = biH.b(WW).a(new iph80c8(1, cs.Q));  // u1
			iph80c8 biU2 = biR.b(WW).a(new iph80c8(1, cs.Q));  //u2
			iph80c8 biV1 = new iph80c8(1, cs.G).b(biU1, new iph80c8(1, cs.P));  //v1
			iph80c8 biV2 = new iph80c8(1, cs.Y).b(biU2, new iph80c8(1, cs.P));  //v2
			iph80c8 biV = biV1.b(biV2);
			biV = biV.a(new iph80c8(1, cs.P));
			biV = biV.a(new iph80c8(1, cs.Q));
			// True only when the final value equals the first signature half; a mismatch returns
			// false instead of throwing.
			return biV.Equals(biR);  //v 
		}

		public override string SignatureAlgorithm {
			get {return null;}
		}

		public override string KeyExchangeAlgorithm {
			get {
				return "http://www.w3.org/2000/09/xmldsig#dsa-sha1";
			}
		}

		~ManagedDsa() {
			Dispose(false);
		}

		protected override void Dispose(bool disposing) {
		}

    }
}
