/*
 * SymmetricAlgorithm set up for 128-bit blocks, 128-, 192- or 256-bit keys, CBC mode and no
 * padding. Its transforms come from iph80b4 and iph80ck.
 */
using System.Security.Cryptography;

namespace nsoftware.core
{
  internal class iph80a5 : SymmetricAlgorithm
  {
    public iph80a5()
    {
      LegalKeySizesValue = new KeySizes[] { new KeySizes(128, 256, 64) };
      LegalBlockSizesValue = new KeySizes[] { new KeySizes(128, 128, 0) };
      BlockSizeValue = 128;
      FeedbackSizeValue = 128;
      KeySizeValue = 256;
      ModeValue = CipherMode.CBC;
      PaddingValue = PaddingMode.None;
    }

    public override void GenerateKey()
    {
      // With the default 256-bit key size this draws 32 random bytes, then passes them with this
      // instance to iph80b9.a.
      byte[] keyBytes = new byte[KeySizeValue / 8];
      RandomNumberGenerator.Create().GetBytes(keyBytes);
      iph80b9.a(this, keyBytes);
    }

    public override void GenerateIV()
    {
      // The IV is sized from the 128-bit feedback size, giving 16 bytes, the same as one block.
      byte[] ivBytes = new byte[FeedbackSizeValue / 8];
      RandomNumberGenerator.Create().GetBytes(ivBytes);
      iph80b9.b(this, ivBytes);
    }

    public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
    {
      return new iph80ck(rgbKey, rgbIV, ModeValue, PaddingValue);
    }

    public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
    {
      return new iph80b4(rgbKey, rgbIV, ModeValue, PaddingValue);
    }
  }
}
