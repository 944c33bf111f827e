/*
 * Reads one XML settings element into a restriction definition for the license given to
 * SetLicense, which has to be called before Load. A "namedUsers" element produces NamedUserSlots
 * and a "hostids" element produces HostSlots; each matching child names a feature set and gives a
 * maximum count and two periods. For every child the count goes onto the definition, the feature
 * set's slot array is sized, and class-wide timeout and eviction-protection periods are set. The
 * finished definition is then added to the license.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

using IKVM.Attributes;

using com.soldetro.licensing;
using com.soldetro.licensing.util;

namespace com.soldetro.common
{
    [SourceFile(null)]
    [Serializable]
    public class RestrictionDefinitionParser : XmlSettingsNode
    {

      /// <summary>
      /// Supplies the feature sets and receives the definition; it is null until SetLicense is
      /// called.
      /// </summary>
      private TSLicense license;

      [MethodImpl(MethodImplOptions.NoInlining)]
	  public RestrictionDefinitionParser()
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
        // Element names are compared exactly, case included.
        if (global::java.lang.String.instancehelper_equals(e.getNodeName(), "namedUsers"))
        {
          obj = new NamedUserSlots();
          org.w3c.dom.NodeList childNodes = e.getChildNodes();
          // Children that are not elements, such as whitespace text, and elements with other names
          // are skipped.
          for (int index = 0; index < childNodes.getLength(); ++index)
          {
            org.w3c.dom.Node node = childNodes.item(index);
            if (node is org.w3c.dom.Element && global::java.lang.String.instancehelper_equals(node.getNodeName(), "users"))
            {
              org.w3c.dom.Element element = (org.w3c.dom.Element) node;
              string attribute1 = element.getAttribute("featureSet");
              // A missing or non-numeric count or period makes the parse throw, so the definition
              // is never added, but changes already made for earlier children remain.
              int attribute2 = global::java.lang.Integer.parseInt(element.getAttribute("max"));
              long attribute3 = global::java.lang.Long.parseLong(element.getAttribute("slotTimeOutPeriod"));
              long attribute4 = global::java.lang.Long.parseLong(element.getAttribute("evictProtectionPeriod"));
              // The same license feature set receives both the count on the definition and the
              // sized slot array.
              TSFeatureSet featureSet = this.license.getFeatureSet(attribute1);
			  ((NamedUserSlots)obj).SetCount(featureSet, attribute2);
              featureSet.initUserSlotArray(attribute2);
              // These setters are static, so with several children the periods from the last child
              // are the ones that stay in effect.
              TSUserSlot.setTimeOutPeriod(attribute3);
              TSSlot.setEvictProtectedPeriod(attribute4);
            }
          }
        }
        else if (global::java.lang.String.instancehelper_equals(e.getNodeName(), "hostids"))
        {
          obj = new HostSlots();
          org.w3c.dom.NodeList childNodes = e.getChildNodes();
          for (int index = 0; index < childNodes.getLength(); ++index)
          {
            org.w3c.dom.Node node = childNodes.item(index);
            if (node is org.w3c.dom.Element && global::java.lang.String.instancehelper_equals(node.getNodeName(), "hosts"))
            {
              org.w3c.dom.Element element = (org.w3c.dom.Element) node;
              string attribute1 = element.getAttribute("featureSet");
              int attribute2 = global::java.lang.Integer.parseInt(element.getAttribute("max"));
              long attribute3 = global::java.lang.Long.parseLong(element.getAttribute("slotTimeOutPeriod"));
              long attribute4 = global::java.lang.Long.parseLong(element.getAttribute("evictProtectionPeriod"));
              TSFeatureSet featureSet = this.license.getFeatureSet(attribute1);
			  ((HostSlots)obj).SetCount(featureSet, attribute2);
              // The host branch mirrors the user branch, with "hosts" children and host slot
              // arrays and timeouts.
              featureSet.initHostSlotArray(attribute2);
              TSHostSlot.setTimeOutPeriod(attribute3);
              TSSlot.setEvictProtectedPeriod(attribute4);
            }
          }
        }
        TSLicense tsLicense = this.license;
        object obj1 = obj;
        // An unrecognised element name leaves obj null, and null is then passed to
        // addRestrictionDefinition; a non-null object that is not an ITextProvider throws
        // IncompatibleClassChangeError instead.
        ITextProvider definition = obj1 as ITextProvider;
        if (!(obj1 is ITextProvider) && obj1 != null)
          throw new global::java.lang.IncompatibleClassChangeError();
        tsLicense.addRestrictionDefinition(definition);
      }

      public virtual TSLicense GetLicense()
      {
        return this.license;
      }

      [HideFromJava]
      protected RestrictionDefinitionParser(SerializationInfo info, StreamingContext context) : base(info, context)
      {
      }
	}
}
