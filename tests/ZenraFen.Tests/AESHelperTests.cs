/*
 * Checks that the AES helper's output decrypts back to the input and that a changed character
 * makes decryption fail.
 */
using System.Security.Cryptography;
using Xunit;
using ZenraFen;

public class AESHelperTests
{
    [Fact]
    public void EncryptedPricesDecryptBack()
    {
        var aes = AESHelper.Instance;
        string first = aes.AesEncrypt("1250.00"), second = aes.AesEncrypt("1250.00"), third = aes.AesEncrypt("USD 99.95");

        // Two encryptions of the same price differ, yet both decrypt to that price.
        Assert.NotEqual(first, second);
        Assert.Equal("1250.00", aes.AesDecrypt(first));
        Assert.Equal("1250.00", aes.AesDecrypt(second));
        Assert.Equal("USD 99.95", aes.AesDecrypt(third));
    }

    [Fact]
    public void TamperedTextDoesNotDecrypt()
    {
        var aes = AESHelper.Instance;
        char[] text = aes.AesEncrypt("1250.00").ToCharArray();
        // Swaps the character six from the end between A and B, so the text always changes.
        text[text.Length - 6] = text[text.Length - 6] == 'A' ? 'B' : 'A';

        Assert.ThrowsAny<CryptographicException>(() => aes.AesDecrypt(new string(text)));
    }
}
