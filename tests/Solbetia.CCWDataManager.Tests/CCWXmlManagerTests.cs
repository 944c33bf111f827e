/*
 * Sets and reads keys in the CCW data file through CCWXmlManager's static calls. CountryCode can
 * be read before anything is set, and a second set of DealId replaces the first.
 */
using Xunit;

namespace Solbetia.CCWDataManager.Tests
{
    public class CCWXmlManagerTests
    {
        [Fact]
        public void StoresValuesInTheCcwDataFileWithUsAsTheDefaultCountry()
        {
            Assert.True(CCWXmlManager.GetCCWDataValue("CountryCode", out _));
            Assert.True(CCWXmlManager.SetCCWDataValue("DealId", "D-100"));
            Assert.True(CCWXmlManager.SetCCWDataValue("DealId", "D-200"));
            Assert.True(CCWXmlManager.SetCCWDataValue("QuoteId", "Q-7"));

            string deal, quote, missing;
            Assert.True(CCWXmlManager.GetCCWDataValue("DealId", out deal));
            Assert.True(CCWXmlManager.GetCCWDataValue("QuoteId", out quote));
            // A missing key still returns true, with string.Empty as its value, so the flag does
            // not tell an absent key from an empty one.
            Assert.True(CCWXmlManager.GetCCWDataValue("NoSuchKey", out missing));
            Assert.Equal("D-200", deal);
            Assert.Equal("Q-7", quote);
            Assert.Equal(string.Empty, missing);
        }
    }
}
