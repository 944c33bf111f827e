/*
 * Lazily created single instance that encrypts and decrypts strings through StringCipher with one
 * fixed passphrase, so both directions must go through this class.
 */
namespace ZenraFen
{
  public class AESHelper
  {
    private static AESHelper _Instance = null;
    public static AESHelper Instance
    {
      get
      {
        if (_Instance == null)
          _Instance = new AESHelper();

        return _Instance;
      }
    }

    public string AesEncrypt(string source)
    {
      return StringCipher.Encrypt(source, "<AES_PASSPHRASE>");
    }

    public string AesDecrypt(string encrypted)
    {
      return StringCipher.Decrypt(encrypted, "<AES_PASSPHRASE>");
    }
  }
}
