/*
 * Checks that IsSubfolder accepts only strict descendants, and that the factory's compressor
 * shrinks repetitive XML and restores it exactly.
 */
using System.IO;
using Xunit;
using ZenraFen;

public class DXUtilsTests
{
    [Fact]
    public void SubfolderIsInsideItsParentOnly()
    {
        string home = Path.Combine(Path.GetTempPath(), "Home Folder");

        Assert.True(DXUtils.IsSubfolder(home, Path.Combine(home, "Projects", "2024")));
        // A folder does not count as its own subfolder, so equal paths give false.
        Assert.False(DXUtils.IsSubfolder(home, home));
        Assert.False(DXUtils.IsSubfolder(home, Path.Combine(Path.GetTempPath(), "Other")));
    }

    [Fact]
    public void CompressedXmlDecompressesBack()
    {
        ICompressor compressor = CompressorFactory.GetCompressor();
        string xml = "<ElterixML><header/><body>" + new string('x', 500) + "</body></ElterixML>";

        Assert.True(compressor.Compress(xml, out string packed));
        Assert.True(compressor.Decompress(packed, out string unpacked));

        // Five hundred repeated characters compress well, so the packed form must be shorter as
        // well as reversible.
        Assert.True(packed.Length < xml.Length);
        Assert.Equal(xml, unpacked);
    }
}
