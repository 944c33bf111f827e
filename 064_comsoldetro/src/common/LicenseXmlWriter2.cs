/*
 * Writes the state of a license checker into a DOM tree, as a new child element of a given parent.
 * SetState must be called before ReadFromElement, which reads the stored checker, creates an
 * element named by its license name and appends that element to the parent. A null checker fails
 * at that first call on it. The checker's concrete type then decides what is written. Named-user
 * and concurrent named-user licenses add one "user" child per user slot, and host-locked and
 * unrestricted-host restrictions add one "host" child per host slot. Expiration, invalid-central,
 * concurrent-usage and simultaneous-instance checkers only add attributes to the new element.
 * GetState returns whatever was last stored.
 */
using com.soldetro.common;
using com.soldetro.licensing;
using com.soldetro.licensing.util;
using ikvm.@internal;
using ikvm.runtime;

namespace com.soldetro.common
{
    public class LicenseXmlWriter2 : XmlElementBase
    {
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LicenseXmlWriter2() : base()
        {
        }

        /// <summary>
        /// Stores the reference as given. ReadFromElement reads this field when it runs, so the
        /// checker set last is the one written.
        /// </summary>
        public virtual void SetState(ILicenseChecker checker)
        {
            state = checker;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void ReadFromElement(org.w3c.dom.Element parent)
        {
            // The parent's owner document creates all new elements, so they belong to the same
            // document as the parent; standard DOM refuses to append a node made by a different
            // document.
            org.w3c.dom.Document document = ((org.w3c.dom.Node)parent).getOwnerDocument();
            // The element is appended before any type test runs. A checker matching none of the
            // types below therefore still leaves an empty element named after its license.
            org.w3c.dom.Element root = document.createElement(state.GetLicenseName());
            ((org.w3c.dom.Node)parent).appendChild((org.w3c.dom.Node)root);
            // The type tests run in order and only the first match writes anything. A checker that
            // is an instance of several of these types is written only as the earliest one that
            // matches.
            if (state is NamedUserFeatureRestriction)
            {
                NamedUserFeatureRestriction namedUser = (NamedUserFeatureRestriction)state;
                // Each feature set among the map's values contributes its user slots. Only the
                // feature set's own ID is written, not the map key.
                java.util.Iterator featureSets = namedUser.GetFeatureSetMap().values().iterator();
                while (featureSets.hasNext())
                {
                    TSFeatureSet featureSet = (TSFeatureSet)featureSets.next();
                    string featureSetId = featureSet.getID().getValue();
                    java.util.Iterator slots = featureSet.getUserSlots().iterator();
                    while (slots.hasNext())
                    {
                        org.w3c.dom.Element element = document.createElement("user");
                        ((org.w3c.dom.Node)root).appendChild((org.w3c.dom.Node)element);
                        // Each slot yields one "user" element with featureSet, slotID, name,
                        // validAfter and lastAccessed attributes. A feature set with two slots
                        // therefore adds two elements that share the same featureSet value.
                        TSUserSlot slot = (TSUserSlot)slots.next();
                        int slotIndex = slot.getIndex();
                        // The cast requires every slot's user to be a TSNamedUserID; any other
                        // type raises InvalidCastException.
                        string userName = ((TSNamedUserID)slot.getUser()).getValue();
                        // validAfter and lastAccessed are written as raw long values, with no date
                        // formatting.
                        long validAfter = slot.getValidAfter();
                        long lastAccessed = slot.getLastAccessed();
                        XmlHelper.SetAttribute("featureSet", featureSetId, element);
                        XmlHelper.SetIntAttribute("slotID", slotIndex, element);
                        XmlHelper.SetAttribute("name", userName, element);
                        XmlHelper.SetLongAttribute("validAfter", validAfter, element);
                        XmlHelper.SetLongAttribute("lastAccessed", lastAccessed, element);
                    }
                }
            }
            else if (state is ConcurrentNamedUserLicense)
            {
                ConcurrentNamedUserLicense concurrentNamedUser = (ConcurrentNamedUserLicense)state;
                // Writes the same per-slot layout as the named-user branch, but the feature sets
                // come from the allocated feature set map.
                java.util.Iterator featureSets = concurrentNamedUser.getAllocatedFeatureset().values().iterator();
                while (featureSets.hasNext())
                {
                    TSFeatureSet featureSet = (TSFeatureSet)featureSets.next();
                    string featureSetId = featureSet.getID().getValue();
                    java.util.Iterator slots = featureSet.getUserSlots().iterator();
                    while (slots.hasNext())
                    {
                        org.w3c.dom.Element element = document.createElement("user");
                        ((org.w3c.dom.Node)root).appendChild((org.w3c.dom.Node)element);
                        TSUserSlot slot = (TSUserSlot)slots.next();
                        int slotIndex = slot.getIndex();
                        string userName = ((TSNamedUserID)slot.getUser()).getValue();
                        long validAfter = slot.getValidAfter();
                        long lastAccessed = slot.getLastAccessed();
                        XmlHelper.SetAttribute("featureSet", featureSetId, element);
                        XmlHelper.SetIntAttribute("slotID", slotIndex, element);
                        XmlHelper.SetAttribute("name", userName, element);
                        XmlHelper.SetLongAttribute("validAfter", validAfter, element);
                        XmlHelper.SetLongAttribute("lastAccessed", lastAccessed, element);
                    }
                }
            }
            else if (state is HostLockedRestriction)
            {
                HostLockedRestriction hostLocked = (HostLockedRestriction)state;
                java.util.Iterator featureSets = hostLocked.FeatureSetMap().values().iterator();
                while (featureSets.hasNext())
                {
                    TSFeatureSet featureSet = (TSFeatureSet)featureSets.next();
                    string featureSetId = featureSet.getID().getValue();
                    // The host branches read host slots instead of user slots. They write the host
                    // ID under a "host" attribute in place of "name".
                    java.util.Iterator slots = featureSet.getHostSlots().iterator();
                    while (slots.hasNext())
                    {
                        org.w3c.dom.Element element = document.createElement("host");
                        ((org.w3c.dom.Node)root).appendChild((org.w3c.dom.Node)element);
                        TSHostSlot slot = (TSHostSlot)slots.next();
                        int slotIndex = slot.getIndex();
                        // The cast requires every slot's host to be a TSHostID; any other type
                        // raises InvalidCastException.
                        string hostName = ((TSHostID)slot.getHost()).getValue();
                        long validAfter = slot.getValidAfter();
                        long lastAccessed = slot.getLastAccessed();
                        XmlHelper.SetAttribute("featureSet", featureSetId, element);
                        XmlHelper.SetIntAttribute("slotID", slotIndex, element);
                        XmlHelper.SetAttribute("host", hostName, element);
                        XmlHelper.SetLongAttribute("validAfter", validAfter, element);
                        XmlHelper.SetLongAttribute("lastAccessed", lastAccessed, element);
                    }
                }
            }
            else if (state is UnrestrictedHostRestriction)
            {
                UnrestrictedHostRestriction unrestrictedHost = (UnrestrictedHostRestriction)state;
                // Produces the same output shape as the host-locked branch, using the unrestricted
                // host restriction's feature set map.
                java.util.Iterator featureSets = unrestrictedHost.FeatureSetMap().values().iterator();
                while (featureSets.hasNext())
                {
                    TSFeatureSet featureSet = (TSFeatureSet)featureSets.next();
                    string featureSetId = featureSet.getID().getValue();
                    java.util.Iterator slots = featureSet.getHostSlots().iterator();
                    while (slots.hasNext())
                    {
                        org.w3c.dom.Element element = document.createElement("host");
                        ((org.w3c.dom.Node)root).appendChild((org.w3c.dom.Node)element);
                        TSHostSlot slot = (TSHostSlot)slots.next();
                        int slotIndex = slot.getIndex();
                        string hostName = ((TSHostID)slot.getHost()).getValue();
                        long validAfter = slot.getValidAfter();
                        long lastAccessed = slot.getLastAccessed();
                        XmlHelper.SetAttribute("featureSet", featureSetId, element);
                        XmlHelper.SetIntAttribute("slotID", slotIndex, element);
                        XmlHelper.SetAttribute("host", hostName, element);
                        XmlHelper.SetLongAttribute("validAfter", validAfter, element);
                        XmlHelper.SetLongAttribute("lastAccessed", lastAccessed, element);
                    }
                }
            }
            else if (state is ExpirationRestriction)
            {
                ExpirationRestriction expiration = (ExpirationRestriction)state;
                java.util.Date expirationDate = expiration.GetExpiration().GetTimestamp();
                // The expiration goes onto the root element as Date.getTime, the milliseconds
                // since the epoch, under the "date" attribute.
                XmlHelper.SetLongAttribute("date", expirationDate.getTime(), root);
            }
            else if (state is InvalidCentralRestriction)
            {
                InvalidCentralRestriction invalidCentral = (InvalidCentralRestriction)state;
                string message = invalidCentral.GetMessage();
                // Only the message text is written, as an attribute of the root element.
                XmlHelper.SetAttribute("message", message, root);
            }
            else
            {
                // These two checks sit in the final else, so they run only after every earlier
                // type test has failed. If neither matches, nothing beyond the empty root element
                // is written.
                if (state is ConcurrentUsageLicense)
                {
                    ConcurrentUsageLicense concurrentUsage = (ConcurrentUsageLicense)state;
                    int maxCount = concurrentUsage.GetMaxUsers();
                    long timeWindow = concurrentUsage.GetWindowMillisValue();
                    // Both values go onto the root element as attributes; this branch creates no
                    // child elements.
                    XmlHelper.SetIntAttribute("maxNumberOfConcurrentUsers", maxCount, root);
                    XmlHelper.SetLongAttribute("timeWindow", timeWindow, root);
                }
                else if (state is SimultaneousInstancesRestriction)
                {
                    SimultaneousInstancesRestriction simultaneous = (SimultaneousInstancesRestriction)state;
                    int maxCount = simultaneous.GetMaxInstances();
                    // The license time is written under the same "timeWindow" attribute name that
                    // the concurrent-usage branch uses.
                    long timeWindow = simultaneous.GetLicenseTime();
                    XmlHelper.SetIntAttribute("maxNumberOfSimultaneousInstances", maxCount, root);
                    XmlHelper.SetLongAttribute("timeWindow", timeWindow, root);
                }
            }
        }

        public virtual ILicenseChecker GetState()
        {
            return state;
        }

        /// <summary>
        /// Holds the checker set by SetState; it is null until then.
        /// </summary>
        private ILicenseChecker state;
    }
}
