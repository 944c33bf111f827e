/*
 * Checks that parsing a quote response whose price list ID is not a number still gives the quote's
 * ID, but marks the quote as carrying an error with a non-empty message.
 */
using BeldeTia.Contract;
using Xunit;

namespace BeldeTia.Tests
{
    public class OAGI3RequestHelperTests
    {
        [Fact]
        public void AQuoteWhosePriceListIdIsNotANumber_ComesBackWithAnError()
        {
            // The price list ID GLUS sits in the extensions element of the quote header's
            // UserArea; the single quote line has an empty Property.
            string buffer = "<ShowQuote xmlns='http://www.openapplications.org/oagis/9'><DataArea><Quote><QuoteHeader>" +
                "<DocumentID><ID>Q1001</ID></DocumentID><UserArea><CiscoExtensions xmlns='urn:cisco:b2b:bod:services:1.0'><CiscoHeader>" +
                "<PriceList><ID>GLUS</ID></PriceList></CiscoHeader></CiscoExtensions></UserArea></QuoteHeader>" +
                "<QuoteLine><Item><ItemID><ID>C9300-24T-A</ID></ItemID><Specification><Property/></Specification></Item><LineNumber>1</LineNumber></QuoteLine>" +
                "</Quote></DataArea></ShowQuote>";

            var quote = buffer.ParseFromQuoteResponseBuffer();

            Assert.Equal("Q1001", quote.ID);
            Assert.True(quote.ContainError);
            Assert.False(string.IsNullOrEmpty(quote.ErrorMessage));
        }
    }
}
