/*
 * Signs and verifies data with RSA, using PKCS #1 v1.5 signature padding. SetParameters must run
 * first: it stores the key once Modulus and Exponent are present and neither gives 0 from e().
 * SignData and VerifyData resolve the hash from a name or an instance, hash the data, and pick a
 * DigestInfo prefix by the hash's runtime type. They then pass both to SignHash or VerifyHash.
 * SignHash builds the block 00 01 FF…FF 00 prefix hash and passes it through b with D and Modulus.
 * VerifyHash passes the signature through ApplyPublicKey and checks the resulting block byte by
 * byte.
 */
namespace nsoftware.core {
using System;
using System.Security.Cryptography;

	internal class ManagedRsa : RsaAlgorithm {
		/// <summary>
		/// Set only by SetParameters; every signing and verifying path reads it.
		/// </summary>
		private RsaKeyParameters parameters;

		public ManagedRsa() {
		}

		/// <summary>
		/// The result comes from f() after b with Exponent and Modulus, and can be shorter than the
		/// key length, so VerifyHash left-pads it.
		/// </summary>
		private byte[] ApplyPublicKey(byte[] data) {
			if(parameters.Modulus == null) {
				throw new CryptographicException("RSA parameters not set.");
			}

			iph80c8 value = new iph80c8(1, data);
			return value.b(new iph80c8(1, parameters.Exponent), new iph80c8(1, parameters.Modulus)).f();
		}

		public override void SetParameters(RsaKeyParameters keyParameters) {
			if ((keyParameters.Modulus == null || new iph80c8(1, keyParameters.Modulus).e() == 0) || (keyParameters.Exponent == null || new iph80c8(1, keyParameters.Exponent).e() == 0)) {
				throw new CryptographicException("Invalid RSA parameters");
			}
			parameters = keyParameters;
		}

		/// <summary>
		/// A string is resolved by name through HashAlgorithm.Create; an instance is used as given;
		/// any other type is rejected.
		/// </summary>
		private static HashAlgorithm GetHashAlgorithm(Object halg) {
			HashAlgorithm h;

			if (halg == null) {
				throw new ArgumentNullException("halg");
			} else if (halg is String) {
				h = HashAlgorithm.Create((string)halg);
			}
			else if (halg is HashAlgorithm) {
				h = (HashAlgorithm)halg;
			}
			else {
				throw new ArgumentException("RSA requires a hash.");
			}
			return h;
		}

		/// <summary>
		/// Matches on the runtime hash type. Any type other than MD5, SHA-1, SHA-256 or SHA-384
		/// gets the SHA-512 prefix, and the size check in SignHash or VerifyHash then rejects a
		/// hash whose length differs.
		/// </summary>
		private byte[] GetDigestInfoPrefix(HashAlgorithm hashAlgorithm) {
			if (hashAlgorithm is MD5) {
				return Md5Prefix;
			}
			else if (hashAlgorithm is SHA1) {
				return Sha1Prefix;
			}
			else if (hashAlgorithm is SHA256) {
				return Sha256Prefix;
			}
			else if (hashAlgorithm is SHA384) {
				return Sha384Prefix;
			}
			else {
				return Sha512Prefix;
			}
		}

		private byte[] SignHash(byte[] hash, byte[] prefix) {
			if (hash == null) throw new ArgumentNullException("rgbHash");
			// The last byte of each prefix must equal the hash length in bytes, which catches a
			// hash paired with the wrong prefix.
			if (hash.Length != prefix[prefix.Length - 1]) {
				throw new CryptographicException("Hash size invalid.");
			}
			if (parameters.Modulus == null) {
				throw new CryptographicException("RSA parameters not set.");
			}
			// Key length in bytes is d() of the modulus divided by 8, using integer division.
			int keyLength = new iph80c8(1, parameters.Modulus).d() / 8;
			// Eleven bytes cover the leading 00 01, the zero separator and at least eight 0xFF
			// padding bytes.
			if (keyLength < prefix.Length + hash.Length + 11) {
				throw new CryptographicException("RSA key too short to sign message.");
			}

			// block[0] stays 0 from allocation, so the block starts 00 01.
			byte[] block = new byte[keyLength];
			block[1] = (byte)0x01;

			int dataStart = keyLength - prefix.Length - hash.Length;
			int index;
			// With keyLength 128, a 15-byte prefix and a 20-byte hash, dataStart is 93. Bytes 2 to
			// 91 become 0xFF and byte 92 stays 0 as the separator.
			for (index = 2; index < dataStart - 1; index++) {
				block[index] = (byte)0xFF;
			}
			Array.Copy(prefix, 0, block, dataStart, prefix.Length);
			Array.Copy(hash, 0, block, dataStart + prefix.Length, hash.Length);

			byte[] signature = new iph80c8(1, block).b(new iph80c8(1, parameters.D), new iph80c8(1, parameters.Modulus)).f();
			
			// Pad (in beginning) if it's too short
			if (signature.Length < keyLength) {
				// Leading zeros are put back so the signature is always exactly keyLength bytes.
				byte[] padded = new byte[keyLength];
				Array.Copy(signature, 0, padded, keyLength - signature.Length, signature.Length);
				signature = padded;
			}
			return signature;
		}

		public byte[] SignData(byte[] data, Object halg) {
			HashAlgorithm hashAlgorithm = GetHashAlgorithm(halg);
			return SignHash(hashAlgorithm.ComputeHash(data), GetDigestInfoPrefix(hashAlgorithm));
		}

		private bool VerifyHash(byte[] hash, byte[] prefix, byte[] signature) {
			if (hash == null) throw new ArgumentNullException("rgbHash");
			if (signature == null) throw new ArgumentNullException("rgbSignature");
			if (hash.Length != prefix[prefix.Length - 1]) {
				throw new CryptographicException("Invalid hash size.");
			}
			if (parameters.Modulus == null) {
				throw new CryptographicException("RSA parameters not set.");
			}
			int keyLength = new iph80c8(1, parameters.Modulus).d() / 8;
			if (keyLength < prefix.Length + hash.Length + 11) {
				throw new CryptographicException("RSA key too short to decrypt message.");
			}

			byte[] decrypted = ApplyPublicKey(signature);
			
			// Pad (in beginning) if it's too short
			if (decrypted.Length < keyLength) {
				byte[] padded = new byte[keyLength];
				Array.Copy(decrypted, 0, padded, keyLength - decrypted.Length, decrypted.Length);
				decrypted = padded;
			}

			// A valid block must start 00 01, matching the layout SignHash builds.
			if (!(decrypted[0] == 0 && decrypted[1] == 1)) {
				return false;
			}

			// offset lands on the zero separator. For keyLength 128, a 15-byte prefix and a
			// 20-byte hash it is 92, so bytes 2 to 91 must all be 0xFF.
			int offset = keyLength - prefix.Length - hash.Length - 1;

			int index;
			for(index = 2; index < offset; index++) {
				if (decrypted[index] != (byte)0xFF) {
					return false;
				}
			}
			
			// The post-increment moves offset onto the first prefix byte.
			if (decrypted[offset++] != 0) {
				return false;
			}

			for (index = 0; index < prefix.Length; index++) {
				if (decrypted[offset] != prefix[index]) {
					return false;
				}
				++offset;
			}
			// The hash ends exactly at keyLength, so once prefix and hash match no bytes remain
			// unchecked.
			for (index = 0; index < hash.Length; index++) {
				if (decrypted[offset] != hash[index]) {
					return false;
				}
				++offset;
			}
			return true;
		}

		public bool VerifyData(byte[] data, Object halg, byte[] signature) {
			HashAlgorithm hashAlgorithm = GetHashAlgorithm(halg);
			return VerifyHash(hashAlgorithm.ComputeHash(data), GetDigestInfoPrefix(hashAlgorithm), signature);
		}

		public override string SignatureAlgorithm {
			get {return "RSA-PKCS1-KeyEx";}
		}

		public override string KeyExchangeAlgorithm {
			get {
				return "http://www.w3.org/2000/09/xmldsig#rsa-sha1";
			}
		}

		~ManagedRsa() {
			Dispose(false);
		}

		protected override void Dispose(bool disposing) {
		}

		/// <summary>
		/// Each prefix goes just before the hash in the padded block. Its last byte is compared
		/// with the hash length.
		/// </summary>
		private static byte[] Md5Prefix = 														// md5
			{0x30, 0x20, 0x30, 0x0c, 0x06, 0x08, 0x2a, 0x86, 0x48, 0x86, 0xf7, 0x0d, 0x02, 0x05, 0x05, 0x00, 0x04, 0x10};
		private static byte[] Sha1Prefix = 														// sha-1
			{0x30, 0x21, 0x30, 0x09, 0x06, 0x05, 0x2b, 0x0e, 0x03, 0x02, 0x1a, 0x05, 0x00, 0x04, 0x14};
		private static byte[] Sha256Prefix = 														// sha-256
			{0x30, 0x31, 0x30, 0x0d, 0x06, 0x09, 0x60, 0x86, 0x48, 0x01, 0x65, 0x03, 0x04, 0x02, 0x01, 0x05, 0x00, 0x04, 0x20};
		private static byte[] Sha384Prefix = 														// sha-384
			{0x30, 0x41, 0x30, 0x0d, 0x06, 0x09, 0x60, 0x86, 0x48, 0x01, 0x65, 0x03, 0x04, 0x02, 0x02, 0x05, 0x00, 0x04, 0x30};
		private static byte[] Sha512Prefix = 														// sha-512
			{0x30, 0x51, 0x30, 0x0d, 0x06, 0x09, 0x60, 0x86, 0x48, 0x01, 0x65, 0x03, 0x04, 0x02, 0x03, 0x05, 0x00, 0x04, 0x40};
	}
}
