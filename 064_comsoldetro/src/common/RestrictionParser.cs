/*
 * Turns one XML settings element into a license restriction or check and adds it to the license
 * given to SetLicense, which has to be called before Load. The element name picks the type:
 * "namedUsers", "unrestrictedNamedUsers", "hostids" and "unrestrictedHostIDs" read one slot
 * allocation per child, each with a feature set, slot ID, valid-after and last-accessed values.
 * The other names read attributes from the element itself, or none at all. Whatever is built goes
 * to the license's addRestriction as an ILicenseChecker.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using IKVM.Attributes;

using com.soldetro.licensing;

namespace com.soldetro.common
{
    [SourceFile(null)]
    [Serializable]
    public class RestrictionParser : XmlSettingsNode
    {

      /// <summary>
      /// Supplies feature sets and receives the restriction; it is null until SetLicense is called.
      /// </summary>
      private TSLicense license;

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public RestrictionParser()
      {
      }

      public virtual void SetLicense(TSLicense tsl)
      {
        this.license = tsl;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public override void Load(org.w3c.dom.Element e)
      {
        object obj = null;
        if (global::java.lang.String.instancehelper_equals(e.getNodeName(), "namedUsers"))
        {
          obj = new NamedUserFeatureRestriction();
          org.w3c.dom.NodeList childNodes = e.getChildNodes();
          // Only element children named "user" are used; text nodes and other elements are
          // skipped.
          for (int index = 0; index < childNodes.getLength(); ++index)
          {
            org.w3c.dom.Node node = childNodes.item(index);
            if (node is org.w3c.dom.Element && global::java.lang.String.instancehelper_equals(node.getNodeName(), "user"))
            {
              org.w3c.dom.Element element = (org.w3c.dom.Element) node;
              string attribute1 = element.getAttribute("featureSet");
              int attribute2 = global::java.lang.Integer.parseInt(element.getAttribute("slotID"));
              // The user identity comes from the child's "name" attribute.
              TSNamedUserID tsNamedUserId = new TSNamedUserID(element.getAttribute("name"));
              long attribute3 = global::java.lang.Long.parseLong(element.getAttribute("validAfter"));
              long attribute4 = global::java.lang.Long.parseLong(element.getAttribute("lastAccessed"));
              TSFeatureSet featureSet = this.license.getFeatureSet(attribute1);
			  ((NamedUserFeatureRestriction)obj).AllocateSlot(tsNamedUserId, featureSet, attribute2, attribute3, attribute4);
            }
          }
        }
        else if (global::java.lang.String.instancehelper_equals(e.getNodeName(), "unrestrictedNamedUsers"))
        {
          obj = new ConcurrentNamedUserLicense();
          org.w3c.dom.NodeList childNodes = e.getChildNodes();
          for (int index = 0; index < childNodes.getLength(); ++index)
          {
            org.w3c.dom.Node node = childNodes.item(index);
            if (node is org.w3c.dom.Element && global::java.lang.String.instancehelper_equals(node.getNodeName(), "user"))
            {
              org.w3c.dom.Element element = (org.w3c.dom.Element) node;
              string attribute1 = element.getAttribute("featureSet");
              int attribute2 = global::java.lang.Integer.parseInt(element.getAttribute("slotID"));
              // Each child gets a new unrestricted ID built without any attribute, so children
              // differ only by feature set, slot and times.
              TSUnrestrictedUserID unrestrictedUserId = new TSUnrestrictedUserID();
              long attribute3 = global::java.lang.Long.parseLong(element.getAttribute("validAfter"));
              long attribute4 = global::java.lang.Long.parseLong(element.getAttribute("lastAccessed"));
              TSFeatureSet featureSet = this.license.getFeatureSet(attribute1);
			  ((ConcurrentNamedUserLicense)obj).allocateFeatureAndUser(unrestrictedUserId, featureSet, attribute2, attribute3, attribute4);
            }
          }
        }
        else if (global::java.lang.String.instancehelper_equals(e.getNodeName(), "hostids"))
        {
          obj = new HostLockedRestriction();
          org.w3c.dom.NodeList childNodes = e.getChildNodes();
          for (int index = 0; index < childNodes.getLength(); ++index)
          {
            org.w3c.dom.Node node = childNodes.item(index);
            // Children here are named "host", and their identity comes from the "host" attribute.
            if (node is org.w3c.dom.Element && global::java.lang.String.instancehelper_equals(node.getNodeName(), "host"))
            {
              org.w3c.dom.Element element = (org.w3c.dom.Element) node;
              string attribute1 = element.getAttribute("featureSet");
              int attribute2 = global::java.lang.Integer.parseInt(element.getAttribute("slotID"));
              TSHostID tsHostId = new TSHostID(element.getAttribute("host"));
              long attribute3 = global::java.lang.Long.parseLong(element.getAttribute("validAfter"));
              long attribute4 = global::java.lang.Long.parseLong(element.getAttribute("lastAccessed"));
              TSFeatureSet featureSet = this.license.getFeatureSet(attribute1);
			  ((HostLockedRestriction)obj).AllocateHostSlot(tsHostId, featureSet, attribute2, attribute3, attribute4);
            }
          }
        }
        else if (global::java.lang.String.instancehelper_equals(e.getNodeName(), "unrestrictedHostIDs"))
        {
          // Same child format as "hostids", but each slot gets a new unrestricted host ID instead
          // of a named host.
          obj = new UnrestrictedHostRestriction();
          org.w3c.dom.NodeList childNodes = e.getChildNodes();
          for (int index = 0; index < childNodes.getLength(); ++index)
          {
            org.w3c.dom.Node node = childNodes.item(index);
            if (node is org.w3c.dom.Element && global::java.lang.String.instancehelper_equals(node.getNodeName(), "host"))
            {
              org.w3c.dom.Element element = (org.w3c.dom.Element) node;
              string attribute1 = element.getAttribute("featureSet");
              int attribute2 = global::java.lang.Integer.parseInt(element.getAttribute("slotID"));
              TSUnrestrictedHostID unrestrictedHostId = new TSUnrestrictedHostID();
              long attribute3 = global::java.lang.Long.parseLong(element.getAttribute("validAfter"));
              long attribute4 = global::java.lang.Long.parseLong(element.getAttribute("lastAccessed"));
              TSFeatureSet featureSet = this.license.getFeatureSet(attribute1);
			  ((UnrestrictedHostRestriction)obj).AllocateHostSlot(unrestrictedHostId, featureSet, attribute2, attribute3, attribute4);
            }
          }
        }
        else if (global::java.lang.String.instancehelper_equals(e.getNodeName(), "expirationDate"))
        {
          obj = new ExpirationRestriction();
          // The date attribute is read as milliseconds since the epoch and wrapped in a
          // DateExpiration, so expiry follows its rule: expired once now is strictly after that
          // moment.
          long num = XmlHelper.GetLongAttribute("date", e);
          DateExpiration dateExpiration = new DateExpiration(new global::java.util.Date(num));
		  ((ExpirationRestriction)obj).SetExpiration(dateExpiration);
        }
        else if (global::java.lang.String.instancehelper_equals(e.getNodeName(), "simultaneousInstancesPerUser"))
        {
          string attribute1 = e.getAttribute("timeWindow");
          string attribute2 = e.getAttribute("maxNumberOfSimultaneousInstances");
          // timeWindow is parsed as a long and the maximum as an int; if either fails to parse, it
          // throws before anything is added.
          obj = new SimultaneousInstancesRestriction(global::java.lang.Long.parseLong(attribute1), global::java.lang.Integer.parseInt(attribute2));
        }
        else if (global::java.lang.String.instancehelper_equals(e.getNodeName(), "userNameIsLoginName"))
        {
          // This check reads no attributes.
          obj = new LoginNameLicenseCheck();
        }
        else if (global::java.lang.String.instancehelper_equals(e.getNodeName(), "invalidCentralRestriction"))
        {
          string attribute1 = e.getAttribute("message");
          // The message attribute is passed through unchanged.
          obj = new InvalidCentralRestriction(attribute1);
        }
        else if (global::java.lang.String.instancehelper_equals(e.getNodeName(), "concurrentUsage"))
        {
          int attribute1 = global::java.lang.Integer.parseInt(e.getAttribute("maxNumberOfConcurrentUsers"));
          // timeWindow is parsed as an int and then widened, so a value outside int range such as
          // "3000000000" throws here even though the constructor accepts a long.
          long attribute2 = global::java.lang.Integer.parseInt(e.getAttribute("timeWindow"));
          obj = new ConcurrentUsageLicense(attribute1, attribute2);
        }
        TSLicense tsLicense = this.license;
        object obj1 = obj;
        // An unrecognised element name passes null to addRestriction; a non-null object that is
        // not an ILicenseChecker throws IncompatibleClassChangeError instead.
        ILicenseChecker checker = obj1 as ILicenseChecker;
        if (!(obj1 is ILicenseChecker) && obj1 != null)
          throw new global::java.lang.IncompatibleClassChangeError();
        tsLicense.addRestriction(checker);
      }


      public virtual TSLicense GetLicense()
      {
        return this.license;
      }

      [HideFromJava]
      protected RestrictionParser(SerializationInfo info, StreamingContext context) : base(info, context)
      {
      }
	}
}
