/*
 * Checks that disposing one ElterixDocText built on a shared ElterixDocStyle leaves both the
 * style's font and another text's font usable, keeping size 12 and the colour red.
 */
using System.Drawing;
using Xunit;

namespace Solbetia.Documents.Tests
{
    public class ElterixDocTextTests
    {
        [Fact]
        public void TextsOfOneStyleKeepTheirFontWhenAnotherTextIsDisposed()
        {
            using (var style = new ElterixDocStyle(new Font(FontFamily.GenericSansSerif, 12), Color.Red))
            using (var second = new ElterixDocText("Second", style))
            {
                new ElterixDocText("First", style).Dispose();
                Assert.True(second.Font.GetHeight() > 0);
                Assert.True(style.Font.GetHeight() > 0);
                Assert.Equal(12, second.Font.Size);
                Assert.Equal(Color.Red, second.Color);
            }
        }
    }
}
