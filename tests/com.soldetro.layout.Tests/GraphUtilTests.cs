/*
 * Exercises list, vector, service-input, context, event, XML and URL helpers, each test on fresh
 * objects with no state shared between tests. Most tests make one change and then check both the
 * changed object and whatever must stay apart from it, such as a clone, a second entry or an
 * untouched option. The event test needs its steps in order: a failing dispatch first, then a new
 * listener, then a valid dispatch. The two nested types at the end supply that counting listener
 * and an event class no listener is registered for.
 */
using com.soldetro.service;
using com.soldetro.service.xml;
using com.soldetro.util;
using com.soldetro.util.events;
using com.soldetro.util.xml;
using Xunit;

// The lists, maps and helpers of 064's util and service folders that the layout services build on.
public class GraphUtilTests
{
    [Fact]
    public void ListRemoveAllTakesEveryCopyAndACloneKeepsItsOwnCells()
    {
        TSDList list = new TSDList();
        list.add("a");
        list.add("b");
        list.add("a");
        // The clone is taken while the list still holds a, b, a, so later changes to either list
        // must not reach the other.
        TSDList copy = (TSDList)list.clone();

        // removeAll drops every equal item, so both copies of "a" go and only "b" is left.
        list.removeAll(java.util.Arrays.asList(new object[] { "a" }));
        copy.add("c");

        Assert.Equal(1, list.size());
        Assert.Equal("b", list.get(0));
        // The copy still holds a, b, a from before the removal, plus the added "c", giving 4 items
        // with "c" at index 3.
        Assert.Equal(4, copy.size());
        Assert.Equal("c", copy.get(3));
    }

    [Fact]
    public void ListIteratorAddsBeforeAnyMove()
    {
        TSDList list = new TSDList();
        list.add("b");

        // A fresh iterator sits before the first element, so its add puts "a" at index 0, ahead of
        // "b".
        list.listIterator().add("a");

        Assert.Equal(2, list.size());
        Assert.Equal("a", list.get(0));
    }

    [Fact]
    public void VectorTakesAnArrayLongerThanItself()
    {
        TSVector vector = new TSVector();

        // The vector starts empty, so it must grow to hold both array elements.
        vector.assignFromArray(new object[] { "a", "b" });

        Assert.Equal(2, vector.size());
        Assert.Equal("b", vector.get(1));
    }

    [Fact]
    public void AddRemoveInsertListStillContainsAnItemAddedTwiceAndRemovedOnce()
    {
        TSAddRemoveInsertList list = new TSAddRemoveInsertList();
        list.add("a");
        list.add("a");

        // Only one of the two equal entries is removed, so the size drops to 1 and contains must
        // still find "a".
        list.remove((object)"a");

        Assert.Equal(1, list.size());
        Assert.True(list.contains("a"));
    }

    [Fact]
    public void AddRemoveInsertListContainsWhatSetPutInAndNotWhatItReplaced()
    {
        TSAddRemoveInsertList list = new TSAddRemoveInsertList();
        list.add("a");
        list.add("b");

        // Replacing index 0 takes out the only "a" and puts in "c", so contains must follow the
        // replacement and not the old value.
        list.set(0, "c");

        Assert.True(list.contains("c"));
        Assert.False(list.contains("a"));
        Assert.True(list.contains("b"));
    }

    [Fact]
    public void ServiceInputDataCloneHasItsOwnOptions()
    {
        // The cast picks the constructor overload that takes a TSServiceName, since a bare null
        // could match more than one reference type.
        TSServiceInputData data = new TSServiceInputData((TSServiceName)null);
        data.setOption("layout", "spacing", 10);

        TSServiceInputData copy = (TSServiceInputData)data.clone();
        copy.setOption("layout", "spacing", 20);
        // Removing an option that was never set must not throw and must leave the original's
        // options alone.
        copy.remove("layout", "quality");

        // The stored 10 comes back as a boxed java.lang.Integer, so it is unwrapped with intValue
        // before the comparison.
        Assert.Equal(10, ((java.lang.Integer)data.getValue("layout", "spacing")).intValue());
        Assert.Equal(20, ((java.lang.Integer)copy.getValue("layout", "spacing")).intValue());
    }

    [Fact]
    public void ContextForgetsTheFreshMarkOfARemovedEntry()
    {
        TSContext context = new TSContext();
        object first = new object();
        object second = new object();
        context.put("first", first, new TSConcreteAttributedObject());
        context.put("second", second, new TSConcreteAttributedObject());

        // The two entries are removed in different ways, by key and by stored object, and each way
        // must leave isFresh false for its name.
        context.remove("first");
        context.removeObject(second);

        Assert.False(context.isFresh("first"));
        Assert.False(context.isFresh("second"));
    }

    [Fact]
    public void EventManagerTakesNewListenersAfterADispatchThatThrew()
    {
        TSPreferenceEventManager manager = new TSPreferenceEventManager();
        manager.setFireEvents(true);
        object source = new object();
        // Gives the java.lang.Class of TSPreferenceChangeEvent, which is the event class both
        // listeners register for.
        java.lang.Class eventClass = ikvm.@internal.ClassLiteral<TSPreferenceChangeEvent>.Value;
        manager.addListener(source, new CountingListener(), -1L, eventClass);
        CountingListener later = new CountingListener();

        // The first dispatch uses an event class with no registered listener and must throw; the
        // manager must still accept the listener added after it.
        Assert.ThrowsAny<System.Exception>(() => manager.fireEvent(new UnregisteredEvent(source)));
        manager.addListener(source, later, -1L, eventClass);
        manager.fireEvent(new TSPreferenceChangeEvent(new TSPreferenceChangeEventData(source, null, null)));

        // Exactly one call shows the listener added after the failure was registered and reached
        // by the second dispatch.
        Assert.Equal(1, later.Calls);
    }

    [Fact]
    public void AbsolutePathFindsTheElementAtItsEnd()
    {
        org.w3c.dom.Document document = javax.xml.parsers.DocumentBuilderFactory.newInstance().newDocumentBuilder().newDocument();
        org.w3c.dom.Element root = document.createElement("root");
        document.appendChild(root);
        // createElement adds each new element under the given parent, building the chain root > a
        // > b > c.
        org.w3c.dom.Element a = TSXMLUtilities.createElement("a", root);
        org.w3c.dom.Element b = TSXMLUtilities.createElement("b", a);
        org.w3c.dom.Element c = TSXMLUtilities.createElement("c", b);

        // The path starts below the document element: "/a/b" finds b without naming root.
        Assert.Same(b, TSXMLUtilities.findElementByAbsolutePath(document, "/a/b"));
        Assert.Same(c, TSXMLUtilities.findElementByAbsolutePath(document, "/a/b/c"));
        // A segment with no match ends the search with null, even though a later segment names an
        // existing element.
        Assert.Null(TSXMLUtilities.findElementByAbsolutePath(document, "/a/x/c"));
    }

    [Fact]
    public void ReadingTextThatIsNoXmlFromAReaderReturnsFalse()
    {
        // Plain text is not XML, so read must report failure by returning false rather than
        // throwing.
        TSServiceOutputDataXMLReader reader = new TSServiceOutputDataXMLReader(new java.io.StringReader("no xml here"));

        Assert.False(reader.read());
    }

    [Fact]
    public void HostNameStartingWithASchemeWordGetsTheDefaultScheme()
    {
        // The string has no scheme separator and its host begins with the word ftp; the host must
        // stay whole and http must be used as the protocol.
        java.net.URL url = TSSystem.getValidatedURL("ftp.example.org/files");

        Assert.NotNull(url);
        Assert.Equal("ftp.example.org", url.getHost());
        Assert.Equal("http", url.getProtocol());
    }

    /// <summary>
    /// Counts how many times a preference change reaches it, so the event test can see whether it
    /// was called.
    /// </summary>
    private sealed class CountingListener : java.lang.Object, TSPreferenceChangeListener
    {
        public int Calls;

        public void preferenceChanged(TSPreferenceChangeEvent e) => Calls++;
    }

    /// <summary>
    /// Its class differs from the registered event class; it carries type 1 and a preference
    /// payload with the same source.
    /// </summary>
    private sealed class UnregisteredEvent : TSEvent
    {
        public UnregisteredEvent(object source) : base(1L, new TSPreferenceChangeEventData(source, null, null))
        {
        }
    }
}
