/*
 * Fills two caller-supplied key buffers from a chain of MD5 digests, MD5 being chosen by name.
 * Each digest covers the previous digest, the session ID and the shared secret. SetSessionId and
 * SetSharedSecret should run before GenerateKeys, otherwise empty defaults are hashed. Each
 * round's digest, rehashed iterations times, becomes the next round's previous value. Its bytes
 * fill firstKey first and then secondKey.
 */
namespace nsoftware.core {
using System.Security.Cryptography;
using System.Text;

/// <summary>Implementation of the SSH key generation steps.</summary>
internal class SshKeyDeriver {
  /// <summary>Sets the session ID.</summary>
  public void SetSessionId(string id) {
    sessionId = id;
  }
  
  /// <summary>Sets the shared secret.</summary>
  public void SetSharedSecret(byte[] secret) {
    sharedSecret = secret;
  }
  
  /// <summary>Generates the keys, given the specified number of hash iterations.</summary>
  public void GenerateKeys(int iterations, byte[] firstKey, byte[] secondKey, bool previousAfterSession) {
    // A null buffer counts as zero bytes to fill; if both are null or empty, no hashing happens.
    int i = firstKey != null ? firstKey.Length : 0;
    int j = secondKey != null ? secondKey.Length : 0;
    HashAlgorithm hashAlgorithm = HashAlgorithm.Create(hashName);
    byte[] previous = new byte[0];
    byte[] sessionBytes = sessionId != null ? GetBytes(sessionId) : new byte[0];
    byte[] secret = sharedSecret != null ? sharedSecret : new byte[0];
    int offset = 0;

    // One digest per round. With 16-byte MD5 output, a 20-byte firstKey and an 8-byte secondKey,
    // round one fills 16 bytes of firstKey. Round two fills the last 4 of firstKey, then all 8 of
    // secondKey.
    while (i > 0 || j > 0) {
      hashAlgorithm.Initialize();
      if (!previousAfterSession) {
        // previousAfterSession decides whether the previous digest comes before or after the
        // session ID; in round one it is empty, so the order has no effect.
        hashAlgorithm.TransformBlock(previous, 0, previous.Length, previous, 0);
      }
      hashAlgorithm.TransformBlock(sessionBytes, 0, sessionBytes.Length, sessionBytes, 0);
      if (previousAfterSession) {
        hashAlgorithm.TransformBlock(previous, 0, previous.Length, previous, 0);
      }
      hashAlgorithm.TransformFinalBlock(secret, 0, secret.Length);
      previous = iph80b9.a(hashAlgorithm);
      // Each of the iterations rehashes the whole digest before its bytes are used; zero uses the
      // round digest as it is.
      for (int k = 0; k < iterations; k++) {
        previous = hashAlgorithm.ComputeHash(previous);
      }
      while(i > 0 && offset < previous.Length) {
        firstKey[firstKey.Length - i--] = previous[offset++];
      }
      while(j > 0 && offset < previous.Length) {
        secondKey[secondKey.Length - j--] = previous[offset++];
      }
      // Reset so every round copies from the start of its own digest.
      offset = 0;
    }
  }
  
  private static byte[] GetBytes(string text) {
    return Encoding.Default.GetBytes(text);
  }
  
  private string hashName = "MD5";
  
  private string sessionId = "";
  
  private byte[] sharedSecret = new byte[0];
}
}
