/*
 * Adds a slot set to a DOM tree: ReadFromElement appends to e a child element named by the slot
 * set's GetText, then adds one element under it per feature set. Each of those carries the feature
 * set id, the max count, and the current slot timeout and eviction protection periods.
 * NamedUserSlots produce users elements with the user-slot timeout, and HostSlots produce hosts
 * elements with the host-slot timeout. SetSlotSet must be called before ReadFromElement.
 */
using System.Runtime.CompilerServices;

namespace com.soldetro.common
{
    public class SlotSetXmlWriter : XmlElementBase
    {
        private ITextProvider slotSet;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SlotSetXmlWriter()
        {
        }

        public virtual ITextProvider GetSlotSet()
        {
            return slotSet;
        }

        public virtual void SetSlotSet(ITextProvider b)
        {
            slotSet = b;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ReadFromElement(global::org.w3c.dom.Element e)
        {
global::org.w3c.dom.Document document = e.getOwnerDocument();
// slotSet must be set beforehand; the container is appended even when the set has no feature sets,
// in which case it stays empty.
global::org.w3c.dom.Element element = document.createElement(slotSet.GetText());
e.appendChild((global::org.w3c.dom.Node)element);
// The type check picks the child tag and which timeout getter to read; any other ITextProvider
// writes only the empty container.
if (slotSet is NamedUserSlots)
{
    NamedUserSlots namedUsers = (NamedUserSlots)slotSet;
    java.util.Iterator featureSets = namedUsers.GetFeatureSets().iterator();

    while (featureSets.hasNext())
    {
        global::com.soldetro.licensing.TSFeatureSet tsfs = (global::com.soldetro.licensing.TSFeatureSet)featureSets.next();
        // Identifies the feature set by its id value, not by its string form.
        string featureSetId = tsfs.getID().getValue();
        int max = namedUsers.GetCount(tsfs);
        // Both periods are static settings read on every pass, so all child elements in one call
        // get the same values.
        long timeOutPeriod = global::com.soldetro.licensing.util.TSUserSlot.getTimeOutPeriod();
        long evictProtectionPeriod = global::com.soldetro.licensing.util.TSSlot.getEvictProtectedPeriod();
        global::org.w3c.dom.Element element2 = document.createElement("users");
        element.appendChild((global::org.w3c.dom.Node)element2);
        global::com.soldetro.common.XmlHelper.SetAttribute("featureSet", featureSetId, element2);
        // Every feature set iterated here is a key of the count map, so GetCount returns its
        // stored value rather than the 0 default.
        global::com.soldetro.common.XmlHelper.SetIntAttribute("max", max, element2);
        global::com.soldetro.common.XmlHelper.SetLongAttribute("slotTimeOutPeriod", timeOutPeriod, element2);
        global::com.soldetro.common.XmlHelper.SetLongAttribute("evictProtectionPeriod", evictProtectionPeriod, element2);
    }
}
else if (slotSet is HostSlots)
{
    HostSlots hostIDs = (HostSlots)slotSet;
    java.util.Iterator featureSets2 = hostIDs.GetFeatureSets().iterator();

    while (featureSets2.hasNext())
    {
        global::com.soldetro.licensing.TSFeatureSet tsfs2 = (global::com.soldetro.licensing.TSFeatureSet)featureSets2.next();
        string featureSetId2 = tsfs2.getID().getValue();
        int max2 = hostIDs.GetCount(tsfs2);
        // Same layout as the users branch, but with hosts tags and the host-slot timeout.
        long timeOutPeriod2 = global::com.soldetro.licensing.util.TSHostSlot.getTimeOutPeriod();
        long evictProtectionPeriod2 = global::com.soldetro.licensing.util.TSSlot.getEvictProtectedPeriod();
        global::org.w3c.dom.Element element3 = document.createElement("hosts");
        element.appendChild((global::org.w3c.dom.Node)element3);
        global::com.soldetro.common.XmlHelper.SetAttribute("featureSet", featureSetId2, element3);
        global::com.soldetro.common.XmlHelper.SetIntAttribute("max", max2, element3);
        global::com.soldetro.common.XmlHelper.SetLongAttribute("slotTimeOutPeriod", timeOutPeriod2, element3);
        global::com.soldetro.common.XmlHelper.SetLongAttribute("evictProtectionPeriod", evictProtectionPeriod2, element3);
    }
}
        }
    }
}
