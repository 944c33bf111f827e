/*
 * Runs converters, list and iterator classes, the XML path lookup and IntPair hashing on their
 * own. The converters are checked for rounding or truncation and for refusing values outside their
 * target type.
 */
using com.soldetro.common;
using com.soldetro.util;
using Xunit;

// Converters, lists and helpers of 064's common classes that need no graph (graphs wait on the
// licence check).
public class CommonTests
{
    [Fact]
    public void IntegerConverterRoundsFractionsAndKeepsLargeValuesExact()
    {
        IntegerConverter converter = new IntegerConverter();

        // A text fraction is rounded, so 2.6 becomes 3 rather than 2.
        Assert.Equal(3, ((java.lang.Integer)converter.Format("2.6", java.util.Locale.US)).intValue());
        // 16777217 is 2^24 + 1, the smallest positive integer a float cannot hold, so an exact
        // result shows the text is not parsed through float.
        Assert.Equal(16777217, ((java.lang.Integer)converter.Format("16777217", java.util.Locale.US)).intValue());
        // Three billion is beyond int's maximum of 2147483647, so it is refused instead of
        // wrapping.
        Assert.Throws<ConversionException>(() => converter.Format("3000000000", java.util.Locale.US));
    }

    [Fact]
    public void BigDecimalConvertersDropTheFractionAndRefuseValuesPastTheTargetRange()
    {
        IntegerBigDecimalConverter converter = new IntegerBigDecimalConverter();

        // Unlike the text converter, the BigDecimal converters cut the fraction toward zero: -12.7
        // becomes -12.
        Assert.Equal(-12, ((java.lang.Integer)converter.Format(new java.math.BigDecimal("-12.7"))).intValue());
        // 4294967297 is 2^32 + 1, which would wrap to 1 if cut to 32 bits; it must be refused.
        Assert.Throws<ConversionException>(() => converter.Format(new java.math.BigDecimal("4294967297")));
        // -300.5 becomes -300, while 40000 is above short's maximum of 32767.
        Assert.Equal((short)-300, ((java.lang.Short)new ShortBigDecimalConverter().Format(new java.math.BigDecimal("-300.5"))).shortValue());
        Assert.Throws<ConversionException>(() => new ShortBigDecimalConverter().Format(new java.math.BigDecimal("40000")));
        // 9000000000.9 keeps all its integer digits as a long; 18446744073709551617 is 2^64 + 1
        // and is refused.
        Assert.Equal(9000000000L, ((java.lang.Long)new LongBigDecimalConverter().Format(new java.math.BigDecimal("9000000000.9"))).longValue());
        Assert.Throws<ConversionException>(() => new LongBigDecimalConverter().Format(new java.math.BigDecimal("18446744073709551617")));
    }

    [Fact]
    public void AListTakesAnArrayLongerThanItself()
    {
        TSList list = new TSList();
        list.add("a");
        list.add("b");

        // The four-element array replaces both existing items, so the list must grow past its
        // current size.
        list.assignFromArray(new object[] { "w", "x", "y", "z" });

        Assert.Equal(new object[] { "w", "x", "y", "z" }, list.toArray());
    }

    [Fact]
    public void ALargeListClonesItsItems()
    {
        // A large initial capacity; the clone must still hold just the two items added.
        TSList list = new TSList(16384);
        list.add("a");
        list.add("b");

        Assert.Equal(new object[] { "a", "b" }, ((TSList)list.clone()).toArray());
    }

    [Fact]
    public void IteratorsRemoveTheElementTheyLastReturned()
    {
        TSDLList cells = new TSDLList(java.util.Arrays.asList(new object[] { "a", "b", "c" }));
        TSDLListIterator forward = new TSDLListIterator(cells);
        Assert.Equal("a", forward.next());
        // remove deletes the "a" just returned, and the next call continues with "b".
        forward.remove();
        Assert.Equal("b", forward.next());
        Assert.Equal(new object[] { "b", "c" }, cells.toArray());

        java.util.ArrayList items = new java.util.ArrayList(java.util.Arrays.asList(new object[] { "p", "q", "p" }));
        // This cursor starts at the end: its first next returns the last "p", and remove deletes
        // that position rather than the equal first "p".
        ListCursor backward = new ListCursor(items);
        Assert.Equal("p", backward.next());
        backward.remove();
        Assert.Equal(new object[] { "p", "q" }, items.toArray());
    }

    [Fact]
    public void AnAbsolutePathFindsNestedElements()
    {
        org.w3c.dom.Document document = javax.xml.parsers.DocumentBuilderFactory.newInstance().newDocumentBuilder()
            .parse(new org.xml.sax.InputSource(new java.io.StringReader("<layout><node><label><font size=\"9\"/></label></node></layout>")));

        // The path starts under the root element, so "layout" is not part of it.
        Assert.Equal("label", XmlHelper.FindElement(document, "/node/label").getTagName());
        Assert.Equal("9", XmlHelper.FindElement(document, "/node/label/font").getAttribute("size"));
        // A path with no matching element gives null rather than an exception.
        Assert.Null(XmlHelper.FindElement(document, "/node/edge"));
    }

    [Fact]
    public void EqualPairsFindEachOtherInAHashMap()
    {
        java.util.HashMap map = new java.util.HashMap();
        map.put(new IntPair(2, 5), "found");

        // A separate but equal pair finds the entry, so IntPair's equality and hash code agree.
        Assert.Equal("found", map.get(new IntPair(2, 5)));
    }
}
