/*
 * Computes HMAC over a hash chosen by name, with a 64-byte pad block. SetKey XORs the key into
 * pads of 0x36 and 0x5C bytes. HashCore feeds data into the inner hash, which is primed with the
 * inner pad before the first data. HashFinal closes the inner hash, then hashes the outer pad
 * followed by the inner result. The key may change only before hashing starts; HmacMd5 fixes the
 * hash to MD5.
 */
namespace nsoftware.core {

using System;
using System.Security;
using System.Security.Cryptography;

	internal abstract class HmacBase : KeyedHashAlgorithm {
		private string hashName;

		private bool hashingStarted = false;
		private HashAlgorithm innerHash = null;
		private HashAlgorithm outerHash = null;

		private byte[] innerPadding = new byte[64];
		private byte[] outerPadding = new byte[64];

		protected HmacBase(string hashAlgorithmName, byte[] key) {
			SetHashAlgorithm(hashAlgorithmName);

			if (key == null) {
				// Without a key, 64 random nonzero bytes are used, so two instances built this way
				// give different digests.
				key = new byte[64];
				System.Security.Cryptography.RandomNumberGenerator.Create().GetNonZeroBytes(key);
			}
			SetKey(key);
		}


		public void SetHashAlgorithm(string hashAlgorithmName) {
			hashName = hashAlgorithmName;
			innerHash = HashAlgorithm.Create(hashName);
			outerHash = HashAlgorithm.Create(hashName);
			// The fresh hash objects hold no pad yet, so the next data must prime the inner hash
			// again.
			hashingStarted = false;
			HashSizeValue = iph80b9.b(outerHash);
			HashValue = new byte[HashSizeValue / 8];
		}

		public override Byte[] Key {
			get {return base.Key;}
			set {SetKey(value);}
		}

		public void SetKey(byte[] key) {
			int i;

			if (hashingStarted) throw new CryptographicException("Cannot set key once hashing has begun.");
			// Keys longer than the 64-byte block are replaced by their hash. Shorter keys are
			// copied, and the pad bytes past their length keep the plain constants.
			if (key.Length > 64) KeyValue = innerHash.ComputeHash(key);
			else KeyValue = (byte[])key.Clone();

			for (i = 0; i < 64; i++) {
				innerPadding[i] = (byte)0x36;
				outerPadding[i] = (byte)0x5C;
			}

			for (i = 0; i < KeyValue.Length; i++) {
				innerPadding[i] ^= KeyValue[i];
				outerPadding[i] ^= KeyValue[i];
			}
		}

		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
		}

		public override void Initialize() {
			innerHash.Initialize();
			hashingStarted = false;
		}

		protected override void HashCore(byte[] array, int ibStart, int cbSize) {
			// Only the first HashCore call after Initialize primes the inner hash with the inner
			// pad; later calls just add data.
			if (!hashingStarted) StartInnerHash();
			hashingStarted = true;
			innerHash.TransformBlock(array, ibStart, cbSize, array, ibStart);
		}

		private void StartInnerHash() {
			innerHash.Initialize();
			innerHash.TransformBlock(innerPadding, 0, 64, innerPadding, 0);
		}

		protected override byte[] HashFinal() {
			// With no data at all, the inner hash still starts from the pad, so an empty message
			// gets a full HMAC.
			if (!hashingStarted) StartInnerHash();
			innerHash.TransformFinalBlock(new byte[0], 0, 0);
			byte[] innerResult = iph80b9.a(innerHash);
			// The outer hash is reset on every call, so no earlier message leaks into this result.
			outerHash.Initialize();
			outerHash.TransformBlock(outerPadding, 0, 64, outerPadding, 0);
			outerHash.TransformFinalBlock(innerResult, 0, innerResult.Length);
			return iph80b9.a(outerHash);
		}
	}

	internal class HmacMd5 : HmacBase {
		public HmacMd5(byte[] key) :base("MD5", key) {}
	}
}
