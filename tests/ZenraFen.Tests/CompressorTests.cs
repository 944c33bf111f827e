/*
 * Round-trips text through the compressor that CompressorFactory returns, and checks that
 * ElterixXmlCompressor leaves a message without a header element unchanged when decompressing it
 * in place.
 */
using System.Xml;
using Xunit;
using ZenraFen;

public class CompressorTests
{
    [Fact]
    public void TextWithAccentsAndAnEmojiDecompressesBack()
    {
        ICompressor compressor = CompressorFactory.GetCompressor();
        // The emoji is a surrogate pair in UTF-16, so the round trip must keep both halves
        // together as well as the accented letters.
        string text = "<body>Zürich café 😀</body>";

        Assert.True(compressor.Compress(text, out string packed));
        Assert.True(compressor.Decompress(packed, out string unpacked));

        Assert.Equal(text, unpacked);
    }

    [Fact]
    public void AMessageWithoutAHeaderIsLeftAsItIs()
    {
        XmlDocument document = new XmlDocument();
        document.LoadXml("<ElterixML><body><error>Service unavailable</error></body></ElterixML>");
        XmlNode message = document.DocumentElement;

        // The node is passed by ref, so Decompress could swap in another node; the check reads the
        // body through whatever node comes back.
        Assert.True(new ElterixXmlCompressor().Decompress(ref message));

        Assert.Equal("<error>Service unavailable</error>", message.SelectSingleNode("body").InnerXml);
    }
}
